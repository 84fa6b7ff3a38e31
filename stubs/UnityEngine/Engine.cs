/*
 * Stand-in for Unity's player loop, driven frame by frame by a host: Awake when a component is
 * added, Start before its first Update, Update, coroutines, end-of-frame destruction and scene
 * loading. An exception in a script is logged and the loop goes on, as in Unity. Also Time and
 * SceneManager.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        static readonly List<Object> toDestroy = new List<Object>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static GameObject canvas;
        internal static string sceneToLoad;

        /// <summary>Builds a scene by name; registered by the host.</summary>
        public static Action<string> SceneLoader;

        /// <summary>The name of the scene loaded last.</summary>
        public static string SceneName { get; private set; } = string.Empty;

        /// <summary>The scene's canvas, centred on the screen; blank objects hang under it.</summary>
        public static GameObject Canvas
        {
            get
            {
                if (canvas == null)
                {
                    canvas = new GameObject("Canvas");
                    canvas.transform.localPosition = new Vector3(Screen.width / 2f, Screen.height / 2f, 0f);
                }
                return canvas;
            }
        }

        /// <summary>Every live object, depth first in hierarchy order.</summary>
        public static IEnumerable<GameObject> LiveObjects()
        {
            var list = new List<GameObject>();
            void Walk(Transform t)
            {
                if (t.go.destroyed) return;
                list.Add(t.go);
                foreach (Transform child in t.children.ToList()) Walk(child);
            }
            foreach (GameObject root in roots.ToList()) Walk(root.transform);
            return list;
        }

        /// <summary>Loads a scene at once, as at the start of the player.</summary>
        public static void LoadScene(string name)
        {
            foreach (GameObject root in roots.Where(r => !r.kept).ToList()) DestroyNow(root);
            SceneName = name;
            SceneLoader?.Invoke(name);
        }

        /// <summary>Destroys everything, kept objects too, for a fresh start.</summary>
        public static void Reset()
        {
            foreach (GameObject root in roots.ToList()) DestroyNow(root);
            toDestroy.Clear();
            coroutines.Clear();
            sceneToLoad = null;
            Input.EndFrame();
        }

        /// <summary>Runs one frame: Start, Update, coroutines, then destruction and scene loading.</summary>
        public static void Frame()
        {
            List<MonoBehaviour> scripts = LiveObjects().SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
            foreach (MonoBehaviour mb in scripts.Where(mb => !mb.started && mb.enabled && !mb.destroyed).ToList())
            {
                mb.started = true;
                Call(mb, "Start");
            }
            foreach (MonoBehaviour mb in scripts.Where(mb => mb.started && mb.enabled && !mb.destroyed && mb.go.IsLive))
            {
                Call(mb, "Update");
            }
            foreach (Coroutine co in coroutines.ToList())
            {
                if (co.owner.destroyed) coroutines.Remove(co);
                else if (co.resumeAt <= Time.time) Step(co);
            }
            foreach (Object o in toDestroy.ToList()) DestroyNow(o);
            toDestroy.Clear();
            if (sceneToLoad != null)
            {
                string name = sceneToLoad;
                sceneToLoad = null;
                LoadScene(name);
            }
            Input.EndFrame();
            Time.time += Time.deltaTime;
        }

        internal static void Destroy(Object obj)
        {
            if (!ReferenceEquals(obj, null)) toDestroy.Add(obj);
        }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is Component c && !(c is Transform))
            {
                Call(c, "OnDestroy");
                c.destroyed = true;
                c.go.components.Remove(c);
                return;
            }
            GameObject go = obj is Transform t ? t.go : obj as GameObject;
            if (go == null) { obj.destroyed = true; return; }
            foreach (Transform child in go.transform.children.ToList()) DestroyNow(child.go);
            foreach (Component comp in go.components.ToList()) if (comp is MonoBehaviour) Call(comp, "OnDestroy");
            foreach (Component comp in go.components) comp.destroyed = true;
            go.destroyed = true;
            go.transform.parentT?.children.Remove(go.transform);
            roots.Remove(go);
        }

        /// <summary>Calls a script's message method (Awake, Start, Update, OnDestroy or one a host sends) if it has one.</summary>
        public static void Call(Component c, string method)
        {
            Type type = c.GetType();
            if (!methods.TryGetValue((type, method), out MethodInfo m))
            {
                for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly,
                        null, Type.EmptyTypes, null);
                }
                methods[(type, method)] = m;
            }
            if (m == null) return;
            try
            {
                if (m.Invoke(c, null) is IEnumerator routine && c is MonoBehaviour mb) StartCoroutine(mb, routine);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine { owner = owner, routine = routine };
            if (Step(co)) coroutines.Add(co);
            return co;
        }

        static bool Step(Coroutine co)
        {
            bool more;
            try
            {
                more = co.routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                more = false;
            }
            if (!more) coroutines.Remove(co);
            // Only WaitForSeconds delays a coroutine in this stub; any other yielded value, null
            // or not, resumes it in the next frame. In Unity, yielding another coroutine instead
            // waits until that one finishes.
            co.resumeAt = co.routine.Current is WaitForSeconds w ? Time.time + w.seconds : Time.time + Time.deltaTime;
            return more;
        }

        /// <summary>Gives a script's public fields of an engine object type that nothing set a blank placeholder, as a scene would assign prefabs and art.</summary>
        internal static void FillPlaceholders(Component c)
        {
            if (c.GetType().Assembly == typeof(Engine).Assembly) return;
            foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                if (f.GetValue(c) != null) continue;
                Type type = f.FieldType;
                if (type.IsArray && typeof(Object).IsAssignableFrom(type.GetElementType()))
                    f.SetValue(c, Array.CreateInstance(type.GetElementType(), 0));
                else if (type == typeof(GameObject))
                    f.SetValue(c, new GameObject(f.Name, false));
                else if (typeof(Transform).IsAssignableFrom(type))
                    f.SetValue(c, new GameObject(f.Name, false).transform);
                else if (typeof(Component).IsAssignableFrom(type) && !type.IsAbstract)
                    f.SetValue(c, new GameObject(f.Name, false).AddComponent(type));
                else if (typeof(Object).IsAssignableFrom(type) && !type.IsAbstract)
                {
                    var o = (Object)Activator.CreateInstance(type, true);
                    o.name = f.Name;
                    f.SetValue(c, o);
                }
            }
        }

        /// <summary>Deep-copies an object (or a component's object) with its children and components into the scene's root.</summary>
        internal static Object Clone(Object original)
        {
            GameObject source = original is Component oc ? oc.gameObject : (GameObject)original;
            var map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(source, map);
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
            }
            copy.name = source.name + "(Clone)";
            copy.inScene = true;
            roots.Add(copy);
            foreach (MonoBehaviour mb in copy.transform.GetComponentsInChildren<MonoBehaviour>()) Call(mb, "Awake");
            return map[original];
        }

        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name, false);
            map[source] = copy;
            var st = (RectTransform)source.transform;
            var ct = (RectTransform)copy.transform;
            ct.localPosition = st.localPosition;
            ct.localScale = st.localScale;
            ct.localRotation = st.localRotation;
            ct.sizeDelta = st.sizeDelta;
            map[st] = ct;
            foreach (Component c in source.components.Where(c => !(c is Transform)))
            {
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.go = copy;
                copy.components.Add(n);
                map[c] = n;
            }
            foreach (Transform child in source.transform.children)
            {
                GameObject cc = CopyTree(child.go, map);
                cc.transform.parentT = ct;
                ct.children.Add(cc.transform);
            }
            return copy;
        }

        /// <summary>Copies the serialized fields: all of an engine component's, a script's public ones.</summary>
        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            if (from is Behaviour b) ((Behaviour)to).enabled = b.enabled;
            for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                bool engine = t.Assembly == typeof(Engine).Assembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!engine && !f.IsPublic) continue;
                    if (typeof(Events.UnityEventBase).IsAssignableFrom(f.FieldType)) continue;
                    object value = f.GetValue(from);
                    if (value is Object o && map.TryGetValue(o, out Object mapped)) value = mapped;
                    f.SetValue(to, value);
                }
            }
        }
    }

    /// <summary>
    /// In Unity, deltaTime is the measured length of the last frame; here it is the same every
    /// frame. A WaitForSeconds(1f) therefore resumes after about 30 calls to Frame, however fast
    /// they run.
    /// </summary>
    public static class Time
    {
        /// <summary>Fixed at 1/30 s a frame, the game's target rate.</summary>
        public static float deltaTime => 1f / 30f;
        /// <summary>
        /// Unlike Unity's real elapsed seconds, this starts at zero and grows only at the end of
        /// each Frame, by the fixed step.
        /// </summary>
        public static float time { get; internal set; }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Loads the scene at the end of the frame.</summary>
        public static void LoadScene(string sceneName) => Engine.sceneToLoad = sceneName;
    }
}
