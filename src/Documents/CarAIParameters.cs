using System;

namespace Game.Documents
{
    /// <summary>
    /// How the opponent's car drives; the race logic that reads it is not in these files.
    /// </summary>
    [Serializable]
    public class CarAIParameters
    {
    }
}
