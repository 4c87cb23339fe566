// Stand-in for Unity's camera, input, assets, saved settings, scenes, renderers, audio, the
// animation-event animator and the Android ad bridge: the members the game's scripts call.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public static Camera main => Engine.Objects.Where(o => o.tag == "MainCamera" && o.activeInHierarchy)
            .Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => !ReferenceEquals(c, null));
        // A plain fixed mapping: screen points are world points.
        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
    }

    public static class Input
    {
        /// <summary>Set by the start; a click lasts one frame.</summary>
        public static Vector3 mousePosition { get; set; } = new Vector3(-1000, -1000, 0);
        public static bool mouseButtonUp;
        public static bool GetMouseButtonUp(int button) => button == 0 && mouseButtonUp;
    }

    public static class Resources
    {
        /// <summary>What the project's Resources folder holds: the start registers it by path.</summary>
        public static readonly Dictionary<string, Object[]> Folder = new Dictionary<string, Object[]>();
        public static T Load<T>(string path) where T : Object =>
            Folder.TryGetValue(path, out Object[] all) ? all.OfType<T>().FirstOrDefault() : null;
        public static Object[] LoadAll(string path) => Folder.TryGetValue(path, out Object[] all) ? all : new Object[0];
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) => values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
        public static void SetFloat(string key, float value) => values[key] = value;
        public static void DeleteAll() => values.Clear();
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
    }

    public class Material { public Color color = Color.white; }

    public class MeshRenderer : Renderer
    {
        public Material material = new Material();
        internal override void Cloned(Component source) => material = new Material { color = material.color };
    }

    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    public class AudioClip : Object
    {
        public float length { get; }
        public AudioClip(string name, float length) { this.name = name; this.length = length; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public void Play() { } // silent
    }

    /// <summary>Plays one clip of the given length, then sends its animation event to the scripts.</summary>
    public class Animator : MonoBehaviour
    {
        public float clipLength = 1;
        public string endEvent;
        float played;
        bool sent;
        void Update()
        {
            played += Time.deltaTime;
            if (!sent && played >= clipLength) { sent = true; gameObject.SendMessage(endEvent, null); }
        }
    }

    /// <summary>The Android bridge to the ad service: shows no ad, records and prints the call.</summary>
    public class AndroidJavaClass
    {
        public static readonly List<string> Calls = new List<string>();
        readonly string className;
        public AndroidJavaClass(string className) { this.className = className; }
        public void CallStatic(string methodName, params object[] args)
        {
            Calls.Add(className + "." + methodName);
            Console.WriteLine("[ad] " + className + "." + methodName + " (stand-in: no ad shown)");
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene { public string name; }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.RequestScene(sceneName);
        public static Scene GetActiveScene() => new Scene { name = Engine.activeScene };
    }
}

namespace UnityEngine.Rendering
{
    public class SortingGroup : Behaviour { public int sortingOrder; }
}

namespace UnityEngine.Events
{
    /// <summary>What a scene wires to a UI control's change.</summary>
    public class UnityEvent<T>
    {
        readonly List<Action<T>> listeners = new List<Action<T>>();
        public void AddListener(Action<T> call) => listeners.Add(call);
        public void Invoke(T value) { foreach (Action<T> l in listeners.ToList()) l(value); }
    }
}
namespace UnityEngine.EventSystems { internal static class Namespace { } }
