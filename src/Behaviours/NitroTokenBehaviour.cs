/*
 * Drives a nitro token's hit state and its two proximity guide arrows. Awake caches this
 * instance's copies of the token and arrow meshes and fills white vertex-color arrays. Hit
 * disables the collider and dims the token; unless consumeMode is set, Revive restores it three
 * seconds later. While the collider is enabled and proximity is on, NotifyCarDistance latches a
 * lock-on distance that depends on speed. From the car's signed distance it then spreads, scales
 * and fades the arrows, brightens the token, and shows the skipped material once the car has
 * passed.
 */
using UnityEngine;
using System.Collections.Generic;
using Game.Managers;

namespace Game.Behaviours
{
    public class NitroTokenBehaviour : MonoBehaviour
    {
        [SerializeField]
        private bool _useProximity;
        [SerializeField]
        private float _arrowOffsetFar;

        [SerializeField]
        private MeshRenderer _meshRenderer;

        [SerializeField]
        private Material _materialSkipped;
        [SerializeField]
        private GameObject _arrowLeft;
        [SerializeField]
        private GameObject _arrowRight;

        private Vector3 _posArrowLeft;
        private Vector3 _posArrowRight;

        private Mesh _meshToken;
        private Mesh _meshGuideLeft;
        private Mesh _meshGuideRight;

        private Color32[] _colorsToken;
        private Color32[] _colorsGuideLeft;
        private Color32[] _colorsGuideRight;

        private Material _materialNormal;

        /// <summary>
        /// Holds -1 until the car comes within the lock-on distance. Revive resets it, and so does
        /// the car getting more than 6 units past.
        /// </summary>
        private float _carDistanceArrowsFar;

        #region Properties (Public)
        public int Index { get; set; }
        public float TrackPos { get; set; }

        public MeshRenderer Renderer
        {
            get { return _meshRenderer; }
        }

        /// <summary>
        /// A token that is showing _materialSkipped keeps it. The new material is stored and
        /// applied when the token returns to normal.
        /// </summary>
        public Material Material
        {
            set
            {
                _materialNormal = value;
                if (Renderer.sharedMaterial != _materialSkipped)
                {
                    Renderer.sharedMaterial = value;
                }
            }
        }

        public Material MaterialTapGuide
        {
            set
            {
                _arrowLeft.GetComponent<Renderer>().sharedMaterial = value;
                _arrowRight.GetComponent<Renderer>().sharedMaterial = value;
            }
        }

        private Collider _collider;

        /// <summary>
        /// True while the collider is enabled: from Start or Revive until Hit.
        /// </summary>
        public bool Pressed { get { return _collider.enabled; } }

        #endregion

        void Awake()
        {
            _collider = gameObject.GetComponent<MeshCollider>();
            
            _posArrowLeft = _arrowLeft.transform.localPosition;
            _posArrowRight = _arrowRight.transform.localPosition;

            // MeshFilter.mesh returns this renderer's own copy, so vertex-color changes stay on
            // this token.
            _meshToken = gameObject.GetComponent<MeshFilter>().mesh;
            _meshGuideLeft = _arrowLeft.GetComponent<MeshFilter>().mesh;
            _meshGuideRight = _arrowRight.GetComponent<MeshFilter>().mesh;

            List<Color32> c = new List<Color32>();
            for (int i = 0; i < _meshToken.vertexCount; i++)
            {
                c.Add(new Color32(255, 255, 255, 255));
            }
            _colorsToken = c.ToArray();

            c.Clear();
            for (int i = 0; i < _meshGuideLeft.vertexCount; i++)
            {
                c.Add(new Color32(255, 255, 255, 255));
            }
            _colorsGuideLeft = c.ToArray();
            // Both guide arrays are sized from the left arrow's vertex count, so the right arrow's
            // mesh needs the same count.
            _colorsGuideRight = c.ToArray();

            _materialNormal = _meshRenderer.sharedMaterial;
            _carDistanceArrowsFar = -1f;
        }

        void Start()
        {
            _collider.enabled = true;

            _arrowLeft.SetActive(false);
            _arrowRight.SetActive(false);
            SetTokenColors(1f, 0.5f);
        }

        #region Public Methods
        public void Hit(Vector3 position, CarBehaviour car, bool consumeMode)
        {
            _collider.enabled = false;
            SetTokenColors(0.5f, 0.5f);

            _arrowLeft.SetActive(false);
            _arrowRight.SetActive(false);

            // Revive is invoked by name after 3 seconds, so its name must stay in step with this
            // string. In consume mode the token stays hit.
            if (!consumeMode)
            {
                Invoke("Revive", 3f);
            }
        }

        public void Revive()
        {
            _collider.enabled = true;
            SetTokenColors(1f, 0.5f);

            gameObject.SetActive(true);
            _arrowLeft.SetActive(false);
            _arrowRight.SetActive(false);

            _meshRenderer.sharedMaterial = _materialNormal;
            _carDistanceArrowsFar = -1f;
        }

        public void NotifyCarDistance(float distance, float speed, float threshold)
        {
            // Hit, inactive or non-proximity tokens ignore distance updates, so the latch stays as
            // it is until Revive.
            if(!_useProximity || !this.gameObject.activeSelf || !_collider.enabled) { return; }

            if (_carDistanceArrowsFar < 0)
            {
                float speedFactor = Mathf.InverseLerp(DocumentManager.GlobalParameters.NitroLockOnMinSpeed, DocumentManager.GlobalParameters.NitroLockOnMaxSpeed, speed);
                float farDistance = Mathf.Lerp(DocumentManager.GlobalParameters.NitroLockOnMinDistance, DocumentManager.GlobalParameters.NitroLockOnMaxDistance, speedFactor);

                if (distance <= farDistance)
                {
                    _carDistanceArrowsFar = farDistance;
                }
            }

            // Past the latch the arrows hide. From the latch to closestDistance, t falls from 1 to
            // 0: the arrows spread, scale and fade in, and the token brightens from 0.5 to full
            // between t = 0.1 and 0.05. Within closestDistance on either side the arrows rest at t
            // = 0. Up to 6 units past, the token shows _materialSkipped. Beyond that the normal
            // material returns and the latch clears.
            float closestDistance = DocumentManager.GlobalParameters.PatternNitroTokenSize * 0.5f + threshold;
            if (distance > _carDistanceArrowsFar)
            {
                _arrowLeft.SetActive(false);
                _arrowRight.SetActive(false);
            }
            else if (distance > closestDistance)
            {
                _arrowLeft.SetActive(true);
                _arrowRight.SetActive(true);
                _meshRenderer.sharedMaterial = _materialNormal;

                float t = (distance - closestDistance) / (_carDistanceArrowsFar - closestDistance);
                
                SetArrowNormalizedDistance(t);
                SetArrowsColors(Mathf.InverseLerp(1f, 0.9f, t), 0.4f + 0.6f * Mathf.InverseLerp(0.1f, 0.05f, t));
                SetTokenColors(1f, 0.5f + 0.5f * Mathf.InverseLerp(0.1f, 0.05f, t));
            }
            else if (distance > -closestDistance)
            {
                _arrowLeft.SetActive(true);
                _arrowRight.SetActive(true);

                SetArrowNormalizedDistance(0);
            }
            else if (distance > -6)
            {
                _arrowLeft.SetActive(false);
                _arrowRight.SetActive(false);
                _meshRenderer.sharedMaterial = _materialSkipped;
            }
            else
            {
                _arrowLeft.SetActive(false);
                _arrowRight.SetActive(false);
                _meshRenderer.sharedMaterial = _materialNormal;
                _carDistanceArrowsFar = -1;
            }
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Pushes the arrows apart along local x by _arrowOffsetFar * t each and scales both from 1
        /// to 2. At t = 0 they sit at the positions cached in Awake.
        /// </summary>
        private void SetArrowNormalizedDistance(float t)
        {
            _arrowLeft.transform.localPosition = _posArrowLeft - Vector3.right * _arrowOffsetFar * t;
            _arrowRight.transform.localPosition = _posArrowRight + Vector3.right * _arrowOffsetFar * t;

            float v = Mathf.Lerp(1f, 2f, t);
            Vector3 scaleVec = new Vector3(v, v, v);

            _arrowLeft.transform.localScale = scaleVec;
            _arrowRight.transform.localScale = scaleVec;
        }

        #region Mesh Colors

        /// <summary>
        /// The right array is written in the same loop using the left array's length, which relies
        /// on the equal vertex counts set up in Awake.
        /// </summary>
        private void SetArrowsColors(float tAlfa, float tValue)
        {
            byte alfa = (byte)(tAlfa * 255);
            byte value = (byte)(tValue * 255);
            Color32 c = new Color32(value, value, value, alfa);
            for (int i = 0; i < _colorsGuideLeft.Length; i++)
            {
                _colorsGuideLeft[i] = c;
                _colorsGuideRight[i] = c;
            }
            _meshGuideLeft.colors32 = _colorsGuideLeft;
            _meshGuideRight.colors32 = _colorsGuideRight;
        }

        private void SetTokenColors(float tAlfa, float tValue)
        {
            byte alfa = (byte)(tAlfa * 255);
            byte value = (byte)(tValue * 255);
            Color32 c = new Color32(value, value, value, alfa);
            for (int i = 0; i < _colorsToken.Length; i++)
            {
                _colorsToken[i] = c;
            }
            _meshToken.colors32 = _colorsToken;
        }
        #endregion

        #endregion
    }
}
