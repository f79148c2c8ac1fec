// Stand-in for the Unity engine's value types, services and assets (UnityEngine), not the real
// engine: no art, sound or Android ships here, so sprites, clips and prefabs are blank placeholders
// and Android calls are only logged. What only the host needs is marked "stand-in only".
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y) { this.x = x; this.y = y; }

        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y); }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y) : this(x, y, 0) { }
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

        public static Color white { get { return new Color(1, 1, 1, 1); } }
    }

    public static class Mathf
    {
        public static int Max(int a, int b) { return Math.Max(a, b); }
    }

    public static class Random
    {
        private static readonly System.Random random = new System.Random();

        /// <summary>max is exclusive.</summary>
        public static int Range(int min, int max) { return max <= min ? min : random.Next(min, max); }

        /// <summary>max is inclusive.</summary>
        public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class Time
    {
        public static float deltaTime;
    }

    public static class Screen
    {
        /// <summary>Settable: stand-in only.</summary>
        public static int width = 1080;
        public static int height = 1920;
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        /// <summary>Settable: stand-in only.</summary>
        public static Touch[] touches = new Touch[0];
    }

    public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        /// <summary>Settable: stand-in only.</summary>
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
    }

    /// <summary>Kept in a file in the working folder, so that a second start sees it.</summary>
    public static class PlayerPrefs
    {
        private const string file = "PlayerPrefs.json";
        private static Dictionary<string, string> values;

        private static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                {
                    values = File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file)) : new Dictionary<string, string>();
                }
                return values;
            }
        }

        public static string GetString(string key)
        {
            return Values.TryGetValue(key, out string value) ? value : "";
        }

        /// <summary>
        /// Each set is written to the file at once, while Unity writes PlayerPrefs to disk on quit
        /// or on Save.
        /// </summary>
        public static void SetString(string key, string value)
        {
            Values[key] = value;
            File.WriteAllText(file, JsonSerializer.Serialize(values));
        }

        public static void DeleteAll()
        {
            values = new Dictionary<string, string>();
            File.Delete(file);
        }
    }

    public static class JsonUtility
    {
        /// <summary>
        /// System.Text.Json with IncludeFields also writes public properties, whereas Unity's
        /// JsonUtility writes only serializable fields.
        /// </summary>
        public static string ToJson(object obj)
        {
            return JsonSerializer.Serialize(obj, obj.GetType(), new JsonSerializerOptions { IncludeFields = true });
        }
    }

    public static class Resources
    {
        /// <summary>A TextAsset from the output folder's Resources/ (path.json); any other asset is a
        /// blank placeholder named after the path, since no art ships.</summary>
        public static T Load<T>(string path) where T : Object
        {
            if (typeof(T) == typeof(TextAsset))
            {
                string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
                return File.Exists(file) ? (T)(Object)new TextAsset { name = path, text = File.ReadAllText(file) } : null;
            }
            // Each call makes a new, live scene object, while Unity returns the prefab asset
            // itself, outside the scene. Unity returns null for a missing path, but here only a
            // missing TextAsset gives null.
            if (typeof(T) == typeof(GameObject)) return (T)(Object)new GameObject(path);
            T asset = Activator.CreateInstance<T>();
            asset.name = path;
            return asset;
        }
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public class Sprite : Object { }

    public class AudioClip : Object { }

    public class HideInInspector : Attribute { }

    public class Animator : Behaviour { }

    public class SpriteRenderer : Component
    {
        public Color color = Color.white;
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool loop;
        public bool isPlaying;

        /// <summary>
        /// isPlaying stays true until Pause, while in Unity it turns false once a non-looping clip
        /// ends.
        /// </summary>
        public void Play() { isPlaying = true; }
        public void Pause() { isPlaying = false; }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        /// <summary>
        /// This returns the first camera of any object, enabled or not, with no tag check; Unity
        /// takes the first enabled camera tagged MainCamera.
        /// </summary>
        public static Camera main { get { return GameObject.all.Select(go => go.GetComponent<Camera>()).FirstOrDefault(c => c != null); } }

        /// <summary>Orthographic: the screen's centre is the camera's position, and its height spans
        /// twice the orthographic size.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float unit = 2 * orthographicSize / Screen.height;
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x - Screen.width / 2f) * unit, c.y + (p.y - Screen.height / 2f) * unit, p.z);
        }
    }

    /// <summary>There is no Android here: calls are logged, nothing else.</summary>
    public class AndroidJavaObject
    {
        protected readonly string className;

        public AndroidJavaObject(string className) { this.className = className; }

        public T GetStatic<T>(string field)
        {
            Debug.Log("Android: " + className + "." + field);
            return (T)(object)new AndroidJavaObject(className + "." + field);
        }

        public void Call(string method, params object[] args)
        {
            Debug.Log("Android: " + className + "." + method + "()");
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
