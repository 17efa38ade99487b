using System.Linq;
using UnityEngine;
using Game.Behaviours;
using Xunit;

public class TrackTests
{
    private static void AssertClose(Vector3 expected, Vector3 actual)
    {
        Assert.Equal(expected.x, actual.x, 3);
        Assert.Equal(expected.y, actual.y, 3);
        Assert.Equal(expected.z, actual.z, 3);
    }

    [Fact]
    public void CircuitMeasuresItsSplineAndPlacesTheTrackOnIt()
    {
        // Each fresh circuit reads one value before anything has read its Length.
        Assert.Equal(12.071f, Scene.Circuit(false).TrackStartPos, 2);
        Assert.Equal(229.350f, Scene.Circuit(false).TrackFinishPos, 2);
        Assert.True(Scene.Circuit(false).HasTrackPosSurpassed(130f, 0.5f));
        Assert.True(Scene.Circuit(false).IsCarAtTurnBeginDistance(80f, 20f, 0));

        CircuitBehaviour circuit = Scene.Circuit(false);
        // 100 straight, then 100 * sqrt(2).
        Assert.Equal(241.421f, circuit.Length, 2);
        Assert.False(circuit.HasTrackPosSurpassed(110f, 0.5f));
        Assert.False(circuit.IsCarAtTurnBeginDistance(40f, 20f, 0));
    }

    [Fact]
    public void CircuitGivesThePoseAndTurnDirection()
    {
        Vector3 position;
        Quaternion rotation;
        float direction;
        CircuitBehaviour circuit = Scene.Circuit(false);

        // On the straight, looking 11 units ahead and still on it: no turn.
        circuit.EvaluateSplineNormalized(50f / circuit.Length, 10f, 0f, 0f, out position, out rotation, out direction);
        AssertClose(new Vector3(0, 0, 50), position);
        AssertClose(Vector3.forward, rotation * Vector3.forward);
        Assert.Equal(0f, direction);

        // Half a unit before the bend, looking past it: facing the point 1 unit ahead, a right turn.
        circuit.EvaluateSplineNormalized(99.5f / circuit.Length, 10f, 0f, 0f, out position, out rotation, out direction);
        AssertClose(new Vector3(0, 0, 99.5f), position);
        AssertClose(new Vector3(0.3827f, 0, 0.9239f), rotation * Vector3.forward);
        Assert.Equal(1f, direction);

        // A fresh circuit, whose Length nothing has read yet, looks ahead in the same way.
        Scene.Circuit(false).EvaluateSplineNormalized(0.4f, 10f, 0f, 0f, out position, out rotation, out direction);
        AssertClose(Vector3.forward, rotation * Vector3.forward);
        Assert.Equal(1f, direction);

        // Reversed, the track runs from the spline's end: 5 units before its finish it is 5 units
        // from the spline's start, and as nothing lies ahead the points behind give the direction.
        CircuitBehaviour reversed = Scene.Circuit(true);
        reversed.EvaluateSplineNormalized(1f - 5f / reversed.Length, 10f, 0f, 0f, out position, out rotation, out direction);
        AssertClose(new Vector3(0, 0, 5), position);
        AssertClose(-Vector3.forward, rotation * Vector3.forward);
        Assert.Equal(0f, direction);
    }

    [Fact]
    public void FinishLineTakesThePointInTheBoxSpace()
    {
        // A unit box turned a quarter about up and stretched 4 times along its own x, which now
        // runs along world z.
        FinishLineBehaviour finish = Scene.FinishLine(new Vector3(10, 0, 0), Quaternion.AngleAxis(90f, Vector3.up), new Vector3(4, 1, 1));
        Assert.True(finish.IsPointInsideFinish(new Vector3(10, 0, 1.5f)));
        Assert.False(finish.IsPointInsideFinish(new Vector3(11, 0, 0)));
    }

    [Fact]
    public void NitroTokenGuidesTheCarAndRevivesAfterAHit()
    {
        GameObject arrowLeft, arrowRight;
        NitroTokenBehaviour token = Scene.NitroToken(out arrowLeft, out arrowRight);
        Engine.Play(Engine.FrameTime);
        Mesh mesh = token.GetComponent<MeshFilter>().sharedMesh;

        // At 35 units a second the arrows show from 40 units and close in until 1.5: half the
        // token size plus the threshold.
        token.NotifyCarDistance(50f, 35f, 0.5f);
        Assert.False(arrowLeft.activeSelf);
        token.NotifyCarDistance(30f, 35f, 0.5f);
        Assert.True(arrowRight.activeSelf);
        float far = arrowLeft.transform.localPosition.x;
        Assert.Equal(-1f - 2f * 28.5f / 38.5f, far, 3);
        Assert.Equal(-far, arrowRight.transform.localPosition.x, 3);
        Assert.Equal(127, mesh.colors32[0].r);
        token.NotifyCarDistance(3f, 35f, 0.5f);
        Assert.True(arrowLeft.transform.localPosition.x > far);
        Assert.Equal(255, mesh.colors32[0].r);
        token.NotifyCarDistance(1f, 35f, 0.5f);
        Assert.Equal(-1f, arrowLeft.transform.localPosition.x, 3);
        token.NotifyCarDistance(-3f, 35f, 0.5f);
        Assert.False(arrowLeft.activeSelf);
        Assert.Equal("TokenSkipped", token.Renderer.sharedMaterial.name);

        token.Hit(Vector3.zero, null, false);
        Assert.False(token.Pressed);
        Assert.Equal(new Color32(127, 127, 127, 127), mesh.colors32[0]);
        token.NotifyCarDistance(30f, 35f, 0.5f);
        Assert.False(arrowLeft.activeSelf);
        Engine.Play(2.9f);
        Assert.False(token.Pressed);
        Engine.Play(0.2f);
        Assert.True(token.Pressed);
        Assert.Equal("Token", token.Renderer.sharedMaterial.name);
        Assert.Equal(new Color32(127, 127, 127, 255), mesh.colors32[0]);

        token.Hit(Vector3.zero, null, true);
        Engine.Play(3.5f);
        Assert.False(token.Pressed);
    }

    [Fact]
    public void DriftLaneLockBuildsItsStripAndShowsByDistance()
    {
        DriftLaneLockBehaviour left = Scene.DriftLaneLock(true);
        Mesh mesh = left.GetComponent<MeshFilter>().sharedMesh;
        // Between the first and last lane centres, (0, 0, 50) and (0, 0, 56).
        AssertClose(new Vector3(0, 0, 53), left.transform.position);
        // A row set back by the thickness, then one a lane row: its outer edge pushed out by the
        // thickness, and the lane centre.
        Assert.Equal(10, mesh.vertexCount);
        AssertClose(new Vector3(-3, 0, -4), mesh.vertices[0]);
        AssertClose(new Vector3(0, 0, -4), mesh.vertices[1]);
        AssertClose(new Vector3(-3, 0, 3), mesh.vertices[8]);
        Assert.Equal(new Vector2(0.5f, 0f), mesh.uv[1]);
        Assert.Equal(1f / 7f, mesh.uv[2].y, 5);
        Assert.Equal(new Vector2(0f, 1f), mesh.uv[8]);
        Assert.Equal(24, mesh.triangles.Length);
        Assert.Equal(new[] { 2, 1, 0, 2, 3, 1 }, mesh.triangles.Take(6));

        Mesh rightMesh = Scene.DriftLaneLock(false).GetComponent<MeshFilter>().sharedMesh;
        AssertClose(new Vector3(0, 0, -4), rightMesh.vertices[0]);
        AssertClose(new Vector3(3, 0, 3), rightMesh.vertices[9]);
        Assert.Equal(new Vector2(1f, 1f), rightMesh.uv[9]);

        MeshRenderer renderer = left.GetComponent<MeshRenderer>();
        left.NotifyCarDistance(50f, 35f, 0.5f);
        Assert.False(renderer.enabled);
        left.NotifyCarDistance(30f, 35f, 0.5f);
        Assert.True(renderer.enabled);
        float t = 28.5f / 38.5f;
        AssertClose(new Vector3(-2f * t, 0, 3f - 2f * t), left.transform.localPosition);
        Assert.Equal(1f + t, left.transform.localScale.x, 3);
        left.NotifyCarDistance(1f, 35f, 0.5f);
        AssertClose(new Vector3(0, 0, 3), left.transform.localPosition);
        left.NotifyCarDistance(-10f, 35f, 0.5f);
        Assert.False(renderer.enabled);
        // Less than 20 units past, the far distance of 40 is kept: 45 stays hidden at any speed.
        left.NotifyCarDistance(45f, 60f, 0.5f);
        Assert.False(renderer.enabled);
        // Further past it is forgotten: at 60 units a second it now shows from 60.
        left.NotifyCarDistance(-25f, 35f, 0.5f);
        left.NotifyCarDistance(45f, 60f, 0.5f);
        Assert.True(renderer.enabled);
    }
}
