/*
 * Publishes race events as public delegate fields and keeps the most recently awakened instance in
 * the static Instance. Listeners combine handlers on the fields; callers invoke a field directly,
 * which throws if it holds no handler, so subscribing must come before the first event. Each new
 * RaceManager replaces the previous one as Instance.
 */
using UnityEngine;

namespace Game.Managers
{
    /// <summary>
    /// Exists only in a race scene. The race logic invokes these events for every car.
    /// </summary>
    public class RaceManager : MonoBehaviour
    {
        public delegate void BeginRaceHandler();
        public delegate void ComboChangeHandler(int playerIndex, bool isUser, int oldValue, int newValue, float newNitroValue);
        public delegate void DriftHandler(int playerIndex, bool isUser, bool isStart, bool isContinue, bool isFinish, float trackPos, float driftAngle, float driftCompletionPercentage, float newNitroValue, float newUberNitroValue);
        public delegate void UberNitroStateChangeHandler(int playerIndex, bool isUser, bool isEnabled);

        public static RaceManager Instance { get; private set; }

        public BeginRaceHandler OnBeginRace;
        public ComboChangeHandler OnComboChange;
        public DriftHandler OnDrift;
        public UberNitroStateChangeHandler OnUberNitroStateChange;

        private void Awake()
        {
            Instance = this;
        }
    }
}
