// Stand-in for the rest of UnityEngine that the scripts call: vectors, colours, input, camera,
// time, PlayerPrefs (kept in a file), Application, assets, the AudioSource (prints what plays),
// Collider2D and the inspector attributes. Not Unity.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using StandIn;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public Vector3(float x, float y) : this(x, y, 0) { }
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public override string ToString() => FormattableString.Invariant($"({x:0.#}, {y:0.#}, {z:0.#})");
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    }

    public struct Quaternion
    {
        public float x, y, z;
        public static Quaternion Euler(float x, float y, float z) => new Quaternion { x = x, y = y, z = z };
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a)
        {
            // Each channel is clamped to 0..1 here, unlike Unity, whose Color keeps values outside
            // that range.
            this.r = Math.Clamp(r, 0, 1); this.g = Math.Clamp(g, 0, 1); this.b = Math.Clamp(b, 0, 1); this.a = Math.Clamp(a, 0, 1);
        }
    }

    public static class Input
    {
        /// <summary>
        /// This is settable here so the player can place the pointer, unlike Unity, where this
        /// property is read-only.
        /// </summary>
        public static Vector3 mousePosition { get; set; }
    }

    public class Camera : Behaviour
    {
        public static Camera main =>
            Engine.Objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        /// <summary>
        /// Returns the point unchanged, unlike Unity, which maps screen pixels to world coordinates
        /// through the camera's projection.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
    }

    public static class Time
    {
        /// <summary>
        /// Always the fixed 0.02 s frame of the simulated loop, unlike Unity, where it is the
        /// measured time of the last frame.
        /// </summary>
        public static float deltaTime => (float)Engine.FrameTime;
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>Integer preferences kept as KEY=value lines in Engine.PrefsFile.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, int> values;

        static Dictionary<string, int> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, int>();
                if (File.Exists(Engine.PrefsFile))
                    foreach (var line in File.ReadAllLines(Engine.PrefsFile))
                    {
                        int eq = line.LastIndexOf('=');
                        if (eq > 0 && int.TryParse(line[(eq + 1)..], out int v)) values[line[..eq]] = v;
                    }
                return values;
            }
        }

        internal static void Reload() => values = null;

        public static IReadOnlyDictionary<string, int> All => Values;

        public static int GetInt(string key) => GetInt(key, 0);

        public static int GetInt(string key, int defaultValue) => Values.TryGetValue(key, out int v) ? v : defaultValue;

        /// <summary>
        /// Only int values are supported, and each call rewrites the whole file at once, sorted by
        /// key, unlike Unity, which also stores floats and strings and keeps changes in memory
        /// until PlayerPrefs.Save or quit.
        /// </summary>
        public static void SetInt(string key, int value)
        {
            Values[key] = value;
            File.WriteAllLines(Engine.PrefsFile, Values.OrderBy(p => p.Key, StringComparer.Ordinal).Select(p => p.Key + "=" + p.Value));
        }
    }

    public enum SystemLanguage { English, Japanese, Korean, ChineseSimplified, ChineseTraditional, Unknown }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        /// <summary>Follows LANG: ja, en, zh_CN, zh_TW, ko; anything else is another language.</summary>
        public static SystemLanguage systemLanguage
        {
            get
            {
                string lang = Environment.GetEnvironmentVariable("LANG") ?? "";
                if (lang.StartsWith("ja")) return SystemLanguage.Japanese;
                if (lang.StartsWith("en")) return SystemLanguage.English;
                if (lang.StartsWith("zh_CN") || lang.StartsWith("zh_SG")) return SystemLanguage.ChineseSimplified;
                if (lang.StartsWith("zh_TW") || lang.StartsWith("zh_HK")) return SystemLanguage.ChineseTraditional;
                if (lang.StartsWith("ko")) return SystemLanguage.Korean;
                return SystemLanguage.Unknown;
            }
        }

        public static NetworkReachability internetReachability =>
            Engine.Online ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;

        public static void OpenURL(string url) => Engine.Print("url " + url);
    }

    public static class JsonUtility
    {
        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, new JsonSerializerOptions { IncludeFields = true });
    }

    public class Sprite : Object { public Sprite(string name) { this.name = name; } }

    public class Font : Object { public Font(string name) { this.name = name; } }

    public class AudioClip : Object { public AudioClip(string name) { this.name = name; } }

    public class TextAsset : Object
    {
        public string text { get; }
        public TextAsset(string name, string text) { this.name = name; this.text = text; }
    }

    /// <summary>Prints the music it plays (clip and volume) and each one-shot sound.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        float level = 1;

        /// <summary>Kept within 0 to 1; reaching 0 or 1 prints a line, the steps of a fade don't.</summary>
        public float volume
        {
            get => level;
            set
            {
                float v = Math.Clamp(value, 0, 1);
                if (v != level && (v == 0 || v == 1)) Engine.Print("music volume " + v);
                level = v;
            }
        }
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Engine.Print("music " + clip?.name);
        }

        public void Stop()
        {
            isPlaying = false;
            Engine.Print("music stop");
        }

        public void PlayOneShot(AudioClip sound) => Engine.Print("sound " + sound?.name);
    }

    public class Collider2D : Behaviour
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }

    [AttributeUsage(AttributeTargets.Field)]
    public class SpaceAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class MultilineAttribute : Attribute
    {
        public MultilineAttribute() { }
        public MultilineAttribute(int lines) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color { get; set; } = new Color(1, 1, 1, 1);
        public bool raycastTarget { get; set; } = true;
    }

    public class Image : Graphic
    {
        public Sprite sprite { get; set; }
    }

    public class Text : Graphic
    {
        public string text { get; set; }
        public Font font { get; set; }
        public int fontSize { get; set; } = 14;
    }

    public class Button : Behaviour
    {
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
    }

    public interface IBeginDragHandler { void OnBeginDrag(PointerEventData eventData); }

    public interface IDragHandler { void OnDrag(PointerEventData eventData); }

    public interface IEndDragHandler { void OnEndDrag(PointerEventData eventData); }

    public class EventTrigger : Behaviour
    {
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction<T0>(T0 arg0);

    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
}

namespace UnityEngine.Analytics
{
    public static class AnalyticsEvent
    {
        public static void Custom(string customEventName, IDictionary<string, object> eventData) =>
            Engine.Print("analytics " + customEventName + " " + string.Join(" ", eventData.Select(p => p.Key + "=" + p.Value)));
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public string name { get; }
        public int buildIndex { get; }
        public string path => "Assets/Scenes/" + name + ".unity";
        internal Scene(string name, int buildIndex) { this.name = name; this.buildIndex = buildIndex; }
        public bool IsValid() => name != null;
    }

    public static class SceneManager
    {
        public static event Events.UnityAction<Scene, Scene> activeSceneChanged;
        public static event Events.UnityAction<Scene, LoadSceneMode> sceneLoaded;
        public static event Events.UnityAction<Scene> sceneUnloaded;

        public static int sceneCount => 1;

        public static void LoadScene(string sceneName) => Engine.LoadScene(sceneName);

        public static Scene GetActiveScene() => Engine.ActiveScene;

        /// <summary>
        /// The index is ignored and the active scene is returned, unlike Unity, which returns the
        /// scene loaded at that index.
        /// </summary>
        public static Scene GetSceneAt(int index) => Engine.ActiveScene;

        internal static void RaiseUnloaded(Scene scene) => sceneUnloaded?.Invoke(scene);

        internal static void RaiseLoaded(Scene scene, Scene old)
        {
            sceneLoaded?.Invoke(scene, LoadSceneMode.Single);
            activeSceneChanged?.Invoke(old, scene);
        }
    }
}
