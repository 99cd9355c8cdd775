// Stand-in for the game engine's player loop and services: the host's frame call (Engine), Time, Input,
// Camera, Physics2D, SceneManager and PlayerPrefs. Only what the game's scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>The host's side: it builds scenes, sets the mouse and runs frames.</summary>
    public static class Engine
    {
        public static float frameTime = 1f / 30;
        internal static int frameCount;
        public static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly HashSet<GameObject> keptOnLoad = new HashSet<GameObject>();
        internal static readonly List<(Object obj, float delay)> destroyQueue = new List<(Object, float)>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        internal static string activeScene, pendingScene;
        static Vector3 nextMousePosition;
        static bool nextMouseHeld;

        public static void RegisterScene(string name, Action build) { scenes[name] = build; }

        public static void SetMouse(Vector3 position, bool held)
        {
            nextMousePosition = position;
            nextMouseHeld = held;
        }

        /// <summary>A new run: every object goes, kept ones too, and PlayerPrefs is read again.</summary>
        public static void Reset()
        {
            foreach (GameObject root in roots.ToList())
            {
                destroyNow(root);
            }
            keptOnLoad.Clear();
            destroyQueue.Clear();
            coroutines.Clear();
            Time.timeScale = 1;
            nextMouseHeld = Input.held = false;
            PlayerPrefs.Load();
        }

        /// <summary>All objects awake in the scene: active, under active parents.</summary>
        public static IEnumerable<GameObject> ActiveObjects()
        {
            var stack = new Stack<GameObject>(roots.Where(r => r.activeSelf).Reverse());
            while (stack.Count > 0)
            {
                GameObject go = stack.Pop();
                yield return go;
                for (int i = go.transform.childCount - 1; i >= 0; i--)
                {
                    if (go.transform.GetChild(i).gameObject.activeSelf)
                    {
                        stack.Push(go.transform.GetChild(i).gameObject);
                    }
                }
            }
        }

        public static void Frame()
        {
            frameCount++;
            Input.wasHeld = Input.held;
            Input.held = nextMouseHeld;
            Input.mousePosition = nextMousePosition;
            Time.unscaledDeltaTime = frameTime;
            Time.deltaTime = frameTime * Time.timeScale;

            List<MonoBehaviour> behaviours = ActiveObjects().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
            // Awake waits for the next Frame here, for every behaviour not yet awoken. Unity calls
            // Awake as soon as an active object or component is created.
            foreach (MonoBehaviour b in behaviours.Where(b => !b.awoken))
            {
                b.awoken = true;
                Send(b, "Awake");
            }
            foreach (MonoBehaviour b in behaviours.Where(b => !b.started && b.enabled && b.gameObject.activeInHierarchy))
            {
                b.started = true;
                if (Send(b, "Start") is IEnumerator routine)
                {
                    StartCoroutine(b, routine, null);
                }
            }
            foreach (MonoBehaviour b in behaviours)
            {
                if (b && b.started && b.enabled && b.gameObject.activeInHierarchy)
                {
                    Send(b, "Update");
                }
            }

            foreach (Coroutine c in coroutines.ToList())
            {
                if (!coroutines.Contains(c) || c.startFrame == frameCount)
                {
                    continue;
                }
                c.wait -= Time.deltaTime;
                if (!c.owner || !c.owner.gameObject.activeInHierarchy || (c.wait <= 0 && !step(c)))
                {
                    coroutines.Remove(c);
                }
            }

            foreach (Animator a in ActiveObjects().SelectMany(g => g.components.OfType<Animator>()).ToList())
            {
                a.Advance(Time.deltaTime);
            }

            for (int i = 0; i < destroyQueue.Count; i++)
            {
                destroyQueue[i] = (destroyQueue[i].obj, destroyQueue[i].delay - Time.deltaTime);
            }
            foreach (var d in destroyQueue.Where(d => d.delay <= 0).ToList())
            {
                destroyQueue.Remove(d);
                destroyNow(d.obj);
            }

            if (pendingScene != null)
            {
                foreach (GameObject root in roots.Where(r => !keptOnLoad.Contains(r)).ToList())
                {
                    destroyNow(root);
                }
                activeScene = pendingScene;
                pendingScene = null;
                scenes[activeScene]();
            }
        }

        static void destroyNow(Object obj)
        {
            if (!obj)
            {
                return;
            }
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToList())
                {
                    destroyNow(child.gameObject);
                }
                go.components.ForEach(c => c.destroyed = true);
                go.transform.SetParent(null, false);
                roots.Remove(go);
            }
            else
            {
                ((Component)obj).gameObject.components.Remove((Component)obj);
            }
            obj.destroyed = true;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            var c = new Coroutine { owner = owner, routine = routine, methodName = name, startFrame = frameCount };
            if (step(c))
            {
                coroutines.Add(c);
            }
            return c;
        }

        // Runs a coroutine to its next yield; false when it has ended.
        static bool step(Coroutine c)
        {
            try
            {
                if (!c.routine.MoveNext())
                {
                    return false;
                }
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e);
                return false;
            }
            c.wait = c.routine.Current is WaitForSeconds w ? w.seconds : 0;
            return true;
        }

        /// <summary>A message such as Update, found by name on the class or a base class, private ones too.</summary>
        internal static MethodInfo FindMessage(Type type, string name)
        {
            if (!messages.TryGetValue((type, name), out MethodInfo found))
            {
                for (Type t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                             .FirstOrDefault(m => m.Name == name);
                }
                messages[(type, name)] = found;
            }
            return found;
        }

        // Calls a message; an exception in it is printed and the frame goes on, as in the engine.
        internal static object Send(MonoBehaviour b, string name)
        {
            try
            {
                return FindMessage(b.GetType(), name)?.Invoke(b, null);
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine(e.InnerException);
                return null;
            }
        }
    }

    public static class Time
    {
        /// <summary>
        /// deltaTime comes from Engine.Frame as the fixed frameTime times timeScale, not from real
        /// elapsed time as in Unity.
        /// </summary>
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float timeScale = 1;
    }

    public static class Input
    {
        internal static bool held, wasHeld;

        public static Vector3 mousePosition { get; internal set; }

        /// <summary>
        /// The button argument is ignored: one held state stands for every mouse button, while
        /// Unity tracks each button on its own.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return held && !wasHeld; }

        public static bool GetMouseButtonUp(int button) { return !held && wasHeld; }

        public static bool GetMouseButton(int button) { return held; }
    }

    public class Camera
    {
        /// <summary>
        /// main is one fixed Camera here. Unity returns the first enabled camera tagged MainCamera,
        /// or null when there is none.
        /// </summary>
        public static Camera main { get; } = new Camera();

        // A screen point is the same world point.
        public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
    }

    public static class Physics2D
    {
        public const int DefaultRaycastLayers = ~(1 << 2);

        /// <summary>The enabled box of an awake object, on a layer of the mask, that holds the origin; the lowest z wins.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            // direction and distance are ignored, unlike Unity, which casts along the direction up
            // to the distance. Only box colliders are tested, and without rotation or scale.
            BoxCollider2D best = null;
            foreach (GameObject go in Engine.ActiveObjects().Where(g => (layerMask & (1 << g.layer)) != 0))
            {
                foreach (BoxCollider2D box in go.components.OfType<BoxCollider2D>().Where(b => b.enabled))
                {
                    Vector3 center = go.transform.position + (Vector3)box.offset;
                    if (Math.Abs(origin.x - center.x) <= box.size.x / 2 && Math.Abs(origin.y - center.y) <= box.size.y / 2
                        && (best == null || center.z < best.transform.position.z))
                    {
                        best = box;
                    }
                }
            }
            return new RaycastHit2D { collider = best };
        }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, int> values;

        // Kept outside the repo; DCG_PREFS points it at another file.
        static string path
        {
            get
            {
                return Environment.GetEnvironmentVariable("DCG_PREFS")
                       ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".dcg_kitchen_prefs");
            }
        }

        internal static void Load()
        {
            values = File.Exists(path)
                ? File.ReadAllLines(path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
                : new Dictionary<string, int>();
        }

        // Read from the file on first use.
        static Dictionary<string, int> loaded
        {
            get
            {
                if (values == null)
                {
                    Load();
                }
                return values;
            }
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return loaded.TryGetValue(key, out int value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            loaded[key] = value;
            // Each SetInt writes the whole file at once, while Unity keeps changes in memory until
            // Save or quit.
            Save();
        }

        public static void DeleteAll()
        {
            values = new Dictionary<string, int>();
            Save();
        }

        public static void Save()
        {
            File.WriteAllLines(path, values.Select(p => p.Key + "=" + p.Value));
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() { return new Scene { name = Engine.activeScene }; }

        // Takes effect at the end of the frame: every object not kept goes, and the registered scene is built.
        public static void LoadScene(string name) { Engine.pendingScene = name; }
    }
}
