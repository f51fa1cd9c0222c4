// Stand-in for the Unity engine: its objects, components and frame loop, with only the members that
// the game's scripts, the game's missing classes and the host call, behaving as Unity documents
// them. It is written from those callers; it is not Unity's code. The stand-in's own members (the
// frame driver, scene builders, fed input) are in snake_case.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // A destroyed object compares equal to null, as in Unity.
        public static bool operator ==(Object a, Object b)
        {
            bool a_null = a is null || a.destroyed;
            bool b_null = b is null || b.destroyed;
            return a_null || b_null ? a_null && b_null : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => o != null;

        /// <summary>
        /// Instantiate gives the copy the original's name unchanged, whereas Unity appends
        /// "(Clone)" to it.
        /// </summary>
        public static GameObject Instantiate(GameObject original) => Engine.clone(original);
        public static void Destroy(Object obj, float t = 0f)
        {
            // Only a GameObject is scheduled for removal here. A component or any other Object
            // passed in is left as it is, while Unity destroys a component on its own and leaves
            // its object in place.
            if (obj is GameObject o && o != null)
            {
                Engine.doomed.Add((o, Engine.clock + t));
            }
        }
        /// <summary>
        /// The target is cast to GameObject, so passing a component throws InvalidCastException,
        /// whereas Unity keeps that component's object. At a load, only the keep flag on an
        /// object's root is read.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) => ((GameObject)target).keep = true;
        public static T[] FindObjectsOfType<T>() =>
            Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToArray();
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        internal bool active_self = true;
        internal bool keep;

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Engine.objects.Add(this);
        }
        public bool activeSelf => active_self;
        public bool activeInHierarchy =>
            active_self && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            active_self = value;
            if (!Engine.loading && was != activeInHierarchy)
            {
                Engine.activation(this, value);
            }
        }
        public T GetComponent<T>() => transform is T t ? t : components.OfType<T>().FirstOrDefault();
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent need in type.GetCustomAttributes<RequireComponent>())
            {
                if (!components.Any(c => need.type.IsInstanceOfType(c)))
                {
                    AddComponent(need.type);
                }
            }
            Component component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            if (!Engine.loading && activeInHierarchy)
            {
                Engine.wake(component);
            }
            return component;
        }

        /// <summary>
        /// Only the bare name is matched, so a slash-separated path finds nothing unless an object
        /// is named that way. Unity also resolves such paths through the hierarchy.
        /// </summary>
        public static GameObject Find(string name) =>
            Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        /// <summary>
        /// A tag that no object carries gives null in this stub, while Unity throws for a tag that
        /// is not defined.
        /// </summary>
        public static GameObject FindWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            Engine.objects.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject;
        internal bool awoken;
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInParent<T>() where T : class
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T found = t.gameObject.GetComponent<T>();
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }
        internal virtual void on_awake() { }
        internal virtual void on_enable() { }
        internal virtual Component copy() => (Component)MemberwiseClone();
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Transform parent { get; private set; }

        /// <summary>
        /// localPosition is left unchanged, so the object's world position moves with the new
        /// parent. Unity's SetParent(Transform) keeps the world position instead.
        /// </summary>
        public void SetParent(Transform new_parent)
        {
            parent?.children.Remove(this);
            parent = new_parent;
            new_parent?.children.Add(this);
        }
        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }
        // Nothing is rotated or scaled, so a move in the object's own space is the same move in the world.
        public void Translate(float x, float y, float z) => localPosition += new Vector3(x, y, z);
    }

    public class Behaviour : Component
    {
        bool is_enabled = true;
        public bool enabled
        {
            get => is_enabled;
            // Turning a behaviour off calls nothing in this stub, and neither does
            // SetActive(false) or Destroy. Unity calls OnDisable (and OnDestroy on destruction).
            set
            {
                bool was = is_enabled;
                is_enabled = value;
                if (value && !was && awoken && gameObject.activeInHierarchy)
                {
                    on_enable();
                }
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
        internal override void on_awake() => Engine.call(this, "Awake");
        internal override void on_enable() => Engine.call(this, "OnEnable");
        internal override Component copy()
        {
            MonoBehaviour copy = (MonoBehaviour)base.copy();
            copy.started = false;
            return copy;
        }

        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Engine.clock + time));
        public Coroutine StartCoroutine(string methodName) =>
            StartCoroutine((IEnumerator)Engine.method(GetType(), methodName, 0).Invoke(this, null), methodName);
        public Coroutine StartCoroutine(IEnumerator routine) => StartCoroutine(routine, null);
        /// <summary>
        /// The routine is registered and run to its first yield even when the owner's object is
        /// inactive, whereas Unity refuses to start it and logs an error.
        /// </summary>
        Coroutine StartCoroutine(IEnumerator routine, string methodName)
        {
            Coroutine coroutine = new Coroutine { owner = this, name = methodName, routine = routine };
            Engine.coroutines.Add(coroutine);
            Engine.step(coroutine);
            return coroutine;
        }
        // A routine that stops itself runs on to its next yield and no further.
        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine coroutine in Engine.coroutines.Where(c => c.owner == this && c.name == methodName))
            {
                coroutine.stopped = true;
            }
        }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal string name;
        internal IEnumerator routine;
        internal double resume_at;
        internal int stepped_frame;
        internal bool stopped;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public readonly Type type;
        public RequireComponent(Type requiredComponent) => type = requiredComponent;
    }

    public static class Mathf
    {
        public static float Max(float a, float b) => Math.Max(a, b);
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1f;
    }

    /// <summary>
    /// The stand-in's frame loop, driven by the host or a test at 60 frames a second (a test may
    /// set another rate): trigger contacts, Start, Update, invokes, coroutines and animation
    /// events, then the end of the frame, where destroyed objects go and a loaded scene replaces
    /// the old one.
    /// </summary>
    public static class Engine
    {
        public static int frame_rate = 60;
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<(MonoBehaviour owner, string method, double at)> invokes =
            new List<(MonoBehaviour, string, double)>();
        internal static readonly List<(GameObject obj, double at)> doomed = new List<(GameObject, double)>();
        internal static readonly List<(GameObject obj, string method, int frame)> events =
            new List<(GameObject, string, int)>();
        internal static bool loading;
        internal static int frame_count;
        internal static double clock;   // scaled seconds since the start
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        public static void reset()
        {
            foreach (GameObject o in objects.ToList())
            {
                kill(o);
            }
            coroutines.Clear();
            invokes.Clear();
            doomed.Clear();
            events.Clear();
            Physics2D.touching.Clear();
            SceneManager.pending = null;
            Time.timeScale = 1f;
            frame_rate = 60;
            Input.set_touch(null);
            Input.set_mouse(null);
        }

        public static void run(float seconds)
        {
            for (int i = (int)Math.Round(seconds * frame_rate); i > 0; i--)
            {
                frame();
            }
        }

        public static void frame()
        {
            frame_count++;
            Time.deltaTime = Time.timeScale / frame_rate;
            clock += Time.deltaTime;
            List<MonoBehaviour> scripts = Object.FindObjectsOfType<MonoBehaviour>().ToList();
            foreach (MonoBehaviour script in scripts.Where(s => !s.started && live(s)))
            {
                script.started = true;
                call(script, "Start");
            }
            Physics2D.step();
            foreach (MonoBehaviour script in scripts.Where(s => s.started && live(s)))
            {
                call(script, "Update");
            }
            foreach (var invoke in invokes.Where(i => due(i.at)).ToList())
            {
                invokes.Remove(invoke);
                if (invoke.owner != null)
                {
                    call(invoke.owner, invoke.method);
                }
            }
            foreach (Coroutine coroutine in coroutines.ToList())
            {
                if (coroutine.stopped || !live(coroutine.owner, false))
                {
                    coroutines.Remove(coroutine);
                }
                else if (coroutine.stepped_frame != frame_count && due(coroutine.resume_at))
                {
                    step(coroutine);
                }
            }
            foreach (var e in events.Where(e => e.frame < frame_count).ToList())
            {
                events.Remove(e);
                if (e.obj.activeInHierarchy)
                {
                    message(e.obj, e.method);
                }
            }
            Input.end_frame();
            foreach (var d in doomed.Where(d => due(d.at)).ToList())
            {
                doomed.Remove(d);
                kill(d.obj);
            }
            if (SceneManager.pending != null)
            {
                load(SceneManager.pending);
            }
        }

        // Whether a time has come, allowing for the rounding of the frames' float steps.
        static bool due(double at) => at <= clock + 1e-6;

        static bool live(Behaviour b, bool need_enabled = true) =>
            b != null && b.gameObject.activeInHierarchy && (b.enabled || !need_enabled);

        internal static void step(Coroutine coroutine)
        {
            coroutine.stepped_frame = frame_count;
            if (!coroutine.routine.MoveNext())
            {
                coroutines.Remove(coroutine);
                return;
            }
            coroutine.resume_at = coroutine.routine.Current is WaitForSeconds wait ? clock + wait.seconds : 0;
        }

        static void load(string scene)
        {
            SceneManager.pending = null;
            foreach (GameObject o in objects.Where(o => !root(o).keep).ToList())
            {
                kill(o);
            }
            int first = objects.Count;
            loading = true;
            SceneManager.build(scene);
            loading = false;
            foreach (GameObject o in objects.Skip(first).ToList())
            {
                foreach (Component c in o.components.ToList().Where(c => !c.awoken && o.activeInHierarchy))
                {
                    wake(c);
                }
            }
        }

        static GameObject root(GameObject o) => o.transform.parent == null ? o : root(o.transform.parent.gameObject);

        static void kill(GameObject o)
        {
            if (o.destroyed)
            {
                return;
            }
            foreach (Transform child in o.transform.children.ToList())
            {
                kill(child.gameObject);
            }
            o.destroyed = true;
            o.transform.destroyed = true;
            o.components.ForEach(c => c.destroyed = true);
            o.transform.SetParent(null);
            objects.Remove(o);
        }

        // Awake once, then OnEnable each time the component comes alive.
        internal static void wake(Component c)
        {
            if (!c.awoken)
            {
                c.awoken = true;
                c.on_awake();
            }
            if (!(c is Behaviour b) || b.enabled)
            {
                c.on_enable();
            }
        }

        // Objects switched on come alive; objects switched off lose their coroutines.
        internal static void activation(GameObject o, bool on)
        {
            if (on)
            {
                foreach (Component c in o.components.ToList())
                {
                    if (o.activeInHierarchy)
                    {
                        wake(c);
                    }
                }
            }
            else
            {
                coroutines.ForEach(c => c.stopped |= c.owner.gameObject == o);
            }
            foreach (Transform child in o.transform.children.ToList().Where(t => t.gameObject.active_self))
            {
                activation(child.gameObject, on);
            }
        }

        internal static GameObject clone(GameObject original)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = copy_tree(original, null, map);
            foreach (Component c in map.Values.OfType<Component>())
            {
                for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (f.GetValue(c) is Object value && map.TryGetValue(value, out Object mapped))
                        {
                            f.SetValue(c, mapped);
                        }
                    }
                }
            }
            if (!loading && copy.activeInHierarchy)
            {
                activation(copy, true);
            }
            return copy;
        }

        static GameObject copy_tree(GameObject o, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(o.name) { tag = o.tag, active_self = o.active_self };
            map[o] = copy;
            map[o.transform] = copy.transform;
            copy.transform.SetParent(parent);
            copy.transform.localPosition = o.transform.localPosition;
            foreach (Component c in o.components)
            {
                Component c_copy = c.copy();
                c_copy.gameObject = copy;
                c_copy.awoken = false;
                copy.components.Add(c_copy);
                map[c] = c_copy;
            }
            foreach (Transform child in o.transform.children)
            {
                copy_tree(child.gameObject, copy.transform, map);
            }
            return copy;
        }

        internal static void animation_event(GameObject o, string method) => events.Add((o, method, frame_count));

        internal static MethodInfo method(Type type, string name, int arguments)
        {
            if (!methods.TryGetValue((type, name, arguments), out MethodInfo found))
            {
                found = methods[(type, name, arguments)] = type
                    .GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == arguments);
            }
            return found;
        }

        internal static void call(Component target, string name, params object[] arguments) =>
            method(target.GetType(), name, arguments.Length)?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, arguments, null);

        // Like SendMessage: the method runs on every script of the object that has it.
        internal static void message(GameObject o, string name, params object[] arguments)
        {
            foreach (MonoBehaviour script in o.components.OfType<MonoBehaviour>().ToList())
            {
                call(script, name, arguments);
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// Scenes are not files here: the start registers a builder for each name, and a load builds
    /// the scene at the end of the frame and prints its name.
    /// </summary>
    public static class SceneManager
    {
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        internal static string pending;
        public static string scene_name { get; private set; }

        public static void add(string name, Action build) => builders[name] = build;
        public static void LoadScene(string sceneName)
        {
            if (!builders.ContainsKey(sceneName))
            {
                throw new ArgumentException("Scene '" + sceneName + "' couldn't be loaded");
            }
            pending = sceneName;
        }
        internal static void build(string name)
        {
            scene_name = name;
            Console.WriteLine("scene: " + name);
            builders[name]();
        }
    }
}
