// The start: plays the engine's part for the game's scripts. It builds one small scene in code, as a
// scene file would, plays frames and makes the calls that the rest of the game would make.
using System;
using System.Collections.Generic;
using UnityEngine;
using AlleTroPlatform.Audio;
using Game;
using Game.Behaviours;
using Game.Documents;
using Game.Managers;

/// <summary>
/// Runs each section in turn against shared static singletons, so managers and the profile made by
/// an earlier section are still there in later ones.
/// </summary>
public static class Program
{
    public static void Main()
    {
        ShowDocumentsAndProfile();
        ShowRaces();
        ShowCircuit();
        ShowNitroTokenAndDriftLaneLock();
        ShowCarFX();
        ShowAds();
    }

    private static void ShowDocumentsAndProfile()
    {
        Console.WriteLine("== Documents and profile");
        Console.WriteLine("Text_InGame_YouWon: " + GlobalConstants.Text_InGame_YouWon);
        // The first read of UserManager.Instance adds it to a new GameObject, and its Awake reads
        // User.json from the persistent data path or writes a new default profile there.
        User user = UserManager.Instance.User;
        // UserProgress is the sum of the user's TournamentsCompletedSteps entries.
        Console.WriteLine("Profile: " + user.Name + ", fuel " + user.Fuel + ", coins " + user.Coins + ", progress " + UserManager.Instance.UserProgress);
    }

    private static void ShowRaces()
    {
        Console.WriteLine("== Races");
        CarClass opponentClass = new CarClass { ClassId = "car_02" };
        TournamentRace random = TournamentRace.GetRandom(100, 1, opponentClass);
        Console.WriteLine("Random race: " + random.Race.RaceId + " (index " + random.RandomIndex + ")");

        // Each key matches its upgrade's ClassId, because GetCarGameValuesWithCurrentUpgrades
        // looks up UpgradesLevel by that id.
        CarClass userClass = new CarClass { ClassId = "car_01", Upgrades = new Dictionary<string, CarUpgrade>() };
        userClass.Upgrades.Add("engine", Upgrade("engine", 20f, 4f));
        userClass.Upgrades.Add("tires", Upgrade("tires", 5f, 1f));
        CarInstance userCar = new CarInstance { CarClass = userClass };
        // A level is an index into Levels, which Upgrade fills with three entries, so only 0 to 2
        // are valid; an upgrade with no key counts as 0.
        userCar.UpgradesLevel["engine"] = 2;
        userCar.UpgradesLevel["tires"] = 1;

        TournamentRace race = new TournamentRace("race_02", 200, 2, opponentClass)
        {
            UpgradesLimitHard = 2, UpgradesLimitMedium = 5, UpgradesLimitEasy = 10,
            EnemyOffsetImpossible = 20, EnemyOffsetHard = 10, EnemyOffsetMedium = 0, EnemyOffsetEasy = -10
        };
        race.GenerateTournamentOpponent(userCar);
        // Engine level 2 reads Levels[2] (speed 60, acceleration 12) and tires level 1 reads
        // Levels[1] (10, 2), giving max speed 70 and acceleration 14.
        CarGameValues user = userCar.GetCarGameValuesWithCurrentUpgrades();
        // Read from opponentClass only after GenerateTournamentOpponent has run on the race.
        CarGameValues opponent = new CarInstance { CarClass = opponentClass }.GetCarGameValuesWithCurrentUpgrades();
        // The total upgrades level here is 2 + 1 = 3.
        Console.WriteLine("Tournament opponent for " + userCar.GetTotalUpgradesLevel() + " upgrades: difficulty " + race.Race.Difficulty
            + ", max speed " + user.MaxSpeed + " -> " + opponent.MaxSpeed + ", acceleration " + user.Acceleration + " -> " + opponent.Acceleration);
    }

    /// <summary>
    /// An upgrade of three levels, each adding more than the one before.
    /// </summary>
    private static CarUpgrade Upgrade(string id, float maxSpeed, float acceleration)
    {
        CarUpgrade upgrade = new CarUpgrade { ClassId = id, Levels = new List<CarUpgradeLevel>() };
        for (int level = 1; level <= 3; level++)
        {
            // Level n sits at index n - 1 and scales the base by n: engine 20 and 4 gives speeds
            // 20, 40, 60 and accelerations 4, 8, 12, while handling is just n.
            upgrade.Levels.Add(new CarUpgradeLevel { GameValues = new CarGameValues { MaxSpeed = maxSpeed * level, Acceleration = acceleration * level, Handling = level } });
        }
        return upgrade;
    }

    private static void ShowCircuit()
    {
        Console.WriteLine("== Circuit");
        CircuitBehaviour circuit = Scene.Circuit(false);
        Console.WriteLine("Start and finish positions: " + circuit.TrackStartPos + ", " + circuit.TrackFinishPos + " of length " + circuit.Length);
        Vector3 position;
        Quaternion rotation;
        float direction;
        // Each EvaluateSplineNormalized call here passes a distance divided by Length, a fraction
        // of the track.
        circuit.EvaluateSplineNormalized(99.5f / circuit.Length, 10f, 0f, 0f, out position, out rotation, out direction);
        Console.WriteLine("On the bend: position " + position + ", rotation " + rotation + ", direction " + direction);
        Console.WriteLine("At the turn's begin from 80 within 20: " + circuit.IsCarAtTurnBeginDistance(80f, 20f, 0) + ", from 40: " + circuit.IsCarAtTurnBeginDistance(40f, 20f, 0));

        // The pose at the finish position places the finish box there, turned along the track.
        circuit.EvaluateSplineNormalized(circuit.TrackFinishPos / circuit.Length, 0f, 0f, 0f, out position, out rotation, out direction);
        // Scale 20 by 4 by 2 sizes the box collider of size one that Scene.FinishLine adds.
        FinishLineBehaviour finish = Scene.FinishLine(position, rotation, new Vector3(20, 4, 2));
        Vector3 atStart = circuit.EvaluateSplineNormalized(circuit.TrackStartPos / circuit.Length, 0f, 0f);
        // The first point is the box's own center; the second is the start position, 5% of the way
        // along rather than 95%.
        Console.WriteLine("Inside the finish: at " + position + " " + finish.IsPointInsideFinish(position) + ", at " + atStart + " " + finish.IsPointInsideFinish(atStart));
    }

    private static void ShowNitroTokenAndDriftLaneLock()
    {
        Console.WriteLine("== Nitro token and drift lane lock");
        GameObject arrowLeft, arrowRight;
        NitroTokenBehaviour token = Scene.NitroToken(out arrowLeft, out arrowRight);
        DriftLaneLockBehaviour laneLock = Scene.DriftLaneLock(true);
        Mesh laneMesh = laneLock.GetComponent<MeshFilter>().sharedMesh;
        // Mesh.triangles holds three vertex indices per triangle, hence the division by 3.
        Console.WriteLine("Drift lane lock: " + laneMesh.vertexCount + " vertices, " + laneMesh.triangles.Length / 3 + " triangles, at " + laneLock.transform.position);
        // Advances the engine by one frame time before any car distance is reported.
        Engine.Play(Engine.FrameTime);

        // The car at 35 units a second, told its distance to each as it approaches and passes.
        foreach (float distance in new[] { 50f, 30f, 10f, 1f, -3f, -10f, -25f })
        {
            token.NotifyCarDistance(distance, 35f, 0.5f);
            laneLock.NotifyCarDistance(distance, 35f, 0.5f);
            Console.WriteLine("Car at " + distance + ": token arrows " + arrowLeft.activeSelf + " at " + arrowLeft.transform.localPosition
                + ", material " + token.Renderer.sharedMaterial.name + "; lane lock shown " + laneLock.GetComponent<MeshRenderer>().enabled);
        }

        // The mesh is fetched before the hit so that its first vertex colour can be read right
        // after the hit and again after three seconds.
        Mesh tokenMesh = token.GetComponent<MeshFilter>().sharedMesh;
        token.Hit(token.transform.position, null, false);
        Console.WriteLine("Token hit: not hit yet " + token.Pressed + ", colour " + tokenMesh.colors32[0]);
        // Three seconds of play let whatever the hit started run on before the second reading.
        Engine.Play(3f);
        Console.WriteLine("After 3 s: not hit yet " + token.Pressed + ", colour " + tokenMesh.colors32[0]);
    }

    private static void ShowCarFX()
    {
        Console.WriteLine("== Car FX");
        ParticleSystem[] systems;
        // Scene.Car also adds the RaceManager whose Awake sets RaceManager.Instance, which every
        // Step below uses.
        Scene.Car(out systems);
        Engine.Play(Engine.FrameTime);

        // Each step invokes a RaceManager delegate field directly; a field with no handler is null
        // and the call would throw.
        Step("begin race", 0f, systems, () => RaceManager.Instance.OnBeginRace());
        // Player 0, the user, goes from combo 0 to 1 with nitro value 0.2, then 0.5 s are sampled.
        Step("combo 0 -> 1", 0.5f, systems, () => RaceManager.Instance.OnComboChange(0, true, 0, 1, 0.2f));
        // Only isStart is set, at track position 10 with drift angle 30, nitro 0.5 and uber nitro
        // 0.
        Step("drift starts with nitro", 0.2f, systems, () => RaceManager.Instance.OnDrift(0, true, true, false, false, 10f, 30f, 0f, 0.5f, 0f));
        Step("uber nitro on", 0.2f, systems, () => RaceManager.Instance.OnUberNitroStateChange(0, true, true));
        // Zero seconds gives a single sample, at +0.0 s, right after the event.
        Step("uber nitro off", 0f, systems, () => RaceManager.Instance.OnUberNitroStateChange(0, true, false));
    }

    /// <summary>
    /// Raises a race event, then prints which effects emit every 0.1 s for the given time.
    /// </summary>
    private static void Step(string name, float seconds, ParticleSystem[] systems, Action raise)
    {
        // The event is raised before the first sample, so +0.0 s shows its immediate effect.
        raise();
        Console.WriteLine(name + ":");
        // The 0.01 slack keeps the final sample even if the repeated 0.1f additions drift slightly
        // past the end; 0.5 s gives six samples, 0.0 to 0.5.
        for (float t = 0f; t <= seconds + 0.01f; t += 0.1f)
        {
            List<string> emitting = new List<string>();
            foreach (ParticleSystem system in systems)
            {
                if (system.emission.enabled)
                {
                    // Drops the field prefix, so _particleSystemNitroStart prints as NitroStart.
                    emitting.Add(system.gameObject.name.Replace("_particleSystem", ""));
                }
            }
            Console.WriteLine(string.Format("  +{0:0.0} s: {1}", t, emitting.Count == 0 ? "none" : string.Join(", ", emitting)));
            // Time advances only after printing, so each line shows the state at its own offset.
            Engine.Play(0.1f);
        }
    }

    private static void ShowAds()
    {
        Console.WriteLine("== Ads");
        AdsManager ads = AdsManager.Instance;
        Engine.Play(Engine.FrameTime);
        // The stub bridge calls this synchronously inside showHZIncentivizedAd, once per state:
        // show, incentivized_result_complete and hide for a fetched tag, failed otherwise; +=
        // keeps any handler already set.
        AlleTro.Bridge.IncentivizedAdDisplayListenerDelegate += (state, tag) =>
            Console.WriteLine("Ad " + tag + " " + state + ": time scale " + Time.timeScale + ", sound " + AudioManager.Instance.VolumeSoundFX + ", music " + AudioManager.Instance.VolumeMusic);
        ads.ShowFuelVideo(success => Console.WriteLine("Fuel video result: " + success));
        // Reads the time scale and volumes again once ShowFuelVideo returns, to compare with the
        // values printed during the ad.
        Console.WriteLine("After: time scale " + Time.timeScale + ", sound " + AudioManager.Instance.VolumeSoundFX + ", music " + AudioManager.Instance.VolumeMusic);
    }
}
