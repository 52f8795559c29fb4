// Stand-in for UnityEngine's Time, Input, Screen, Application, RuntimePlatform, SystemLanguage, PlayerPrefs and
// Debug (Unity 4 API shape): a frame clock of 1/60 s, a mouse set by the host, an Android device whose language
// comes from the machine's culture, preferences kept in a JSON file, and logs printed and kept for the host.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        internal static int _frames;

        /// <summary>
        /// This stub fixes the step at 1/60 s, unlike Unity, where deltaTime is the measured length
        /// of the last frame.
        /// </summary>
        public static float deltaTime { get { return 1f / 60f; } }
        public static int frameCount { get { return _frames; } }
        public static float time { get { return (float)(_frames / 60.0); } }
        /// <summary>
        /// In this stub this is the frame clock, so it advances only as frames are counted, unlike
        /// Unity, where it is wall-clock time since start.
        /// </summary>
        public static float realtimeSinceStartup { get { return time; } }
    }

    public static class Input
    {
        static bool _button, _previous, _down;

        public static Vector3 mousePosition { get; private set; }

        /// <summary>The host moves the mouse and holds or releases button 0.</summary>
        public static void SetMouse(Vector3 position, bool buttonDown)
        {
            mousePosition = position;
            _button = buttonDown;
        }

        /// <summary>
        /// This stub knows only button 0, so buttons 1 and 2 always read false, unlike Unity.
        /// </summary>
        public static bool GetMouseButton(int button) { return button == 0 && _button; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && _down; }

        internal static void NextFrame()
        {
            _down = _button && !_previous;
            _previous = _button;
        }

        internal static void Clear()
        {
            mousePosition = Vector3.zero;
            _button = _previous = _down = false;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// This stub gives a fixed 720 by 1280 portrait size, unlike Unity, which reports the real
        /// display.
        /// </summary>
        public static int width { get { return 720; } }
        public static int height { get { return 1280; } }
    }

    public enum RuntimePlatform
    {
        IPhonePlayer = 8,
        Android = 11,
    }

    public enum SystemLanguage
    {
        Chinese = 6,
        Japanese = 22,
        Korean = 23,
        Unknown = 42,
    }

    public static class Application
    {
        public static string persistentDataPath = Path.Combine(Path.GetTempPath(), "unity-persistent-data");
        public static int targetFrameRate = -1;

        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

        public static SystemLanguage systemLanguage
        {
            get
            {
                var culture = CultureInfo.CurrentUICulture;
                if (culture.Equals(CultureInfo.InvariantCulture)) return SystemLanguage.Unknown;
                while (!culture.IsNeutralCulture && !culture.Parent.Equals(CultureInfo.InvariantCulture)) culture = culture.Parent;
                SystemLanguage language;
                return Enum.TryParse(culture.EnglishName.Split(' ')[0], out language) ? language : SystemLanguage.Unknown;
            }
        }

        /// <summary>
        /// This stub only logs the URL, unlike Unity, which opens it in the device's browser.
        /// </summary>
        public static void OpenURL(string url)
        {
            Debug.Log("OpenURL: " + url);
        }
    }

    /// <summary>Preferences in PlayerPrefs.json under persistentDataPath: read when first needed, written on every change.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> _values;

        static string file { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        static Dictionary<string, object> values
        {
            get
            {
                if (_values != null) return _values;
                _values = new Dictionary<string, object>();
                if (File.Exists(file))
                {
                    foreach (var p in JsonDocument.Parse(File.ReadAllText(file)).RootElement.EnumerateObject())
                        _values[p.Name] = p.Value.ValueKind == JsonValueKind.Number ? (object)p.Value.GetInt32() : p.Value.GetString();
                }
                return _values;
            }
        }

        internal static void Unload()
        {
            _values = null;
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            object v;
            return values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            object v;
            return values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue;
        }

        public static void SetInt(string key, int value) { values[key] = value; Save(); }
        public static void SetString(string key, string value) { values[key] = value; Save(); }

        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(file, JsonSerializer.Serialize(values));
        }
    }

    /// <summary>Every line goes to the console and to EngineLoop.logs; errors also to EngineLoop.errors.</summary>
    public static class Debug
    {
        /// <summary>
        /// The context argument is ignored in this stub, unlike Unity, which links the log entry to
        /// that object.
        /// </summary>
        public static void Log(object message, Object context = null) { Write("", message); }

        public static void LogError(object message, Object context = null)
        {
            Write("Error: ", message);
            EngineLoop.errors.Add(Convert.ToString(message));
        }

        static void Write(string prefix, object message)
        {
            var text = Convert.ToString(message, CultureInfo.InvariantCulture);
            EngineLoop.logs.Add(text);
            Console.WriteLine(prefix + text);
        }
    }
}
