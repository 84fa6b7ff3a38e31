/*
 * Stand-in for Unity's object model: Object, GameObject, Component, Transform/RectTransform,
 * Behaviour and MonoBehaviour. Scenes are not written, so what a script looks up and the unwritten
 * scene would hold is made blank on the first ask.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string objectName;

        public virtual string name { get => objectName; set => objectName = value; }

        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;
        public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);
        public override bool Equals(object o) => o is Object other ? this == other : o == null && destroyed;
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name;

        public static T Instantiate<T>(T original) where T : Object => (T)Engine.Clone(original);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            T clone = Instantiate(original);
            Transform t = clone is GameObject g ? g.transform : ((Component)(Object)clone).transform;
            t.position = position;
            t.rotation = rotation;
            return clone;
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) =>
            Instantiate<Object>(original, position, rotation);

        public static void Destroy(Object obj) => Engine.Destroy(obj);

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target is Component c ? c.gameObject : (GameObject)target;
            go.transform.SetParent(null);
            go.kept = true;
        }

        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));

        public static Object FindObjectOfType(Type type)
        {
            Component found = Engine.LiveObjects().SelectMany(g => g.components).FirstOrDefault(type.IsInstanceOfType);
            // Unity returns null when no live object has the type; this stub instead makes a new
            // object named after the type and gives it that component.
            return found ?? new GameObject(type.Name).AddComponent(type);
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        internal bool inScene;

        /// <summary>
        /// Every object gets a RectTransform here, unlike Unity, where only UI objects have one and
        /// others have a plain Transform.
        /// </summary>
        public Transform transform { get; }
        public GameObject gameObject => this;

        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool live)
        {
            this.name = name;
            transform = new RectTransform { go = this };
            components.Add(transform);
            if (live)
            {
                inScene = true;
                Engine.roots.Add(this);
            }
        }

        /// <summary>True when the object hangs in the loaded scene (not a prefab or placeholder).</summary>
        internal bool IsLive
        {
            get
            {
                Transform t = transform;
                while (t.parentT != null) t = t.parentT;
                return !destroyed && t.go.inScene;
            }
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            components.Add(c);
            Engine.FillPlaceholders(c);
            if (IsLive && c is MonoBehaviour) Engine.Call(c, "Awake");
            return c;
        }

        public T GetComponent<T>() where T : Component
        {
            T found = components.OfType<T>().FirstOrDefault(c => !c.destroyed);
            if (found != null || typeof(T).IsAbstract) return found;
            // Unity returns null for a missing component; this stub adds one instead, unless the
            // type is abstract.
            return AddComponent<T>();
        }

        public T[] GetComponents<T>() where T : Component => components.OfType<T>().Where(c => !c.destroyed).ToArray();

        /// <summary>The object at that name or "a/b" path; made blank under the scene's canvas when the scene lacks it.</summary>
        public static GameObject Find(string name)
        {
            string[] path = name.Split('/');
            GameObject found = Engine.LiveObjects().FirstOrDefault(g => g.name == path[0]);
            // Unity returns null when no active object has that name; this stub makes a blank
            // object under the canvas and returns it.
            if (found == null)
            {
                found = new GameObject(path[0], false);
                found.transform.SetParent(Engine.Canvas.transform, false);
            }
            return path.Length == 1 ? found : found.transform.Find(string.Join("/", path.Skip(1))).gameObject;
        }
    }

    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject => go;
        public Transform transform => go.transform;
        public override string name { get => go.name; set => go.name = value; }

        public T GetComponent<T>() where T : Component => go.GetComponent<T>();

        public T[] GetComponentsInChildren<T>() where T : Component
        {
            var list = new List<T>();
            void Walk(Transform t)
            {
                list.AddRange(t.go.components.OfType<T>().Where(c => !c.destroyed));
                foreach (Transform child in t.children) Walk(child);
            }
            Walk(transform);
            return list.ToArray();
        }
    }

    public class Transform : Component
    {
        internal Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Quaternion localRotation = Quaternion.identity;

        public Transform parent { get => parentT; set => SetParent(value); }
        /// <summary>
        /// This is only the local rotation, unlike Unity, where rotation is the world rotation and
        /// combines the parents' rotations.
        /// </summary>
        public Quaternion rotation { get => localRotation; set => localRotation = value; }

        Vector3 lossyScale => parentT == null ? localScale : Vector3.Scale(parentT.lossyScale, localScale);

        /// <summary>World position through the parents' positions and scales (rotation is not applied).</summary>
        public Vector3 position
        {
            get => parentT == null ? localPosition : parentT.position + Vector3.Scale(parentT.lossyScale, localPosition);
            set
            {
                if (parentT == null) { localPosition = value; return; }
                Vector3 s = parentT.lossyScale, d = value - parentT.position;
                localPosition = new Vector3(d.x / s.x, d.y / s.y, s.z == 0 ? 0 : d.z / s.z);
            }
        }

        public void SetParent(Transform p) => SetParent(p, true);

        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 world = position;
            bool live = go.IsLive || (p != null && p.go.IsLive);
            if (parentT != null) parentT.children.Remove(this);
            Engine.roots.Remove(go);
            parentT = p;
            go.inScene = p == null && live;
            if (p != null) p.children.Add(this);
            else if (live) Engine.roots.Add(go);
            if (worldPositionStays) position = world;
        }

        public void SetAsLastSibling()
        {
            List<Transform> siblings = parentT?.children;
            if (siblings == null) return;
            siblings.Remove(this);
            siblings.Add(this);
        }

        /// <summary>The child at that name or "a/b" path, made blank when it is missing.</summary>
        public Transform Find(string n)
        {
            Transform t = this;
            foreach (string part in n.Split('/'))
            {
                Transform child = t.children.FirstOrDefault(c => c.go.name == part && !c.go.destroyed);
                // Unity returns null for a missing child; this stub makes a blank child of that
                // name and continues along the path.
                if (child == null)
                {
                    child = new GameObject(part, false).transform;
                    child.SetParent(t, false);
                }
                t = child;
            }
            return t;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);

        public static void print(object message) => Debug.Log(message);
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal float resumeAt;
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }
}
