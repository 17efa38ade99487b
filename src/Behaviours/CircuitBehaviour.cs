/*
 * Holds a circuit's inspector settings and turns normalized positions along the first spline of
 * its shape into world positions, orientations and bend directions. Track positions are distances
 * along the spline, and dividing one by Length gives the normalized value that the spline
 * functions take. Length measures the spline once and caches the result, and every position helper
 * divides by it. IsReverse mirrors the normalized position so travel runs from the spline's end
 * toward its start. IsLoop wraps positions that go past either end.
 */
using UnityEngine;
using AlleTroPlatform.Utils;

namespace Game.Behaviours
{
    public class CircuitBehaviour : MonoBehaviour
    {
        #region Variables Inspector (Public)

        [SerializeField]
        private string _name;
        [SerializeField]
        private RaceCameraBehaviour _camera;
        [SerializeField]
        private MegaShapeArc _shape;
        [SerializeField]
        private bool _isReverse;
        [SerializeField]
        private bool _isLoop;
        [SerializeField]
        private float _splineStartPercentage;
        [SerializeField]
        private float _splineFinishPercentage;
        [SerializeField]
        private TurnBehaviour[] _turns;

        #endregion

        #region Properties (Public)

        public string Name
        {
            get { return _name; }
        }

        public RaceCameraBehaviour CircuitCamera
        {
            get { return _camera; }
        }

        public MegaShapeArc Shape
        {
            get { return _shape; }
        }

        public bool IsReverse
        {
            get { return _isReverse; }
        }

        public bool IsLoop
        {
            get { return _isLoop; }
        }

        /// <summary>
        /// -1 marks the value as not yet computed. Only the Length getter fills it, so every
        /// reader goes through Length.
        /// </summary>
        private float _length = -1;
        /// <summary>
        /// Measured from the first spline only, with 10000 passed to CalcLength. Later changes to
        /// the shape do not update the cached value.
        /// </summary>
        public float Length
        {
            get
            {
                if (_length < 0)
                {
                    _length = _shape.splines[0].CalcLength(10000);
                }
                return _length;
            }
        }

        public float SplineStartPercentage
        {
            get { return _splineStartPercentage; }
        }

        public float SplineFinishPercentage
        {
            get { return _splineFinishPercentage; }
        }

        /// <summary>
        /// Example: a start percentage of 5 on a spline of length 2000 gives 5 * 0.01 * 2000 = 100.
        /// </summary>
        public float TrackStartPos
        {
            get { return _splineStartPercentage * 0.01f * Length;  }
        }

        public float TrackFinishPos
        {
            get { return _splineFinishPercentage * 0.01f * Length; }
        }

        public TurnBehaviour[] Turns
        {
            get { return _turns; }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Samples 10 centerline points from carTrackPos + distance back to carTrackPos, farthest
        /// first. Returns true as soon as one point, raised 0.5 up, lies inside the turn's Begin
        /// box. Example: distance 90 tests offsets 90, 80, down to 0. turnIndex must be a valid
        /// index into Turns.
        /// </summary>
        public bool IsCarAtTurnBeginDistance(float carTrackPos, float distance, int turnIndex)
        {
            const int steps = 10;
            for (int i = 0; i < steps; ++i)
            {
                float t = 1f - (float)i / (steps - 1);
                Vector3 carPos = EvaluateSplineNormalized((carTrackPos + distance * t) / Length, 0, 0);
                if (Math.PointInsideBox(carPos + Vector3.up * 0.5f, _turns[turnIndex].Begin))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// t is normalized, not a distance. Example: trackPos 1500 on a length of 2000 gives 0.75,
        /// which has surpassed t = 0.7.
        /// </summary>
        public bool HasTrackPosSurpassed(float trackPos, float t)
        {
            if (trackPos / Length >= t)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Samples the point at t and two points further along the direction of travel. t3 lies one
        /// unit ahead and sets the heading. t2 lies 1 + directionDistance units ahead and shows
        /// which way the track bends. With IsReverse both offsets are negative after t is mirrored,
        /// so "ahead" follows the reversed direction.
        /// </summary>
        public void EvaluateSplineNormalized(float t, float directionDistance, float rightOffset, float upOffset, out Vector3 position, out Quaternion rotation, out float direction)
        {
            if (_isLoop)
            {
                t = Mathf.Repeat(t, 1f);
            }

            int knot = 0;
            float twist = 0f;

            float d1 = (1f + directionDistance) * ReverseFactor;
            float d2 = 1f * ReverseFactor;

            // Mirroring happens after loop wrapping and the result is clamped, so on an open
            // circuit any position past either end lands on the end point.
            t = Mathf.Clamp01(ReverseFactor < 0 ? 1f - t : t);
           
            float t2 = t + d1 / Length;
            float t3 = t + d2 / Length;

            if (_isLoop)
            {
                t2 = Mathf.Repeat(t2, 1f);
                t3 = Mathf.Repeat(t3, 1f);
            }

            Vector3 dir = Vector3.forward;

            Vector3 pos1 = _shape.splines[0].Interpolate(t, true, ref knot, ref twist);

            // in world space
            pos1 = _shape.transform.TransformPoint(pos1);

            float dirY = 0;

            // When the forward sample falls outside the spline (on a loop, only when it wraps to
            // exactly 0), the same offsets are taken behind t. The heading then comes from the
            // point one unit back toward t.
            if (t2 >= 1f || t2 <= 0f)
            {
                // ultimo punto
                // para no utilizar t2
                float t05 = t - d1 / Length;
                float t06 = t - d2 / Length;

                Vector3 pos05 = _shape.splines[0].Interpolate(t05, true, ref knot);
                Vector3 pos06 = _shape.splines[0].Interpolate(t06, true, ref knot);
                Vector3 pos07 = _shape.splines[0].Interpolate((t05 + t) * 0.5f, true, ref knot);

                // in world space
                pos05 = _shape.transform.TransformPoint(pos05);
                pos06 = _shape.transform.TransformPoint(pos06);
                pos07 = _shape.transform.TransformPoint(pos07);

                dir = (pos1 - pos06).normalized;

                dirY = Vector3.Cross(pos1 - pos05, pos07 - pos05).y;
            }
            else
            {
                Vector3 pos2 = _shape.splines[0].Interpolate(t2, true, ref knot);
                Vector3 pos3 = _shape.splines[0].Interpolate(t3, true, ref knot);
                Vector3 pos3_5 = _shape.splines[0].Interpolate((t2 + t) * 0.5f, true, ref knot);

                // in world space
                pos2 = _shape.transform.TransformPoint(pos2);
                pos3 = _shape.transform.TransformPoint(pos3);
                pos3_5 = _shape.transform.TransformPoint(pos3_5);

                dir = (pos3 - pos1).normalized;

                dirY = Vector3.Cross(pos2 - pos1, pos3_5 - pos1).y;
            }

            // For dir = (0,0,1) this gives (-1,0,0), so a positive rightOffset moves toward -x.
            // With no twist, up comes out as (0,1,0).
            Vector3 right = Vector3.Cross(dir, Vector3.up);
            // The twist returned by Interpolate is used directly as degrees of roll around dir.
            Quaternion twistRotation = Quaternion.AngleAxis(twist, dir);

            right = twistRotation * right;

            var up = Vector3.Cross(right, dir);

            position = pos1 + right * rightOffset + up * upOffset;
            rotation = Quaternion.LookRotation(dir, up);

            if (rotation.x == 0 && rotation.y == 0 && rotation.z == 0 && rotation.w == 0)
            {
            }

            // The sign of the cross product's y gives the bend side: a negative y yields 1, a
            // positive y yields -1, and a near-zero value, as on a straight section, yields 0.
            if (Mathf.Approximately(dirY, 0))
            {
                direction = 0;
            }
            else
            {
                direction = dirY < 0 ? 1 : -1;
            }
        }

        /// <summary>
        /// Returns only the position, with no extra direction distance.
        /// </summary>
        public Vector3 EvaluateSplineNormalized(float t, float rightOffset, float upOffset)
        {
            Vector3 position;
            Quaternion rotation;
            float direction;
            EvaluateSplineNormalized(t, 0, rightOffset, upOffset, out position, out rotation, out direction);
            return position;
        }

        private float ReverseFactor
        {
            get { return _isReverse ? -1 : 1; }
        }

        #endregion
    }
}
