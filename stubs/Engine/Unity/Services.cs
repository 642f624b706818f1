// Stand-in for Unity's services and the phone under them: Time, Debug, PlayerPrefs (a file under
// Application.persistentDataPath), Resources (text files beside the program, prefabs and blank
// placeholder assets that the host registers), Screen, SystemInfo, Application, Input, Handheld
// and SceneManager.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using StandIn;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1f;
        public static float fixedDeltaTime = 0.02f;
        public static float deltaTime { get { return Runtime.inFixed ? fixedDeltaTime : Runtime.frameDelta; } }
        public static float unscaledDeltaTime { get { return Runtime.unscaledDelta; } }
        public static float time { get { return Runtime.time; } }
    }

    public static class Debug
    {
        public static void Log(object message) { StandIn.Log.Add("log", message == null ? "Null" : message.ToString()); }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;

        static string File { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, string>();
                    if (System.IO.File.Exists(File))
                        foreach (string line in System.IO.File.ReadAllLines(File).Where(l => l.Contains('\t')))
                            values[Uri.UnescapeDataString(line.Split('\t')[0])] = Uri.UnescapeDataString(line.Split('\t')[1]);
                }
                return values;
            }
        }

        /// <summary>
        /// Each Set rewrites the whole file at once. Unity keeps changes in memory until
        /// PlayerPrefs.Save or a normal quit.
        /// </summary>
        static void Set(string key, string value)
        {
            Values[key] = value;
            Directory.CreateDirectory(Application.persistentDataPath);
            System.IO.File.WriteAllLines(File, values.Select(p => Uri.EscapeDataString(p.Key) + "\t" + Uri.EscapeDataString(p.Value)));
        }

        public static void SetInt(string key, int value) { Set(key, value.ToString()); }
        public static void SetString(string key, string value) { Set(key, value); }

        /// <summary>
        /// Values are stored as untyped text, so a string saved with SetString that parses as a
        /// number comes back here. Unity keeps types apart and would return defaultValue.
        /// </summary>
        public static int GetInt(string key, int defaultValue)
        {
            return Values.TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : defaultValue;
        }

        public static string GetString(string key, string defaultValue)
        {
            return Values.TryGetValue(key, out string v) ? v : defaultValue;
        }
    }

    public class TextAsset : Object
    {
        public string text;
        public override string ToString() { return text; }
    }

    /// <summary>Placeholder art: named, blank.</summary>
    public class Sprite : Object { }

    public static class Resources
    {
        /// <summary>What the host puts in the game's Resources folder: prefabs and placeholder assets by path.</summary>
        public static Dictionary<string, Func<Object>> Assets = new Dictionary<string, Func<Object>>();
        static Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        public static Object Load(string path)
        {
            if (loaded.TryGetValue(path, out Object asset))
                return asset;
            if (Assets.TryGetValue(path, out Func<Object> make))
                asset = make();
            else
            {
                string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
                string file = Directory.Exists(folder) ? Directory.GetFiles(folder, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
                if (file != null)
                    asset = new TextAsset { name = Path.GetFileName(path), text = System.IO.File.ReadAllText(file) };
            }
            loaded[path] = asset;
            return asset;
        }

        public static Object Load(string path, Type type)
        {
            Object asset = Load(path);
            return type.IsInstanceOfType(asset) ? asset : null;
        }

        public static T Load<T>(string path) where T : Object { return Load(path) as T; }
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        /// <summary>Keys the host holds down for the coming frame.</summary>
        public static HashSet<KeyCode> Held = new HashSet<KeyCode>();
        public static bool GetKey(KeyCode key) { return Held.Contains(key); }
    }

    /// <summary>
    /// These are fixed values, while Unity reports the device's real screen size and density.
    /// </summary>
    public static class Screen
    {
        public static int sleepTimeout;
        public static int width { get { return 1080; } }
        public static int height { get { return 1920; } }
        public static float dpi { get { return 480f; } }
    }

    public static class SystemInfo
    {
        /// <summary>This machine's memory in MB.</summary>
        public static int systemMemorySize { get { return (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024)); } }
    }

    public enum SystemLanguage { English, Korean }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public static int targetFrameRate = -1;
        /// <summary>
        /// This is a settable field fixed at a local network, whereas Unity's property is read-only
        /// and comes from the device.
        /// </summary>
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static bool isEditor { get { return false; } }

        /// <summary>PERSISTENT_DATA_PATH moves it (the tests use a temporary folder).</summary>
        public static string persistentDataPath
        {
            get
            {
                return Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH")
                    ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "GameHost");
            }
        }

        /// <summary>From LANG, as the phone's language setting: ko* is Korean.</summary>
        public static SystemLanguage systemLanguage
        {
            get { return (Environment.GetEnvironmentVariable("LANG") ?? "").StartsWith("ko") ? SystemLanguage.Korean : SystemLanguage.English; }
        }

        public static void OpenURL(string url) { StandIn.Log.Add("url", url); }
        /// <summary>
        /// The call is only logged and the program keeps running; Unity ends the player.
        /// </summary>
        public static void Quit() { StandIn.Log.Add("application", "quit"); }
    }

    public static class Handheld
    {
        public static void Vibrate() { StandIn.Log.Add("phone", "vibrate"); }
    }
}

namespace UnityEngine.SceneManagement
{
    public class AsyncOperation { }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName) { Runtime.LoadScene(sceneName); }

        /// <summary>
        /// The scene goes through the same Runtime.LoadScene call as LoadScene. The returned
        /// AsyncOperation has no progress or isDone to read, unlike Unity's.
        /// </summary>
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            Runtime.LoadScene(sceneName);
            return new AsyncOperation();
        }
    }
}
