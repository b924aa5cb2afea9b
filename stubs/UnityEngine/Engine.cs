// A stand-in for the Unity engine (not the real engine): PlayerPrefs kept in a file, Resources
// backed by what the host registers, Application, Screen, Camera, and rendering, sound and
// animation components as plain data.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, string> values = new Dictionary<string, string>();
        static string file;

        // Where the prefs are kept; null keeps them in memory only.
        public static string FilePath
        {
            get => file;
            set
            {
                file = value;
                values.Clear();
                if (file != null && File.Exists(file))
                    foreach (var line in File.ReadAllLines(file))
                        if (line.IndexOf('=') is int i && i > 0) values[line.Substring(0, i)] = line.Substring(i + 1);
            }
        }

        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out var v) && int.TryParse(v, out var r) ? r : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value.ToString(CultureInfo.InvariantCulture);
        public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out var v) ? v : defaultValue;
        public static void SetString(string key, string value) => values[key] = value;
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static void DeleteKey(string key) => values.Remove(key);
        public static void DeleteAll() => values.Clear();

        /// <summary>
        /// Nothing reaches the file until Save is called, unlike Unity, which also saves the prefs
        /// by itself when the application quits.
        /// </summary>
        public static void Save()
        {
            if (file != null) File.WriteAllLines(file, values.Select(p => p.Key + "=" + p.Value));
        }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        // The host and the tests register what the game's Resources folder holds (a prefab is
        // made with EngineHost.Build); text files in a Resources folder beside the program are
        // found too.
        public static void Register(string path, Object asset) => assets[path] = asset;
        internal static void Clear() => assets.Clear();

        public static Object Load(string path)
        {
            if (path != null && assets.TryGetValue(path, out var a)) return a;
            var file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
            return path != null && File.Exists(file) ? new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) } : null;
        }

        public static Object Load(string path, Type type) => Load(path) is Object o && type.IsInstanceOfType(o) ? o : null;
        public static T Load<T>(string path) where T : Object => Load(path) as T;
        /// <summary>
        /// The request is complete at once, because Load runs before it returns, unlike Unity,
        /// which loads in the background over later frames.
        /// </summary>
        public static ResourceRequest LoadAsync(string path) => new ResourceRequest { asset = Load(path) };
        /// <summary>
        /// Nothing is unloaded here, and the operation is done at once, unlike Unity, which frees
        /// assets nothing refers to.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation();
    }

    public class ResourceRequest : AsyncOperation
    {
        public Object asset { get; internal set; }
    }

    public class TextAsset : Object
    {
        public string text { get; }
        public TextAsset(string text) { this.text = text; }
    }

    public enum SystemLanguage { English, Russian, Ukrainian, Belarusian, Unknown }
    public enum RuntimePlatform { LinuxPlayer, IPhonePlayer }

    public static class Application
    {
        public static int targetFrameRate { get; set; }
        /// <summary>
        /// Fixed values here, unlike Unity, which reports whether the editor runs and which
        /// platform the player really runs on.
        /// </summary>
        public static bool isEditor => false;
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;

        public static SystemLanguage systemLanguage
        {
            get
            {
                switch (CultureInfo.CurrentUICulture.TwoLetterISOLanguageName)
                {
                    case "ru": return SystemLanguage.Russian;
                    case "uk": return SystemLanguage.Ukrainian;
                    case "be": return SystemLanguage.Belarusian;
                    case "en": return SystemLanguage.English;
                    default: return SystemLanguage.Unknown;
                }
            }
        }

        public static void OpenURL(string url) => EngineHost.Print("open url: " + url);

        public static void Quit()
        {
            EngineHost.QuitRequested = true;
            EngineHost.Print("quit");
        }
    }

    public static class QualitySettings
    {
        public static int vSyncCount { get; set; }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Screen
    {
        public static int width { get; set; } = 1280;
        public static int height { get; set; } = 720;
        public static int sleepTimeout { get; set; }
    }

    public static class ScreenCapture
    {
        // The renderer is not rebuilt: this only tells which file a screenshot would go to.
        public static void CaptureScreenshot(string filename) => EngineHost.Print("screenshot: " + filename);
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public Matrix4x4 projectionMatrix;

        public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.tag == "MainCamera");

        public float aspect => (float)Screen.width / Screen.height;

        /// <summary>
        /// Only an orthographic camera that looks down the z axis with no rotation is handled here,
        /// unlike Unity, which uses the camera's full transform and its projection, perspective
        /// too.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            var c = transform.position;
            return new Vector3(c.x + (p.x / Screen.width - 0.5f) * 2 * orthographicSize * aspect, c.y + (p.y / Screen.height - 0.5f) * 2 * orthographicSize, c.z + p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            var c = transform.position;
            return new Vector3(((p.x - c.x) / (2 * orthographicSize * aspect) + 0.5f) * Screen.width, ((p.y - c.y) / (2 * orthographicSize) + 0.5f) * Screen.height, p.z - c.z);
        }
    }

    public class Sprite : Object
    {
        public Bounds bounds { get; }

        // A blank placeholder of the given size in world units, for art that is missing.
        public Sprite(string name, float width = 1f, float height = 1f)
        {
            this.name = name;
            bounds = new Bounds(Vector3.zero, new Vector3(width, height, 0));
        }
    }

    public class AudioClip : Object
    {
        public float length { get; }

        // A silent placeholder of the given length, for sound that is missing.
        public AudioClip(string name, float length = 1f)
        {
            this.name = name;
            this.length = length;
        }
    }

    public class Material : Object
    {
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public int sortingOrder;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        public Vector2 size;

        public Bounds bounds
        {
            get
            {
                var size = sprite != null ? sprite.bounds.size : Vector3.zero;
                var s = transform.lossyScale;
                return new Bounds(transform.position, new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), 0));
            }
        }
    }

    public class TextMesh : Component
    {
        public string text;
    }

    public class ParticleSystem : Component
    {
        public float duration = 1f;
        bool looping = true, stopped;
        float loopOff;

        // Once looping is off, the system stops at the end of its current cycle.
        public bool loop { get => looping; set { if (looping && !value) loopOff = Time.time; looping = value; } }
        public bool isStopped => stopped || (!looping && Time.time >= loopOff + duration);
        public void Stop() => stopped = true;
        public void Play() => stopped = false;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute, loop;
        public float volume = 1f, spatialBlend;
        float playing = -1f;

        public bool isPlaying => playing >= 0 && (loop || clip == null || Time.time < playing + clip.length);

        public void Play()
        {
            playing = Time.time;
            if (!mute && clip != null) EngineHost.Print("sound: " + clip.name);
        }


        /// <summary>
        /// The position is ignored and nothing is heard, unlike Unity, which plays the clip from a
        /// temporary source placed there.
        /// </summary>
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
            if (clip != null) EngineHost.Print("sound: " + clip.name);
        }
    }

    public struct AnimatorStateInfo
    {
        internal string state;
        public bool IsName(string name) => state == name;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

        // The state the animator shows; the scene's controller is not rebuilt, so the host and the
        // tests set it.
        public string state = "";

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { state = state };

        /// <summary>
        /// A trigger stays set here until it is overwritten, unlike Unity, where a transition of
        /// the controller that uses it resets it.
        /// </summary>
        public void SetTrigger(string name)
        {
            parameters[name] = true;
            EngineHost.Print($"animation: {this.name} {name}");
        }

        public bool GetTrigger(string name) => parameters.TryGetValue(name, out var v) && v is true;
        public void SetBool(string name, bool value) => parameters[name] = value;
        public bool GetBool(string name) => parameters.TryGetValue(name, out var v) && v is true;
    }

    public struct LayerMask
    {
        static readonly List<string> names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
        public int value;

        /// <summary>
        /// An unknown name is given a new layer index here, unlike Unity, which returns -1 for a
        /// layer that is not defined.
        /// </summary>
        public static int NameToLayer(string name)
        {
            int i = names.IndexOf(name);
            if (i < 0) { names.Add(name); i = names.Count - 1; }
            return i;
        }

        public static int GetMask(params string[] layerNames) => layerNames.Aggregate(0, (m, n) => m | 1 << NameToLayer(n));
        public static implicit operator int(LayerMask m) => m.value;
        public static implicit operator LayerMask(int v) => new LayerMask { value = v };
    }

    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Field)] public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
    [AttributeUsage(AttributeTargets.Field)] public class SpaceAttribute : Attribute { public SpaceAttribute(float height = 8) { } }
    [AttributeUsage(AttributeTargets.Field)] public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    [AttributeUsage(AttributeTargets.Class)] public class ExecuteInEditMode : Attribute { }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)] public class RequireComponent : Attribute { public RequireComponent(Type type) { } }
}
