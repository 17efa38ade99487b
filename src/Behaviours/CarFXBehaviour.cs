/*
 * Plays and stops this car's particle effects in response to race events. Start subscribes to four
 * RaceManager events, and the combo, drift and nitro-state handlers ignore events whose player
 * index differs from PlayerIndex. Each handler picks one of six serialized arrays of
 * ParticleSystemConfig and either starts every entry's timed life cycle or stops its emission.
 * Each config adds a ParticleSystemExecutor to its particle system's GameObject the first time it
 * is used, and that component runs the wait, emit and stop coroutine. The inUber flag switches
 * which token-gain effects play and turns off drift effects.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using AlleTroPlatform.DesignPatterns;
using Game.Managers;

namespace Game.Behaviours
{
    public class CarFXBehaviour : MonoBehaviour
    {
        /// <summary>
        /// Inspector-set timing for one particle system. Every call goes through an executor that
        /// is created on first use, so no executor exists until the first start or stop.
        /// </summary>
        [System.Serializable]
        private class ParticleSystemConfig
        {
            /// <summary>
            /// The particle systems to control behaviour.
            /// </summary>
            public ParticleSystem particleSystem;
            /// <summary>
            /// Time from call of StartParticlesLifeCycle for the particles to start emit
            /// </summary>
            public float startDelay;
            /// <summary>
            /// Particles life time.
            /// </summary>
            public float duration;

            private ParticleSystemExecutor executor;

            /// <summary>
            /// Starts the particles life cycle (emission start, emission end)
            /// </summary>
            public void StartParticlesLifeCycle()
            {
                CheckIfExecutorOrCreateIt();
                executor.StartParticlesLifeCycle();
            }

            /// <summary>
            /// Starts the emission.
            /// </summary>
            public void StartEmission()
            {
                CheckIfExecutorOrCreateIt();
                executor.StartEmission();
            }

            /// <summary>
            /// Stops the emission.
            /// </summary>
            public void StopEmission()
            {
                CheckIfExecutorOrCreateIt();
                executor.StopEmission();
            }

            /// <summary>
            /// Adds the executor to the particle system's own GameObject, so its coroutines run
            /// there, and gives it a back-reference for the system and timings. particleSystem must
            /// be assigned before the first call.
            /// </summary>
            private void CheckIfExecutorOrCreateIt()
            {
                if (executor == null)
                {
                    // Add executor
                    executor = particleSystem.gameObject.AddComponent<ParticleSystemExecutor>();
                    // Config executor
                    executor.config = this;
                }
            }
        }

        /// <summary>
        /// Runs the timed emission for one config by toggling the particle system's emission
        /// module, and keeps at most one life-cycle coroutine per executor.
        /// </summary>
        private class ParticleSystemExecutor : MonoBehaviour
        {
            /// <summary>
            /// Particle configuration.
            /// </summary>
            public ParticleSystemConfig config;

            private ParticleSystem.EmissionModule emissionModule;
            private IEnumerator particlesLifeCycleEnumerator;
            /// <summary>
            /// Starts the particles life cycle.
            /// </summary>
            public void StartParticlesLifeCycle()
            {
                // Restarting cancels a pending life cycle, so a second call postpones emission
                // instead of running two timers. Example: with startDelay 0.2 and duration 1,
                // calls at 0 and 0.1 emit from 0.3 to 1.3.
                if (particlesLifeCycleEnumerator != null)
                {
                    StopCoroutine(particlesLifeCycleEnumerator);
                }

                particlesLifeCycleEnumerator = ParticlesLifeCycleCoroutine();
                StartCoroutine(particlesLifeCycleEnumerator);
            }

            /// <summary>
            /// The final StopEmission also ends this coroutine through StopAllCoroutines.
            /// </summary>
            private IEnumerator ParticlesLifeCycleCoroutine()
            {
                yield return new WaitForSeconds(config.startDelay);
                StartEmission();
                yield return new WaitForSeconds(config.duration);
                StopEmission();
            }

            /// <summary>
            /// Starts the emission.
            /// </summary>
            public void StartEmission()
            {
                // Start emission
                emissionModule = config.particleSystem.emission;
                emissionModule.enabled = true;
            }

            /// <summary>
            /// Stops the emission.
            /// </summary>
            public void StopEmission()
            {
                //Stop wait and stop coroutines to avoid coroutine overlap
                StopAllCoroutines();

                // Stop emission
                emissionModule = config.particleSystem.emission;
                // Because stopping cancels any pending life cycle, a stop that arrives during
                // startDelay means emission never begins.
                emissionModule.enabled = false;
            }
        }

        #region Variables Inspector (Private)

        /// <summary>
        /// Effect sets for gaining a token, losing one, gaining one while inUber is set, drift
        /// conversion, and nitro start when isUser is true and when it is false.
        /// </summary>
        [SerializeField]
        private ParticleSystemConfig[] _particleSystemNitroTokenGet;
        [SerializeField]
        private ParticleSystemConfig[] _particleSystemNitroTokenFail;
        [SerializeField]
        private ParticleSystemConfig[] _particleSystemNitroTokenGetInUber;
        [SerializeField]
        private ParticleSystemConfig[] _particleSystemNitroConversion;
        [SerializeField]
        private ParticleSystemConfig[] _particleSystemNitroStart;
        [SerializeField]
        private ParticleSystemConfig[] _particleSystemNitroStartSlow;

        /// <summary>
        /// Set when this player's nitro state is reported enabled. Cleared at race start and when
        /// the state is reported disabled.
        /// </summary>
        private bool inUber;

        #endregion

        #region Properties (Public)

        public int PlayerIndex { get; set; }

        #endregion
        #region Initialization

        private void Awake()
        {
            // Stopping everything here also creates every executor up front, so no effect emits
            // before an event asks for it.
            StopAllParticles();
        }

        // TEST
        private IEnumerator Test()
        {
            while (true)
            {
                yield return new WaitForSeconds(2f);
            }
        }
        private void Start()
        {
            // Removing each handler before adding it keeps one subscription per handler. If
            // RaceManager.Instance is null at Start, this component never subscribes.
            if (RaceManager.Instance != null)
            {
                RaceManager.Instance.OnBeginRace -= OnBeginRace;
                RaceManager.Instance.OnBeginRace += OnBeginRace;

                RaceManager.Instance.OnComboChange -= OnComboChange;
                RaceManager.Instance.OnComboChange += OnComboChange;

                RaceManager.Instance.OnDrift -= OnDrift;
                RaceManager.Instance.OnDrift += OnDrift;

                RaceManager.Instance.OnUberNitroStateChange -= OnUberNitroStateChange;
                RaceManager.Instance.OnUberNitroStateChange += OnUberNitroStateChange;
            }
        }
        private void OnDestroy()
        {
            // Unsubscribing keeps the manager from calling handlers on a destroyed component.
            if (RaceManager.Instance != null)
            {
                RaceManager.Instance.OnBeginRace -= OnBeginRace;
                RaceManager.Instance.OnComboChange -= OnComboChange;
                RaceManager.Instance.OnDrift -= OnDrift;
                RaceManager.Instance.OnUberNitroStateChange -= OnUberNitroStateChange;
            }
        }

        #endregion

        #region Event Handlers

        private void OnBeginRace()
        {
            StopAllParticles();

            inUber = false;
        }

        private void OnComboChange(int playerIndex, bool isUser, int oldValue, int newValue, float newNitroValue)
        {
            if (PlayerIndex != playerIndex) return;

            // A rise plays the gain set that matches inUber. A drop, or a zero value with no rise,
            // plays the fail set. Example: 2 to 5 plays gain; 5 to 0 and 0 to 0 play fail; 3 to 3
            // plays nothing.
            if (newValue > oldValue)
            {
                if (inUber)
                {
                    // In uber
                    PlayArrayOfParticleSystems(_particleSystemNitroTokenGetInUber);
                }
                else
                {
                    // Out uber
                    PlayArrayOfParticleSystems(_particleSystemNitroTokenGet);
                }
            }
            else if (newValue < oldValue || newValue == 0)
            {
                PlayArrayOfParticleSystems(_particleSystemNitroTokenFail);
            }
        }

        private void OnDrift(int playerIndex, bool isUser, bool isStart, bool isContinue, bool isFinish, float trackPos, float driftAngle, float driftCompletionPercentage, float newNitroValue, float newUberNitroValue)
        {
            if (PlayerIndex != playerIndex || inUber) return;

            // The two checks are independent: a start event with no nitro left only stops the
            // effect. The conversion set also stops by itself after each entry's duration.
            if (isStart && newNitroValue > 0f)
            {
                // Start Drift particles
                PlayArrayOfParticleSystems(_particleSystemNitroConversion);
            }
            // End drift particles
            if (isFinish || newNitroValue <= 0f)
            {
                StopArrayOfParticleSystems(_particleSystemNitroConversion);
            }
        }

        private void OnUberNitroStateChange(int playerIndex, bool isUser, bool isEnabled)
        {
            if (PlayerIndex != playerIndex) return;

            // Enabling stops drift conversion and plays the start set chosen by isUser. Disabling
            // stops only the set for the same isUser value, so the disable event must carry the
            // isUser value that the enable event had.
            if (isEnabled)
            {
                inUber = true;

                // End drift particles
                StopArrayOfParticleSystems(_particleSystemNitroConversion);

                // Start Uber Start fx
                if (isUser)
                {
                    PlayArrayOfParticleSystems(_particleSystemNitroStart);
                }
                else
                {
                    PlayArrayOfParticleSystems(_particleSystemNitroStartSlow);
                }
            }
            else
            {
                inUber = false;

                if (isUser)
                {
                    StopArrayOfParticleSystems(_particleSystemNitroStart);
                }
                else
                {
                    StopArrayOfParticleSystems(_particleSystemNitroStartSlow);
                }
            }
        }
        #endregion
        #region Private Methods

        private void PlayArrayOfParticleSystems(ParticleSystemConfig[] particleSystems)
        {
            // Each entry restarts its own life cycle, which cancels any pending one for that
            // entry.
            for (int i = 0; i < particleSystems.Length; i++)
            {
                particleSystems[i].StartParticlesLifeCycle();
            }
        }

        private void StopArrayOfParticleSystems(ParticleSystemConfig[] particleSystems)
        {
            for (int i = 0; i < particleSystems.Length; i++)
            {
                particleSystems[i].StopEmission();
            }
        }

        private void StopAllParticles()
        {
            StopArrayOfParticleSystems(_particleSystemNitroTokenGet);
            StopArrayOfParticleSystems(_particleSystemNitroTokenFail);
            StopArrayOfParticleSystems(_particleSystemNitroTokenGetInUber);
            StopArrayOfParticleSystems(_particleSystemNitroConversion);
            StopArrayOfParticleSystems(_particleSystemNitroStart);
            StopArrayOfParticleSystems(_particleSystemNitroStartSlow);
        }

        #endregion
    }
}
