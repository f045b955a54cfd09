// Stand-in for the game engine's runtime services: Time, Screen, Application and scene loading,
// SceneManager, AsyncOperation, Debug, PlayerPrefs (kept in a file), Resources, WWW (a real HTTP
// GET), SystemInfo. Addresses opened and screenshots taken are printed; nothing is shown.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get { return (float)Engine.time; } }
        public static float deltaTime { get; internal set; } = Engine.Step;
        public static float timeScale { get; set; } = 1f;
        public static float timeSinceLevelLoad { get { return (float)(Engine.time - Engine.levelLoadTime); } }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed values: Unity reports the real display's size and density, while this stub always
        /// answers a 1080 by 1920 screen at 320 dpi.
        /// </summary>
        public static int width { get { return 1080; } }
        public static int height { get { return 1920; } }
        public static float dpi { get { return 320f; } }
    }

    public enum SystemLanguage { Basque, Catalan, Dutch, English, French, German, Italian, Japanese, Polish, Portuguese, Russian, Spanish, Unknown }

    public static class Application
    {
        /// <summary>The folder of PlayerPrefs and screenshots: GAME_DATA_DIR, else a folder in the user's data.</summary>
        public static string persistentDataPath
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
                if (string.IsNullOrEmpty(dir))
                    dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "game-data");
                Directory.CreateDirectory(dir);
                return dir;
            }
        }

        /// <summary>
        /// Always English and never the editor here, whereas Unity reads the device's language and
        /// whether the game runs inside the editor.
        /// </summary>
        public static SystemLanguage systemLanguage { get { return SystemLanguage.English; } }
        public static bool isEditor { get { return false; } }
        public static int loadedLevel { get { return Array.IndexOf(Engine.BuildList, Engine.loadedLevelName); } }
        public static string loadedLevelName { get { return Engine.loadedLevelName; } }
        public static int levelCount { get { return Engine.BuildList.Length; } }
        public static bool isLoadingLevel { get { return Engine.Loading; } }

        public static void LoadLevel(string name) { Engine.RequestLoad(name); }

        public static void LoadLevel(int index)
        {
            if (index >= 0 && index < Engine.BuildList.Length) Engine.RequestLoad(Engine.BuildList[index]);
            else Debug.LogError("Scene with build index " + index + " couldn't be loaded");
        }

        /// <summary>
        /// Only prints the address, while Unity hands it to the system to open.
        /// </summary>
        public static void OpenURL(string url) { Engine.Print("open: " + url); }
        public static void Quit() { Engine.Quit(); }

        /// <summary>Writes a blank image (a 1 x 1 PNG) under the given name in the data folder.</summary>
        public static void CaptureScreenshot(string filename)
        {
            string path = Path.Combine(persistentDataPath, filename);
            // Writes the same fixed image every time, not the rendered frame that Unity would
            // capture.
            File.WriteAllBytes(path, Convert.FromBase64String(
                "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8/5+hHgAHggJ/PchI7wAAAABJRU5ErkJggg=="));
            Engine.Print("screenshot: " + path);
        }
    }

    public class AsyncOperation
    {
        internal string scene;
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;
    }

    public static class Debug
    {
        public static void Log(object message) { Engine.Print("log: " + Text(message)); }
        public static void LogWarning(object message) { Engine.Print("warning: " + Text(message)); }
        public static void LogError(object message) { Engine.Print("error: " + Text(message)); }
        public static void DrawLine(Vector3 start, Vector3 end) { }

        static string Text(object message)
        {
            return message is IFormattable f ? f.ToString(null, CultureInfo.InvariantCulture) : message?.ToString() ?? "Null";
        }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        static string File_ { get { return Path.Combine(Application.persistentDataPath, "playerprefs.txt"); } }

        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static int GetInt(string key) { return values.TryGetValue(key, out object v) && v is int i ? i : 0; }
        public static string GetString(string key) { return values.TryGetValue(key, out object v) && v is string s ? s : ""; }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetString(string key, string value) { values[key] = value ?? ""; }
        public static IEnumerable<KeyValuePair<string, object>> All { get { return values.OrderBy(p => p.Key, StringComparer.Ordinal); } }

        /// <summary>Writes every key to the file, one a line: kind, key and value, tab-separated.</summary>
        public static void Save()
        {
            var sb = new StringBuilder();
            foreach (var pair in All)
                sb.Append(pair.Value is int ? "i" : "s").Append('\t').Append(Escape(pair.Key)).Append('\t')
                  .Append(Escape(Convert.ToString(pair.Value, CultureInfo.InvariantCulture))).Append('\n');
            File.WriteAllText(File_, sb.ToString());
        }

        internal static void Load()
        {
            values.Clear();
            if (!File.Exists(File_)) return;
            foreach (string line in File.ReadAllLines(File_))
            {
                string[] parts = line.Split('\t');
                if (parts.Length != 3) continue;
                string key = Unescape(parts[1]), value = Unescape(parts[2]);
                if (parts[0] == "i") values[key] = int.Parse(value, CultureInfo.InvariantCulture);
                else values[key] = value;
            }
        }

        static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n"); }

        static string Unescape(string s)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '\\' && i + 1 < s.Length) { i++; sb.Append(s[i] == 't' ? '\t' : s[i] == 'n' ? '\n' : s[i]); }
                else sb.Append(s[i]);
            }
            return sb.ToString();
        }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public static class Resources
    {
        /// <summary>Reads Resources/&lt;path&gt;.* beside the program; text files come back as TextAsset.</summary>
        public static Object Load(string path)
        {
            string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? "");
            if (!Directory.Exists(dir)) return null;
            string file = Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault();
            // Any matching file comes back as a TextAsset, whatever its type, while Unity returns
            // the asset in its own type.
            return file == null ? null : new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) };
        }
    }

    public class WWW
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        public string text { get; private set; } = "";
        /// <summary>
        /// Always true because the request finishes inside the constructor, unlike Unity's WWW,
        /// which downloads in the background and reports done later.
        /// </summary>
        public bool isDone { get { return true; } }

        /// <summary>Does the HTTP GET at once; a server that can't be reached gives an error and empty text.</summary>
        public WWW(string url)
        {
            try { text = client.GetStringAsync(url).GetAwaiter().GetResult(); }
            catch (Exception e) { Debug.LogWarning("WWW error: " + e.Message); }
        }

        public static string EscapeURL(string s) { return Uri.EscapeDataString(s ?? ""); }
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier
        {
            get
            {
                using (var sha = System.Security.Cryptography.SHA1.Create())
                    return string.Concat(sha.ComputeHash(Encoding.UTF8.GetBytes(Environment.MachineName)).Select(b => b.ToString("x2")));
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) { Engine.RequestLoad(sceneName); }
        public static AsyncOperation LoadSceneAsync(string sceneName) { return Engine.LoadAsync(sceneName); }
    }
}
