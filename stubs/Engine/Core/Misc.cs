// Stand-in for the Unity engine's services (UnityEngine.CoreModule and friends): Debug, Application,
// Screen, Input, PlayerPrefs (kept in a file under Application.persistentDataPath), SystemInfo,
// the inspector attributes, and the SceneManagement namespace. Nothing is drawn.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public partial class UnityException : Exception
    {
        public UnityException() { }
        public UnityException(string message) : base(message) { }
    }

    public enum LogType { Error, Assert, Warning, Log, Exception }

    public static partial class Debug
    {
        /// <summary>
        /// isDebugBuild is fixed at true in this stub, while Unity gives true only in the editor
        /// and in development builds.
        /// </summary>
        public static bool isDebugBuild => true;
        public static bool Quiet;
        static void Out(LogType type, object message)
        {
            Application.RaiseLog(message?.ToString() ?? "Null", type);
            if (Quiet && type == LogType.Log) return;
            if (type == LogType.Log) Console.Out.WriteLine(message);
            else Console.Error.WriteLine((type == LogType.Warning ? "[warning] " : "[error] ") + message);
        }
        public static void Log(object message) => Out(LogType.Log, message);
        public static void Log(object message, Object context) => Out(LogType.Log, message);
        public static void LogFormat(string format, params object[] args) => Out(LogType.Log, string.Format(format, args));
        public static void LogWarning(object message) => Out(LogType.Warning, message);
        public static void LogWarning(object message, Object context) => Out(LogType.Warning, message);
        public static void LogWarningFormat(string format, params object[] args) => Out(LogType.Warning, string.Format(format, args));
        public static void LogError(object message) => Out(LogType.Error, message);
        public static void LogError(object message, Object context) => Out(LogType.Error, message);
        public static void LogErrorFormat(string format, params object[] args) => Out(LogType.Error, string.Format(format, args));
        public static void LogException(Exception e) => Out(LogType.Exception, e);
        public static void LogException(Exception e, Object context) => Out(LogType.Exception, e);
        public static void Assert(bool condition) { if (!condition) Out(LogType.Assert, "Assertion failed"); }
        public static void Assert(bool condition, object message) { if (!condition) Out(LogType.Assert, message); }
        /// <summary>
        /// DrawLine draws nothing in this stub, while Unity draws the line in the editor's Scene
        /// view.
        /// </summary>
        public static void DrawLine(Vector3 a, Vector3 b) { }
        public static void DrawLine(Vector3 a, Vector3 b, Color c) { }
        /// <summary>
        /// Break does nothing in this stub, while Unity pauses the editor.
        /// </summary>
        public static void Break() { }
    }

    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16, WebGLPlayer = 17 }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
    public enum SystemLanguage { Chinese = 6, English = 10, Indonesian = 20, ChineseSimplified = 40, ChineseTraditional = 41, Unknown = 42, Vietnamese = 39, Thai = 36, Malay = 43 }
    public enum ThreadPriority { Low, BelowNormal, Normal, High = 4 }

    public static partial class Application
    {
        static string dataDir;
        public static string persistentDataPath
        {
            get
            {
                if (dataDir == null)
                {
                    dataDir = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
                    if (string.IsNullOrEmpty(dataDir)) dataDir = Path.Combine(Path.GetTempPath(), "game-client-data");
                    Directory.CreateDirectory(dataDir);
                }
                return dataDir;
            }
            set { dataDir = value; Directory.CreateDirectory(value); }
        }
        public static string dataPath => AppContext.BaseDirectory;
        public static string streamingAssetsPath => Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
        public static string temporaryCachePath => Path.GetTempPath();
        /// <summary>
        /// platform, isEditor, isMobilePlatform and the values below are fixed in this stub,
        /// whatever machine runs the code.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
        public static bool isEditor => false;
        public static bool isPlaying => true;
        public static bool isMobilePlatform => false;
        public static bool isFocused => true;
        public static string version => "1.0.0";
        public static string unityVersion => "2019.4.0f1";
        /// <summary>The application's identifier: $GAME_APP_ID when set (the build's own setting), else com.game.client.</summary>
        public static string identifier => string.IsNullOrEmpty(Environment.GetEnvironmentVariable("GAME_APP_ID")) ? "com.game.client" : Environment.GetEnvironmentVariable("GAME_APP_ID");
        public static string bundleIdentifier => identifier;
        public static string productName => "GameClient";
        public static string companyName => "GameClient";
        public static int targetFrameRate { get; set; } = 30;
        public static bool runInBackground { get; set; }
        public static ThreadPriority backgroundLoadingPriority { get; set; }
        public static NetworkReachability internetReachability => NetworkReachability.ReachableViaLocalAreaNetwork;
        public static SystemLanguage systemLanguage => SystemLanguage.English;
        public static bool QuitRequested { get; private set; }
        public static readonly List<string> OpenedUrls = new List<string>();
        /// <summary>
        /// OpenURL only records the address in OpenedUrls and logs it, while Unity hands it to the
        /// system to open.
        /// </summary>
        public static void OpenURL(string url) { OpenedUrls.Add(url); Debug.Log("OpenURL " + url); }
        /// <summary>
        /// Quit only sets QuitRequested and returns, while Unity ends the player; the exit code
        /// given to the overload below is dropped.
        /// </summary>
        public static void Quit() { QuitRequested = true; }
        public static void Quit(int code) { QuitRequested = true; }
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;
        public static event LogCallback logMessageReceivedThreaded;
        /// <summary>
        /// The stackTrace argument is always an empty string in this stub, while Unity passes the
        /// message's stack trace.
        /// </summary>
        internal static void RaiseLog(string msg, LogType t) { logMessageReceived?.Invoke(msg, "", t); logMessageReceivedThreaded?.Invoke(msg, "", t); }
        /// <summary>
        /// Handlers given to focusChanged and lowMemory are dropped, so they never run, unlike in
        /// Unity.
        /// </summary>
        public static event Action<bool> focusChanged { add { } remove { } }
        public static event Action lowMemory { add { } remove { } }
        public static bool CanStreamedLevelBeLoaded(string name) => true;
    }

    public enum ScreenOrientation { Unknown = 0, Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, AutoRotation = 5, Landscape = 3 }
    public enum DeviceOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, FaceUp, FaceDown }
    public static class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }
    public struct Resolution { public int width, height, refreshRate; }

    public static partial class Screen
    {
        public static int width { get; set; } = 1080;
        public static int height { get; set; } = 1920;
        public static float dpi => 160f;
        public static bool fullScreen { get; set; }
        public static int sleepTimeout { get; set; }
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.Portrait;
        public static bool autorotateToPortrait { get; set; }
        public static bool autorotateToPortraitUpsideDown { get; set; }
        public static bool autorotateToLandscapeLeft { get; set; }
        public static bool autorotateToLandscapeRight { get; set; }
        /// <summary>
        /// safeArea is always the whole screen, and the refresh rate below is fixed at 60.
        /// </summary>
        public static Rect safeArea => new Rect(0, 0, width, height);
        public static Resolution currentResolution => new Resolution { width = width, height = height, refreshRate = 60 };
        public static void SetResolution(int w, int h, bool full) { width = w; height = h; fullScreen = full; }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public struct Touch
    {
        public int fingerId; public Vector2 position; public Vector2 deltaPosition; public TouchPhase phase; public int tapCount;
    }

    /// <summary>Input: the host and tests press keys through PressKey; the game reads them for one frame.
    /// The finger that EventSystem.Press puts down is mouse button 0 and touch 0, as on a device, until Release.</summary>
    public static partial class Input
    {
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>(), held = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        static int pressFrame = -1;
        static bool fingerDown;
        static int fingerDownFrame = -1, fingerMoveFrame = -1, fingerUpFrame = -1;
        static Vector2 fingerDelta;
        // the next frame run is the one that sees the finger go down, move or lift
        internal static void FingerDown(Vector2 position) { fingerDown = true; fingerDownFrame = Time.frameCount + 1; mousePosition = position; }
        internal static void FingerMove(Vector2 delta) { fingerDelta = delta; fingerMoveFrame = Time.frameCount + 1; mousePosition += (Vector3)delta; }
        internal static void FingerUp() { if (fingerDown) { fingerDown = false; fingerUpFrame = Time.frameCount + 1; } }
        /// <summary>
        /// PressKey puts the key in down, held and up at once, so GetKeyUp is true on the same
        /// frames as GetKeyDown; Unity reports GetKeyUp only on the frame the key is released.
        /// </summary>
        public static void PressKey(KeyCode key) { down.Add(key); held.Add(key); up.Add(key); pressFrame = Time.frameCount; }
        static void Expire() { if (Time.frameCount > pressFrame + 1) { down.Clear(); held.Clear(); up.Clear(); } }
        public static bool GetKeyDown(KeyCode k) { Expire(); return down.Contains(k); }
        public static bool GetKey(KeyCode k) { Expire(); return held.Contains(k); }
        public static bool GetKeyUp(KeyCode k) { Expire(); return up.Contains(k); }
        /// <summary>
        /// A name that is not a KeyCode gives false in this stub, while Unity throws an
        /// ArgumentException for an unknown key name.
        /// </summary>
        public static bool GetKeyDown(string k) => Enum.TryParse<KeyCode>(k, true, out var c) && GetKeyDown(c);
        public static bool GetKey(string k) => Enum.TryParse<KeyCode>(k, true, out var c) && GetKey(c);
        /// <summary>
        /// GetButtonDown and GetAxis always give false and zero, as no input axes are defined in
        /// this stub.
        /// </summary>
        public static bool GetButtonDown(string b) => false;
        public static bool GetMouseButtonDown(int b) => b == 0 && Time.frameCount <= fingerDownFrame;
        public static bool GetMouseButtonUp(int b) => b == 0 && Time.frameCount <= fingerUpFrame;
        public static bool GetMouseButton(int b) => b == 0 && fingerDown;
        public static float GetAxis(string a) => 0f;
        public static bool anyKeyDown { get { Expire(); return down.Count > 0; } }
        public static bool anyKey { get { Expire(); return held.Count > 0; } }
        public static Vector3 mousePosition { get; set; }
        public static Vector3 acceleration => Vector3.zero;
        public static int touchCount => fingerDown || Time.frameCount <= fingerUpFrame ? 1 : 0;
        public static Touch GetTouch(int i) => i != 0 || touchCount == 0 ? default : new Touch
        {
            position = mousePosition, tapCount = 1,
            deltaPosition = Time.frameCount <= fingerMoveFrame ? fingerDelta : Vector2.zero,
            phase = Time.frameCount <= fingerDownFrame ? TouchPhase.Began : !fingerDown ? TouchPhase.Ended
                : Time.frameCount <= fingerMoveFrame ? TouchPhase.Moved : TouchPhase.Stationary,
        };
        public static Touch[] touches => touchCount == 0 ? new Touch[0] : new[] { GetTouch(0) };
        public static bool multiTouchEnabled { get; set; }
        public static bool touchSupported => false;
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127, Keypad0 = 256, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9,
        KeypadEnter = 271, UpArrow = 273, DownArrow, RightArrow, LeftArrow, Home = 278, End = 279,
        F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12, Menu = 319,
        Mouse0 = 323, Mouse1, Mouse2
    }

    /// <summary>PlayerPrefs kept in PlayerPrefs.txt under Application.persistentDataPath.</summary>
    public static partial class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");
        static Dictionary<string, string> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, string>();
                if (File.Exists(FilePath))
                    foreach (var line in File.ReadAllLines(FilePath))
                    {
                        int i = line.IndexOf('\t');
                        if (i > 0) values[Unescape(line.Substring(0, i))] = Unescape(line.Substring(i + 1));
                    }
                return values;
            }
        }
        static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
        static string Unescape(string s)
        {
            var sb = new System.Text.StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '\\' && i + 1 < s.Length)
                {
                    char n = s[++i];
                    sb.Append(n == 't' ? '\t' : n == 'n' ? '\n' : n == 'r' ? '\r' : n);
                }
                else sb.Append(s[i]);
            }
            return sb.ToString();
        }
        /// <summary>Forgets what is held in memory, so the file is read again (another program start).</summary>
        public static void Reload() { values = null; }
        public static void Save() => File.WriteAllLines(FilePath, Values.Select(kv => Escape(kv.Key) + "\t" + Escape(kv.Value)));
        /// <summary>
        /// Every Set writes the whole file at once, while Unity keeps changes in memory until Save
        /// or a normal quit.
        /// </summary>
        static void Set(string key, string v) { Values[key] = v; Save(); }
        public static void SetInt(string key, int value) => Set(key, "i" + value);
        public static void SetFloat(string key, float value) => Set(key, "f" + value.ToString(System.Globalization.CultureInfo.InvariantCulture));
        public static void SetString(string key, string value) => Set(key, "s" + (value ?? ""));
        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int def)
            => Values.TryGetValue(key, out var v) && v.StartsWith("i") && int.TryParse(v.Substring(1), out var r) ? r : def;
        public static float GetFloat(string key) => GetFloat(key, 0f);
        public static float GetFloat(string key, float def)
            => Values.TryGetValue(key, out var v) && v.StartsWith("f") && float.TryParse(v.Substring(1), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var r) ? r : def;
        public static string GetString(string key) => GetString(key, "");
        public static string GetString(string key, string def) => Values.TryGetValue(key, out var v) && v.StartsWith("s") ? v.Substring(1) : def;
        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static void DeleteKey(string key) { if (Values.Remove(key)) Save(); }
        public static void DeleteAll() { Values.Clear(); Save(); }
    }

    public static partial class SystemInfo
    {
        public static string deviceUniqueIdentifier => Environment.MachineName + "-device";
        public static string deviceModel => "PC";
        public static string deviceName => Environment.MachineName;
        public static string operatingSystem => Environment.OSVersion.ToString();
        /// <summary>
        /// Memory sizes and the graphics device name are fixed values, not read from the machine.
        /// </summary>
        public static int systemMemorySize => 8192;
        public static int graphicsMemorySize => 1024;
        public static string graphicsDeviceName => "none";
        public static int processorCount => Environment.ProcessorCount;
        public static DeviceType deviceType => DeviceType.Desktop;
    }
    public enum DeviceType { Unknown, Handheld, Console, Desktop }

    public static class Handheld { public static void Vibrate() { } }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => (T)Activator.CreateInstance(typeof(T), true);
        public static ScriptableObject CreateInstance(Type t) => (ScriptableObject)Activator.CreateInstance(t, true);
    }

    // ---- inspector attributes ------------------------------------------------------
    [AttributeUsage(AttributeTargets.All)] public sealed partial class SerializeFieldAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.All)] public sealed class HideInInspectorAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)] public class HeaderAttribute : Attribute { public readonly string header; public HeaderAttribute(string header) { this.header = header; } }
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)] public class SpaceAttribute : Attribute { public SpaceAttribute() { } public SpaceAttribute(float height) { } }
    /// <summary>
    /// Tooltip and Range drop their arguments in this stub, while Unity's classes keep them as
    /// tooltip, min and max fields.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)] public class TooltipAttribute : Attribute { public TooltipAttribute(string t) { } }
    [AttributeUsage(AttributeTargets.All)] public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    [AttributeUsage(AttributeTargets.All)] public sealed class TextAreaAttribute : Attribute { public TextAreaAttribute() { } public TextAreaAttribute(int a, int b) { } }
    [AttributeUsage(AttributeTargets.All)] public sealed class MultilineAttribute : Attribute { public MultilineAttribute() { } public MultilineAttribute(int l) { } }
    [AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenuAttribute : Attribute { public AddComponentMenuAttribute(string m) { } public AddComponentMenuAttribute(string m, int o) { } }
    [AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditModeAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteAlwaysAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public sealed class DisallowMultipleComponentAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public sealed class SelectionBaseAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public sealed class DefaultExecutionOrderAttribute : Attribute { public DefaultExecutionOrderAttribute(int o) { } }
    [AttributeUsage(AttributeTargets.Class)] public sealed class CreateAssetMenuAttribute : Attribute { public string fileName { get; set; } public string menuName { get; set; } public int order { get; set; } }
    [AttributeUsage(AttributeTargets.Method)] public sealed class ContextMenuAttribute : Attribute { public ContextMenuAttribute(string n) { } }
    [AttributeUsage(AttributeTargets.Method)] public sealed class RuntimeInitializeOnLoadMethodAttribute : Attribute { public RuntimeInitializeOnLoadMethodAttribute() { } public RuntimeInitializeOnLoadMethodAttribute(RuntimeInitializeLoadType t) { } }
    public enum RuntimeInitializeLoadType { AfterSceneLoad, BeforeSceneLoad }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }
    public partial struct Scene
    {
        readonly string sceneName;
        public Scene(string name) { sceneName = name; }
        public string name => sceneName ?? "";
        /// <summary>
        /// buildIndex is always 0 and isLoaded always true in this stub.
        /// </summary>
        public int buildIndex => 0;
        public bool isLoaded => true;
        public bool IsValid() => sceneName != null;
    }
    /// <summary>Scenes are not written: loading one changes the active scene's name and destroys what is not kept.</summary>
    public static partial class SceneManager
    {
        static string active = "Main";
        public static event Action<Scene, LoadSceneMode> sceneLoaded;
        public static event Action<Scene> sceneUnloaded;
        public static event Action<Scene, Scene> activeSceneChanged;
        public static Scene GetActiveScene() => new Scene(active);
        public static int sceneCount => 1;
        public static int sceneCountInBuildSettings => 1;
        public static void LoadScene(string name) => LoadScene(name, LoadSceneMode.Single);
        /// <summary>
        /// The index is used as the scene's name.
        /// </summary>
        public static void LoadScene(int index) => LoadScene(index.ToString(), LoadSceneMode.Single);
        /// <summary>
        /// Loading happens at once: the name swap and all three events run before LoadScene
        /// returns, while Unity finishes the load in a later frame.
        /// </summary>
        public static void LoadScene(string name, LoadSceneMode mode)
        {
            var old = new Scene(active);
            if (mode == LoadSceneMode.Single) EngineLoop.ClearScene(false);
            active = name;
            sceneUnloaded?.Invoke(old);
            activeSceneChanged?.Invoke(old, new Scene(name));
            sceneLoaded?.Invoke(new Scene(name), mode);
        }
        /// <summary>
        /// The async loads run fully at call time, as LoadScene does.
        /// </summary>
        public static AsyncOperation LoadSceneAsync(string name) { LoadScene(name); return new AsyncOperation(); }
        public static AsyncOperation LoadSceneAsync(string name, LoadSceneMode mode) { LoadScene(name, mode); return new AsyncOperation(); }
        public static AsyncOperation LoadSceneAsync(int index) { LoadScene(index); return new AsyncOperation(); }
        /// <summary>
        /// UnloadSceneAsync unloads nothing and raises no event.
        /// </summary>
        public static AsyncOperation UnloadSceneAsync(string name) => new AsyncOperation();
        public static Scene GetSceneByName(string name) => new Scene(name);
        public static bool SetActiveScene(Scene s) { active = s.name; return true; }
    }
}
