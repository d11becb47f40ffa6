// Stand-in for the Unity engine: input set by the host, PlayerPrefs in a text file, application,
// logging, resources, scenes and the editor attributes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Ended }
    public enum TouchType { Direct }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
        public TouchType type;
    }

    public static class Input
    {
        static Touch[] current = new Touch[0];
        public static Touch[] touches => (Touch[])current.Clone();
        public static int touchCount => current.Length;
        public static Vector3 mousePosition { get; private set; }
        public static Touch GetTouch(int i) => current[i];
        public static bool GetMouseButtonDown(int button) => button == 0 && current.Length > 0 && current[0].phase == TouchPhase.Began;

        /// <summary>Host part: this frame's touches; as on a phone, the first one drives the mouse.</summary>
        public static void SetTouches(params Touch[] touches)
        {
            current = touches;
            if (touches.Length > 0)
            {
                mousePosition = touches[0].position;
            }
        }
    }

    /// <summary>Kept in memory; written by Save and, as in Unity, when the application quits.</summary>
    public static class PlayerPrefs
    {
        /// <summary>Host part: the file that keeps the values between runs.</summary>
        public static string FilePath = "PlayerPrefs.txt";
        static Dictionary<string, string> values;

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, string>();
                    if (File.Exists(FilePath))
                    {
                        foreach (string[] parts in File.ReadAllLines(FilePath).Select(l => l.Split('\t')).Where(p => p.Length == 2))
                        {
                            values[parts[0]] = parts[1];
                        }
                    }
                }
                return values;
            }
        }

        internal static void Reload() => values = null;

        static void Set(string key, string value) => Values[key] = value;

        public static void Save() => File.WriteAllLines(FilePath, Values.Select(p => p.Key + "\t" + p.Value));
        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static void SetInt(string key, int value) => Set(key, value.ToString());
        public static void SetString(string key, string value) => Set(key, value);
        /// <summary>
        /// A number stored with SetString is read back here too; Unity keeps int and string values
        /// apart and gives the fallback.
        /// </summary>
        public static int GetInt(string key, int fallback = 0) => Values.TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : fallback;
        public static string GetString(string key, string fallback = "") => Values.TryGetValue(key, out string v) ? v : fallback;
    }

    public static class Application
    {
        public static void Quit()
        {
            Engine.SendToAll("OnApplicationQuit");
            PlayerPrefs.Save();
            Engine.QuitRequested = true;
        }

        public static void OpenURL(string url) => Debug.Log("OpenURL: " + url + " (no browser here)");
        public static void LoadLevel(string name) => SceneManagement.SceneManager.LoadScene(name);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
        public static void LogException(Exception e) => Console.WriteLine("Exception: " + e);
    }

    public static class Resources
    {
        /// <summary>There are no asset files: a missing asset is null, as in Unity.</summary>
        public static T Load<T>(string path) where T : Object => null;
    }

    public class PropertyAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public class RangeAttribute : PropertyAttribute
    {
        public RangeAttribute(float min, float max) { }
    }

    public class TooltipAttribute : PropertyAttribute
    {
        public TooltipAttribute(string tooltip) { }
    }

    public class SpaceAttribute : PropertyAttribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public RequireComponent(Type type) { }
    }

    public class ExecuteInEditMode : Attribute { }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public string name;
        public bool isLoaded => Engine.loadedScenes.Contains(name);
    }

    public static class SceneManager
    {
        public static void LoadScene(string name) => Engine.LoadScene(name, false, null);

        public static AsyncOperation LoadSceneAsync(string name, LoadSceneMode mode)
        {
            var op = new AsyncOperation();
            Engine.LoadScene(name, mode == LoadSceneMode.Additive, op);
            return op;
        }

        /// <summary>
        /// Any name gives a Scene, whether it is loaded or not; Unity searches only loaded scenes
        /// and otherwise returns a scene that is not valid.
        /// </summary>
        public static Scene GetSceneByName(string name) => new Scene { name = name };
    }
}
