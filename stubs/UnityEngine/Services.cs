// Stand-in for the Unity engine (not Unity's code): log, player preferences, device and quality
// settings, and the application calls the scripts make. There is no browser: OpenURL logs.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message)
        {
            string text = message == null ? "Null" : message.ToString();
            Console.WriteLine(text);
            Application.logMessageReceived?.Invoke(text);
        }

        public static void LogError(object message) { Log("Error: " + message); }
        public static void LogException(Exception e) { Log("Exception: " + e); }
    }

    public static class Application
    {
        /// <summary>Every line that Debug.Log writes.</summary>
        public static Action<string> logMessageReceived;

        public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }

        public static AsyncOperation LoadLevelAsync(string sceneName)
        {
            AsyncOperation op = new AsyncOperation { m_Scene = sceneName };
            PlayerLoop.s_Loads.Add(op);
            return op;
        }

        /// <summary>Ends the run: destroys every object, stops every routine and resets the clock.</summary>
        public static void Quit()
        {
            PlayerLoop.Quit();
            SceneManagement.SceneManager.Clear();
        }
    }

    /// <summary>Kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> s_Values = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0) { return s_Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        public static void SetInt(string key, int value) { s_Values[key] = value; }
        public static string GetString(string key, string defaultValue = "") { return s_Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
        public static void SetString(string key, string value) { s_Values[key] = value; }
        public static void DeleteAll() { s_Values.Clear(); }
    }

    public static class SystemInfo
    {
        /// <summary>Set by the host: there is no graphics card here.</summary>
        public static int graphicsMemorySize { get; set; } = 1024;
    }

    public static class QualitySettings
    {
        static int s_Level;
        public static void SetQualityLevel(int index) { s_Level = index; }
        public static int GetQualityLevel() { return s_Level; }
    }

    public static class AudioListener
    {
        public static float volume = 1f;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }
}
