// Stand-in for the native bridge to the Heyzap ad SDK (AlleTro.Bridge): an ad service, not rebuilt.
// No ad is shown: a fetched tag plays at once and reports its states, as the native side would.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace AlleTro
{
    public static class Bridge
    {
        private static readonly HashSet<string> _fetchedTags = new HashSet<string>();

        /// <summary>
        /// The native side calls this with (state, tag) for every display state.
        /// </summary>
        public static Action<string, string> IncentivizedAdDisplayListenerDelegate;

        public static void startHeyzapAds(string publisherId, string options)
        {
        }

        public static void setDisplayListenerHeyzapAds(string listenerName)
        {
        }

        public static void fetchHZIncentivizedAd(string tag)
        {
            _fetchedTags.Add(tag);
        }

        /// <summary>
        /// A fetched ad is used up by showing it; a tag not fetched reports "failed".
        /// </summary>
        public static void showHZIncentivizedAd(string tag)
        {
            string[] states = _fetchedTags.Remove(tag) ? new[] { "show", "incentivized_result_complete", "hide" } : new[] { "failed" };
            foreach (string state in states)
            {
                IncentivizedAdDisplayListenerDelegate?.Invoke(state, tag);
            }
        }

        public static void showMessage(string title, string message)
        {
            Debug.Log(title + ": " + message);
        }
    }
}
