// Stand-ins for Unity's Application, Time, Screen, PlayerPrefs, Resources and Debug. Time moves in
// fixed frames of 0.02 s scaled by timeScale; PlayerPrefs live in a file in the data folder and
// are written by Save(); Resources hands out blank assets named by their path.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, Android = 11 }

    public static class Application
    {
        /// <summary>
        /// Always Android here, while Unity reports the platform that is actually running.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static string persistentDataPath { get { return Engine.DataPath; } }

        // Takes effect at the end of the frame.
        public static void LoadLevel(string name) { World.pendingLevel = name; }
    }

    public static class Time
    {
        internal const float Epsilon = 1e-4f;
        internal const float Frame = 0.02f;
        private static double now, unscaled;
        private static float delta;
        public static float timeScale = 1f;

        public static float time { get { return (float)now; } }
        public static float deltaTime { get { return delta; } }
        internal static double unscaledTime { get { return unscaled; } }

        internal static void Advance()
        {
            // Every frame lasts 0.02 s of unscaled time here, while Unity's deltaTime follows the
            // real length of the last frame.
            delta = Frame * timeScale;
            now += delta;
            unscaled += Frame;
        }

        internal static void Reset()
        {
            now = unscaled = 0;
            delta = 0;
            timeScale = 1f;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed 800 by 480 screen, while Unity reports the real display size.
        /// </summary>
        public static int width { get { return 800; } }
        public static int height { get { return 480; } }
    }

    public static class PlayerPrefs
    {
        private static Dictionary<string, object> values;

        private static string FilePath { get { return Path.Combine(Engine.DataPath, "playerprefs.txt"); } }

        // One line a key: key, type letter and value, tab-separated.
        internal static Dictionary<string, object> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, object>();
                if (!File.Exists(FilePath)) return values;
                foreach (string line in File.ReadAllLines(FilePath))
                {
                    string[] parts = line.Split('\t');
                    if (parts.Length != 3) continue;
                    string text = Uri.UnescapeDataString(parts[2]);
                    values[Uri.UnescapeDataString(parts[0])] = parts[1] == "i" ? int.Parse(text, CultureInfo.InvariantCulture)
                        : parts[1] == "f" ? float.Parse(text, CultureInfo.InvariantCulture) : (object)text;
                }
                return values;
            }
        }

        internal static void Forget() { values = null; }

        public static int GetInt(string key) { return Values.TryGetValue(key, out object v) && v is int i ? i : 0; }
        public static float GetFloat(string key) { return Values.TryGetValue(key, out object v) && v is float f ? f : 0f; }
        public static string GetString(string key) { return Values.TryGetValue(key, out object v) && v is string s ? s : ""; }
        public static void SetInt(string key, int value) { Values[key] = value; }
        public static void SetFloat(string key, float value) { Values[key] = value; }
        public static void SetString(string key, string value) { Values[key] = value ?? ""; }
        public static void DeleteKey(string key) { Values.Remove(key); }

        public static void Save()
        {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, object> pair in Values)
            {
                string type = pair.Value is int ? "i" : pair.Value is float ? "f" : "s";
                string text = Convert.ToString(pair.Value, CultureInfo.InvariantCulture);
                lines.Add(Uri.EscapeDataString(pair.Key) + "\t" + type + "\t" + Uri.EscapeDataString(text));
            }
            File.WriteAllLines(FilePath, lines);
        }
    }

    public static class Resources
    {
        private static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        // Without a type the asset is what the player's wiring says lies under that path
        // (Engine.ResourceKinds), else a prefab.
        public static Object Load(string path)
        {
            foreach (KeyValuePair<string, Type> kind in Engine.ResourceKinds)
                if (path.StartsWith(kind.Key, StringComparison.Ordinal)) return Load(path, kind.Value);
            return Load(path, typeof(GameObject));
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            string key = systemTypeInstance.Name + ":" + path;
            // Any path gives a blank asset, cached by type and path, and never null, while Unity
            // gives null when nothing lies at that path.
            if (!loaded.TryGetValue(key, out Object asset)) loaded[key] = asset = Engine.BlankAsset(systemTypeInstance, path.Substring(path.LastIndexOf('/') + 1));
            return asset;
        }

        internal static void Reset() { loaded.Clear(); }
    }

    public static class Debug
    {
        public static void Log(object message) { Engine.Output(Convert.ToString(message, CultureInfo.InvariantCulture)); }

        public static void LogError(object message)
        {
            Engine.Errors.Add(Convert.ToString(message, CultureInfo.InvariantCulture));
            Engine.Output("Error: " + message);
        }

        public static void LogException(Exception exception)
        {
            Engine.Errors.Add(exception.ToString());
            string where = (exception.StackTrace ?? "").Split('\n')[0].Trim();
            Engine.Output("Exception: " + exception.GetType().Name + ": " + exception.Message + " " + where);
        }
    }
}
