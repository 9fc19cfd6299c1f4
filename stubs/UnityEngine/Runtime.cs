// Stand-in for the Unity engine's runtime services: time, input, screen, log, random, saved preferences,
// application paths, resources, web requests, device id and the Android bridge.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }

        public static float deltaTime { get; internal set; }

        public static float timeScale { get; set; } = 1f;

        public static float realtimeSinceStartup { get; internal set; }
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        internal static bool pressed;

        public static bool GetKeyDown(KeyCode key)
        {
            return keys.Contains(key);
        }

        /// <summary>
        /// Only the left button, number 0, can be down in this stub; Unity also reports the right
        /// and middle buttons.
        /// </summary>
        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && pressed;
        }

        public static int touchCount { get { return pressed ? 1 : 0; } }
    }

    /// <summary>
    /// The host sets the size; 1280x720 unless it does.
    /// </summary>
    public static class Screen
    {
        public static int width { get; set; } = 1280;

        public static int height { get; set; } = 720;
    }

    public static class Debug
    {
        public static bool isDebugBuild { get; set; }

        public static void Log(object message)
        {
            Console.Error.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.Error.WriteLine("Error: " + message);
        }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static int Range(int min, int max)
        {
            return max <= min ? min : random.Next(min, max);
        }
    }

    /// <summary>
    /// Kept in memory and written to a file under Application.persistentDataPath on Save.
    /// </summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, string>();
                    if (File.Exists(FilePath))
                    {
                        foreach (string line in File.ReadAllLines(FilePath))
                        {
                            int tab = line.IndexOf('\t');
                            values[Unescape(line.Substring(0, tab))] = Unescape(line.Substring(tab + 1));
                        }
                    }
                }
                return values;
            }
        }

        internal static void Unload()
        {
            values = null;
        }

        static string Escape(string s)
        {
            return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
        }

        static string Unescape(string s)
        {
            return s.Replace("\\\\", "\u0001").Replace("\\t", "\t").Replace("\\n", "\n").Replace("\\r", "\r").Replace("\u0001", "\\");
        }

        public static int GetInt(string key, int defaultValue)
        {
            string v;
            int result;
            return Values.TryGetValue(key, out v) && int.TryParse(v, out result) ? result : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = value.ToString();
        }

        public static string GetString(string key)
        {
            return GetString(key, string.Empty);
        }

        public static string GetString(string key, string defaultValue)
        {
            string v;
            return Values.TryGetValue(key, out v) ? v : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Values[key] = value ?? string.Empty;
        }

        public static bool HasKey(string key)
        {
            return Values.ContainsKey(key);
        }

        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllLines(FilePath, Values.Select(p => Escape(p.Key) + "\t" + Escape(p.Value)));
        }
    }

    /// <summary>
    /// Paths beside the build and reachability from the machine's network, unless the host sets them.
    /// </summary>
    public static class Application
    {
        static NetworkReachability? reachability;

        public static string persistentDataPath { get; set; }

        public static string streamingAssetsPath { get; set; }

        public static NetworkReachability internetReachability
        {
            get
            {
                if (reachability.HasValue)
                {
                    return reachability.Value;
                }
                return System.Net.NetworkInformation.NetworkInterface.GetIsNetworkAvailable() ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
            }
            set { reachability = value; }
        }

        static Application()
        {
            Reset();
        }

        internal static void Reset()
        {
            persistentDataPath = Path.Combine(AppContext.BaseDirectory, "PersistentData");
            streamingAssetsPath = Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
            reachability = null;
        }
    }

    /// <summary>
    /// Reads the game's Resources folder beside the build: .wav gives an AudioClip of its length, .png a Texture2D
    /// of its size, .txt/.xml a TextAsset, and a .prefab text file a template object with the components it names
    /// one a line (`Animation Clip=seconds ...` adds clips).
    /// </summary>
    public static class Resources
    {
        internal static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        public static string root = Path.Combine(AppContext.BaseDirectory, "Resources");

        public static Object Load(string path)
        {
            Object asset;
            if (loaded.TryGetValue(path, out asset))
            {
                return asset;
            }
            string dir = Path.Combine(root, Path.GetDirectoryName(path) ?? string.Empty);
            string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            if (file == null)
            {
                return null;
            }
            asset = Read(file);
            asset.name = Path.GetFileName(path);
            loaded[path] = asset;
            return asset;
        }

        static Object Read(string file)
        {
            byte[] data = File.ReadAllBytes(file);
            switch (Path.GetExtension(file).ToLowerInvariant())
            {
            case ".wav":
                return new AudioClip { length = WavLength(data) };
            case ".png":
                return new Texture2D(BigEndian(data, 16), BigEndian(data, 20));
            case ".prefab":
                return Prefab(Path.GetFileNameWithoutExtension(file), File.ReadAllLines(file));
            default:
                return new TextAsset { text = File.ReadAllText(file) };
            }
        }

        static int BigEndian(byte[] data, int at)
        {
            return data[at] << 24 | data[at + 1] << 16 | data[at + 2] << 8 | data[at + 3];
        }

        static float WavLength(byte[] data)
        {
            int byteRate = 0;
            for (int at = 12; at + 8 <= data.Length; )
            {
                string id = System.Text.Encoding.ASCII.GetString(data, at, 4);
                int size = BitConverter.ToInt32(data, at + 4);
                if (id == "fmt ")
                {
                    byteRate = BitConverter.ToInt32(data, at + 16);
                }
                else if (id == "data" && byteRate > 0)
                {
                    return (float)size / byteRate;
                }
                at += 8 + size + (size & 1);
            }
            return 0f;
        }

        static GameObject Prefab(string name, string[] lines)
        {
            GameObject go = new GameObject(name, true);
            foreach (string line in lines)
            {
                string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                if (words.Length == 0)
                {
                    continue;
                }
                Type type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(words[0]) ?? a.GetType("UnityEngine." + words[0])).FirstOrDefault(t => t != null);
                Component c = go.AddComponent(type);
                Animation animation = c as Animation;
                foreach (string word in words.Skip(1))
                {
                    string[] pair = word.Split('=');
                    AnimationClip clip = new AnimationClip { name = pair[0], length = float.Parse(pair[1], System.Globalization.CultureInfo.InvariantCulture) };
                    animation.AddClip(clip, pair[0]);
                }
            }
            return go;
        }
    }

    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value)
        {
            fields.Add(new KeyValuePair<string, string>(fieldName, value));
        }
    }

    /// <summary>
    /// A local path or file:// URL is read from disk; http(s) goes through HttpClient in the background.
    /// </summary>
    public class WWW
    {
        static readonly HttpClient client = new HttpClient();
        readonly Task<string> request;
        readonly string localText = string.Empty;

        public WWW(string url) : this(url, null)
        {
        }

        public WWW(string url, WWWForm form)
        {
            this.url = url;
            if (url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || url.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
            {
                request = Task.Run(() => Send(url, form));
                return;
            }
            try
            {
                localText = File.ReadAllText(url.StartsWith("file://") ? new Uri(url).LocalPath : url);
            }
            catch (Exception)
            {
                // Left empty: a file that can't be read gives empty text.
            }
        }

        async Task<string> Send(string address, WWWForm form)
        {
            try
            {
                HttpResponseMessage response = form == null ? await client.GetAsync(address) : await client.PostAsync(address, new FormUrlEncodedContent(form.fields));
                return await response.Content.ReadAsStringAsync();
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        public string url { get; private set; }

        public bool isDone { get { return request == null || request.IsCompleted; } }

        public string text { get { return request == null ? localText : request.IsCompleted ? request.Result : string.Empty; } }
    }

    public static class SystemInfo
    {
        /// <summary>
        /// Stable for the machine: derived from its machine id, or its name where it has none.
        /// </summary>
        public static string deviceUniqueIdentifier
        {
            get
            {
                string seed = File.Exists("/etc/machine-id") ? File.ReadAllText("/etc/machine-id").Trim() : Environment.MachineName;
                byte[] hash = System.Security.Cryptography.SHA1.HashData(System.Text.Encoding.UTF8.GetBytes(seed));
                return Convert.ToHexString(hash).ToLowerInvariant();
            }
        }
    }

    /// <summary>
    /// The phone's activity: it answers showQuitGame by printing that the quit dialog is shown.
    /// </summary>
    public class AndroidJavaObject
    {
        readonly string className;

        /// <summary>
        /// Only keeps the class name, unlike Unity, which creates a new Java object of that class.
        /// </summary>
        public AndroidJavaObject(string className)
        {
            this.className = className;
        }

        /// <summary>
        /// Only showQuitGame on the current activity does anything here, and it just prints; any
        /// other call only logs, unlike Unity, which invokes the named Java method.
        /// </summary>
        public void Call(string methodName, params object[] args)
        {
            if (className == "currentActivity" && methodName == "showQuitGame")
            {
                Console.WriteLine("Android: the quit dialog is shown (for " + string.Join(", ", args) + ")");
                return;
            }
            Debug.Log("AndroidJavaObject " + className + " has no method " + methodName);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        readonly string javaClass;

        public AndroidJavaClass(string className) : base(className)
        {
            javaClass = className;
        }

        /// <summary>
        /// Only the current activity of the player class gives an object; any other field gives the
        /// type's default, unlike Unity, which reads the Java static field.
        /// </summary>
        public T GetStatic<T>(string fieldName)
        {
            if (javaClass == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity")
            {
                return (T)(object)new AndroidJavaObject(fieldName);
            }
            return default(T);
        }
    }
}
