using System;
using System.Collections.Generic;

namespace Game.Documents
{
    /// <summary>
    /// A car of a class, with the current level of each of its upgrades.
    /// </summary>
    [Serializable]
    public class CarInstance
    {
        public CarClass CarClass { get; set; }
        /// <summary>
        /// Key = CarUpgrade.ClassId, value = index of its current level in CarUpgrade.Levels. An
        /// upgrade not listed is at level 0.
        /// </summary>
        public Dictionary<string, int> UpgradesLevel { get; set; } = new Dictionary<string, int>();

        public int GetTotalUpgradesLevel()
        {
            int total = 0;
            foreach (int level in UpgradesLevel.Values)
            {
                total += level;
            }
            return total;
        }

        /// <summary>
        /// The game values of every upgrade's current level, added up.
        /// </summary>
        public CarGameValues GetCarGameValuesWithCurrentUpgrades()
        {
            CarGameValues values = new CarGameValues();
            foreach (CarUpgrade upgrade in CarClass.Upgrades.Values)
            {
                int level;
                UpgradesLevel.TryGetValue(upgrade.ClassId, out level);
                CarGameValues levelValues = upgrade.Levels[level].GameValues;
                values.MaxSpeed += levelValues.MaxSpeed;
                values.Acceleration += levelValues.Acceleration;
                values.Handling += levelValues.Handling;
            }
            return values;
        }
    }
}
