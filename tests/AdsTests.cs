using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using AlleTroPlatform.Audio;
using Game.Managers;
using Xunit;

public class AdsTests
{
    [Fact]
    public void FuelVideoPausesTheGameAndCallsBackOnce()
    {
        AdsManager ads = AdsManager.Instance;
        Engine.Play(Engine.FrameTime);
        UserManager.Instance.User.Settings.Sound = false;
        UserManager.Instance.User.Settings.Music = true;
        List<string> whilePlaying = new List<string>();
        Action<string, string> watch = (state, tag) =>
        {
            if (state == "show")
            {
                whilePlaying.Add(Time.timeScale + " " + AudioManager.Instance.VolumeSoundFX + " " + AudioManager.Instance.VolumeMusic);
            }
        };
        AlleTro.Bridge.IncentivizedAdDisplayListenerDelegate += watch;
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        List<bool> results = new List<bool>();
        try
        {
            ads.ShowFuelVideo(results.Add);
            Assert.Equal(new[] { true }, results);
            Assert.Equal(new[] { "0 0 0" }, whilePlaying);
            Assert.Equal((1f, 0f, 1f), (Time.timeScale, AudioManager.Instance.VolumeSoundFX, AudioManager.Instance.VolumeMusic));
            Assert.Contains("[Anal] AdsShowIncentivized: fuel", log.ToString());
            AlleTro.Bridge.IncentivizedAdDisplayListenerDelegate("incentivized_result_complete", "fuel");
            Assert.Equal(new[] { true }, results);

            // The fuel ad is used up: the show fails with a message and calls nothing back, and
            // its callback stays pending until a result comes, here an unfinished video.
            ads.ShowFuelVideo(results.Add);
            Assert.Contains("Video not available", log.ToString());
            Assert.Equal(new[] { true }, results);
            AlleTro.Bridge.IncentivizedAdDisplayListenerDelegate("incentivized_result_incomplete", "fuel");
            Assert.Equal(new[] { true, false }, results);
            // Only the completed view was sent to analytics.
            Assert.Equal(2, log.ToString().Split("AdsShowIncentivized").Length);

            // A show asked for while another ad plays is ignored.
            AlleTro.Bridge.IncentivizedAdDisplayListenerDelegate("show", "retry");
            ads.ShowRetryVideo(results.Add);
            AlleTro.Bridge.IncentivizedAdDisplayListenerDelegate("incentivized_result_complete", "retry");
            AlleTro.Bridge.IncentivizedAdDisplayListenerDelegate("hide", "retry");
            Assert.Equal(new[] { true, false }, results);
            Assert.Equal(1f, Time.timeScale);
        }
        finally
        {
            Console.SetOut(console);
            AlleTro.Bridge.IncentivizedAdDisplayListenerDelegate -= watch;
        }
    }
}
