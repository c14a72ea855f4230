// Stand-in for Unity's engine (UnityEngine): PlayerPrefs, Resources and assets (TextAsset, ScriptableObject, Sprite:
// blank placeholders that are only their name), Screen, Camera, Debug, Application, WWWForm and SceneManager.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static void DeleteAll() { values.Clear(); }
        public static void DeleteKey(string key) { values.Remove(key); }
        public static bool HasKey(string key) { return values.ContainsKey(key); }
        /// <summary>
        /// Save does nothing and the values live only in this in-memory dictionary, so every key is
        /// lost when the process ends, unlike Unity, which keeps PlayerPrefs on disk between
        /// sessions.
        /// </summary>
        public static void Save() { }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetFloat(string key, float value) { values[key] = value; }
        public static void SetString(string key, string value) { values[key] = value; }
        public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out var v) && v is int i ? i : defaultValue; }
        public static float GetFloat(string key, float defaultValue = 0f) { return values.TryGetValue(key, out var v) && v is float f ? f : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { return values.TryGetValue(key, out var v) && v is string s ? s : defaultValue; }
    }

    public class TextAsset : Object
    {
        public TextAsset() { }
        public TextAsset(string text) { this.text = text; }
        public string text { get; private set; }
        /// <summary>
        /// bytes re-encodes the text as UTF-8, so a binary file read through Resources.Load comes
        /// back altered, unlike Unity, which returns the file's raw bytes.
        /// </summary>
        public byte[] bytes { get { return System.Text.Encoding.UTF8.GetBytes(text ?? ""); } }
    }

    /// <summary>An asset of fields; Resources.Load reads one from a data file at its path.</summary>
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }
        public static ScriptableObject CreateInstance(Type type) { return (ScriptableObject)Activator.CreateInstance(type, true); }
        /// <summary>Fills the asset from its data file (plug-in assets override it).</summary>
        internal virtual void Read(TextAsset data) { JsonUtility.FromJsonOverwrite(data.text, this); }
    }

    /// <summary>Form fields for a web post; the plug-ins that post it read the fields.</summary>
    public class WWWForm
    {
        internal readonly Dictionary<string, object> fields = new Dictionary<string, object>();
        public void AddField(string fieldName, string value) { fields[fieldName] = value; }
        /// <summary>
        /// Only the file name is stored and the contents are dropped, unlike Unity, which sends the
        /// given bytes with the form.
        /// </summary>
        public void AddBinaryData(string fieldName, byte[] contents, string fileName) { fields[fieldName] = fileName; }
    }

    public class Texture : Object
    {
        public int width { get; set; } = 1;
        public int height { get; set; } = 1;
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height) { }
        public void ReadPixels(Rect source, int destX, int destY) { }
        public void Apply() { }
        public byte[] EncodeToPNG() { return new byte[] { 0x89, 0x50, 0x4E, 0x47 }; }
        /// <summary>
        /// LoadImage only checks for null and keeps the old width and height, unlike Unity, which
        /// decodes the image and resizes the texture to it.
        /// </summary>
        public bool LoadImage(byte[] data) { return data != null; }
    }

    public enum TextureFormat { RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

    /// <summary>Missing art: a blank sprite that is only its name.</summary>
    public class Sprite : Object
    {
        public Texture2D texture { get; private set; } = new Texture2D(1, 1);
        public Rect rect { get { return new Rect(0, 0, texture.width, texture.height); } }
        /// <summary>
        /// The rect and pivot arguments are ignored and the sprite's rect always covers the whole
        /// texture, unlike Unity, which uses the given rect and pivot.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { texture = texture, name = "Created" }; }
        public static Sprite Named(string name) { return new Sprite { name = name }; }
    }

    public class Material : Object
    {
        public Color color = Color.white;
        public Shader shader;
        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source) { color = source.color; shader = source.shader; }
        public void SetFloat(string name, float value) { }
        public void SetColor(string name, Color value) { }
    }

    public class Shader : Object
    {
        /// <summary>
        /// Find always returns a new shader, even for a name that does not exist, unlike Unity,
        /// which returns null when no shader has that name.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public class AudioClip : Object { public float length { get; set; } }

    public static class Resources
    {
        private static readonly Dictionary<string, Func<GameObject>> builders = new Dictionary<string, Func<GameObject>>();
        private static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

        /// <summary>The host registers what a prefab holds; Load builds it once, as a prefab.</summary>
        public static void RegisterPrefab(string path, Func<GameObject> build) { builders[path] = build; prefabs.Remove(path); }

        /// <summary>The folder of the shipped data files (the game's Resources folder, copied beside the program).</summary>
        public static string Root = Path.Combine(AppContext.BaseDirectory, "Resources");

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static Object Load(string path, Type type)
        {
            if ((type == typeof(GameObject) || type == typeof(Object)) && builders.TryGetValue(path, out var build))
            {
                if (!prefabs.TryGetValue(path, out var prefab) || prefab.destroyed)
                {
                    prefab = EngineLoop.Prefab(build);
                    prefab.name = Path.GetFileName(path);
                    prefabs[path] = prefab;
                }
                return prefab;
            }
            // A sprite is returned for any path, even one with no file behind it, unlike Unity,
            // which returns null when nothing is found there.
            if (type == typeof(Sprite)) return Sprite.Named(Path.GetFileName(path));
            if (typeof(ScriptableObject).IsAssignableFrom(type) && Load(path, typeof(TextAsset)) is TextAsset data)
            {
                var asset = ScriptableObject.CreateInstance(type);
                asset.name = data.name;
                asset.Read(data);
                return asset;
            }
            if (type == typeof(TextAsset) || type == typeof(Object))
            {
                foreach (var ext in new[] { ".txt", ".json", ".csv", ".bytes", "" })
                {
                    var file = Path.Combine(Root, path + ext);
                    if (File.Exists(file)) return new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
                }
            }
            return null;
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            var list = new List<T>();
            var dir = Path.Combine(Root, path);
            if (Directory.Exists(dir))
                foreach (var f in Directory.GetFiles(dir))
                    if (Load(Path.Combine(path, Path.GetFileNameWithoutExtension(f)), typeof(T)) is T t) list.Add(t);
            return list.ToArray();
        }

        public static ResourceRequest LoadAsync<T>(string path) where T : Object { return new ResourceRequest { asset = Load<T>(path) }; }
        public static void UnloadAsset(Object asset) { }
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
    }

    public class ResourceRequest : AsyncOperation { public Object asset { get; internal set; } }

    public static class Screen
    {
        public static int width { get; private set; } = 1920;
        public static int height { get; private set; } = 1080;
        public static float dpi { get { return 160f; } }
        public static bool fullScreen { get; set; } = true;
        public static int sleepTimeout { get; set; }
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
        public static Rect safeArea { get { return new Rect(0, 0, width, height); } }
        public static void SetResolution(int w, int h, bool full) { width = w; height = h; fullScreen = full; }
    }

    public enum ScreenOrientation { Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, AutoRotation = 5 }

    public static class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }

    public class Camera : Behaviour
    {
        private static Camera s_Main;
        public Rect rect = new Rect(0, 0, 1, 1);
        public float orthographicSize = 5f;
        public bool orthographic = true;
        public float fieldOfView = 60f;
        public float depth;
        public int cullingMask = -1;
        public Color backgroundColor = Color.black;
        public RenderTexture targetTexture;

        public static Camera main
        {
            get { return s_Main != null ? s_Main : (s_Main = FindObjectOfType<Camera>()); }
            set { s_Main = value; }
        }
        public float aspect { get { return Screen.width * rect.width / (Screen.height * rect.height); } }
        /// <summary>
        /// Both conversions return the point unchanged, unlike Unity, which projects it through the
        /// camera.
        /// </summary>
        public Vector3 WorldToScreenPoint(Vector3 p) { return p; }
        public Vector3 ScreenToWorldPoint(Vector3 p) { return p; }
        public Vector3 ScreenToViewportPoint(Vector3 p) { return new Vector3(p.x / Screen.width, p.y / Screen.height, p.z); }
        public void Render() { }
    }

    public class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
        public static RenderTexture active { get; set; }
    }

    public static class Debug
    {
        /// <summary>Where the log goes: standard error, so that the host's screen on standard output stays clean.</summary>
        public static TextWriter Output = Console.Error;
        public static bool isDebugBuild { get { return true; } }
        public static void Log(object message) { Output.WriteLine(message); }
        public static void Log(object message, Object context) { Log(message); }
        public static void LogFormat(string format, params object[] args) { Log(string.Format(format, args)); }
        public static void LogWarning(object message) { Output.WriteLine("Warning: " + message); }
        public static void LogWarning(object message, Object context) { LogWarning(message); }
        public static void LogWarningFormat(string format, params object[] args) { LogWarning(string.Format(format, args)); }
        public static void LogError(object message) { Output.WriteLine("Error: " + message); }
        public static void LogError(object message, Object context) { LogError(message); }
        public static void LogErrorFormat(string format, params object[] args) { LogError(string.Format(format, args)); }
        public static void LogException(Exception exception) { Output.WriteLine("Exception: " + exception); }
        public static void Assert(bool condition) { if (!condition) LogError("Assertion failed"); }
        public static void Assert(bool condition, object message) { if (!condition) LogError(message); }
        public static void DrawLine(Vector3 a, Vector3 b, Color c) { }
    }

    public enum RuntimePlatform
    {
        OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16
    }

    public enum SystemLanguage { Chinese = 6, English = 10, French = 14, German = 15, Japanese = 22, Korean = 23, ChineseSimplified = 40, ChineseTraditional = 41, Unknown = 42 }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        /// <summary>The device this runs as: an Android phone, the game's main target.</summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static bool isEditor { get { return false; } }
        public static bool isMobilePlatform { get { return true; } }
        public static bool isPlaying { get { return true; } }
        public static string version { get { return "1.0.6"; } }
        public static string identifier { get { return "com.obrivel.game"; } }
        public static string persistentDataPath { get { return Path.Combine(Path.GetTempPath(), "game-data"); } }
        public static string temporaryCachePath { get { return Path.GetTempPath(); } }
        public static string dataPath { get { return AppContext.BaseDirectory; } }
        public static string streamingAssetsPath { get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }
        public static int targetFrameRate { get; set; } = 30;
        public static bool runInBackground { get; set; }
        public static SystemLanguage systemLanguage { get { return SystemLanguage.ChineseTraditional; } }
        public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
        /// <summary>The URLs the game asked to open (a browser is not started).</summary>
        public static readonly List<string> OpenedUrls = new List<string>();
        public static void OpenURL(string url) { OpenedUrls.Add(url); Debug.Log("OpenURL " + url); }
        public static void Quit() { Debug.Log("Application.Quit"); }
        public static void CaptureScreenshot(string filename) { ScreenCapture.CaptureScreenshot(filename); }
        /// <summary>
        /// Added handlers are dropped and never called, unlike Unity, which calls them for each
        /// logged message.
        /// </summary>
        public static event Action<string, string, LogType> logMessageReceived { add { } remove { } }
    }

    public enum LogType { Error, Assert, Warning, Log, Exception }

    public static class ScreenCapture
    {
        public static Texture2D CaptureScreenshotAsTexture() { return new Texture2D(Screen.width, Screen.height); }
        public static void CaptureScreenshot(string filename) { }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public bool IsValid() { return name != null; }
    }

    public enum LoadSceneMode { Single, Additive }

    /// <summary>Scenes are not loaded: a scene change is recorded, and the host shows what it names.</summary>
    public static class SceneManager
    {
        private static string current = "Main";
        public static event Action<Scene, LoadSceneMode> sceneLoaded;
        public static Scene GetActiveScene() { return new Scene { name = current }; }
        public static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }
        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            current = sceneName;
            Debug.Log("LoadScene " + sceneName);
            sceneLoaded?.Invoke(GetActiveScene(), mode);
        }
        /// <summary>
        /// The index is only turned into its text and used as the scene name, unlike Unity, which
        /// loads the scene at that build index.
        /// </summary>
        public static void LoadScene(int index) { LoadScene(index.ToString()); }
        public static AsyncOperation LoadSceneAsync(string sceneName) { LoadScene(sceneName); return new AsyncOperation(); }
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode) { LoadScene(sceneName, mode); return new AsyncOperation(); }
    }
}
