using UnityEngine;

namespace Game.Behaviours
{
    /// <summary>
    /// A turn of the circuit; Begin is the box where it begins.
    /// </summary>
    public class TurnBehaviour : MonoBehaviour
    {
        #region Variables Inspector (Private)

        [SerializeField]
        private BoxCollider _begin;

        #endregion

        #region Properties (Public)

        public BoxCollider Begin
        {
            get { return _begin; }
        }

        #endregion
    }
}
