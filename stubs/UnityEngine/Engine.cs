// Stand-in for the Unity engine: the frame loop, time, scene loading, logging and input that the host drives.
// Engine is the stand-in's own class, for the host (the example) alone; the rest mirror the engine's names.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Engine
    {
        public static readonly List<GameObject> Objects = new List<GameObject>();
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        internal static readonly List<KeyValuePair<IEnumerator, float>> coroutines = new List<KeyValuePair<IEnumerator, float>>();

        /// <summary>
        /// One frame: Awake, then Start, for the behaviours of active objects that have not had them, then the
        /// clock moves on and the coroutines whose wait is over go on to their next yield.
        /// </summary>
        public static void Step(float seconds)
        {
            foreach (MonoBehaviour behaviour in Behaviours())
                if (!behaviour.awoken && behaviour.gameObject.activeInHierarchy)
                {
                    behaviour.awoken = true;
                    behaviour.Call("Awake");
                }
            foreach (MonoBehaviour behaviour in Behaviours())
                if (behaviour.awoken && !behaviour.started && behaviour.gameObject.activeInHierarchy)
                {
                    behaviour.started = true;
                    behaviour.Call("Start");
                }
            Time.deltaTime = seconds;
            Time.time += seconds;
            List<KeyValuePair<IEnumerator, float>> due = coroutines.FindAll(c => c.Value <= Time.time);
            coroutines.RemoveAll(due.Contains);
            foreach (KeyValuePair<IEnumerator, float> coroutine in due)
                Resume(coroutine.Key);
        }

        static List<MonoBehaviour> Behaviours()
        {
            List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
            foreach (GameObject gameObject in Objects.ToArray())
                behaviours.AddRange(gameObject.GetComponents<MonoBehaviour>());
            return behaviours;
        }

        internal static void Resume(IEnumerator routine)
        {
            if (!routine.MoveNext())
                return;
            WaitForSeconds wait = routine.Current as WaitForSeconds;
            coroutines.Add(new KeyValuePair<IEnumerator, float>(routine, Time.time + (wait == null ? 0 : wait.seconds)));
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
    }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; }

        /// <summary>A scene that Engine.Scenes lacks is not in the build and throws; a known one replaces the loaded one.</summary>
        public static void LoadLevel(string name)
        {
            Action build;
            if (name == null || !Engine.Scenes.TryGetValue(name, out build))
                throw new ArgumentException("Scene '" + name + "' is not in the build");
            Engine.Objects.Clear();
            Engine.coroutines.Clear();
            loadedLevelName = name;
            build();
        }

        public static void LoadLevelAsync(string name)
        {
            LoadLevel(name);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Input
    {
        public static Vector3 mousePosition;
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class HideInInspectorAttribute : Attribute
    {
    }
}
