// Stand-in for the Unity engine: the members the game calls, and Frame(), the engine's part of a frame.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 zero { get { return new Vector2(); } }

        public static Vector2 operator +(Vector2 a, Vector2 b)
        {
            return new Vector2(a.x + b.x, a.y + b.y);
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero { get { return new Vector3(); } }

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            t = Math.Clamp(t, 0f, 1f);
            return new Vector3(a.x * (1 - t) + b.x * t, a.y * (1 - t) + b.y * t, a.z * (1 - t) + b.z * t);
        }
    }

    public static class Mathf
    {
        public static int Clamp(int value, int min, int max)
        {
            return value < min ? min : value > max ? max : value;
        }
    }

    public static class Time
    {
        public static float time;
        /// <summary>
        /// Fixed at 0.02 here, so every Frame() advances Time.time by 20 ms; Unity's deltaTime is
        /// the measured length of the last frame.
        /// </summary>
        public const float deltaTime = 0.02f;
    }

    public static class Random
    {
        private static System.Random random = new System.Random();

        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }

        public static float value { get { return (float)random.NextDouble(); } }
    }

    public static class AudioListener
    {
        public static bool pause;
    }

    public class Collision
    {
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Kept in memory only and lost when the process ends, unlike Unity, which saves
        /// PlayerPrefs to disk.
        /// </summary>
        private static Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue)
        {
            return ints.TryGetValue(key, out var value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            ints[key] = value;
        }
    }

    public class Transform
    {
        public Vector3 position, localPosition, localEulerAngles;
    }

    public class Component
    {
        public GameObject gameObject;

        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        internal void Call(string methodName, object value = null)
        {
            // GetMethod finds public methods only, while Unity's SendMessage also reaches private
            // ones.
            var method = GetType().GetMethod(methodName);
            if (method != null) method.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { value });
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity, angularVelocity;
    }

    public class Animation : Component
    {
        public bool isPlaying;

        public void Play(string name)
        {
            isPlaying = true;
        }
    }

    public class MonoBehaviour : Component
    {
        private bool started;
        private List<KeyValuePair<float, string>> invokes = new List<KeyValuePair<float, string>>();

        public void Invoke(string methodName, float time)
        {
            invokes.Add(new KeyValuePair<float, string>(Time.time + time, methodName));
        }

        public static void Frame()
        {
            Time.time += Time.deltaTime;
            foreach (var behaviour in GameObject.all.Where(o => o.activeSelf).SelectMany(o => o.components).OfType<MonoBehaviour>().ToList())
            {
                // Awake waits here for the first frame the object is active and runs just before
                // Start; Unity calls Awake when the component is added to an active object.
                if (!behaviour.started)
                {
                    behaviour.started = true;
                    behaviour.Call("Awake");
                    behaviour.Call("Start");
                }
                behaviour.Call("Update");
                foreach (var invoke in behaviour.invokes.Where(i => i.Key <= Time.time).ToList())
                {
                    behaviour.invokes.Remove(invoke);
                    behaviour.Call(invoke.Value);
                }
            }
        }
    }

    public class GameObject
    {
        internal static List<GameObject> all = new List<GameObject>();
        internal List<Component> components = new List<Component>();

        public Transform transform = new Transform();
        public bool activeSelf { get; private set; } = true;

        public GameObject()
        {
            all.Add(this);
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public void SendMessage(string methodName, object value = null)
        {
            foreach (var component in components.ToList()) component.Call(methodName, value);
        }
    }
}
