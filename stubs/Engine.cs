// Stand-in for the Unity engine: the frame loop, the clock, random numbers, PlayerPrefs and the log.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// The engine's host part: holds the objects of the open scene and runs its frames. Its state is
    /// static, as the engine's is.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static double fixedTimeDue;

        /// <summary>A fresh start: no objects, time zero, empty PlayerPrefs, no analytics events.</summary>
        public static void Reset()
        {
            LoadScene("");
            Time.now = 0;
            fixedTimeDue = 0;
            PlayerPrefs.DeleteAll();
            Analytics.Analytics.events.Clear();
            Random.generator = new System.Random(0);
        }

        /// <summary>Closes the open scene and makes the named one active, empty, for the host to fill.</summary>
        public static void LoadScene(string sceneName)
        {
            objects.Clear();
            SceneManagement.SceneManager.LoadSceneAsync(sceneName);
        }

        /// <summary>Takes an object out of the scene, so that it only serves as a prefab to clone.</summary>
        public static GameObject MakePrefab(GameObject prefab)
        {
            objects.Remove(prefab);
            for (int i = 0; i < prefab.transform.childCount; i++)
                MakePrefab(prefab.transform.GetChild(i).gameObject);
            return prefab;
        }

        /// <summary>
        /// One frame: Start for scripts not started yet, FixedUpdate at each fixed step that falls due,
        /// then Update and LateUpdate.
        /// </summary>
        public static void Frame(float deltaTime)
        {
            EachScript(null);
            fixedTimeDue += deltaTime;
            Time.deltaTime = Time.fixedDeltaTime;
            while (fixedTimeDue >= Time.fixedDeltaTime - 1e-6)
            {
                fixedTimeDue -= Time.fixedDeltaTime;
                EachScript("FixedUpdate");
            }
            Time.deltaTime = deltaTime;
            EachScript("Update");
            EachScript("LateUpdate");
            Time.now += deltaTime;
        }

        public static void Run(float seconds, float deltaTime = 0.05f)
        {
            for (double end = Time.now + seconds - 1e-6; Time.now < end;)
                Frame(deltaTime);
        }

        static void EachScript(string method)
        {
            foreach (GameObject gameObject in objects.ToArray())
            {
                foreach (MonoBehaviour script in gameObject.components.OfType<MonoBehaviour>().ToArray())
                {
                    if (!gameObject.activeInHierarchy || !script.enabled) continue;
                    if (!script.started)
                    {
                        script.started = true;
                        GameObject.Call(script, "Start");
                    }
                    if (method != null) GameObject.Call(script, method);
                }
            }
        }
    }

    public static class Time
    {
        internal static double now;
        public static float time => (float)now;
        public static float deltaTime { get; internal set; }
        public static float fixedDeltaTime { get; } = 0.02f;
    }

    public static class Random
    {
        internal static System.Random generator = new System.Random(0);

        /// <summary>An int from min up to max, max excluded.</summary>
        public static int Range(int min, int max) => max <= min ? min : generator.Next(min, max);
    }

    /// <summary>Saved settings, held in memory.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        static T Get<T>(string key, T defaultValue) => values.TryGetValue(key, out object value) && value is T t ? t : defaultValue;

        public static bool HasKey(string key) => values.ContainsKey(key);
        public static void DeleteAll() { values.Clear(); }
        public static int GetInt(string key, int defaultValue = 0) => Get(key, defaultValue);
        public static float GetFloat(string key, float defaultValue = 0) => Get(key, defaultValue);
        public static string GetString(string key, string defaultValue = "") => Get(key, defaultValue);
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetFloat(string key, float value) { values[key] = value; }
        public static void SetString(string key, string value) { values[key] = value; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }
}
