// Stand-in for the rest of the Unity engine API that the game calls: value types, static services
// (time, input, preferences, resources, application), sound sources, cameras and attributes.
// Values are kept in memory; nothing is drawn or heard.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y) { this.x = x; this.y = y; }

        public static Vector2 zero { get { return new Vector2(0, 0); } }

        public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }

        public static explicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }

        public static Vector3 one { get { return new Vector3(1, 1, 1); } }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }

        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }

        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return a + (b - a) * t; }

        public override string ToString() { return "(" + x + ", " + y + ", " + z + ")"; }
    }

    /// <summary>Rotation is kept, not applied.</summary>
    public struct Quaternion
    {
        public static Quaternion identity { get { return new Quaternion(); } }
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }

        public static bool operator ==(Rect a, Rect b) { return a.x == b.x && a.y == b.y && a.width == b.width && a.height == b.height; }

        public static bool operator !=(Rect a, Rect b) { return !(a == b); }

        public override bool Equals(object o) { return o is Rect r && this == r; }

        public override int GetHashCode() { return HashCode.Combine(x, y, width, height); }
    }

    public struct Bounds
    {
        public Vector3 center, size;

        public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }

        public bool Intersects(Bounds b)
        {
            return Math.Abs(center.x - b.center.x) * 2 <= size.x + b.size.x
                && Math.Abs(center.y - b.center.y) * 2 <= size.y + b.size.y
                && Math.Abs(center.z - b.center.z) * 2 <= size.z + b.size.z;
        }
    }

    public static class Mathf
    {
        public static int FloorToInt(float f) { return (int)Math.Floor(f); }

        public static int Clamp(int value, int min, int max) { return Math.Max(min, Math.Min(max, value)); }

        public static float Abs(float f) { return Math.Abs(f); }

        public static bool IsPowerOfTwo(int value) { return value > 0 && (value & (value - 1)) == 0; }
    }

    public static class Random
    {
        private static System.Random sRandom = new System.Random();

        public static int seed { set { sRandom = new System.Random(value); } }

        public static float value { get { return (float)sRandom.NextDouble(); } }

        /// <summary>max is excluded.</summary>
        public static int Range(int min, int max) { return sRandom.Next(min, max); }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }

        public static float time { get; internal set; }
    }

    public static class Screen
    {
        public static int width { get; internal set; } = 1024;

        public static int height { get; internal set; } = 768;
    }

    public static class Debug
    {
        public static void Log(object message) { Host.Log(message == null ? "Null" : message.ToString()); }
    }

    public enum KeyCode
    {
        Escape = 27,
    }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) { return Host.sKeys.Contains(key); }
    }

    public static class GUI
    {
        /// <summary>True once for the button the host clicked.</summary>
        public static bool Button(Rect position, string text)
        {
            if (Host.sClick != text) return false;
            Host.sClick = null;
            return true;
        }
    }

    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, int> sValues = new Dictionary<string, int>();

        public static int GetInt(string key)
        {
            int value;
            return sValues.TryGetValue(key, out value) ? value : 0;
        }

        public static void SetInt(string key, int value) { sValues[key] = value; }
    }

    public enum RuntimePlatform
    {
        OSXPlayer = 1,
        WindowsPlayer = 2,
        IPhonePlayer = 8,
        LinuxPlayer = 13,
    }

    public static class Application
    {
        public static int targetFrameRate;

        /// <summary>The level loaded last; levels are engine data, so only the name is kept.</summary>
        public static string loadedLevelName { get; internal set; }

        public static string persistentDataPath { get { return Path.Combine(Path.GetTempPath(), "persistent"); } }

        /// <summary>This machine's player, never IPhonePlayer.</summary>
        public static RuntimePlatform platform
        {
            get { return OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer : OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer; }
        }

        /// <summary>At the end of the frame every behaviour gets OnApplicationQuit and frames stop.</summary>
        public static void Quit() { Host.sQuitting = true; }

        /// <summary>At the end of the frame every object not kept by DontDestroyOnLoad goes.</summary>
        public static void LoadLevel(string name) { Host.sLevel = name; }
    }

    public static class Resources
    {
        /// <summary>The game loads only its sounds untyped, so missing untyped assets are sounds.</summary>
        public static Object Load(string path)
        {
            return Load(path, typeof(Object)) ?? new AudioClip { name = path };
        }

        /// <summary>
        /// An asset the host put there; else, as the game's art and sound are missing, a blank
        /// placeholder Sprite or AudioClip named by its path. A prefab is found only where the host
        /// put one.
        /// </summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            Object asset;
            if (Host.sAssets.TryGetValue(path, out asset) && systemTypeInstance.IsInstanceOfType(asset)) return asset;
            if (systemTypeInstance == typeof(Sprite)) return new Sprite { name = path };
            if (systemTypeInstance == typeof(AudioClip)) return new AudioClip { name = path };
            return null;
        }
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
        /// <summary>Seconds; a placeholder clip has none.</summary>
        public float length;
    }

    public class AudioSource : Behaviour
    {
        public bool playOnAwake = true;
        public bool loop;
        public float volume = 1f;
        public AudioClip clip;
        private bool mPlaying;
        private float mStartTime;

        /// <summary>A one-shot source stops once its clip's length has passed.</summary>
        public bool isPlaying
        {
            get { return mPlaying && clip != null && (loop || Time.time - mStartTime < clip.length); }
        }

        public void Play()
        {
            mPlaying = true;
            mStartTime = Time.time;
        }

        public void Pause() { mPlaying = false; }

        public void Stop() { mPlaying = false; }

        /// <summary>Plays on a temporary object that goes at the end of the frame.</summary>
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
            GameObject go = new GameObject("One shot audio");
            go.transform.position = position;
            AudioSource source = go.AddComponent<AudioSource>();
            source.clip = clip;
            source.Play();
            Object.Destroy(go);
        }
    }

    public class Collider : Behaviour
    {
    }

    public class Camera : Behaviour
    {
        public Rect rect = new Rect(0, 0, 1, 1);
        public float orthographicSize = 5f;

        public static Camera main
        {
            get
            {
                foreach (GameObject go in Host.sObjects)
                {
                    Camera camera = go.activeInHierarchy ? go.GetComponent<Camera>() : null;
                    if (camera != null && camera.enabled) return camera;
                }
                return null;
            }
        }

        /// <summary>One world unit is one screen pixel.</summary>
        public Vector3 WorldToScreenPoint(Vector3 position) { return position; }
    }

    public class WaitForSeconds
    {
        internal float mSeconds;

        public WaitForSeconds(float seconds) { mSeconds = seconds; }
    }

    public class WaitForEndOfFrame
    {
    }

    public class ExecuteInEditMode : Attribute
    {
    }

    public class RequireComponent : Attribute
    {
        public RequireComponent(Type requiredComponent) { }
    }

    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
}

namespace UnityEngine.Advertisements
{
    /// <summary>Stand-in for Unity Ads: no network; Initialize keeps what it is given.</summary>
    public static class Advertisement
    {
        public static bool isSupported = true;
        public static string gameId;
        public static bool testMode;

        public static void Initialize(string appId, bool testMode)
        {
            gameId = appId;
            Advertisement.testMode = testMode;
        }
    }
}
