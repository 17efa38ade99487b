// Stand-in for the third-party spline asset (MegaShapeArc): a spline through its knots, taken as
// straight lines between them, in the shape's local space.
using System.Collections.Generic;
using UnityEngine;

public class MegaShapeArc : MonoBehaviour
{
    public List<MegaSpline> splines = new List<MegaSpline>();
}

public class MegaKnot
{
    public Vector3 p;
    /// <summary>
    /// Degrees of roll at this knot.
    /// </summary>
    public float twist;
}

public class MegaSpline
{
    public List<MegaKnot> knots = new List<MegaKnot>();
    public bool closed;

    /// <summary>
    /// The sum of the distances between steps + 1 samples taken at even fractions of the length.
    /// </summary>
    public float CalcLength(int steps)
    {
        int knot = 0;
        float length = 0f;
        Vector3 last = Interpolate(0f, true, ref knot);
        for (int i = 1; i <= steps; i++)
        {
            Vector3 p = Interpolate((float)i / steps, true, ref knot);
            length += (p - last).magnitude;
            last = p;
        }
        return length;
    }

    /// <summary>
    /// The point at fraction alpha of the length along the knots (a closed spline wraps, an open
    /// one clamps), the index of the knot it follows, and the twist between the two knots. The
    /// point is always taken by length, whatever type is.
    /// </summary>
    public Vector3 Interpolate(float alpha, bool type, ref int knot, ref float twist)
    {
        int segments = closed ? knots.Count : knots.Count - 1;
        float total = 0f;
        for (int i = 0; i < segments; i++)
        {
            total += SegmentLength(i);
        }
        float d = (closed ? Mathf.Repeat(alpha, 1f) : Mathf.Clamp01(alpha)) * total;
        for (knot = 0; knot < segments - 1 && d > SegmentLength(knot); knot++)
        {
            d -= SegmentLength(knot);
        }
        MegaKnot a = knots[knot];
        MegaKnot b = knots[(knot + 1) % knots.Count];
        float t = Mathf.Clamp01(d / SegmentLength(knot));
        twist = a.twist + (b.twist - a.twist) * t;
        return a.p + (b.p - a.p) * t;
    }

    public Vector3 Interpolate(float alpha, bool type, ref int knot)
    {
        float twist = 0f;
        return Interpolate(alpha, type, ref knot, ref twist);
    }

    private float SegmentLength(int i)
    {
        return (knots[(i + 1) % knots.Count].p - knots[i].p).magnitude;
    }
}
