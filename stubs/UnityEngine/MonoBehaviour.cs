// Stand-in for Unity's UnityEngine scripting loop: not the engine, a plain frame loop for the game's scripts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public abstract class MonoBehaviour : Behaviour
    {
        internal Engine.Info info;
        internal bool started;

        public static void print(object message) => Console.WriteLine(message);

        /// <summary>
        /// A name that no game class declares throws MissingMethodException here, unlike Unity,
        /// which logs an error and carries on without starting or invoking anything.
        /// </summary>
        MethodInfo Need(string methodName) => Engine.Method(GetType(), methodName) ?? throw new MissingMethodException(GetType().Name, methodName);

        public Coroutine StartCoroutine(string methodName) => Begin((IEnumerator)Engine.Call(Need(methodName), this), methodName);

        // As in Unity, an inactive object starts no coroutine; the first step runs at once.
        Coroutine Begin(IEnumerator e, string name)
        {
            if (!this || !gameObject.activeInHierarchy) return null;
            var t = new Coroutine { owner = this, name = name, e = e };
            Engine.tasks.Add(t);
            Engine.Step(t);
            return t;
        }

        // Running ones only: a coroutine stopping itself ends at its next yield.
        public void StopCoroutine(string methodName) => Stop(t => t.e != null && t.name == methodName);
        public void StopAllCoroutines() => Stop(t => t.e != null);
        public void CancelInvoke() => Stop(t => t.e == null);

        void Stop(Predicate<Coroutine> match)
        {
            foreach (var t in Engine.tasks) if (ReferenceEquals(t.owner, this) && match(t)) t.done = true;
        }

        public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, -1);

        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            Engine.tasks.Add(new Coroutine { owner = this, name = methodName, m = Need(methodName), until = Engine.now + time, rate = repeatRate });
    }

    // Also the record of an Invoke (then e is null and m the method).
    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal string name;
        internal IEnumerator e;
        internal MethodInfo m;
        internal double until;
        internal float rate;
        internal int frame;
        internal bool done;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public static class Time
    {
        public static float timeScale { get; set; } = 1;
        public static float deltaTime { get; internal set; }
        public static float time => (float)Engine.now;
    }

    // The host's handle, not Unity API.
    public static class Engine
    {
        internal const int Many = 60;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> tasks = new List<Coroutine>();
        static readonly Dictionary<string, GameObject> tagged = new Dictionary<string, GameObject>();
        static readonly Dictionary<Type, Info> infos = new Dictionary<Type, Info>();
        internal static bool dirty;
        internal static double now;
        static int frame, depth;

        internal sealed class Info
        {
            internal FieldInfo[] fields;
            internal MethodInfo awake, start, update;
        }

        // Live objects, oldest first.
        public static IEnumerable<GameObject> Objects => objects.FindAll(o => !o.dead);

        // An object's components, its transform first, with no placeholder top-up.
        public static IEnumerable<Component> ComponentsOf(GameObject o) => o.components.ToArray();

        // A blank, inactive object standing for scene content that no script created.
        public static GameObject Placeholder(string name) => Blank(name, null);

        public static void Run(float seconds)
        {
            for (int n = Math.Max(1, (int)Math.Round(seconds * 30)); n > 0; n--) Frame();
        }

        public static void Reset()
        {
            foreach (var o in objects) o.Kill();
            objects.Clear();
            behaviours.Clear();
            tasks.Clear();
            tagged.Clear();
            now = 0;
            frame = 0;
            Time.timeScale = 1;
            Time.deltaTime = 0;
            PlayerPrefs.prefs = null;
            Application.Reset();
        }

        static bool Live(MonoBehaviour b) => !b.dead && b.enabled && b.gameObject.activeInHierarchy;

        static void Frame()
        {
            if (dirty)
            {
                objects.RemoveAll(o => o.dead);
                behaviours.RemoveAll(b => b.dead);
                dirty = false;
            }
            frame++;
            // Each frame counts as a fixed thirtieth of a second times timeScale, unlike Unity,
            // where deltaTime follows the real frame time.
            Time.deltaTime = Time.timeScale / 30f;
            now += Time.deltaTime;
            // Components added during the frame start (and update) in it too.
            for (int i = 0; i < behaviours.Count; i++)
            {
                var b = behaviours[i];
                if (!Live(b)) continue;
                if (!b.started)
                {
                    b.started = true;
                    Call(b.info.start, b);
                    if (!Live(b)) continue;
                }
                Call(b.info.update, b);
            }
            // Invokes and coroutines, in the order they were started; a little slack absorbs float sums.
            for (int i = 0, n = tasks.Count; i < n; i++)
            {
                var t = tasks[i];
                if (t.done) continue;
                if (t.owner.dead || t.e != null && !t.owner.gameObject.activeInHierarchy) t.done = true;
                else if (t.frame == frame || now < t.until - 1e-5) continue;
                else if (t.e != null) Step(t);
                else
                {
                    if (t.rate < 0) t.done = true;
                    else t.until += t.rate;
                    Call(t.m, t.owner);
                }
            }
            tasks.RemoveAll(t => t.done);
        }

        // Anything yielded but WaitForSeconds waits one frame.
        internal static void Step(Coroutine t)
        {
            t.frame = frame;
            // A yielded coroutine or enumerator is not waited for to its end, unlike Unity; here
            // it only costs one frame.
            if (!t.e.MoveNext() || t.done || t.owner.dead) t.done = true;
            else t.until = t.e.Current is WaitForSeconds w ? now + w.seconds : 0;
        }

        /// <summary>
        /// An exception from Awake, Start, Update, an invoke or a coroutine leaves the frame and
        /// skips every script after it, unlike Unity, which logs it and goes on.
        /// </summary>
        internal static object Call(MethodInfo m, object target) => m?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, null, null);

        // Messages and methods named in strings, at any access level, declared by the game's classes.
        internal static MethodInfo Method(Type t, string name)
        {
            for (; t != null && t.Assembly != typeof(Engine).Assembly; t = t.BaseType)
            {
                var m = t.GetMethod(name, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
                if (m != null) return m;
            }
            return null;
        }

        static bool Fillable(Type t)
        {
            if (t.IsArray) t = t.GetElementType();
            return !t.IsAbstract && (t == typeof(GameObject) || t == typeof(AudioClip) || t == typeof(Sprite) || typeof(Component).IsAssignableFrom(t));
        }

        internal static void Added(Component c)
        {
            var type = c.GetType();
            if (!infos.TryGetValue(type, out var i))
                infos[type] = i = new Info
                {
                    fields = Array.FindAll(type.GetFields(BindingFlags.Public | BindingFlags.Instance), f => Fillable(f.FieldType)),
                    awake = Method(type, "Awake"),
                    start = Method(type, "Start"),
                    update = Method(type, "Update"),
                };
            if (c is MonoBehaviour b)
            {
                b.info = i;
                behaviours.Add(b);
            }
            // The scene's references: each null one gets a blank placeholder owned by this object.
            if (depth < 8)
            {
                depth++;
                try
                {
                    // Each null public reference gets an inactive placeholder, or sixty of them
                    // for an array, unlike Unity, where a reference the scene leaves unset stays
                    // null.
                    foreach (var f in i.fields) if (f.GetValue(c) == null) f.SetValue(c, Make(f, c.gameObject));
                }
                finally { depth--; }
            }
            // Awake runs at once, even on an inactive object, unlike Unity, which holds Awake back
            // until the object is first activated.
            Call(i.awake, c);
        }

        static object Make(FieldInfo f, GameObject owner)
        {
            var t = f.FieldType;
            if (!t.IsArray) return Make(t, f.Name, owner);
            var a = Array.CreateInstance(t = t.GetElementType(), Many);
            for (int k = 0; k < Many; k++) a.SetValue(Make(t, f.Name + "[" + k + "]", owner), k);
            return a;
        }

        static object Make(Type t, string name, GameObject owner)
        {
            if (t == typeof(GameObject)) return Blank(name, owner);
            if (typeof(Component).IsAssignableFrom(t)) return Blank(name, owner).AddComponent(t);
            var o = (Object)Activator.CreateInstance(t);
            o.name = name;
            return o;
        }

        internal static GameObject Blank(string name, GameObject owner)
        {
            var g = new GameObject(name) { placeholder = true };
            g.SetActive(false);
            if (owner != null) (owner.owned ??= new List<GameObject>()).Add(g);
            return g;
        }

        internal static T Find<T>() where T : Object
        {
            for (int i = objects.Count - 1; i >= 0; i--)
            {
                var o = objects[i];
                if (o.dead || !o.activeInHierarchy) continue;
                for (int k = o.components.Count - 1; k >= 0; k--) if (o.components[k] is T c) return c;
            }
            return null;
        }

        internal static GameObject WithTag(string tag)
        {
            foreach (var o in objects) if (!o.dead && o.tag == tag && o.activeInHierarchy) return o;
            // When no active object has the tag, a blank placeholder is returned and kept for that
            // tag, unlike Unity's FindWithTag, which returns null.
            if (!tagged.TryGetValue(tag, out var g) || g == null)
            {
                tagged[tag] = g = Blank(tag, null);
                g.tag = tag;
            }
            return g;
        }
    }
}
