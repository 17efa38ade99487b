using System;

namespace Game.Documents
{
    [Serializable]
    public class CarUpgradeLevel
    {
        /// <summary>
        /// What this level adds to the car.
        /// </summary>
        public CarGameValues GameValues { get; set; }
    }
}
