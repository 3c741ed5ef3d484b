// Stand-in for the Unity engine's platform services (UnityEngine, UnityEngine.SceneManagement,
// UnityEngine.Events, UnityEngine.EventSystems): time, input, screen, the app, the log, saved prefs,
// resources, JSON, scene loading, events, and the device's Java bridge, which only logs its calls.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>
        /// Always 0.02 here, unlike Unity, where it is the time the last frame took.
        /// </summary>
        public static float deltaTime { get { return 0.02f; } }
        public static float fixedDeltaTime { get { return 0.02f; } }
        public static float time { get { return (float)(Engine.frame * 0.02); } }
    }

    public enum KeyCode
    {
        Escape
    }

    public static class Input
    {
        public static Vector3 mousePosition { get { return Engine.mousePosition; } }

        public static bool GetKeyDown(KeyCode key) { return Engine.keysDown.Contains(key); }
        /// <summary>
        /// Only button 0 can report a press here, while Unity also reports the other mouse buttons.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && Engine.mouseDown; }
        public static bool GetMouseButton(int button) { return button == 0 && Engine.mouseHeld; }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1280 here, unlike Unity, which gives the real screen height in pixels.
        /// </summary>
        public static int height { get { return 1280; } }
    }

    public enum RuntimePlatform
    {
        Android, IPhonePlayer, OSXPlayer
    }

    public enum NetworkReachability
    {
        NotReachable, ReachableViaLocalAreaNetwork
    }

    public static class Application
    {
        /// <summary>
        /// Always Android here, whatever runs the code, unlike Unity.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

        public static void OpenURL(string url)
        {
            // Only logs the link; Unity opens it.
            Debug.Log("OpenURL " + url);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            string line = Convert.ToString(message, CultureInfo.InvariantCulture);
            Engine.log.Add(line);
            Console.WriteLine(line);
        }

        public static void LogException(Exception exception)
        {
            Log(exception);
        }
    }

    /// <summary>Kept in a file in the output folder, so that a second start sees what the first saved.</summary>
    public static class PlayerPrefs
    {
        static readonly string file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.json");
        static Dictionary<string, string> values;

        static Dictionary<string, string> Values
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

        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static int GetInt(string key, int defaultValue = 0) { return int.Parse(Get(key, "i", defaultValue.ToString()), CultureInfo.InvariantCulture); }
        public static float GetFloat(string key, float defaultValue = 0) { return float.Parse(Get(key, "f", defaultValue.ToString(CultureInfo.InvariantCulture)), CultureInfo.InvariantCulture); }
        public static string GetString(string key, string defaultValue = "") { return Get(key, "s", defaultValue); }
        public static void SetInt(string key, int value) { Set(key, "i" + value.ToString(CultureInfo.InvariantCulture)); }
        public static void SetFloat(string key, float value) { Set(key, "f" + value.ToString("R", CultureInfo.InvariantCulture)); }
        public static void SetString(string key, string value) { Set(key, "s" + value); }

        public static void DeleteKey(string key)
        {
            Values.Remove(key);
            Save();
        }

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }

        /// <summary>A key saved as another type reads as the default, as in the engine.</summary>
        static string Get(string key, string type, string defaultValue)
        {
            return Values.TryGetValue(key, out string value) && value.StartsWith(type) ? value.Substring(1) : defaultValue;
        }

        static void Set(string key, string typedValue)
        {
            Values[key] = typedValue;
            Save();
        }

        static void Save()
        {
            // Rewrites the whole file on every change, where Unity writes prefs to disk on Save or
            // when the app quits.
            File.WriteAllText(file, JsonSerializer.Serialize(Values));
        }
    }

    public static class Resources
    {
        /// <summary>Reads Resources/path.json from the output folder; null when there is none.</summary>
        public static T Load<T>(string path) where T : Object
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
            // Any type other than TextAsset gives null here, while Unity loads any asset type.
            if (typeof(T) != typeof(TextAsset) || !File.Exists(file))
            {
                return null;
            }
            return (T)(Object)new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) };
        }
    }

    public static class JsonUtility
    {
        public static T FromJson<T>(string json)
        {
            return JsonSerializer.Deserialize<T>(json, new JsonSerializerOptions { IncludeFields = true });
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class ExecuteInEditMode : Attribute
    {
    }

    /// <summary>The device's Java bridge: each call is logged with its arguments, and nothing runs.</summary>
    public class AndroidJavaObject
    {
        readonly string description;
        readonly List<string> calls = new List<string>();

        public AndroidJavaObject(string className, params object[] args)
        {
            description = className + Arguments(args);
        }

        public T Call<T>(string methodName, params object[] args)
        {
            Call(methodName, args);
            // Returns this object cast to T instead of the Java method's result, so a T this
            // object cannot be cast to throws.
            return (T)(object)this;
        }

        public void Call(string methodName, params object[] args)
        {
            calls.Add(methodName + Arguments(args));
            Debug.Log("Java call " + description + "." + methodName + Arguments(args));
        }

        public T GetStatic<T>(string fieldName)
        {
            // A string field reads as its own name here, not as the Java value Unity would return.
            return typeof(T) == typeof(string) ? (T)(object)fieldName : (T)(object)new AndroidJavaObject(description + "." + fieldName);
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            Debug.Log("Java call " + description + "." + methodName + Arguments(args));
            return (T)(object)new AndroidJavaObject(description + "." + methodName, args);
        }

        public override string ToString()
        {
            return description + (calls.Count > 0 ? "{" + string.Join(", ", calls) + "}" : string.Empty);
        }

        static string Arguments(object[] args)
        {
            return "(" + string.Join(", ", args.Select(a => a is string[] array ? "[" + string.Join(", ", array) + "]" : Convert.ToString(a))) + ")";
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Loads the scene at the start of the next frame, through the start's scene builder.</summary>
        public static void LoadScene(string sceneName)
        {
            Engine.LoadScene(sceneName);
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            listeners.Add(call);
        }

        public void Invoke()
        {
            listeners.ToList().ForEach(l => l());
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
    }

    public interface IPointerEnterHandler
    {
        void OnPointerEnter(PointerEventData eventData);
    }

    public interface IPointerExitHandler
    {
        void OnPointerExit(PointerEventData eventData);
    }
}
