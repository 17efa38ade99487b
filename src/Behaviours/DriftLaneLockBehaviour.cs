/*
 * Builds and animates a flat guide strip laid along one side of a lane in a pattern. CreateNew
 * instantiates the prefab and places it between the lane's first and last vertex pairs. It then
 * parents the strip to the pattern and generates a mesh for this instance from the pairs of lane
 * vertices. NotifyCarDistance takes the car's signed distance and uses it to show or hide the
 * strip, slide and scale it, and fade its vertex colors. A lock-on distance is latched on the
 * car's first approach and cleared once the car is well past, and it fixes the range of that
 * animation for one pass.
 */
using UnityEngine;
using System.Collections.Generic;
using AlleTroPlatform.DesignPatterns;
using AlleTroPlatform.Instancing;
using AlleTroPlatform.UI;
using Game.Managers;

namespace Game.Behaviours
{
    public class DriftLaneLockBehaviour : MonoBehaviour
    {
        #region Variables Inspector (Private)

        [SerializeField]
        private float _arrowOffsetFar;
        [SerializeField]
        private float _thickness;

        private MeshRenderer _meshRenderer;

        private bool _isLeft;

        private Vector3 _position;
        
        private Color32[] _colors;

        private Mesh _mesh;

        /// <summary>
        /// Holds -1 until the car first comes within the speed-dependent lock-on distance. It then
        /// stays at that distance until the car is more than 20 units past.
        /// </summary>
        private float _carDistanceArrowsFar;

        #endregion

        #region Properties (Public)

        public Material MaterialTapGuide
        {
            set
            {
                GetComponent<Renderer>().sharedMaterial = value;
            }
        }

        public float TrackPos { get; set; }

        #endregion

        #region Static Methods
        /// <summary>
        /// From laneVertexIndexStart on, laneVertices holds pairs of points across the lane, and
        /// each pair becomes one row of the strip. A leading row pushed back by _thickness along
        /// the strip's forward comes first, so the mesh has 2 * (pairs + 1) vertices and two
        /// triangles per pair.
        /// </summary>
        public static DriftLaneLockBehaviour CreateNew(ScreenController screenController, PatternBehaviour pattern, string prefab, float trackPos, Quaternion rot, List<Vector3> laneVertices, int laneVertexIndexStart, float vertexSpacing, bool isLeftSide)
        {
            DriftLaneLockBehaviour driftLaneLock = Singleton<InstanceManager>.Instance.Instantiate(screenController.gameObject, null, prefab, false).GetComponent<DriftLaneLockBehaviour>();

            driftLaneLock.TrackPos = trackPos;

            // origin
            Vector3 o = (pattern.transform.TransformPoint(laneVertices[laneVertexIndexStart]) + pattern.transform.TransformPoint(laneVertices[laneVertexIndexStart + 1])) * 0.5f;
            // final
            Vector3 f = (pattern.transform.TransformPoint(laneVertices[laneVertices.Count-1]) + pattern.transform.TransformPoint(laneVertices[laneVertices.Count-2])) * 0.5f;

            // Position and rotation are set before parenting, and the InverseTransformPoint calls
            // below depend on this final pose.
            driftLaneLock.transform.position = (o + f) * 0.5f;
            driftLaneLock.transform.rotation = rot;
            driftLaneLock.transform.parent = pattern.transform;

            MeshFilter mf = driftLaneLock.GetComponent<MeshFilter>();
            List<Vector3> vertices = new List<Vector3>();
            List<Vector2> uvs = new List<Vector2>();
            List<int> triangles = new List<int>();

            driftLaneLock._mesh = new Mesh();

            // Integer division drops a trailing unpaired vertex, but f above always uses the last
            // two vertices.
            int iterations = (laneVertices.Count - laneVertexIndexStart) / 2;
            for (int i = 0; i < iterations; ++i)
            {
                Vector3 a = pattern.transform.TransformPoint(laneVertices[laneVertexIndexStart + i * 2]);
                Vector3 b = pattern.transform.TransformPoint(laneVertices[laneVertexIndexStart + i * 2 + 1]);
                Vector3 d = (b - a).normalized;

                // The V coordinate runs along the strip: 0 on the leading row and 1 on the last.
                // Example: spacing 2, thickness 0.5 and 4 pairs give 0.5 / 6.5 ≈ 0.08 for the
                // first pair and 6.5 / 6.5 = 1 for the last.
                float uvt = (vertexSpacing * i + driftLaneLock._thickness) / (vertexSpacing * (iterations - 1) + driftLaneLock._thickness);

                // A left strip runs from a point _thickness beyond a to the lane's midpoint, with
                // U from 0 to 0.5. A right strip runs from the midpoint to a point _thickness
                // beyond b, with U from 0.5 to 1. Each side therefore uses its own half of the
                // texture.
                if (isLeftSide)
                {
                    if (vertices.Count == 0)
                    {
                        // first row
                        Vector3 forward = driftLaneLock.transform.forward * driftLaneLock._thickness;
                        vertices.Add(a - d * driftLaneLock._thickness - forward);
                        vertices.Add((a + b) * 0.5f - forward);

                        uvs.Add(new Vector2(0f, 0f));
                        uvs.Add(new Vector2(0.5f, 0f));
                    }
                    // add two points more
                    vertices.Add(a - d * driftLaneLock._thickness);
                    vertices.Add((a + b) * 0.5f);
                    uvs.Add(new Vector2(0f, uvt));
                    uvs.Add(new Vector2(0.5f, uvt));
                }
                else
                {
                    if (vertices.Count == 0)
                    {
                        // first row
                        Vector3 forward = driftLaneLock.transform.forward * driftLaneLock._thickness;
                        vertices.Add((a + b) * 0.5f - forward);
                        vertices.Add(b + d * driftLaneLock._thickness - forward);

                        uvs.Add(new Vector2(0.5f, 0f));
                        uvs.Add(new Vector2(1f, 0f));
                    }
                    // add two points more
                    vertices.Add((a + b) * 0.5f);
                    vertices.Add(b + d * driftLaneLock._thickness);

                    uvs.Add(new Vector2(0.5f, uvt));
                    uvs.Add(new Vector2(1f, uvt));
                }

                // Joins the previous row (n-4, n-3) to the new row (n-2, n-1) with two triangles
                // in this winding.
                triangles.Add(vertices.Count - 2);
                triangles.Add(vertices.Count - 3);
                triangles.Add(vertices.Count - 4);

                triangles.Add(vertices.Count - 2);
                triangles.Add(vertices.Count - 1);
                triangles.Add(vertices.Count - 3);
            }

            driftLaneLock._colors = new Color32[vertices.Count];
            for (int i = 0; i < vertices.Count; i++)
            {
                // The vertices were built in world space. Converting them here makes the mesh
                // local to this strip.
                vertices[i] = driftLaneLock.transform.InverseTransformPoint(vertices[i]);
                driftLaneLock._colors[i] = new Color32(255, 255, 255, 255);
            }

            driftLaneLock._mesh.vertices = vertices.ToArray();
            driftLaneLock._mesh.uv = uvs.ToArray();
            driftLaneLock._mesh.triangles = triangles.ToArray();
            driftLaneLock._mesh.colors32 = driftLaneLock._colors;
            mf.sharedMesh = driftLaneLock._mesh;

            driftLaneLock._isLeft = isLeftSide;
            driftLaneLock._position = driftLaneLock.transform.localPosition;
            return driftLaneLock;
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// closestDistance is half the token size plus threshold. Past the latched far distance the
        /// strip is hidden. Between that distance and closestDistance, t runs from 1 down to 0.
        /// Within closestDistance on either side the strip rests at t = 0 and keeps its last
        /// colors. After that it is hidden, and beyond 20 units past the latch is cleared.
        /// </summary>
        public void NotifyCarDistance(float distance, float speed, float threshold)
        {
            if (_carDistanceArrowsFar < 0)
            {
                // Example: if speeds 10 to 30 map to distances 20 to 40, a speed of 20 latches 30
                // once the car is within 30.
                float speedFactor = Mathf.InverseLerp(DocumentManager.GlobalParameters.NitroLockOnMinSpeed, DocumentManager.GlobalParameters.NitroLockOnMaxSpeed, speed);
                float farDistance = Mathf.Lerp(DocumentManager.GlobalParameters.NitroLockOnMinDistance, DocumentManager.GlobalParameters.NitroLockOnMaxDistance, speedFactor);

                if (distance <= farDistance)
                {
                    _carDistanceArrowsFar = farDistance;
                }
            }

            float closestDistance = DocumentManager.GlobalParameters.PatternNitroTokenSize * 0.5f + threshold;
            if (distance > _carDistanceArrowsFar)
            {
                _meshRenderer.enabled = false;
            }
            else if (distance > closestDistance)
            {
                _meshRenderer.enabled = true;

                float t = (distance - closestDistance) / (_carDistanceArrowsFar - closestDistance);

                SetNormalizedDistance(t);
                // Alpha fades in over the first tenth of the approach: 0 at t = 1 and full at t ≤
                // 0.9. Brightness stays at 0.4 until t = 0.1 and reaches full at t = 0.05.
                SetColors(Mathf.InverseLerp(1f, 0.9f, t), 0.4f + 0.6f * Mathf.InverseLerp(0.1f, 0.05f, t));
            }
            else if (distance > -closestDistance)
            {
                _meshRenderer.enabled = true;

                SetNormalizedDistance(0);
            }
            else if (distance > -20)
            {
                _meshRenderer.enabled = false;
            }
            else
            {
                _meshRenderer.enabled = false;
                _carDistanceArrowsFar = -1;
            }
        }

        #endregion

        #region Private Methods

        private void Awake()
        {
            _carDistanceArrowsFar = -1f;
            _meshRenderer = GetComponent<MeshRenderer>();
        }

        /// <summary>
        /// Moves the strip by _arrowOffsetFar * t along its local +x (right strip) or -x (left
        /// strip) and the same amount along -z. It scales the strip from 1 at t = 0 to 2 at t = 1.
        /// </summary>
        private void SetNormalizedDistance(float t)
        {
            if (!_isLeft)
            {
                transform.localPosition = _position + transform.localRotation * Vector3.right * _arrowOffsetFar * t - transform.localRotation * Vector3.forward * _arrowOffsetFar * t;
            }
            else
            {
                transform.localPosition = _position - transform.localRotation * Vector3.right * _arrowOffsetFar * t - transform.localRotation * Vector3.forward * _arrowOffsetFar * t;
            }

            float v = Mathf.Lerp(1f, 2f, t);
            Vector3 scaleVec = new Vector3(v, v, v);
            transform.localScale = scaleVec;
        }

        /// <summary>
        /// Writes one color to every vertex, and reassigning colors32 pushes the change to the
        /// mesh. Both inputs come from InverseLerp, so they stay between 0 and 1 before the byte
        /// cast.
        /// </summary>
        private void SetColors(float tAlfa, float tValue)
        {
            byte alfa = (byte)(tAlfa * 255);
            byte value = (byte)(tValue * 255);
            Color32 c = new Color32(value, value, value, alfa);
            for (int i = 0; i < _colors.Length; i++)
            {
                _colors[i] = c;
            }
            _mesh.colors32 = _colors;
        }
        #endregion
    }
}
