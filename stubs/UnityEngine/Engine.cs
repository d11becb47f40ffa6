// Stand-in for the Unity engine: the part the host program drives. It keeps the objects, sends the
// messages found by reflection, runs the frame loop, the coroutines and the scene loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> components = new List<Component>();
        static readonly List<Behaviour> pendingStarts = new List<Behaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(Object target, float time)> destroys = new List<(Object, float)>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static readonly HashSet<string> loadedScenes = new HashSet<string>();
        static readonly List<(string name, bool additive, AsyncOperation op)> loads = new List<(string, bool, AsyncOperation)>();
        static int suspended;

        /// <summary>True once Application.Quit has run: the host loop ends.</summary>
        public static bool QuitRequested { get; internal set; }
        internal static bool Suspended => suspended > 0;

        /// <summary>The stand-in for a scene file and the build settings: the code that builds the scene.</summary>
        public static void RegisterScene(string name, Action build) => scenes[name] = build;

        /// <summary>Destroys every object, as quitting does, and forgets scenes, coroutines and input.</summary>
        public static void Reset()
        {
            foreach (GameObject g in objects.Where(g => g.transform.parent == null).ToList())
            {
                DestroyNow(g);
            }
            pendingStarts.Clear();
            coroutines.Clear();
            destroys.Clear();
            loadedScenes.Clear();
            loads.Clear();
            QuitRequested = false;
            Time.Reset();
            Input.SetTouches();
            PlayerPrefs.Reload();
            Physics2D.Reset();
        }

        /// <summary>Advances one frame of dt real seconds.</summary>
        public static void Step(float dt)
        {
            ProcessLoads();
            Time.Advance(dt);
            RunStarts();
            SendAll("Update");
            RunStarts();
            RunCoroutines(false);
            // Physics steps here, after Update and the frame's coroutines; Unity runs its physics
            // step before Update.
            Physics2D.Step();
            RunStarts();
            SendAll("LateUpdate");
            RunStarts();
            RunCoroutines(true);
            foreach (var d in destroys.Where(d => d.time <= Time.time).ToList())
            {
                destroys.Remove(d);
                DestroyNow(d.target);
            }
            // Animators advance last, after LateUpdate and the delayed destroys; Unity evaluates
            // them between Update and LateUpdate.
            foreach (Animator a in components.OfType<Animator>().Where(a => a.isActiveAndEnabled).ToList())
            {
                a.Step();
            }
        }

        internal static void LoadScene(string name, bool additive, AsyncOperation op)
        {
            if (!scenes.ContainsKey(name))
            {
                Debug.LogError($"No scene named {name} is registered; nothing is loaded");
                return;
            }
            loads.Add((name, additive, op));
        }

        static void ProcessLoads()
        {
            foreach (var load in loads.ToList())
            {
                loads.Remove(load);
                if (!load.additive)
                {
                    foreach (GameObject g in objects.Where(g => g.transform.parent == null && !g.persistent).ToList())
                    {
                        DestroyNow(g);
                    }
                    loadedScenes.Clear();
                }
                int first = objects.Count;
                suspended++;
                scenes[load.name]();
                suspended--;
                loadedScenes.Add(load.name);
                foreach (GameObject g in objects.Skip(first).ToList())
                {
                    if (g.activeInHierarchy)
                    {
                        Activate(g, false);
                    }
                }
                if (load.op != null)
                {
                    load.op.isDone = true;
                }
            }
        }

        internal static void Wake(Component c)
        {
            if (c is Behaviour b && !b.awoken)
            {
                b.awoken = true;
                Send(b, "Awake");
                if (b.enabled && !b.enableSent && b.owner.activeInHierarchy)
                {
                    Enable(b);
                }
            }
        }

        internal static void Enable(Behaviour b)
        {
            b.enableSent = true;
            (b as Animator)?.Rewind();
            Send(b, "OnEnable");
            if (!b.started)
            {
                pendingStarts.Add(b);
            }
        }

        internal static void Disable(Behaviour b)
        {
            b.enableSent = false;
            Send(b, "OnDisable");
        }

        internal static void Activate(GameObject g, bool children)
        {
            foreach (Transform t in children ? g.transform.Hierarchy() : new[] { g.transform })
            {
                foreach (Component c in t.gameObject.components.ToList())
                {
                    if (!t.gameObject.activeInHierarchy)
                    {
                        break;
                    }
                    if (c is Behaviour b && b.awoken && b.enabled && !b.enableSent)
                    {
                        Enable(b);
                    }
                    Wake(c);
                }
            }
        }

        internal static void Deactivate(GameObject g)
        {
            foreach (Transform t in g.transform.Hierarchy())
            {
                foreach (Behaviour b in t.gameObject.components.OfType<Behaviour>().Where(b => b.enableSent).ToList())
                {
                    Disable(b);
                }
                coroutines.Where(c => c.owner.owner == t.gameObject).ToList().ForEach(c => c.done = true);
            }
        }

        static void RunStarts()
        {
            while (pendingStarts.Count > 0)
            {
                Behaviour b = pendingStarts[0];
                pendingStarts.RemoveAt(0);
                if (!b.started && !b.destroyed && b.isActiveAndEnabled)
                {
                    b.started = true;
                    if (Send(b, "Start") is IEnumerator routine)
                    {
                        StartCoroutine((MonoBehaviour)b, routine);
                    }
                }
            }
        }

        static void SendAll(string message)
        {
            foreach (Behaviour b in components.OfType<Behaviour>().ToList())
            {
                if (b.started && !b.destroyed && b.isActiveAndEnabled)
                {
                    Send(b, message);
                }
            }
        }

        internal static void SendToAll(string message) => components.OfType<Behaviour>().ToList().ForEach(b => Send(b, message));

        /// <summary>Calls the message method of that name (private or inherited) when the component has one.</summary>
        internal static object Send(Component c, string message, params object[] args)
        {
            Type type = c.GetType();
            if (!messages.TryGetValue((type, message), out MethodInfo method))
            {
                for (Type t = type; method == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == message && m.GetParameters().Length == args.Length);
                }
                messages[(type, message)] = method;
            }
            if (method == null || c.destroyed)
            {
                return null;
            }
            try
            {
                return method.Invoke(c, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }

        /// <summary>
        /// Host part: delivers a UI event as the event system does during a frame, once every
        /// pending Start has run.
        /// </summary>
        public static void SendInput(Action handler)
        {
            RunStarts();
            Guard(handler);
        }

        /// <summary>Runs script code as Unity does: an exception is logged and the frame goes on.</summary>
        public static void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        static void Advance(Coroutine c)
        {
            try
            {
                if (!c.routine.MoveNext())
                {
                    c.done = true;
                    return;
                }
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                c.done = true;
                return;
            }
            c.wait = c.routine.Current;
            c.frame = Time.frameCount;
            if (c.wait is WaitForSeconds w)
            {
                c.resumeAt = Time.time + w.seconds;
            }
            else if (c.wait is WaitForSecondsRealtime r)
            {
                c.resumeAt = Time.unscaledTime + r.seconds;
            }
            else if (c.wait is IEnumerator nested)
            {
                c.wait = StartCoroutine(c.owner, nested);
            }
        }

        static bool Ready(Coroutine c, bool endOfFrame)
        {
            switch (c.wait)
            {
                case WaitForEndOfFrame _: return endOfFrame;
                case WaitForSeconds _: return !endOfFrame && Time.time >= c.resumeAt;
                case WaitForSecondsRealtime _: return !endOfFrame && Time.unscaledTime >= c.resumeAt;
                case WaitUntil u: return !endOfFrame && u.predicate();
                case Coroutine other: return !endOfFrame && other.done;
                case AsyncOperation op: return !endOfFrame && op.isDone;
                default: return !endOfFrame && Time.frameCount > c.frame;
            }
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine c in coroutines.ToList())
            {
                if (!c.done && c.owner.destroyed)
                {
                    c.done = true;
                }
                if (!c.done && Ready(c, endOfFrame))
                {
                    Advance(c);
                }
            }
            coroutines.RemoveAll(c => c.done);
        }

        internal static GameObject RootOf(Object o)
        {
            Transform t = o is GameObject g ? g.transform : ((Component)o).transform;
            while (t.parent != null)
            {
                t = t.parent;
            }
            return t.gameObject;
        }

        internal static void Destroy(Object o, float delay)
        {
            if (o)
            {
                destroys.Add((o, Time.time + delay));
            }
        }

        static void DestroyNow(Object o)
        {
            if (!o)
            {
                return;
            }
            if (o is Component c)
            {
                if (c is Behaviour b && b.enableSent)
                {
                    Disable(b);
                }
                Finish(c);
                return;
            }
            var g = (GameObject)o;
            if (g.activeInHierarchy)
            {
                Deactivate(g);
            }
            g.transform.SetParent(null);
            foreach (Transform t in g.transform.Hierarchy().ToList())
            {
                t.gameObject.components.ToList().ForEach(Finish);
                t.gameObject.destroyed = true;
                objects.Remove(t.gameObject);
            }
        }

        static void Finish(Component c)
        {
            if (c is Behaviour b && b.awoken)
            {
                Send(c, "OnDestroy");
            }
            c.destroyed = true;
            c.owner.components.Remove(c);
            components.Remove(c);
        }

        /// <summary>
        /// Copies the hierarchy with every component's fields; fields that pointed inside the
        /// original point to the matching part of the copy. An inactive original serves as a
        /// prefab: its copy starts active.
        /// </summary>
        internal static T Instantiate<T>(T original, Transform parent, bool worldSpace) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            suspended++;
            GameObject copy = CloneTree(source, map, true);
            foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)).ToList())
            {
                CopyFields(pair.Key, pair.Value, pair.Key.GetType(), map);
            }
            suspended--;
            copy.name = source.name + "(Clone)";
            if (parent != null)
            {
                copy.transform.SetParent(parent, worldSpace);
            }
            if (copy.activeInHierarchy)
            {
                Activate(copy, true);
            }
            return (T)map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<object, object> map, bool root)
        {
            var copy = new GameObject(source.name, source.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0])
            {
                tag = source.tag,
                layer = source.layer,
                active = source.active || root
            };
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.rotation = source.transform.rotation;
            copy.transform.localScale = source.transform.localScale;
            if (source.transform is RectTransform rect)
            {
                ((RectTransform)copy.transform).sizeDelta = rect.sizeDelta;
            }
            foreach (Component c in source.components.Skip(1))
            {
                Component made = copy.AddComponent(c.GetType());
                map[c] = made;
                if (c is Behaviour b)
                {
                    ((Behaviour)made).enabled = b.enabled;
                }
            }
            foreach (Transform child in source.transform.children)
            {
                CloneTree(child.gameObject, map, false).transform.SetParent(copy.transform, false);
            }
            return copy;
        }

        static void CopyFields(object from, object to, Type type, Dictionary<object, object> map)
        {
            for (Type t = type; t != null && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
            {
                bool engineType = t.Assembly == typeof(Object).Assembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Inside plain objects every field is copied, private ones too; Unity applies
                    // the public-or-SerializeField rule to fields of [Serializable] classes as
                    // well.
                    bool serialized = engineType || !(from is Component) || f.IsDefined(typeof(SerializeField)) || (f.IsPublic && !f.IsDefined(typeof(NonSerializedAttribute)));
                    if (serialized && !f.IsInitOnly)
                    {
                        f.SetValue(to, CopyValue(f.GetValue(from), map));
                    }
                }
            }
        }

        static object CopyValue(object value, Dictionary<object, object> map)
        {
            switch (value)
            {
                case null:
                    return null;
                case Object o:
                    return map.TryGetValue(o, out object mapped) ? mapped : o;
                case Array array:
                    var copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                    for (int i = 0; i < array.Length; i++)
                    {
                        copy.SetValue(CopyValue(array.GetValue(i), map), i);
                    }
                    return copy;
                case IList list when value.GetType().IsGenericType:
                    var newList = (IList)Activator.CreateInstance(value.GetType());
                    foreach (object item in list)
                    {
                        newList.Add(CopyValue(item, map));
                    }
                    return newList;
                // Delegates are copied, with targets inside the original moved to the copy; Unity
                // does not serialize delegate fields, so its clone keeps only what the field
                // initializer set.
                case Delegate d:
                    return Delegate.Combine(d.GetInvocationList().Select(one =>
                        one.Target == null ? one : Delegate.CreateDelegate(one.GetType(), CopyValue(one.Target, map), one.Method)).ToArray());
                default:
                    Type type = value.GetType();
                    bool closure = type.IsDefined(typeof(CompilerGeneratedAttribute));
                    // An instance of a class that is neither [Serializable] nor compiler-generated
                    // is shared with the original; Unity does not serialize such a field, so its
                    // clone gets the initializer's value instead.
                    if (type.IsValueType || type == typeof(string) || !(type.IsDefined(typeof(SerializableAttribute), false) || closure))
                    {
                        return value;
                    }
                    object made = RuntimeHelpers.GetUninitializedObject(type);
                    CopyFields(value, made, type, map);
                    return made;
            }
        }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal object wait;
        internal int frame;
        internal float resumeAt;
        internal bool done;
    }

    public class WaitForEndOfFrame { }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForSecondsRealtime
    {
        internal readonly float seconds;
        public WaitForSecondsRealtime(float seconds) { this.seconds = seconds; }
    }

    public class WaitUntil
    {
        internal readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
    }

    public class AsyncOperation
    {
        public bool isDone { get; internal set; }
    }

    public static class Time
    {
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float timeScale { get; set; } = 1;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static int frameCount { get; private set; }

        internal static void Advance(float dt)
        {
            frameCount++;
            unscaledDeltaTime = dt;
            unscaledTime += dt;
            // deltaTime has no upper cap here; Unity limits it to Time.maximumDeltaTime, a third
            // of a second by default.
            deltaTime = dt * timeScale;
            time += deltaTime;
        }

        internal static void Reset()
        {
            deltaTime = unscaledDeltaTime = time = unscaledTime = 0;
            timeScale = 1;
            fixedDeltaTime = 0.02f;
        }
    }
}
