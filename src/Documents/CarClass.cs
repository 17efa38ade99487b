using System;
using System.Collections.Generic;

namespace Game.Documents
{
    [Serializable]
    public class CarClass
    {
        public string ClassId { get; set; }
        /// <summary>
        /// Each key is a CarUpgrade.ClassId.
        /// </summary>
        public Dictionary<string, CarUpgrade> Upgrades { get; set; }
    }
}
