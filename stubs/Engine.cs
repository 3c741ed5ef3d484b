// Stand-in for the Unity engine's object model and frame loop (UnityEngine): not Unity, but a small
// replacement written from what the game's scripts call. Engine is the stand-in's own part: the start,
// the example and the tests call it to load scenes, step frames, and press keys as a player would.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        [NonSerialized] internal bool destroyed;

        public static implicit operator bool(Object o)
        {
            return !ReferenceEquals(o, null) && !o.destroyed;
        }

        public static void Destroy(Object obj)
        {
            if (obj)
            {
                Engine.destroyQueue.Add(obj);
            }
        }

        /// <summary>
        /// Marks the root of whatever object is given, so a child's call keeps its whole tree;
        /// Unity honours DontDestroyOnLoad only for root objects and warns for a child.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? ((Component)target).gameObject;
            go.Root().keep = true;
        }

        /// <summary>
        /// Only GameObjects can be cloned here: the cast throws for a component original, while
        /// Unity copies that component's object and returns the matching component.
        /// </summary>
        public static T Instantiate<T>(T original, Transform parent = null) where T : Object
        {
            var map = new Dictionary<Object, Object>();
            Engine.building++;
            GameObject copy = Engine.Clone((GameObject)(Object)original, map);
            foreach (var pair in map.Where(p => p.Key is Component))
            {
                Engine.CopyFields(pair.Key, pair.Value, map);
            }
            copy.name = original.name + "(Clone)";
            if (parent)
            {
                copy.transform.SetParent(parent);
            }
            Engine.building--;
            Engine.Sync(copy);
            return (T)(Object)copy;
        }
    }

    public class GameObject : Object
    {
        [NonSerialized] internal List<Component> components = new List<Component>();
        [NonSerialized] internal bool keep, prefab;
        [NonSerialized] public readonly Transform transform;
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = new RectTransform { gameObject = this };
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get
            {
                return active && !destroyed && (transform.parent == null ? !prefab : transform.parent.gameObject.activeInHierarchy);
            }
        }

        public void SetActive(bool value)
        {
            if (active != value)
            {
                active = value;
                Engine.Sync(this);
            }
        }

        public T AddComponent<T>() where T : Component
        {
            T component = (T)Activator.CreateInstance(typeof(T), true);
            component.gameObject = this;
            components.Add(component);
            Engine.Sync(component);
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (var component in components)
            {
                if (component is T found && !component.destroyed)
                {
                    return found;
                }
            }
            return default(T);
        }

        /// <summary>
        /// When no script has the method, nothing happens here; Unity's default SendMessage logs an
        /// error for a missing receiver.
        /// </summary>
        public void SendMessage(string methodName)
        {
            foreach (var behaviour in components.OfType<MonoBehaviour>().ToList())
            {
                Engine.Send(behaviour, methodName);
            }
        }

        /// <summary>The first active object with this name (tests find objects by it).</summary>
        public static GameObject Find(string name)
        {
            return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        }

        internal GameObject Root()
        {
            Transform t = transform;
            while (t.parent != null)
            {
                t = t.parent;
            }
            return t.gameObject;
        }
    }

    public class Component : Object
    {
        [NonSerialized] public GameObject gameObject;

        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled != value)
                {
                    isEnabled = value;
                    Engine.Sync(this);
                }
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awoken, isOn, started;
        [NonSerialized] internal List<Coroutine> coroutines = new List<Coroutine>();

        /// <summary>
        /// Starts even on an inactive object here; Unity refuses with an error when the game object
        /// is inactive.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var coroutine = new Coroutine { routine = routine, owner = this };
            coroutines.Add(coroutine);
            Engine.coroutines.Add(coroutine);
            Engine.Advance(coroutine);
            return coroutine;
        }

        public void StopCoroutine(Coroutine coroutine)
        {
            if (coroutine != null)
            {
                coroutine.done = true;
            }
        }

        public void StopCoroutine(IEnumerator routine)
        {
            foreach (var coroutine in coroutines.Where(c => c.routine == routine))
            {
                coroutine.done = true;
            }
        }

        public void StopAllCoroutines()
        {
            foreach (var coroutine in coroutines)
            {
                coroutine.done = true;
            }
            coroutines.Clear();
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }

    public class Coroutine
    {
        internal IEnumerator routine;
        internal MonoBehaviour owner;
        internal int resumeFrame;
        internal double resumeTime;
        internal bool endOfFrame, done;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class WaitForEndOfFrame
    {
    }

    public static class Engine
    {
        /// <summary>Builds a scene by name: the start registers it, as there are no scene files.</summary>
        public static Action<string> sceneBuilder;
        /// <summary>Every line that Debug.Log wrote, for the tests to read.</summary>
        public static readonly List<string> log = new List<string>();
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Object> destroyQueue = new List<Object>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        static List<KeyValuePair<int, Action>> later = new List<KeyValuePair<int, Action>>();
        static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        internal static bool mouseHeld, mouseDown;
        static bool mouseWasHeld;
        internal static Vector3 mousePosition;
        internal static int frame;
        internal static int building;
        static string pendingScene;

        /// <summary>Runs the frames: scene load, Start, FixedUpdate, Update, coroutines, destruction.</summary>
        public static void Step(int frames = 1)
        {
            for (int n = 0; n < frames; n++)
            {
                frame++;
                keysDown = pressed;
                pressed = new HashSet<KeyCode>();
                mouseDown = mouseHeld && !mouseWasHeld;
                mouseWasHeld = mouseHeld;
                if (pendingScene != null)
                {
                    LoadPending();
                }
                foreach (var action in later.Where(a => a.Key <= frame).ToList())
                {
                    later.Remove(action);
                    Guard(action.Value);
                }
                var live = Behaviours().ToList();
                foreach (var behaviour in live.Where(b => b.isOn && !b.started))
                {
                    behaviour.started = true;
                    Send(behaviour, "Start");
                }
                // Each started behaviour gets exactly one FixedUpdate per frame, just before
                // Update; Unity runs FixedUpdate on a fixed timestep, zero or several times in a
                // frame.
                foreach (var name in new[] { "FixedUpdate", "Update" })
                {
                    foreach (var behaviour in live.Where(b => b.isOn && b.started))
                    {
                        Send(behaviour, name);
                    }
                }
                foreach (var coroutine in coroutines.ToList())
                {
                    if (!coroutine.endOfFrame && frame >= coroutine.resumeFrame && Time.time >= coroutine.resumeTime - 1e-4)
                    {
                        Advance(coroutine);
                    }
                }
                foreach (var coroutine in coroutines.Where(c => c.endOfFrame).ToList())
                {
                    Advance(coroutine);
                }
                coroutines.RemoveAll(c => c.done);
                keysDown.Clear();
                while (destroyQueue.Count > 0)
                {
                    var doomed = destroyQueue.ToList();
                    destroyQueue.Clear();
                    doomed.ForEach(DestroyNow);
                }
            }
        }

        /// <summary>Steps as many frames as the seconds of game time take.</summary>
        public static void StepSeconds(float seconds)
        {
            Step((int)Math.Round(seconds / Time.deltaTime));
        }

        /// <summary>Runs the build with no messages, then wakes what it made, as a scene load does.</summary>
        public static void Build(Action build)
        {
            building++;
            try
            {
                build();
            }
            finally
            {
                building--;
            }
            foreach (var go in objects.ToList())
            {
                foreach (var component in go.components.ToList())
                {
                    Sync(component);
                }
            }
        }

        /// <summary>Marks an object as a prefab: it never runs, and Instantiate gives a running copy.</summary>
        public static GameObject Prefab(GameObject go)
        {
            go.prefab = true;
            return go;
        }

        /// <summary>A key pressed for the next frame.</summary>
        public static void PressKey(KeyCode key)
        {
            pressed.Add(key);
        }

        /// <summary>The pointer's position and whether the button is held, from the next frame on.</summary>
        public static void SetMouse(Vector3 position, bool held)
        {
            mousePosition = position;
            mouseHeld = held;
        }

        /// <summary>The app goes to the background (true) or comes back (false).</summary>
        public static void Pause(bool paused)
        {
            foreach (var behaviour in Behaviours().Where(b => b.isOn).ToList())
            {
                Send(behaviour, "OnApplicationPause", paused);
            }
        }

        /// <summary>Clears everything: objects, time, input, saved prefs and the other stand-ins.</summary>
        public static void Reset()
        {
            foreach (var go in objects)
            {
                go.destroyed = true;
                go.components.ForEach(c => c.destroyed = true);
            }
            objects.Clear();
            destroyQueue.Clear();
            coroutines.Clear();
            later.Clear();
            pressed.Clear();
            keysDown.Clear();
            mouseHeld = mouseWasHeld = mouseDown = false;
            frame = 0;
            pendingScene = null;
            log.Clear();
            PlayerPrefs.DeleteAll();
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            Polymer.PolyBaseApi.Reset();
            Purchasing.UnityPurchasing.Reset();
        }

        internal static void LoadScene(string name)
        {
            pendingScene = name;
        }

        static void LoadPending()
        {
            string name = pendingScene;
            pendingScene = null;
            // The old roots are destroyed before the builder checks the name; Unity leaves the
            // current scene in place when a scene can't be loaded.
            foreach (var go in objects.Where(o => o.transform.parent == null && !o.keep && !o.prefab).ToList())
            {
                DestroyNow(go);
            }
            Debug.Log("Scene loaded: " + name);
            Build(() => sceneBuilder(name));
        }

        /// <summary>Runs an action on a later frame: how the ad and store stand-ins answer.</summary>
        internal static void Later(int frames, Action action)
        {
            later.Add(new KeyValuePair<int, Action>(frame + frames, action));
        }

        static IEnumerable<MonoBehaviour> Behaviours()
        {
            return objects.ToList().SelectMany(o => o.components.OfType<MonoBehaviour>().ToList());
        }

        internal static void Sync(GameObject go)
        {
            foreach (var component in go.components.ToList())
            {
                Sync(component);
            }
            foreach (var child in go.transform.children.ToList())
            {
                Sync(child.gameObject);
            }
        }

        /// <summary>Sends Awake, OnEnable and OnDisable as the object's and the component's state asks.</summary>
        internal static void Sync(Component component)
        {
            var behaviour = component as MonoBehaviour;
            if (building > 0 || behaviour == null)
            {
                return;
            }
            bool live = !behaviour.destroyed && behaviour.gameObject.activeInHierarchy;
            if (live && !behaviour.awoken)
            {
                behaviour.awoken = true;
                Send(behaviour, "Awake");
                live = !behaviour.destroyed && behaviour.gameObject.activeInHierarchy;
            }
            bool on = live && behaviour.enabled;
            if (on && !behaviour.isOn)
            {
                behaviour.isOn = true;
                Send(behaviour, "OnEnable");
            }
            else if (!on && behaviour.isOn)
            {
                behaviour.isOn = false;
                Send(behaviour, "OnDisable");
            }
            if (!live)
            {
                behaviour.StopAllCoroutines();
            }
        }

        static void DestroyNow(Object obj)
        {
            if (!obj)
            {
                return;
            }
            if (obj is GameObject go)
            {
                go.destroyed = true;
                foreach (var child in go.transform.children.ToList())
                {
                    DestroyNow(child.gameObject);
                }
                go.components.ForEach(DestroyComponent);
                go.transform.SetParent(null);
                objects.Remove(go);
            }
            else
            {
                var component = (Component)obj;
                DestroyComponent(component);
                component.gameObject.components.Remove(component);
            }
        }

        static void DestroyComponent(Component component)
        {
            if (component is MonoBehaviour behaviour)
            {
                if (behaviour.isOn)
                {
                    behaviour.isOn = false;
                    Send(behaviour, "OnDisable");
                }
                behaviour.StopAllCoroutines();
                if (behaviour.awoken)
                {
                    Send(behaviour, "OnDestroy");
                }
            }
            component.destroyed = true;
        }

        /// <summary>Calls a message by name on the most derived class that declares it, public or not.</summary>
        internal static void Send(MonoBehaviour behaviour, string name, params object[] args)
        {
            string key = behaviour.GetType().FullName + "." + name + args.Length;
            if (!methods.TryGetValue(key, out MethodInfo method))
            {
                for (Type t = behaviour.GetType(); method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args.Length);
                }
                methods[key] = method;
            }
            if (method != null)
            {
                Guard(() => method.Invoke(behaviour, args));
            }
        }

        /// <summary>An exception is logged and the frame goes on, as in the engine.</summary>
        static void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        internal static void Advance(Coroutine coroutine)
        {
            if (coroutine.done || !coroutine.owner)
            {
                coroutine.done = true;
                return;
            }
            coroutine.endOfFrame = false;
            bool more = false;
            Guard(() => more = coroutine.routine.MoveNext());
            if (!more)
            {
                coroutine.done = true;
                coroutine.owner.coroutines.Remove(coroutine);
                return;
            }
            object current = coroutine.routine.Current;
            coroutine.resumeFrame = frame + 1;
            coroutine.resumeTime = 0;
            if (current is WaitForSeconds wait)
            {
                coroutine.resumeTime = Time.time + wait.seconds;
            }
            coroutine.endOfFrame = current is WaitForEndOfFrame;
        }

        internal static GameObject Clone(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name);
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (var component in source.components.Where(c => !(c is Transform)))
            {
                var made = (Component)Activator.CreateInstance(component.GetType(), true);
                made.gameObject = copy;
                copy.components.Add(made);
                map[component] = made;
            }
            copy.SetActive(source.activeSelf);
            foreach (var child in source.transform.children)
            {
                Clone(child.gameObject, map).transform.SetParent(copy.transform);
            }
            return copy;
        }

        /// <summary>Copies a component's fields, pointing those that refer inside the copied hierarchy at the copies.</summary>
        internal static void CopyFields(Object source, Object copy, Dictionary<Object, Object> map)
        {
            // Every field without NonSerialized is copied here, private ones included, while
            // Unity's Instantiate copies only serialized fields; a List or plain class object is
            // shared with the original here rather than copied.
            for (Type t = source.GetType(); t != typeof(Component); t = t.BaseType)
            {
                foreach (var field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!field.IsDefined(typeof(NonSerializedAttribute), false))
                    {
                        field.SetValue(copy, Remap(field.GetValue(source), map));
                    }
                }
            }
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o && map.TryGetValue(o, out Object copy))
            {
                return copy;
            }
            if (value is Array array)
            {
                var copied = (Array)array.Clone();
                for (int i = 0; i < copied.Length; i++)
                {
                    copied.SetValue(Remap(copied.GetValue(i), map), i);
                }
                return copied;
            }
            return value;
        }
    }
}
