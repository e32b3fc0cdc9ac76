// Stand-in for the Unity engine (not rebuilt): time, input, logging, resources, saved preferences and the
// plain components the scripts call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        // A frame is a fixed step of game time.
        public static float deltaTime => Engine.Step;
    }

    public enum KeyCode { None, R }

    public static class Input
    {
        // True for the frame after the host's key command.
        public static bool GetKeyDown(KeyCode key) => Engine.s_setKeys.Contains(key);
    }

    public static class Debug
    {
        public static bool isDebugBuild => true;
        public static void Log(object message) => Engine.Out.WriteLine(message);
        public static void LogWarning(object message) => Engine.Out.WriteLine("Warning: " + message);
    }

    public static class Application
    {
        // Set by the host, as the player settings would.
        public static string identifier { get; set; }
        // A browser is a device: the address is printed.
        public static void OpenURL(string url) => Engine.Out.WriteLine("OpenURL: " + url);
    }

    public static class Screen
    {
        public static int height => 1280;
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public class Sprite : Object
    {
        public Bounds bounds;
    }

    public class Texture2D : Object { }

    public class AudioClip : Object { }

    public static class Resources
    {
        // A file under the program's Resources folder, or a prefab the host registered; null when there is none.
        public static T Load<T>(string path) where T : Object
        {
            if (typeof(T) == typeof(GameObject))
                return Engine.LoadPrefab(path) as T;
            string sFolder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            string sFile = Directory.Exists(sFolder) ? Directory.GetFiles(sFolder, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            if (sFile == null)
                return null;
            string sName = Path.GetFileName(path);
            if (typeof(T) == typeof(TextAsset))
                return new TextAsset { name = sName, text = File.ReadAllText(sFile) } as T;
            if (typeof(T) != typeof(Sprite))
                return null;
            // A PNG's width and height stand at bytes 16 and 20; a sprite has 100 pixels a unit.
            byte[] data = File.ReadAllBytes(sFile);
            Func<int, float> size = i => (data[i] << 24 | data[i + 1] << 16 | data[i + 2] << 8 | data[i + 3]) / 100f;
            return new Sprite { name = sName, bounds = new Bounds { size = new Vector3(size(16), size(20)) } } as T;
        }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, string> s_dictValues;
        static string s_sLoadedFrom;

        // Kept as key=value lines in a plain text file in the host's data folder.
        static string FilePath => Path.Combine(Engine.DataFolder, "PlayerPrefs.txt");

        static Dictionary<string, string> Values
        {
            get
            {
                if (s_sLoadedFrom != FilePath)
                {
                    s_sLoadedFrom = FilePath;
                    s_dictValues = File.Exists(FilePath) ? File.ReadAllLines(FilePath).Select(l => l.Split('=', 2))
                        .Where(p => p.Length == 2).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
                }
                return s_dictValues;
            }
        }

        public static int GetInt(string key, int defaultValue) => Values.TryGetValue(key, out string s) && int.TryParse(s, out int n) ? n : defaultValue;
        public static string GetString(string key, string defaultValue) => Values.GetValueOrDefault(key, defaultValue);
        public static void SetInt(string key, int value) => Values[key] = value.ToString();
        public static void SetString(string key, string value) => Values[key] = value;

        public static void Save()
        {
            Directory.CreateDirectory(Engine.DataFolder);
            File.WriteAllLines(FilePath, Values.Select(p => p.Key + "=" + p.Value));
        }
    }

    public class WaitForSeconds
    {
        internal float m_fSeconds;
        public WaitForSeconds(float seconds) { m_fSeconds = seconds; }
    }

    public class Coroutine { }

    public class AsyncOperation
    {
        internal string m_sScene;
        // Stops at 0.9 until allowSceneActivation.
        public float progress { get; internal set; }
        public bool allowSceneActivation;
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public bool enabled = true;
        public int sortingOrder;
    }

    public class Animator : Component
    {
        readonly Dictionary<string, bool> m_dictBools = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) => m_dictBools[name] = value;
    }

    public enum DepthTextureMode { None = 0, Depth = 1, DepthNormals = 2 }

    public class Camera : Component
    {
        public DepthTextureMode depthTextureMode;
        // The active camera tagged MainCamera.
        public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);
    }

    public class Canvas : Component
    {
        public Camera worldCamera;
    }

    // Sound output is a device: what is played is printed.
    public class AudioSource : Component
    {
        public void PlayOneShot(AudioClip clip, float volumeScale) => Engine.Out.WriteLine("Sound: " + clip.name + " at volume " + volumeScale);
    }

    public class Mesh : Object
    {
        public Vector3[] vertices;
        public Vector2[] uv;
        public Vector3[] normals;
        public int[] triangles;
        public Bounds bounds;

        public void Clear()
        {
            vertices = normals = null;
            uv = null;
            triangles = null;
        }

        public void RecalculateBounds()
        {
            Func<Func<Vector3, float>, float> extent = axis => vertices.Max(axis) - vertices.Min(axis);
            bounds = new Bounds { size = new Vector3(extent(v => v.x), extent(v => v.y), extent(v => v.z)) };
        }
    }

    public class MeshFilter : Component
    {
        public Mesh mesh;
    }

    public class GUIStyle
    {
        public int fontSize;
    }

    public static class GUI
    {
        // The labels of the last OnGUI are shown by the host's show command.
        public static void Label(Rect position, string text, GUIStyle style) => Engine.s_listLabels.Add(text);
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public RequireComponent(Type type) { }
    }

    public class ExecuteInEditMode : Attribute { }
}
