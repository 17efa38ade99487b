// Stand-in for the maker's platform library (AlleTroPlatform), which is not published: only the
// members that the game's scripts call, written from those calls.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace AlleTroPlatform.DesignPatterns
{
    /// <summary>
    /// The one instance of T, made on its own GameObject on the first read.
    /// </summary>
    public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        private static T _instance;

        public static T Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new GameObject(typeof(T).Name).AddComponent<T>();
                }
                return _instance;
            }
        }
    }
}

namespace AlleTroPlatform.Audio
{
    public class AudioManager : DesignPatterns.Singleton<AudioManager>
    {
        public float VolumeSoundFX { get; set; } = 1f;
        public float VolumeMusic { get; set; } = 1f;
    }
}

namespace AlleTroPlatform.Instancing
{
    /// <summary>
    /// Makes instances of prefabs by path. Prefabs are engine assets, so the scene code hands in
    /// how each one is built.
    /// </summary>
    public class InstanceManager : DesignPatterns.Singleton<InstanceManager>
    {
        private readonly Dictionary<string, Func<GameObject>> _prefabs = new Dictionary<string, Func<GameObject>>();

        public void SetPrefab(string path, Func<GameObject> build)
        {
            _prefabs[path] = build;
        }

        /// <summary>
        /// The owner and the last flag are taken as the library takes them; this stand-in only
        /// places the new instance under parent, keeping its world pose.
        /// </summary>
        public GameObject Instantiate(GameObject owner, Transform parent, string prefab, bool instantiateInWorldSpace)
        {
            GameObject instance = _prefabs[prefab]();
            if (parent != null)
            {
                instance.transform.parent = parent;
            }
            return instance;
        }
    }
}

namespace AlleTroPlatform.UI
{
    public class ScreenController : MonoBehaviour
    {
    }
}

namespace AlleTroPlatform.Utils
{
    public static class Math
    {
        /// <summary>
        /// True when point lies inside the box, taken in the box's own space: its center and size,
        /// and its transform's position, rotation and scale.
        /// </summary>
        public static bool PointInsideBox(Vector3 point, BoxCollider box)
        {
            Vector3 p = box.transform.InverseTransformPoint(point) - box.center;
            return System.Math.Abs(p.x) <= box.size.x * 0.5f
                && System.Math.Abs(p.y) <= box.size.y * 0.5f
                && System.Math.Abs(p.z) <= box.size.z * 0.5f;
        }
    }
}
