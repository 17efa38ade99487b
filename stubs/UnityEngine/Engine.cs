// Stand-in for the Unity engine's loop and services (UnityEngine): not the engine. Engine.Play plays
// frames as Unity runs them: Start before a behaviour's first frame, then due Invokes and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 0.02f;

        private class Routine
        {
            public MonoBehaviour Owner;
            public IEnumerator Body;
            public string Method;
            public double Due;
        }

        private static readonly List<MonoBehaviour> _toStart = new List<MonoBehaviour>();
        private static readonly List<Routine> _routines = new List<Routine>();
        private static double _time;

        internal static float time { get { return (float)_time; } }

        /// <summary>
        /// Plays frames for the given time: Starts that are due run first, then each frame moves
        /// scaled time on and runs what has come due.
        /// </summary>
        public static void Play(float seconds)
        {
            RunStarts();
            int frames = (int)Math.Ceiling(seconds / FrameTime - 1e-4);
            for (int i = 0; i < frames; i++)
            {
                _time += FrameTime * Time.timeScale;
                RunStarts();
                foreach (Routine routine in _routines.ToArray())
                {
                    if (routine.Due > _time + 1e-6 || !_routines.Contains(routine))
                    {
                        continue;
                    }
                    if (routine.Body != null)
                    {
                        Resume(routine);
                    }
                    else
                    {
                        _routines.Remove(routine);
                        Send(routine.Owner, routine.Method);
                    }
                }
            }
        }

        internal static void Send(MonoBehaviour target, string method)
        {
            MethodInfo info = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            info?.Invoke(target, null);
        }

        internal static void ScheduleStart(MonoBehaviour behaviour) { _toStart.Add(behaviour); }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            Routine routine = new Routine { Owner = owner, Body = body };
            _routines.Add(routine);
            Resume(routine);
        }

        /// <summary>
        /// With no body, stops all of the owner's coroutines (its Invokes go on).
        /// </summary>
        internal static void StopCoroutines(MonoBehaviour owner, IEnumerator body)
        {
            _routines.RemoveAll(r => r.Owner == owner && r.Body != null && (body == null || r.Body == body));
        }

        internal static void Invoke(MonoBehaviour owner, string method, float delay)
        {
            _routines.Add(new Routine { Owner = owner, Method = method, Due = _time + delay });
        }

        private static void RunStarts()
        {
            foreach (MonoBehaviour behaviour in _toStart.ToArray())
            {
                if (behaviour.gameObject.activeSelf)
                {
                    _toStart.Remove(behaviour);
                    Send(behaviour, "Start");
                }
            }
        }

        private static void Resume(Routine routine)
        {
            // The routine may stop itself while it runs; then it is not resumed again.
            if (!routine.Body.MoveNext())
            {
                _routines.Remove(routine);
                return;
            }
            WaitForSeconds wait = routine.Body.Current as WaitForSeconds;
            routine.Due = _time + (wait == null ? 0 : wait.Seconds);
        }
    }

    public static class Time
    {
        public static float timeScale = 1f;
        public static float time { get { return Engine.time; } }
    }

    public class WaitForSeconds
    {
        internal readonly float Seconds;

        public WaitForSeconds(float seconds) { Seconds = seconds; }
    }

    public static class Random
    {
        private static readonly System.Random _random = new System.Random();

        /// <summary>
        /// An int from min up to max, max left out; min when the two are equal.
        /// </summary>
        public static int Range(int min, int max) { return _random.Next(min, max); }
    }

    public class TextAsset
    {
        public TextAsset(string text) { this.text = text; }

        public string text { get; private set; }
    }

    public static class Resources
    {
        /// <summary>
        /// Reads the text file at path (any extension) under the Resources folder beside the
        /// program; null when there is none.
        /// </summary>
        public static T Load<T>(string path) where T : TextAsset
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            string[] files = Directory.Exists(folder) ? Directory.GetFiles(folder, Path.GetFileName(path) + ".*") : new string[0];
            return files.Length == 0 ? null : new TextAsset(File.ReadAllText(files[0])) as T;
        }
    }

    public static class Application
    {
        public static string persistentDataPath
        {
            get { return Directory.CreateDirectory(Path.Combine(AppContext.BaseDirectory, "PersistentData")).FullName; }
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }
}
