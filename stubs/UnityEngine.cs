// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.SceneManagement): Unity does not
// run here. Only the members the game's scripts call, with Unity's names and meanings, plus the class Host,
// which is not Unity's: the calls with which the example host runs frames, loads scenes and presses keys.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    public static class Host
    {
        public const float frameTime = 1f / 64;
        public static bool quit;
        public static List<GameObject> objects = new List<GameObject>();
        internal static double now;
        internal static int scene;
        internal static string[] scenes;
        static Action<string> build;
        static int? pending;
        internal static KeyCode? key;

        // A new run of the game: nothing stored, no ads initialised, the first scene of the build settings loaded.
        public static void Start(string[] buildSettings, Action<string> builder)
        {
            PlayerPrefs.values.Clear();
            Advertisements.Advertisement.initialized = false;
            Time.timeScale = 1;
            quit = false;
            scenes = buildSettings;
            build = builder;
            Load(scenes[0]);
            Settle();
        }

        internal static void Load(string name)
        {
            if (Array.IndexOf(scenes, name) is var index && index < 0)
                Console.WriteLine("Scene '" + name + "' couldn't be loaded: it is not in the build settings");
            else
                pending = index;
        }

        // Takes a scene load that was asked for: the old scene's objects are gone, the new one's are built.
        public static void Settle()
        {
            if (pending is int index)
            {
                pending = null;
                scene = index;
                objects = new List<GameObject>();
                build(scenes[index]);
            }
        }

        public static void Press(KeyCode pressed) => key = pressed;

        public static void Frame()
        {
            // Awake runs at the start of the next frame after an object exists or becomes active,
            // unlike Unity, which calls it when the object is loaded or activated.
            var live = objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
            foreach (var b in live.Where(b => !b.awake && b.gameObject.activeInHierarchy))
            {
                b.awake = true;
                Call(b, "Awake");
            }
            foreach (var b in live.Where(b => !b.started && b.enabled && b.gameObject.activeInHierarchy))
            {
                b.started = true;
                Call(b, "Start");
            }
            foreach (var b in live.Where(b => b.started && b.enabled && b.gameObject.activeInHierarchy))
                Call(b, "Update");
            now += frameTime * Time.timeScale;
            foreach (var b in live)
                b.Tick();
            key = null;
            Settle();
        }

        internal static readonly object Missing = new object();

        // Calls a script's method by name, as Unity's messages do; what the script throws is printed, as in Unity's console.
        internal static object Call(object target, string method, object arg = null)
        {
            var m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null)
                return Missing;
            var parameters = m.GetParameters();
            return Try(() => m.Invoke(target, parameters.Length == 0 ? null
                : new[] { arg is IConvertible ? Convert.ChangeType(arg, parameters[0].ParameterType) : arg }));
        }

        internal static object Try(Func<object> action)
        {
            try
            {
                return action();
            }
            catch (Exception e)
            {
                e = (e as TargetInvocationException)?.InnerException ?? e;
                Console.WriteLine(e.GetType().Name + ": " + e.Message);
                return null;
            }
        }

        // What a player sees: each active object with its text, fill, animator bools and playing sound.
        public static string Look()
        {
            var s = new StringBuilder("Scene " + Application.loadedLevelName + "\n");
            foreach (var o in objects.Where(o => o.activeInHierarchy))
            {
                for (var p = o.transform.parent; p != null; p = p.parent)
                    s.Append("  ");
                s.Append(o.name);
                if (!o.transform.position.Equals(default(Vector3)))
                    s.Append(" at " + o.transform.position);
                foreach (var c in o.components)
                    s.Append(c switch
                    {
                        UI.Text t => " \"" + t.text + "\"",
                        UI.Image i when i.enabled => " fill " + i.fillAmount.ToString("0.00"),
                        Animator a when a.bools.ContainsValue(true) => " animator(" + string.Join(", ", a.bools.Where(b => b.Value).Select(b => b.Key)) + ")",
                        AudioSource { isPlaying: true } => " playing",
                        _ => ""
                    });
                s.AppendLine();
            }
            return s.ToString();
        }

        public static string Prefs() => string.Join("\n", PlayerPrefs.values.Select(p => p.Key + " = " + p.Value));
    }

    public class SerializeField : Attribute
    {
    }

    public enum KeyCode
    {
        Escape
    }

    public enum RigidbodyConstraints
    {
        None
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 up => new Vector3(0, 1, 0);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b + a * -1) * Math.Clamp(t, 0, 1);

        public override string ToString() => "(" + x.ToString("0.00") + ", " + y.ToString("0.00") + ", " + z.ToString("0.00") + ")";
    }

    public struct Quaternion
    {
        internal System.Numerics.Quaternion q;

        public static Quaternion identity => new Quaternion { q = System.Numerics.Quaternion.Identity };

        public static Quaternion Slerp(Quaternion a, Quaternion b, float t) => new Quaternion { q = System.Numerics.Quaternion.Slerp(a.q, b.q, Math.Clamp(t, 0, 1)) };
    }

    public static class Time
    {
        public static float timeScale = 1;

        /// <summary>
        /// deltaTime is a fixed 1/64 second times timeScale, unlike Unity, where it follows the
        /// real length of each frame.
        /// </summary>
        public static float deltaTime => Host.frameTime * timeScale;
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values are ints only and live in memory, cleared by Host.Start. Unity's PlayerPrefs
        /// instead keep them on disk across runs.
        /// </summary>
        internal static readonly SortedDictionary<string, int> values = new SortedDictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out var v) ? v : defaultValue;

        public static void SetInt(string key, int value) => values[key] = value;

        public static void DeleteKey(string key) => values.Remove(key);
    }

    public static class Application
    {
        public static int loadedLevel => Host.scene;

        public static string loadedLevelName => Host.scenes[Host.scene];

        public static void LoadLevel(int index) => Host.Load(Host.scenes[index]);

        public static void LoadLevel(string name) => Host.Load(name);

        /// <summary>
        /// Only sets Host.quit, which ends Program's command loop; Unity's Quit closes the player.
        /// </summary>
        public static void Quit() => Host.quit = true;

        /// <summary>
        /// Prints the URL instead of opening it as Unity does.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("Opened URL: " + url);
    }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => Host.key == key;
    }

    public static class Resources
    {
        // The level prefabs are art that is not here: each loads as a blank placeholder.
        public static Object Load(string path, Type type) => new Object { name = path };
    }

    public class Object
    {
        public string name;

        /// <summary>
        /// Makes a new empty GameObject named after the original plus (Clone), copying no
        /// components or children, unlike Unity, which clones the whole object.
        /// </summary>
        public static Object Instantiate(Object original) => new GameObject(original.name + "(Clone)");

        public static T FindObjectOfType<T>() where T : Object =>
            Host.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().FirstOrDefault();
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Host.objects.Add(this);
        }

        public bool activeSelf { get; private set; } = true;

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value) => activeSelf = value;

        public static GameObject Find(string name) => Host.objects.Find(o => o.name == name && o.activeInHierarchy);

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public void SendMessage(string methodName, object value)
        {
            if (components.ToList().Count(c => c is MonoBehaviour && Host.Call(c, methodName, value) != Host.Missing) == 0)
                Console.WriteLine("SendMessage " + methodName + " has no receiver!");
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public string tag => gameObject.tag;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform = value;
                value.children.Add(this);
            }
        }

        public Vector3 forward
        {
            get
            {
                var f = System.Numerics.Vector3.Transform(System.Numerics.Vector3.UnitZ, rotation.q);
                return new Vector3(f.X, f.Y, f.Z);
            }
        }

        public Transform GetChild(int index) => children[index];

        public Transform FindChild(string name) => children.Find(c => c.gameObject.name == name);
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awake, started;
        readonly List<(double due, string method, float rate)> invokes = new List<(double, string, float)>();
        readonly List<(string method, IEnumerator routine)> routines = new List<(string, IEnumerator)>();

        public static void print(object message) => Console.WriteLine(message);

        public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, 0);

        public void InvokeRepeating(string methodName, float time, float repeatRate) => invokes.Add((Host.now + time, methodName, repeatRate));

        /// <summary>
        /// The routine runs to its first yield at once, as in Unity. Tick then resumes it every
        /// frame whatever it yields, unlike Unity, where a yielded WaitForSeconds delays it.
        /// </summary>
        public void StartCoroutine(string methodName, object value)
        {
            var routine = (methodName, (IEnumerator)Host.Call(this, methodName, value));
            routines.Add(routine);
            Step(routine);
        }

        public void StopCoroutine(string methodName) => routines.RemoveAll(r => r.method == methodName);

        void Step((string, IEnumerator routine) r)
        {
            if (routines.Contains(r) && !(Host.Try(() => r.routine.MoveNext()) is true))
                routines.Remove(r);
        }

        // Once a frame: the coroutines go on; the invokes that are due on scaled time run.
        internal void Tick()
        {
            routines.ToList().ForEach(Step);
            foreach (var i in invokes.ToList().Where(i => i.due <= Host.now))
            {
                invokes.Remove(i);
                if (i.rate > 0)
                    invokes.Add((i.due + i.rate, i.method, i.rate));
                Host.Call(this, i.method);
            }
        }
    }

    public class AudioSource : Component
    {
        public bool isPlaying { get; private set; }

        /// <summary>
        /// Play only sets isPlaying, which stays true until Stop; Unity's plays a clip and goes
        /// false when the clip ends.
        /// </summary>
        public void Play() => isPlaying = true;

        public void Stop() => isPlaying = false;
    }

    public class Animator : Component
    {
        internal readonly SortedDictionary<string, bool> bools = new SortedDictionary<string, bool>();

        public bool GetBool(string name) => bools.TryGetValue(name, out var v) && v;

        public void SetBool(string name, bool value) => bools[name] = value;
    }

    /// <summary>
    /// Velocity, isKinematic and constraints are only stored: nothing here moves the body or
    /// applies gravity, unlike Unity's physics.
    /// </summary>
    public class Rigidbody : Component
    {
        public bool isKinematic;
        public Vector3 velocity;
        public RigidbodyConstraints constraints;
    }

    public class Collider : Component
    {
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }

    public class Image : Behaviour
    {
        public float fillAmount = 1;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene { buildIndex = Host.scene };

        public static void LoadScene(int sceneBuildIndex) => Host.Load(Host.scenes[sceneBuildIndex]);

        public static void LoadScene(string sceneName) => Host.Load(sceneName);
    }
}
