/*
 * An empty MonoBehaviour type, found on a GameObject by its type.
 */
using UnityEngine;

namespace Game.Behaviours
{
    public class PatternBehaviour : MonoBehaviour
    {
    }
}
