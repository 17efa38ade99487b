/*
 * Holds a car's speed, acceleration and handling, which CarInstance sums over upgrade levels; the
 * offset method returns a scaled copy.
 */
using System;

namespace Game.Documents
{
    [Serializable]
    public class CarGameValues
    {
        public float MaxSpeed { get; set; }
        public float Acceleration { get; set; }
        public float Handling { get; set; }

        /// <summary>
        /// New values, each changed by offset percent: 10 makes them 10% higher, -10 10% lower.
        /// </summary>
        public CarGameValues GetNewCarGameValuesWithOffset(int offset)
        {
            // Offset 10 gives factor 1.1, turning max speed 70 into 77.
            float factor = 1f + offset * 0.01f;
            CarGameValues values = new CarGameValues();
            values.MaxSpeed = MaxSpeed * factor;
            values.Acceleration = Acceleration * factor;
            values.Handling = Handling * factor;
            return values;
        }
    }
}
