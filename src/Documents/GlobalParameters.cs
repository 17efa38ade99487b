using System;

namespace Game.Documents
{
    /// <summary>
    /// Game-wide values from the global parameters document.
    /// </summary>
    [Serializable]
    public class GlobalParameters
    {
        public string StartUserName { get; set; }
        public int StartFuel { get; set; }
        public int StartCoins { get; set; }
        public string StartCarModel { get; set; }
        /// <summary>
        /// Speeds and the distances at which a nitro token or a drift lane lock starts to show:
        /// the distance goes from min to max as the speed does.
        /// </summary>
        public float NitroLockOnMinSpeed { get; set; }
        public float NitroLockOnMaxSpeed { get; set; }
        public float NitroLockOnMinDistance { get; set; }
        public float NitroLockOnMaxDistance { get; set; }
        public float PatternNitroTokenSize { get; set; }
    }
}
