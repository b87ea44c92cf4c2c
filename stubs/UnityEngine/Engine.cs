// Stand-in for the Unity engine's services (UnityEngine): log, time, input, application, saves, resources, scenes, assets, renderers, 2D contacts, web requests.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public enum LogType { Error, Warning, Log, Exception }

    public static class Debug
    {
        public static void Log(object message) { Write(LogType.Log, message); }
        public static void LogWarning(object message) { Write(LogType.Warning, message); }
        public static void LogError(object message) { Write(LogType.Error, message); }
        public static void LogException(Exception exception) { Write(LogType.Exception, exception.GetType().Name + ": " + exception.Message, exception.StackTrace); }

        static void Write(LogType type, object message, string stackTrace = "")
        {
            var text = message == null ? "Null" : message.ToString();
            Console.WriteLine(type == LogType.Log ? text : "[" + type.ToString().ToLowerInvariant() + "] " + text);
            Application.Report(text, stackTrace, type);
        }
    }

    public static class Time
    {
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        public static int frameCount { get; private set; }
        public static float timeScale = 1f;

        internal static void Advance(float step)
        {
            frameCount++;
            deltaTime = step * timeScale;
            unscaledDeltaTime = step;
            time += deltaTime;
            unscaledTime += step;
        }
    }

    public enum KeyCode { None, Space, Escape }

    public static class Input
    {
        internal static KeyCode pendingDown, down, up;
        public static LocationService location = new LocationService();
        /// <summary>
        /// Only one key is tracked at a time: a key is down for a single frame and reads as
        /// released on the next, whereas Unity tracks every key and reports a release only when it
        /// happens.
        /// </summary>
        public static bool GetKeyDown(KeyCode key) { return key == down; }
        public static bool GetKeyUp(KeyCode key) { return key == up; }

        internal static void Advance()
        {
            up = down;
            down = pendingDown;
            pendingDown = KeyCode.None;
        }
    }

    public enum LocationServiceStatus { Stopped, Initializing, Running, Failed }

    public struct LocationInfo
    {
        public float latitude, longitude;
    }

    // The device's location comes from the setting GAME_LOCATION ("latitude,longitude"); without it location is off.
    public class LocationService
    {
        public LocationServiceStatus status { get; private set; }
        public LocationInfo lastData { get; private set; }
        public bool isEnabledByUser { get { return Environment.GetEnvironmentVariable("GAME_LOCATION") != null; } }

        public void Start(float desiredAccuracyInMeters, float updateDistanceInMeters)
        {
            var parts = (Environment.GetEnvironmentVariable("GAME_LOCATION") ?? "").Split(',');
            float latitude = 0, longitude = 0;
            bool ok = parts.Length == 2 && float.TryParse(parts[0], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out latitude)
                & float.TryParse(parts[1], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out longitude);
            // Status becomes Running or Failed at once; Unity's service first reports Initializing
            // and fills lastData later.
            status = ok ? LocationServiceStatus.Running : LocationServiceStatus.Failed;
            if (ok) lastData = new LocationInfo { latitude = latitude, longitude = longitude };
        }

        public void Stop() { status = LocationServiceStatus.Stopped; }
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;
        public static int targetFrameRate;

        // The setting GAME_DATA_PATH chooses the save folder.
        public static string persistentDataPath
        {
            get
            {
                return Environment.GetEnvironmentVariable("GAME_DATA_PATH")
                    ?? System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "game-host");
            }
        }

        public static void Quit() { HostPlayer.QuitRequested = true; }
        /// <summary>
        /// Only logs the address, where Unity asks the system to open it.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("[url] open " + url); }
        internal static void Report(string text, string stackTrace, LogType type) { if (logMessageReceived != null) logMessageReceived(text, stackTrace, type); }
    }

    /// <summary>
    /// Only integers are kept, as key=value lines; Unity's PlayerPrefs also stores floats and
    /// strings.
    /// </summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, int> values;
        static string loadedFrom;

        static string FilePath { get { return System.IO.Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        static Dictionary<string, int> Values
        {
            get
            {
                if (values == null || loadedFrom != FilePath)
                {
                    loadedFrom = FilePath;
                    values = new Dictionary<string, int>();
                    if (File.Exists(FilePath))
                        foreach (var line in File.ReadAllLines(FilePath))
                        {
                            var at = line.LastIndexOf('=');
                            if (at > 0) values[line.Substring(0, at)] = int.Parse(line.Substring(at + 1));
                        }
                }
                return values;
            }
        }

        public static int GetInt(string key, int defaultValue) { int value; return Values.TryGetValue(key, out value) ? value : defaultValue; }
        public static void SetInt(string key, int value) { Values[key] = value; }

        public static void Save()
        {
            var lines = new List<string>();
            foreach (var pair in Values) lines.Add(pair.Key + "=" + pair.Value);
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllLines(FilePath, lines);
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1080 by 1920 and writable, where Unity's width and height are read-only and
        /// report the real display.
        /// </summary>
        public static int width = 1080, height = 1920, sleepTimeout;
    }

    public static class SleepTimeout { public const int NeverSleep = -1; }

    public enum AndroidActivityIndicatorStyle { Small = 2 }

    public static class Handheld
    {
        /// <summary>
        /// The style is ignored and the indicator is only logged; Unity shows a spinner on the
        /// device.
        /// </summary>
        public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style) { }
        public static void StartActivityIndicator() { Debug.Log("[indicator] start"); }
        public static void StopActivityIndicator() { Debug.Log("[indicator] stop"); }
    }

    public static class Resources
    {
        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static Object Load(string path, Type systemTypeInstance)
        {
            Object asset;
            return HostPlayer.resources.TryGetValue(path, out asset) && systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
        }

        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
        /// <summary>
        /// Does nothing, where Unity frees assets that nothing refers to.
        /// </summary>
        public static void UnloadUnusedAssets() { }
    }

    public class Texture : Object
    {
        public int width = 1, height = 1;
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; name = "blank"; }
    }

    public class Sprite : Object
    {
        /// <summary>
        /// The rect and pivot are ignored and the sprite only copies the texture's name; Unity cuts
        /// that region of the texture and places the pivot.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { name = texture.name }; }
    }

    public class Shader : Object { }
    public class RuntimeAnimatorController : Object { }
    public class AudioClip : Object { }

    [Serializable]
    public class AnimationCurve { }

    public class Material : Object
    {
        public readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public Texture mainTexture;
        public Material(Shader shader) { name = shader == null ? "material" : shader.name; }
        public void SetTexture(string name, Texture value) { values[name] = value; }
        public void SetFloat(string name, float value) { values[name] = value; }
        public void SetColor(string name, Color value) { values[name] = value; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        public bool flipX;
    }

    public class ParticleSystemRenderer : Renderer { }

    public class ParticleSystem : Component
    {
        Color startColor = Color.white;
        public MainModule main { get { return new MainModule(this); } }
        /// <summary>
        /// All three do nothing; Unity emits, stops and clears particles.
        /// </summary>
        public void Play() { }
        public void Stop() { }
        public void Clear() { }

        public struct MainModule
        {
            readonly ParticleSystem system;
            internal MainModule(ParticleSystem system) { this.system = system; }
            public Color startColor { get { return system.startColor; } set { system.startColor = value; } }
        }
    }

    public class Animator : Behaviour
    {
        internal string state;
        public RuntimeAnimatorController runtimeAnimatorController;
        /// <summary>
        /// Only records the state name; Unity starts playing that state.
        /// </summary>
        public void Play(string stateName) { state = stateName; }
    }

    public class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                var go = GameObject.FindGameObjectWithTag("MainCamera");
                return go == null ? null : go.GetComponent<Camera>();
            }
        }

        /// <summary>
        /// Both conversions return the point unchanged; Unity projects it through the camera.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
        public Vector3 WorldToScreenPoint(Vector3 position) { return position; }
    }

    public class Canvas : Behaviour { }

    public class Rigidbody2D : Component { }

    public class Collider2D : Behaviour { }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
    }

    public class Collision2D
    {
        /// <summary>
        /// Holds only the other object; Unity's Collision2D also gives contact points and relative
        /// velocity.
        /// </summary>
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
    }

    // Each frame, two active circles, one of them with a Rigidbody2D, that begin to overlap send OnCollisionEnter2D to both.
    internal static class Physics2D
    {
        static HashSet<(CircleCollider2D, CircleCollider2D)> touching = new HashSet<(CircleCollider2D, CircleCollider2D)>();

        internal static void Contacts()
        {
            var colliders = new List<CircleCollider2D>();
            foreach (var go in HostPlayer.sceneObjects)
                if (!go.destroyed && go.activeInHierarchy)
                    foreach (var component in go.components)
                        if (component is CircleCollider2D && ((CircleCollider2D)component).enabled) colliders.Add((CircleCollider2D)component);
            var now = new HashSet<(CircleCollider2D, CircleCollider2D)>();
            var entered = new List<(CircleCollider2D, CircleCollider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    CircleCollider2D a = colliders[i], b = colliders[j];
                    if (a.gameObject == b.gameObject || (a.GetComponent<Rigidbody2D>() == null && b.GetComponent<Rigidbody2D>() == null)) continue;
                    var pa = a.transform.position;
                    var pb = b.transform.position;
                    if (Vector2.Distance(pa, pb) >= a.radius * a.transform.worldScale + b.radius * b.transform.worldScale) continue;
                    now.Add((a, b));
                    if (!touching.Contains((a, b))) entered.Add((a, b));
                }
            touching = now;
            foreach (var pair in entered)
            {
                Enter(pair.Item1.gameObject, pair.Item2.gameObject);
                Enter(pair.Item2.gameObject, pair.Item1.gameObject);
            }
        }

        static void Enter(GameObject go, GameObject other)
        {
            if (go.destroyed || other.destroyed) return;
            var collision = new Collision2D { gameObject = other };
            foreach (var component in go.components.ToArray())
                if (component is MonoBehaviour) HostPlayer.Send(component, "OnCollisionEnter2D", collision);
        }
    }

    public class WWWForm
    {
        readonly StringBuilder fields = new StringBuilder();
        public void AddField(string fieldName, string value)
        {
            if (fields.Length > 0) fields.Append('&');
            fields.Append(Uri.EscapeDataString(fieldName)).Append('=').Append(Uri.EscapeDataString(value));
        }
        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
        public byte[] data { get { return Encoding.UTF8.GetBytes(fields.ToString()); } }
    }

    // A real GET; the setting GAME_HTTP_BASE sends http(s) requests to that base URL (on this machine) instead of their host.
    public class WWW : IDisposable
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        readonly Task request;
        public string text { get; private set; }
        public string error { get; private set; }
        public bool isDone { get { return request.IsCompleted; } }

        public WWW(string url)
        {
            var target = url;
            var baseUrl = Environment.GetEnvironmentVariable("GAME_HTTP_BASE");
            if (!string.IsNullOrEmpty(baseUrl) && url.StartsWith("http"))
            {
                var uri = new Uri(url);
                target = baseUrl.TrimEnd('/') + uri.PathAndQuery;
            }
            request = Task.Run(async () =>
            {
                try
                {
                    var response = await client.GetAsync(target);
                    text = await response.Content.ReadAsStringAsync();
                    if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
                catch (Exception e)
                {
                    error = e.Message;
                }
            });
        }

        // Frames are simulated faster than real time, so a coroutine's frame waits for the answer (or the time-out).
        internal bool Finish()
        {
            request.Wait(client.Timeout);
            return isDone;
        }

        public void Dispose() { }
    }

    public static class JsonUtility
    {
        /// <summary>
        /// Parsed by LitJson's mapper, not Unity's serializer, so LitJson's rules decide which
        /// members get filled.
        /// </summary>
        public static T FromJson<T>(string json) { return LitJson.JsonMapper.ToObject<T>(json); }
    }

    public static class GUILayout
    {
        public static void BeginVertical() { }
        public static void EndVertical() { }

        /// <summary>
        /// Nothing is drawn: the label is recorded, and the button counts as clicked when the label
        /// equals HostPlayer.guiPressed, where Unity reports a real click.
        /// </summary>
        public static bool Button(string text)
        {
            HostPlayer.GuiLabels.Add(text);
            return text == HostPlayer.guiPressed;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) { HostPlayer.sceneToLoad = sceneName; }
    }
}
