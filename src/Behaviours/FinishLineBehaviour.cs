/*
 * Tells whether a world-space point lies inside the finish line's box collider, using the shared
 * PointInsideBox helper.
 */
using UnityEngine;
using Game.Managers;
using Game.Behaviours;

namespace Game.Behaviours
{
    using AlleTroPlatform.Utils;

    public class FinishLineBehaviour : MonoBehaviour
    {
        #region Variables Inspector (Private)

        [SerializeField]
        private BoxCollider _colliderFinishLine;

        #endregion

        #region Public Methods

        public bool IsPointInsideFinish(Vector3 point)
        {
            return AlleTroPlatform.Utils.Math.PointInsideBox(point, _colliderFinishLine);
        }

        #endregion
    }
}
