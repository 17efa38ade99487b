/*
 * An empty MonoBehaviour type that can be added to GameObjects.
 */
using UnityEngine;

namespace Game.Behaviours
{
    public class CarBehaviour : MonoBehaviour
    {
    }
}
