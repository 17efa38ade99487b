using UnityEngine;
using AlleTroPlatform.DesignPatterns;

namespace Game.Managers
{
    /// <summary>
    /// Logs the game's analytics events on the analytics channel.
    /// </summary>
    public class AnalyticsManager : Singleton<AnalyticsManager>
    {
        public void SendEventAdsShowIncentivized(string tag)
        {
            Debug.Log("[" + GlobalConstants.ChnAnal + "] AdsShowIncentivized: " + tag);
        }
    }
}
