/*
 * Stand-in for Unity's platform services: Application, Screen, SystemInfo, Input, Debug,
 * PlayerPrefs (a plain file under persistentDataPath), Resources (the shipped Resources folder),
 * audio (blank clips: there is no sound here), WWW (a real HTTP GET), Texture2D and Sprite.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Runtime.InteropServices;
using System.Threading.Tasks;

namespace UnityEngine
{
    public enum RuntimePlatform { WindowsEditor = 7, WindowsPlayer = 2, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public enum KeyCode { None = 0, Backspace = 8, Return = 13, Escape = 27, Space = 32, Menu = 319 }

    public enum GraphicsDeviceType { Null = 4 }

    public static class Application
    {
        static string dataPath;

        /// <summary>Android, the app's target; settable so other platforms' branches can run.</summary>
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;
        public static int targetFrameRate { get; set; } = -1;
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

        /// <summary>True once a script has called Quit; the host ends its loop.</summary>
        public static bool QuitRequested { get; set; }

        /// <summary>The save folder: the UNITY_PERSISTENT_DATA_PATH environment variable, or a folder in the user's local data.</summary>
        public static string persistentDataPath
        {
            get
            {
                string path = dataPath ?? Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH")
                    ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "KanjiGame");
                Directory.CreateDirectory(path);
                return path;
            }
            set => dataPath = value;
        }

        /// <summary>
        /// Only prints the URL, unlike Unity, which opens it in the system browser.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("OpenURL: " + url);

        public static void Quit() => QuitRequested = true;
    }

    public struct Resolution
    {
        public int width, height;
    }

    public static class Screen
    {
        /// <summary>
        /// The size is fixed at 1080 by 1920 unless a caller sets it, unlike Unity, which reports
        /// the real screen or window.
        /// </summary>
        public static int width { get; set; } = 1080;
        public static int height { get; set; } = 1920;
        public static Resolution currentResolution => new Resolution { width = width, height = height };
    }

    public static class SystemInfo
    {
        public static string operatingSystem => RuntimeInformation.OSDescription;
        public static string processorType => RuntimeInformation.ProcessArchitecture.ToString();
        public static int processorCount => Environment.ProcessorCount;
        /// <summary>
        /// These graphics and processor values are fixed zeros or "none", unlike Unity, which
        /// reports the device's hardware.
        /// </summary>
        public static int processorFrequency => 0;
        public static int systemMemorySize => (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes >> 20);
        public static int graphicsMemorySize => 0;
        public static string graphicsDeviceVersion => "none";
        public static string graphicsDeviceName => "none";
        public static GraphicsDeviceType graphicsDeviceType => GraphicsDeviceType.Null;
        public static string graphicsDeviceVendor => "none";
        public static int graphicsShaderLevel => 0;
        public static int maxTextureSize => 0;
    }

    public struct Touch
    {
        public Vector2 position;
    }

    /// <summary>Input as the host sets it each frame; released keys and pressed buttons last one frame.</summary>
    public static class Input
    {
        static Vector3 lastMousePosition;
        public static readonly bool[] mouseButtons = new bool[3];
        public static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();
        public static readonly HashSet<string> buttons = new HashSet<string>();
        public static readonly HashSet<string> buttonsDown = new HashSet<string>();
        public static Touch[] touches = new Touch[0];

        public static Vector3 mousePosition { get; set; }
        public static int touchCount => touches.Length;

        public static Touch GetTouch(int index) => touches[index];
        public static bool GetMouseButton(int button) => mouseButtons[button];
        public static bool GetKeyUp(KeyCode key) => keysUp.Contains(key);
        public static bool GetButton(string name) => buttons.Contains(name);
        public static bool GetButtonDown(string name) => buttonsDown.Contains(name);

        /// <summary>"Mouse X" and "Mouse Y": this frame's mouse move.</summary>
        public static float GetAxisRaw(string axis) =>
            axis == "Mouse X" ? mousePosition.x - lastMousePosition.x : axis == "Mouse Y" ? mousePosition.y - lastMousePosition.y : 0f;

        internal static void EndFrame()
        {
            keysUp.Clear();
            buttonsDown.Clear();
            lastMousePosition = mousePosition;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.Error.WriteLine(message);
        public static void LogException(Exception exception) => Console.Error.WriteLine(exception);
    }

    /// <summary>Saved values, kept in a plain file under persistentDataPath and written at each change.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;
        static string loadedFrom;

        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");

        static Dictionary<string, object> Values
        {
            get
            {
                if (values != null && loadedFrom == FilePath) return values;
                loadedFrom = FilePath;
                values = new Dictionary<string, object>();
                if (File.Exists(loadedFrom))
                {
                    foreach (string line in File.ReadAllLines(loadedFrom))
                    {
                        string[] cell = line.Split('\t');
                        string text = Unescape(cell[2]);
                        values[Unescape(cell[1])] = cell[0] == "i" ? int.Parse(text)
                            : cell[0] == "f" ? float.Parse(text, CultureInfo.InvariantCulture) : (object)text;
                    }
                }
                return values;
            }
        }

        static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n");
        static string Unescape(string s) => s.Replace("\\n", "\n").Replace("\\t", "\t").Replace("\\\\", "\\");

        static T Get<T>(string key, T defaultValue) => Values.TryGetValue(key, out object v) && v is T t ? t : defaultValue;

        static void Set(string key, object value)
        {
            Values[key] = value;
            // Each set writes the whole file at once, unlike Unity, which keeps changes in memory
            // until Save or quit.
            Save();
        }

        public static int GetInt(string key, int defaultValue = 0) => Get(key, defaultValue);
        public static float GetFloat(string key, float defaultValue = 0f) => Get(key, defaultValue);
        public static string GetString(string key, string defaultValue = "") => Get(key, defaultValue);
        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetFloat(string key, float value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value);
        public static bool HasKey(string key) => Values.ContainsKey(key);

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }

        public static void Save() => File.WriteAllLines(FilePath, Values.Select(p =>
            (p.Value is int ? "i" : p.Value is float ? "f" : "s") + "\t" + Escape(p.Key) + "\t"
            + Escape(Convert.ToString(p.Value, CultureInfo.InvariantCulture))));
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    /// <summary>A blank clip: there are no sound files, so it lasts no time.</summary>
    public class AudioClip : Object
    {
        public float length { get; set; }
    }

    public class AudioSource : Behaviour
    {
        float startedAt = float.NegativeInfinity;

        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool loop;

        public bool isPlaying => clip != null && (loop ? startedAt <= Time.time : Time.time < startedAt + clip.length / pitch);

        public void Play() => PlayDelayed(0f);
        public void PlayDelayed(float delay) => startedAt = Time.time + delay;
        public void Stop() => startedAt = float.NegativeInfinity;
    }

    /// <summary>Texts from the shipped Resources folder (path + .csv or .txt); sounds are blank clips.</summary>
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            // A clip is returned for any path, even with no sound file, unlike Unity, which
            // returns null for a missing asset.
            if (typeof(T) == typeof(AudioClip)) return (T)(Object)new AudioClip { name = Path.GetFileName(path) };
            // Only .csv and .txt files are found, while Unity also loads text assets from other
            // extensions such as .json, .xml and .bytes.
            foreach (string ext in new[] { ".csv", ".txt" })
            {
                string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ext);
                if (typeof(T) == typeof(TextAsset) && File.Exists(file))
                    return (T)(Object)new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) };
            }
            return null;
        }

        /// <summary>
        /// Both do nothing here, unlike Unity, which frees the assets' memory.
        /// </summary>
        public static void UnloadAsset(Object assetToUnload) { }
        public static void UnloadUnusedAssets() { }
    }

    /// <summary>A real HTTP GET, through the proxy that HTTP_PROXY names when it is made, so a run can point it at a local server.</summary>
    public class WWW : IDisposable
    {
        readonly Task task;

        public string url { get; }
        public byte[] bytes { get; private set; }
        public string error { get; private set; }
        public bool isDone => task.IsCompleted;
        /// <summary>
        /// Progress stays 0 until the request ends, unlike Unity, which reports partial download
        /// progress.
        /// </summary>
        public float progress => isDone ? 1f : 0f;

        public WWW(string url)
        {
            this.url = url;
            string proxy = Environment.GetEnvironmentVariable("HTTP_PROXY");
            task = Task.Run(async () =>
            {
                try
                {
                    using var client = string.IsNullOrEmpty(proxy) ? new HttpClient() : new HttpClient(new HttpClientHandler { Proxy = new WebProxy(proxy) });
                    HttpResponseMessage response = await client.GetAsync(url);
                    if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
                    else bytes = await response.Content.ReadAsByteArrayAsync();
                }
                catch (Exception e)
                {
                    error = e.Message;
                }
            });
        }

        public void Dispose() { }
    }

    public class Texture2D : Object
    {
        public int width { get; private set; }
        public int height { get; private set; }
        public byte[] data { get; private set; }

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        /// <summary>Keeps the bytes and takes the size from a PNG header.</summary>
        public bool LoadImage(byte[] bytes)
        {
            data = bytes;
            // Nothing is decoded here, unlike Unity, which decodes PNG or JPG pixels, so a JPG
            // gives false here.
            if (bytes.Length < 24 || bytes[1] != 'P' || bytes[2] != 'N' || bytes[3] != 'G') return false;
            width = bytes[16] << 24 | bytes[17] << 16 | bytes[18] << 8 | bytes[19];
            height = bytes[20] << 24 | bytes[21] << 16 | bytes[22] << 8 | bytes[23];
            return true;
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }

        /// <summary>
        /// The pivot is ignored here, while Unity keeps it on the sprite.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture, rect = rect };
    }
}
