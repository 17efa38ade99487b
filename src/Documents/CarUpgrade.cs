/*
 * An upgrade; CarInstance.UpgradesLevel indexes its Levels by its ClassId.
 */
using System;
using System.Collections.Generic;

namespace Game.Documents
{
    [Serializable]
    public class CarUpgrade
    {
        public string ClassId { get; set; }
        public List<CarUpgradeLevel> Levels { get; set; }
    }
}
