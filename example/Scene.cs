// The scene, built in code as a scene file would be: GameObjects with the behaviours and components
// that they look up, blank placeholder meshes and materials, and inspector values set by
// reflection. The example and the tests both build their objects here.
using System.Collections.Generic;
using UnityEngine;
using AlleTroPlatform.Instancing;
using AlleTroPlatform.UI;
using Game;
using Game.Behaviours;
using Game.Managers;

public static class Scene
{
    /// <summary>
    /// CarFXBehaviour's effect fields, one particle system each.
    /// </summary>
    public static readonly string[] Effects = { "_particleSystemNitroTokenGet", "_particleSystemNitroTokenFail", "_particleSystemNitroTokenGetInUber", "_particleSystemNitroConversion", "_particleSystemNitroStart", "_particleSystemNitroStartSlow" };

    /// <summary>
    /// A circuit along a spline that runs 100 units straight, then bends right for 141.42 more,
    /// with one turn whose begin box lies just before the bend. It starts at 5% and finishes at
    /// 95% of the length.
    /// </summary>
    public static CircuitBehaviour Circuit(bool isReverse)
    {
        MegaShapeArc shape = new GameObject("Shape").AddComponent<MegaShapeArc>();
        MegaSpline spline = new MegaSpline();
        spline.knots.Add(new MegaKnot { p = new Vector3(0, 0, 0) });
        spline.knots.Add(new MegaKnot { p = new Vector3(0, 0, 100) });
        spline.knots.Add(new MegaKnot { p = new Vector3(100, 0, 200), twist = 10f });
        shape.splines.Add(spline);

        GameObject turnObject = new GameObject("Turn");
        turnObject.SetActive(false);
        BoxCollider turnBegin = turnObject.AddComponent<BoxCollider>();
        turnBegin.size = new Vector3(10, 2, 10);
        turnObject.transform.position = new Vector3(0, 0, 95);
        Inspector.Set(turnObject.AddComponent<TurnBehaviour>(), "_begin", turnBegin);
        turnObject.SetActive(true);

        GameObject circuitObject = new GameObject("Circuit");
        circuitObject.SetActive(false);
        CircuitBehaviour circuit = circuitObject.AddComponent<CircuitBehaviour>();
        Inspector.Set(circuit, "_name", "Circuit_02");
        Inspector.Set(circuit, "_shape", shape);
        Inspector.Set(circuit, "_isReverse", isReverse);
        Inspector.Set(circuit, "_splineStartPercentage", 5f);
        Inspector.Set(circuit, "_splineFinishPercentage", 95f);
        Inspector.SetArray(circuit, "_turns", turnObject.GetComponent<TurnBehaviour>());
        circuitObject.SetActive(true);
        return circuit;
    }

    /// <summary>
    /// A finish line whose box collider (of size one) is placed, turned and scaled by its transform.
    /// </summary>
    public static FinishLineBehaviour FinishLine(Vector3 position, Quaternion rotation, Vector3 scale)
    {
        GameObject finishObject = new GameObject("FinishLine");
        finishObject.SetActive(false);
        finishObject.transform.position = position;
        finishObject.transform.rotation = rotation;
        finishObject.transform.localScale = scale;
        FinishLineBehaviour finish = finishObject.AddComponent<FinishLineBehaviour>();
        Inspector.Set(finish, "_colliderFinishLine", finishObject.AddComponent<BoxCollider>());
        finishObject.SetActive(true);
        return finish;
    }

    /// <summary>
    /// A nitro token that reacts to the car's proximity, with its two arrows 1 unit to each side.
    /// </summary>
    public static NitroTokenBehaviour NitroToken(out GameObject arrowLeft, out GameObject arrowRight)
    {
        GameObject tokenObject = MeshObject("NitroToken", new Material { name = "Token" });
        tokenObject.SetActive(false);
        tokenObject.AddComponent<MeshCollider>();
        arrowLeft = MeshObject("ArrowLeft", null);
        arrowRight = MeshObject("ArrowRight", null);
        arrowLeft.transform.parent = tokenObject.transform;
        arrowRight.transform.parent = tokenObject.transform;
        arrowLeft.transform.localPosition = new Vector3(-1, 0, 0);
        arrowRight.transform.localPosition = new Vector3(1, 0, 0);
        NitroTokenBehaviour token = tokenObject.AddComponent<NitroTokenBehaviour>();
        Inspector.Set(token, "_useProximity", true);
        Inspector.Set(token, "_arrowOffsetFar", 2f);
        Inspector.Set(token, "_meshRenderer", tokenObject.GetComponent<MeshRenderer>());
        Inspector.Set(token, "_materialSkipped", new Material { name = "TokenSkipped" });
        Inspector.Set(token, "_arrowLeft", arrowLeft);
        Inspector.Set(token, "_arrowRight", arrowRight);
        tokenObject.SetActive(true);
        return token;
    }

    /// <summary>
    /// A drift lane lock made by the pattern from the "Pattern/DriftLaneLock" prefab, beside a
    /// lane of four rows 2 units apart and 4 units wide, with the pattern at (0, 0, 50).
    /// </summary>
    public static DriftLaneLockBehaviour DriftLaneLock(bool isLeftSide)
    {
        InstanceManager.Instance.SetPrefab(GlobalConstants.PatternDriftLaneLockPrefab, () =>
        {
            GameObject prefab = new GameObject("DriftLaneLock");
            prefab.SetActive(false);
            prefab.AddComponent<MeshFilter>();
            prefab.AddComponent<MeshRenderer>();
            DriftLaneLockBehaviour behaviour = prefab.AddComponent<DriftLaneLockBehaviour>();
            Inspector.Set(behaviour, "_arrowOffsetFar", 2f);
            Inspector.Set(behaviour, "_thickness", 1f);
            prefab.SetActive(true);
            return prefab;
        });
        ScreenController screen = new GameObject("Screen").AddComponent<ScreenController>();
        PatternBehaviour pattern = new GameObject("Pattern").AddComponent<PatternBehaviour>();
        pattern.transform.position = new Vector3(0, 0, 50);
        List<Vector3> laneVertices = new List<Vector3>();
        for (int i = 0; i < 4; i++)
        {
            laneVertices.Add(new Vector3(-2, 0, i * 2));
            laneVertices.Add(new Vector3(2, 0, i * 2));
        }
        return DriftLaneLockBehaviour.CreateNew(screen, pattern, GlobalConstants.PatternDriftLaneLockPrefab, 50f, Quaternion.identity, laneVertices, 0, 2f, isLeftSide);
    }

    /// <summary>
    /// A race manager and a car of player index 0 whose effects each start 0.1 s after they are
    /// played and emit for 0.3 s; systems holds them in the order of Effects.
    /// </summary>
    public static CarFXBehaviour Car(out ParticleSystem[] systems)
    {
        new GameObject("RaceManager").AddComponent<RaceManager>();
        GameObject car = new GameObject("Car");
        car.SetActive(false);
        CarFXBehaviour fx = car.AddComponent<CarFXBehaviour>();
        systems = new ParticleSystem[Effects.Length];
        for (int i = 0; i < Effects.Length; i++)
        {
            systems[i] = new GameObject(Effects[i]).AddComponent<ParticleSystem>();
            Inspector.SetArray(fx, Effects[i], Inspector.New(typeof(CarFXBehaviour), "ParticleSystemConfig", "particleSystem", systems[i], "startDelay", 0.1f, "duration", 0.3f));
        }
        car.SetActive(true);
        return fx;
    }

    private static GameObject MeshObject(string name, Material material)
    {
        GameObject meshObject = new GameObject(name);
        // A blank placeholder mesh of four vertices.
        meshObject.AddComponent<MeshFilter>().sharedMesh = new Mesh { vertices = new[] { new Vector3(-1, 0, -1), new Vector3(1, 0, -1), new Vector3(-1, 0, 1), new Vector3(1, 0, 1) } };
        meshObject.AddComponent<MeshRenderer>().sharedMaterial = material;
        return meshObject;
    }
}
