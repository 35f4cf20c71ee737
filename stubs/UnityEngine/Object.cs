// Stand-in for Unity's UnityEngine objects: not the engine, plain objects, components and scene placeholders for the game's scripts.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        internal bool dead;

        public virtual string name { get; set; }

        static bool Dead(Object o) => ReferenceEquals(o, null) || o.dead;

        // A destroyed object equals null, as in Unity.
        public static bool operator ==(Object a, Object b) => Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !Dead(o);
        public override bool Equals(object o) => this == (o as Object);
        public override int GetHashCode() => base.GetHashCode();

        // Immediate, not deferred to the end of the frame.
        public static void Destroy(Object o)
        {
            if (Dead(o)) return;
            Engine.dirty = true;
            if (o is GameObject g)
            {
                g.transform.parent = null;
                g.Kill();
            }
            else if (o is Component c && !(c is Transform))
            {
                c.gameObject.components.Remove(c);
                c.dead = true;
            }
            else if (!(o is Component)) o.dead = true;
        }

        public static T FindObjectOfType<T>() where T : Object => Engine.Find<T>();
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal List<GameObject> owned;
        internal bool placeholder;

        public GameObject(string name)
        {
            this.name = name;
            // Every GameObject here gets a RectTransform, whereas Unity gives a plain Transform to
            // an object made with new GameObject.
            transform = new RectTransform { gameObject = this };
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public Transform transform { get; }
        public string tag { get; set; } = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        /// <summary>
        /// Only the flag changes here: unlike Unity, no component is told of the change, so no
        /// OnEnable or OnDisable runs.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public Component AddComponent(Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type)) return transform;
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            Engine.Added(c);
            return c;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        // A placeholder stands for scene content, so it gets a blank component that it lacks.
        public T GetComponent<T>()
        {
            foreach (var c in components) if (c is T t) return t;
            return placeholder && CanAdd(typeof(T)) ? (T)(object)AddComponent(typeof(T)) : default;
        }

        public T[] GetComponents<T>()
        {
            var r = new List<T>();
            foreach (var c in components) if (c is T t) r.Add(t);
            if (placeholder && CanAdd(typeof(T))) while (r.Count < Engine.Many) r.Add((T)(object)AddComponent(typeof(T)));
            return r.ToArray();
        }

        static bool CanAdd(Type t) => typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && !typeof(Transform).IsAssignableFrom(t);

        public static GameObject FindGameObjectWithTag(string tag) => Engine.WithTag(tag);

        internal void Kill()
        {
            if (dead) return;
            dead = true;
            foreach (var c in components) c.dead = true;
            foreach (var t in transform.children) t.gameObject.Kill();
            if (owned != null) foreach (var g in owned) g.Kill();
        }
    }

    public abstract class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponents<T>() => gameObject.GetComponents<T>();
    }

    public abstract class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    // No rotation or scale maths: a position is the parent's position plus the local one.
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform up;

        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;
        public Quaternion rotation { get; set; } = new Quaternion(0, 0, 0, 1);

        public Transform parent
        {
            get => up;
            set
            {
                up?.children.Remove(this);
                up = value;
                value?.children.Add(this);
            }
        }

        public Vector3 position
        {
            get => up == null ? localPosition : up.position + localPosition;
            set => localPosition = up == null ? value : value - up.position;
        }

        public Transform GetChild(int index)
        {
            // On a placeholder, an index past the last child makes blank children up to it, where
            // Unity throws for an index out of bounds.
            while (gameObject.placeholder && children.Count <= index)
                Engine.Blank(name + "/" + children.Count, null).transform.parent = this;
            return children[index];
        }

        public Vector3 TransformPoint(Vector3 position) => this.position + position;
    }

    public class RectTransform : Transform { }
}
