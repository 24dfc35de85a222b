// Stand-in for UnityEngine's small services (Unity is not here): Time, Debug (lines on standard
// output), Application, SystemInfo, PlayerPrefs (a file in Host.DataPath), Resources (the host's
// prefabs, else blank placeholders), SceneManager and AsyncOperation, and the inspector attributes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get { return (float)Host.time; } }
        public static float deltaTime { get; internal set; } = (float)Host.FrameTime;
        public static float timeScale { get; set; } = 1f;
    }

    public static class Debug
    {
        public static void Log(object message) { Console.Out.WriteLine(Text(message)); }
        public static void LogWarning(object message) { Console.Out.WriteLine("[Warning] " + Text(message)); }
        public static void LogError(object message) { Console.Out.WriteLine("[Error] " + Text(message)); }
        /// <summary>
        /// Empty body: nothing is drawn, where Unity draws the line in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end) { }

        static string Text(object message) { return message == null ? "Null" : Convert.ToString(message, CultureInfo.InvariantCulture); }
    }

    public static class Application
    {
        public static string persistentDataPath { get { return Host.DataPath; } }
        /// <summary>
        /// Only logs the address, where Unity hands it to the system to open.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }
        public static void LoadLevel(string name) { SceneManagement.SceneManager.LoadScene(name); }
    }

    public static class SystemInfo
    {
        static int memory;

        // This machine's memory in MB.
        public static int systemMemorySize
        {
            get
            {
                if (memory == 0)
                {
                    try
                    {
                        foreach (string line in File.ReadLines("/proc/meminfo"))
                            if (line.StartsWith("MemTotal:")) memory = (int)(long.Parse(line.Substring(9).Replace("kB", "").Trim()) / 1024);
                    }
                    catch (Exception) { }
                    if (memory == 0) memory = (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes >> 20);
                }
                return memory;
            }
        }
    }

    // Kept in "PlayerPrefs.prefs" in Host.DataPath (lines "key=value"): read on first use (again
    // after DataPath changes), written by Save.
    public static class PlayerPrefs
    {
        static Dictionary<string, int> values;
        static string file;

        static Dictionary<string, int> Values
        {
            get
            {
                string path = Path.Combine(Host.DataPath, "PlayerPrefs.prefs");
                if (values == null || path != file)
                {
                    file = path;
                    values = new Dictionary<string, int>();
                    if (File.Exists(path))
                        foreach (string line in File.ReadAllLines(path))
                        {
                            int at = line.LastIndexOf('=');
                            if (at > 0 && int.TryParse(line.Substring(at + 1), NumberStyles.Integer, CultureInfo.InvariantCulture, out int v))
                                values[line.Substring(0, at)] = v;
                        }
                }
                return values;
            }
        }

        internal static void Forget() { values = null; }

        public static int GetInt(string key, int defaultValue = 0) { return Values.TryGetValue(key, out int v) ? v : defaultValue; }
        public static void SetInt(string key, int value) { Values[key] = value; }

        /// <summary>
        /// Only this call writes the file, so values set since the last Save are lost when the
        /// process ends; Unity also writes PlayerPrefs to disk on quit.
        /// </summary>
        public static void Save()
        {
            StringBuilder text = new StringBuilder();
            foreach (KeyValuePair<string, int> e in Values)
                text.Append(e.Key).Append('=').Append(e.Value.ToString(CultureInfo.InvariantCulture)).Append('\n');
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(file)));
            File.WriteAllText(file, text.ToString());
        }
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, GameObject> placeholders = new Dictionary<string, GameObject>();

        // The prefab the host registered under path, else a blank asset named after it (the art is
        // not here), the same one each time.
        public static Object Load(string path)
        {
            if (Host.prefabs.TryGetValue(path, out GameObject prefab)) return prefab;
            // A path with nothing registered gives this placeholder and never null, unlike Unity's
            // Load, which returns null for a missing asset, so a caller's null check never fires.
            if (!placeholders.TryGetValue(path, out prefab))
            {
                prefab = new GameObject(path.Substring(path.LastIndexOf('/') + 1));
                Host.MakeAsset(prefab);
                placeholders[path] = prefab;
            }
            return prefab;
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal string scene;
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;
    }

    public abstract class PropertyAttribute : Attribute { }

    public sealed class HeaderAttribute : PropertyAttribute
    {
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }
}

namespace UnityEngine.SceneManagement
{
    // Loads happen at the end of the frame, through the builders the host registered.
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) { Host.pendingLoad = sceneName; }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            AsyncOperation op = new AsyncOperation { scene = sceneName };
            Host.loads.Add(op);
            return op;
        }
    }
}
