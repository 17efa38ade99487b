using System.Collections.Generic;
using UnityEngine;
using Game.Managers;
using Xunit;

public class CarFXTests
{
    private static List<string> Emitting(ParticleSystem[] systems)
    {
        List<string> emitting = new List<string>();
        foreach (ParticleSystem system in systems)
        {
            if (system.emission.enabled)
            {
                emitting.Add(system.gameObject.name.Replace("_particleSystem", ""));
            }
        }
        return emitting;
    }

    /// <summary>
    /// A car beside its race manager, after the frame in which it starts listening.
    /// </summary>
    private static RaceManager StartRace(out ParticleSystem[] systems)
    {
        Scene.Car(out systems);
        Engine.Play(Engine.FrameTime);
        return RaceManager.Instance;
    }

    [Fact]
    public void ComboChangesPlayTheirEffectAfterItsDelayForItsDuration()
    {
        ParticleSystem[] systems;
        RaceManager race = StartRace(out systems);
        Assert.Empty(Emitting(systems));

        // Another car's events.
        race.OnComboChange(1, false, 1, 0, 0f);
        race.OnUberNitroStateChange(1, false, true);
        Engine.Play(0.12f);
        Assert.Empty(Emitting(systems));

        race.OnComboChange(0, true, 0, 1, 0.2f);
        Engine.Play(0.06f);
        Assert.Empty(Emitting(systems));
        Engine.Play(0.1f);
        Assert.Equal(new[] { "NitroTokenGet" }, Emitting(systems));
        Engine.Play(0.3f);
        Assert.Empty(Emitting(systems));

        race.OnComboChange(0, true, 2, 1, 0f);
        Engine.Play(0.12f);
        Assert.Equal(new[] { "NitroTokenFail" }, Emitting(systems));
        Engine.Play(0.4f);
        race.OnComboChange(0, true, 0, 0, 0f);
        Engine.Play(0.12f);
        Assert.Equal(new[] { "NitroTokenFail" }, Emitting(systems));
    }

    [Fact]
    public void DriftConversionStopsInUberNitro()
    {
        ParticleSystem[] systems;
        RaceManager race = StartRace(out systems);

        race.OnDrift(0, true, true, false, false, 10f, 30f, 0f, 0.5f, 0f);
        Engine.Play(0.12f);
        Assert.Equal(new[] { "NitroConversion" }, Emitting(systems));
        race.OnDrift(0, true, false, false, true, 20f, 0f, 1f, 0.5f, 0f);
        Assert.Empty(Emitting(systems));

        race.OnDrift(0, true, true, false, false, 30f, 30f, 0f, 0.5f, 0f);
        Engine.Play(0.12f);
        race.OnUberNitroStateChange(0, true, true);
        Assert.Empty(Emitting(systems));
        race.OnDrift(0, true, true, false, false, 40f, 30f, 0f, 0.5f, 0f);
        race.OnComboChange(0, true, 0, 1, 0f);
        Engine.Play(0.12f);
        Assert.Equal(new[] { "NitroTokenGetInUber", "NitroStart" }, Emitting(systems));
        race.OnUberNitroStateChange(0, true, false);
        Assert.Equal(new[] { "NitroTokenGetInUber" }, Emitting(systems));

        race.OnUberNitroStateChange(0, false, true);
        Engine.Play(0.12f);
        Assert.Equal(new[] { "NitroTokenGetInUber", "NitroStartSlow" }, Emitting(systems));
        race.OnBeginRace();
        Assert.Empty(Emitting(systems));
        race.OnComboChange(0, true, 0, 1, 0f);
        Engine.Play(0.12f);
        Assert.Equal(new[] { "NitroTokenGet" }, Emitting(systems));
    }
}
