/*
 * An empty MonoBehaviour type, attachable to a camera GameObject.
 */
using UnityEngine;

namespace Game.Behaviours
{
    public class RaceCameraBehaviour : MonoBehaviour
    {
    }
}
