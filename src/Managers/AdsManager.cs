/*
 * Runs incentivized video ads behind two entry points, fuel and retry, each with its own tag.
 * Start registers the display listener and prefetches one ad per tag. A Show call stores the
 * caller's callback and requests the ad. The listener then freezes game time and silences audio
 * while an ad shows. On a result it restores time and calls the callback for that tag with true or
 * false, then clears it so it fires once.
 */
using UnityEngine;
using System;
using AlleTroPlatform.DesignPatterns;
using AlleTroPlatform.Audio;

namespace Game.Managers
{
    public class AdsManager : Singleton<AdsManager>
    {
        private const string TAG_FUEL = "fuel";
        private const string TAG_RETRY = "retry";

        private Action<bool> _fuelVideoResultAction;
        private Action<bool> _retryVideoResultAction;
        /// <summary>
        /// This is true between "show" and hide, failed or a result. While true, both Show methods
        /// return without requesting an ad or calling back.
        /// </summary>
        private bool _showingAd;

        #region Monobehaviours

        private void Start()
        {
            AlleTro.Bridge.startHeyzapAds("YOUR_HEYZAP_PUBLISHER_ID", "FLAG_NO_OPTIONS");
            AlleTro.Bridge.setDisplayListenerHeyzapAds("IncentivizedAdDisplayListener");
            AlleTro.Bridge.IncentivizedAdDisplayListenerDelegate += IncentivizedAdDisplayListener;

            AlleTro.Bridge.fetchHZIncentivizedAd(TAG_FUEL);
            AlleTro.Bridge.fetchHZIncentivizedAd(TAG_RETRY);
        }

        #endregion

        #region Public methods

        public void ShowFuelVideo(Action<bool> successAction)
        {
            if (!_showingAd)
            {
                // A second request before a result overwrites the earlier callback, so only the
                // latest caller hears the outcome.
                _fuelVideoResultAction = successAction;
                AlleTro.Bridge.showHZIncentivizedAd(TAG_FUEL);
            }
        }

        public void ShowRetryVideo(Action<bool> successAction)
        {
            if (!_showingAd)
            {
                _retryVideoResultAction = successAction;
                AlleTro.Bridge.showHZIncentivizedAd(TAG_RETRY);
            }
        }

        #endregion

        #region Private methods

        private void IncentivizedAdDisplayListener(string state, string tag)
        {
            if (state.Equals("show"))
            {
                _showingAd = true;

                PauseAllSounds();

                // A time scale of 0 stops scaled-time game logic while the ad is up. The other
                // branches set it back to exactly 1.
                Time.timeScale = 0;
            }
            else if (state.Equals("hide"))
            {
                _showingAd = false;

                UnpauseAllSounds();

                Time.timeScale = 1;
            }
            else if (state.Equals("failed"))
            {
                _showingAd = false;

                UnpauseAllSounds();

                // The stored callback is neither called nor cleared here. It stays until a result
                // arrives for its tag or a new Show call replaces it.
                AlleTro.Bridge.showMessage("Video not available", "Oops, sorry but we are out of videos. Please try again later.");

                Time.timeScale = 1;
            }
            else if (state.Equals("audio_starting"))
            {
                // The audio states only change volumes; they leave _showingAd and time untouched.
                PauseAllSounds();
            }
            else if (state.Equals("audio_finished"))
            {
                UnpauseAllSounds();
            }

            //Callbacks
            else if (state.Equals("incentivized_result_complete"))
            {
                _showingAd = false;

                // Only the callback matching the reported tag fires. If that callback is null,
                // nothing is called, but time still resumes below.
                if (tag == TAG_FUEL && _fuelVideoResultAction != null)
                {
                    _fuelVideoResultAction(true);
                    _fuelVideoResultAction = null;

                    // Analytics are sent only for completed views, never for incomplete ones.
                    Singleton<AnalyticsManager>.Instance.SendEventAdsShowIncentivized(TAG_FUEL);
                }
                else if(tag == TAG_RETRY && _retryVideoResultAction != null)
                {
                    _retryVideoResultAction(true);
                    _retryVideoResultAction = null;

                    Singleton<AnalyticsManager>.Instance.SendEventAdsShowIncentivized(TAG_RETRY);
                }

                Time.timeScale = 1;
            }
            else if (state.Equals("incentivized_result_incomplete"))
            {
                _showingAd = false;
                
                if (tag == TAG_FUEL && _fuelVideoResultAction != null)
                {
                    _fuelVideoResultAction(false);
                    _fuelVideoResultAction = null;
                }
                else if (tag == TAG_RETRY && _retryVideoResultAction != null)
                {
                    _retryVideoResultAction(false);
                    _retryVideoResultAction = null;
                }

                Time.timeScale = 1;
            }
        }

        private void PauseAllSounds()
        {
            AudioManager.Instance.VolumeSoundFX = 0;
            AudioManager.Instance.VolumeMusic = 0;
        }

        private void UnpauseAllSounds()
        {
            // Volumes go back to 1 or 0 from the user's settings, not to the levels they had
            // before the ad.
            AudioManager.Instance.VolumeSoundFX = Singleton<UserManager>.Instance.UserSettingsSound ? 1 : 0;
            AudioManager.Instance.VolumeMusic = Singleton<UserManager>.Instance.UserSettingsMusic ? 1 : 0;
        }

        #endregion
    }
}
