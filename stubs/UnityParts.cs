// Stand-in for the plain parts of the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.Events):
// vectors, time, input, saved settings, logging, animator, audio, colliders and UI pieces. Nothing
// is drawn or heard: what would be heard or opened is printed.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public override string ToString() => $"({x:0.##}, {y:0.##})";
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 left => new Vector3(-1, 0, 0);
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);

        public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color white => new Color(1, 1, 1, 1);

        public override string ToString() => $"RGBA({r:0.##}, {g:0.##}, {b:0.##}, {a:0.##})";
    }

    /// <summary>deltaTime is the loop's fixed step times timeScale, set each frame.</summary>
    public static class Time
    {
        public static float deltaTime;
        public static float timeScale = 1f;
    }

    public enum KeyCode
    {
        Escape
    }

    public enum TouchPhase
    {
        Began,
        Ended
    }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    /// <summary>Holds one frame's key presses and touches, set from outside; the loop clears them after the frame.</summary>
    public static class Input
    {
        public static readonly List<KeyCode> keysDown = new List<KeyCode>();
        public static Touch[] touches = new Touch[0];
        public static int touchCount => touches.Length;

        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
    }

    /// <summary>Kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        private static readonly Dictionary<string, string> strings = new Dictionary<string, string>();

        public static int GetInt(string key) => ints.TryGetValue(key, out int value) ? value : 0;
        public static void SetInt(string key, int value) => ints[key] = value;
        public static string GetString(string key) => strings.TryGetValue(key, out string value) ? value : "";
        public static void SetString(string key, string value) => strings[key] = value;

        public static void DeleteAll()
        {
            ints.Clear();
            strings.Clear();
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    public static class Random
    {
        private static readonly System.Random random = new System.Random();

        /// <summary>The upper bound is left out, as for the engine's int overload.</summary>
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class Mathf
    {
        public static float Sign(float f) => f >= 0f ? 1f : -1f;
    }

    public static class Application
    {
        public static int loadedLevel => Engine.sceneIndex;
        /// <summary>
        /// Always false here; in Unity it is true when running inside the editor.
        /// </summary>
        public static bool isEditor => false;

        public static void OpenURL(string url) => Console.WriteLine("[Application.OpenURL] " + url);

        public static void Quit()
        {
            Console.WriteLine("[Application.Quit]");
            // Unity ends the player application; here only Engine.quit is set, which stops the
            // typed-line loop and any wait command, while Frame itself never checks it.
            Engine.quit = true;
        }
    }

    public static class SystemInfo
    {
        /// <summary>
        /// Unlike Unity's platform-derived identifier, this is an MD5 of the machine name, so it is
        /// the same on every run on one machine.
        /// </summary>
        public static string deviceUniqueIdentifier { get; } = Convert.ToHexString(
            System.Security.Cryptography.MD5.HashData(System.Text.Encoding.UTF8.GetBytes(Environment.MachineName))).ToLowerInvariant();
    }

    public static class Resources
    {
        private static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        /// <summary>Registers an asset under its path; a GameObject given here leaves the current scene.</summary>
        public static void Add(string path, Object asset)
        {
            if (asset is GameObject gameObject)
            {
                foreach (Transform part in gameObject.transform.SelfAndDescendants())
                {
                    Engine.objects.Remove(part.gameObject);
                }
            }
            assets[path] = asset;
        }

        public static T Load<T>(string path) where T : Object => assets.TryGetValue(path, out Object asset) ? asset as T : null;
    }

    public struct AnimatorStateInfo
    {
        private readonly string state;

        internal AnimatorStateInfo(string state)
        {
            this.state = state;
        }

        public bool IsName(string name) => state == name;
    }

    /// <summary>A trigger makes its name the current state at once.</summary>
    public class Animator : Behaviour
    {
        public string state { get; private set; } = "";

        public void SetTrigger(string name) => state = name;

        /// <summary>
        /// layerIndex is ignored, and IsName matches only the bare trigger name, while Unity's
        /// IsName also accepts the Layer.State form.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo(state);
    }

    public class AudioClip : Object
    {
        public AudioClip(string name)
        {
            this.name = name;
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }

        /// <summary>
        /// volumeScale is ignored here; Unity scales the clip's loudness by it.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale) => Console.WriteLine($"[sound] {name}: {clip?.name} once");

        public void Play()
        {
            // isPlaying stays true until Stop is called, whereas in Unity it turns false when a
            // non-looping clip ends.
            isPlaying = true;
            Console.WriteLine($"[sound] {name}: {clip?.name} plays");
        }

        public void Stop()
        {
            isPlaying = false;
            Console.WriteLine($"[sound] {name}: stopped");
        }
    }

    public class Collider2D : Behaviour
    {
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
    }

    /// <summary>Forces are recorded, not simulated.</summary>
    public class Rigidbody2D : Component
    {
        public readonly List<Vector2> forces = new List<Vector2>();

        public void AddForce(Vector2 force) => forces.Add(force);
    }

    public class Collision2D
    {
        public GameObject gameObject;
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Color color = Color.white;
    }

    public class InputField : Behaviour
    {
        public string text = "";
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
}
