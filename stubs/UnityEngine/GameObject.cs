// Stand-in for Unity's engine (UnityEngine): GameObject, Component, Behaviour and MonoBehaviour with the
// Unity messages (Awake, OnEnable, Start, Update, LateUpdate, OnDisable, OnDestroy) on the frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        private static readonly List<GameObject> roots = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        private bool m_Active = true;
        /// <summary>A prefab (built while EngineLoop.BuildingPrefab) gets no messages; its copies do.</summary>
        internal bool isPrefab;
        internal bool live;

        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false) { live = !isPrefab; AddRoot(); }
        public GameObject(string name, params Type[] types) : this(name)
        {
            foreach (var t in types) AddComponent(t);
        }

        internal GameObject(string name, bool silent)
        {
            this.name = name;
            isPrefab = EngineLoop.BuildingPrefab > 0;
            // Every object gets a RectTransform here, while a plain Unity GameObject has a
            // Transform.
            var t = new RectTransform();
            t.gameObject = this;
            components.Add(t);
        }

        internal static IEnumerable<GameObject> Roots() { return roots.Where(r => !r.destroyed).ToList(); }
        private void AddRoot() { if (live && transform.parent == null && !roots.Contains(this)) roots.Add(this); }
        internal void RootChanged() { roots.Remove(this); if (live && !destroyed) AddRoot(); }

        public Transform transform { get { return (Transform)components[0]; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return m_Active; } }
        public bool activeInHierarchy { get { return !destroyed && m_Active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
        public bool isStatic { get; set; }
        /// <summary>
        /// This is always a default Scene value here, not the scene the object belongs to as in
        /// Unity.
        /// </summary>
        public UnityEngine.SceneManagement.Scene scene { get { return default; } }

        public void SetActive(bool value)
        {
            if (m_Active == value) return;
            var before = Snapshot();
            m_Active = value;
            Notify(before);
        }

        internal void SetActiveSilently(bool value) { m_Active = value; }

        internal List<(GameObject, bool)> Snapshot()
        {
            var list = new List<(GameObject, bool)>();
            Walk(g => list.Add((g, g.activeInHierarchy)));
            return list;
        }

        internal static void Notify(List<(GameObject, bool)> before)
        {
            foreach (var (g, was) in before)
            {
                if (!g.live || g.destroyed) continue;
                bool now = g.activeInHierarchy;
                if (now == was) continue;
                foreach (var c in g.components.ToList())
                    if (c is Behaviour b) { if (now) b.Activated(); else b.Deactivated(); }
            }
        }

        // Makes a copy or a freshly built tree live: Awake and OnEnable for what is active.
        internal void Activate()
        {
            var all = new List<GameObject>();
            Walk(g => all.Add(g));
            foreach (var g in all) { g.live = true; g.isPrefab = false; }
            RootChanged();
            foreach (var g in all)
                if (g.activeInHierarchy)
                    foreach (var c in g.components.ToList())
                        if (c is Behaviour b && !g.destroyed) b.Activated();
        }

        internal void Walk(Action<GameObject> action)
        {
            action(this);
            foreach (var child in transform.children.ToList()) child.gameObject.Walk(action);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            if (type == typeof(Transform) || type == typeof(RectTransform)) return transform;
            var c = AddComponentSilently(type);
            if (live && activeInHierarchy && c is Behaviour b) b.Activated();
            return c;
        }

        internal Component AddComponentSilently(Type type)
        {
            // There is no RequireComponent or DisallowMultipleComponent handling here: unlike in
            // Unity, required components are not added and duplicates are allowed.
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        internal void RemoveComponent(Component c) { components.Remove(c); }

        public T GetComponent<T>() { foreach (var c in components) if (c is T t) return t; return default; }
        public Component GetComponent(Type type) { foreach (var c in components) if (type.IsInstanceOfType(c)) return c; return null; }
        public Component GetComponent(string type) { foreach (var c in components) if (c.GetType().Name == type) return c; return null; }
        public bool TryGetComponent<T>(out T component) { component = GetComponent<T>(); return component != null; }
        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }
        public void GetComponents<T>(List<T> results) { results.Clear(); results.AddRange(components.OfType<T>()); }

        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
        public T GetComponentInChildren<T>(bool includeInactive)
        {
            foreach (var c in GetComponentsInChildren<T>(includeInactive)) return c;
            return default;
        }
        public Component GetComponentInChildren(Type type) { return GetComponentsInChildren<Component>().FirstOrDefault(type.IsInstanceOfType); }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var list = new List<T>();
            Collect(list, includeInactive);
            return list.ToArray();
        }
        public void GetComponentsInChildren<T>(bool includeInactive, List<T> result)
        {
            result.Clear();
            Collect(result, includeInactive);
        }
        public void GetComponentsInChildren<T>(List<T> result) { GetComponentsInChildren(false, result); }

        private void Collect<T>(List<T> list, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) return;
            list.AddRange(components.OfType<T>());
            foreach (var child in transform.children) child.gameObject.Collect(list, includeInactive);
        }

        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t.parent)
            {
                var c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return default;
        }
        public T[] GetComponentsInParent<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            // includeInactive is ignored, so components on inactive parents are always included,
            // while Unity leaves them out when it is false.
            for (var t = transform; t != null; t = t.parent) list.AddRange(t.gameObject.components.OfType<T>());
            return list.ToArray();
        }

        public bool CompareTag(string tag) { return this.tag == tag; }

        public void SendMessage(string methodName) { SendMessage(methodName, null); }
        /// <summary>
        /// options is ignored, so a message with no receiver is dropped silently, while Unity logs
        /// an error under RequireReceiver.
        /// </summary>
        public void SendMessage(string methodName, object value, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            foreach (var c in components.ToList()) if (c is MonoBehaviour m) m.CallMessage(methodName, value);
        }
        public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            Walk(g => g.SendMessage(methodName, value, options));
        }

        public static GameObject Find(string name)
        {
            foreach (var r in Roots())
            {
                if (!r.activeInHierarchy) continue;
                // A leading slash is stripped and the name is then searched for at any depth,
                // while in Unity a leading slash limits the search to root objects.
                var found = r.FindActive(name.TrimStart('/'));
                if (found != null) return found;
            }
            return null;
        }

        private GameObject FindActive(string path)
        {
            if (!activeInHierarchy) return null;
            if (path.Contains("/"))
            {
                int slash = path.IndexOf('/');
                if (path.Substring(0, slash) != name) return null;
                var t = transform.Find(path.Substring(slash + 1));
                return t != null && t.gameObject.activeInHierarchy ? t.gameObject : null;
            }
            if (name == path) return this;
            foreach (var child in transform.children)
            {
                var f = child.gameObject.FindActive(path);
                if (f != null) return f;
            }
            return null;
        }

        /// <summary>
        /// A tag that no object carries gives null here, while Unity throws for a tag that is not
        /// defined in the project.
        /// </summary>
        public static GameObject FindWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
        public static GameObject FindGameObjectWithTag(string tag) { return FindWithTag(tag); }
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            var list = new List<GameObject>();
            foreach (var r in Roots()) r.Walk(g => { if (g.activeInHierarchy && g.tag == tag) list.Add(g); });
            return list.ToArray();
        }

        /// <summary>With later (Object.Destroy), OnDestroy comes on the next frame, as Unity sends it at the frame's end.</summary>
        internal void DestroyNow(bool later = false)
        {
            if (destroyed) return;
            var before = Snapshot();
            var gone = new List<Behaviour>();
            foreach (var (g, was) in before)
                foreach (var c in g.components.ToList())
                    if (c is Behaviour b && g.live) { if (was) b.Deactivated(); gone.Add(b); }
            if (later) EngineLoop.After(0, () => gone.ForEach(b => b.Destroyed()));
            else gone.ForEach(b => b.Destroyed());
            // The objects count as destroyed at once, even with later, whereas Unity keeps an
            // object until the end of the current Update loop.
            foreach (var (g, _) in before) { g.destroyed = true; foreach (var c in g.components) c.destroyed = true; }
            transform.SetParentSilently(null);
            roots.Remove(this);
        }

        /// <summary>Destroys every live object: a new scene for the host and for each test.</summary>
        public static void DestroyAll()
        {
            foreach (var r in roots.ToList()) r.DestroyNow();
            roots.Clear();
        }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
        public Component GetComponent(string type) { return gameObject.GetComponent(type); }
        public bool TryGetComponent<T>(out T component) { return gameObject.TryGetComponent(out component); }
        public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
        public void GetComponents<T>(List<T> results) { gameObject.GetComponents(results); }
        public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive) { return gameObject.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return gameObject.GetComponentsInChildren<T>(includeInactive); }
        public void GetComponentsInChildren<T>(bool includeInactive, List<T> result) { gameObject.GetComponentsInChildren(includeInactive, result); }
        public void GetComponentsInChildren<T>(List<T> result) { gameObject.GetComponentsInChildren(result); }
        public T GetComponentInParent<T>() { return gameObject.GetComponentInParent<T>(); }
        public T[] GetComponentsInParent<T>(bool includeInactive = false) { return gameObject.GetComponentsInParent<T>(includeInactive); }
        public bool CompareTag(string tag) { return gameObject.CompareTag(tag); }
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { gameObject.SendMessage(methodName, value, options); }
        public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { gameObject.BroadcastMessage(methodName, value, options); }

        internal void DestroyComponent()
        {
            if (this is Transform) return;
            if (gameObject.live && this is Behaviour b) { if (gameObject.activeInHierarchy) b.Deactivated(); b.Destroyed(); }
            destroyed = true;
            gameObject.RemoveComponent(this);
        }
    }

    public class Behaviour : Component
    {
        private bool m_Enabled = true;
        internal bool awoken, started, enabledNotified;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                if (!gameObject.live || !gameObject.activeInHierarchy || !awoken) return;
                if (value) { enabledNotified = true; Message("OnEnable"); EngineLoop.Register(this); }
                else if (enabledNotified) { enabledNotified = false; Message("OnDisable"); }
            }
        }

        public bool isActiveAndEnabled { get { return m_Enabled && gameObject.activeInHierarchy; } }

        internal void Activated()
        {
            if (destroyed) return;
            if (!awoken) { awoken = true; Message("Awake"); }
            if (m_Enabled && !enabledNotified && gameObject.activeInHierarchy) { enabledNotified = true; Message("OnEnable"); }
            EngineLoop.Register(this);
        }

        internal void Deactivated()
        {
            if (this is MonoBehaviour m) m.StopAllCoroutines();
            if (enabledNotified) { enabledNotified = false; Message("OnDisable"); }
        }

        internal void Destroyed()
        {
            if (awoken) Message("OnDestroy");
            if (this is MonoBehaviour m) { m.StopAllCoroutines(); m.CancelInvoke(); }
        }

        private static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        internal static MethodInfo Find(Type type, string name, int args = 0)
        {
            if (messages.TryGetValue((type, name + args), out var m)) return m;
            for (Type t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                     .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args);
            return messages[(type, name + args)] = m;
        }

        internal bool HasMessage(string name) { return Find(GetType(), name) != null; }

        internal void Message(string name)
        {
            var m = Find(GetType(), name);
            if (m == null) return;
            EngineLoop.Call(() =>
            {
                var r = m.Invoke(this, null);
                if (r is IEnumerator e && this is MonoBehaviour mb) mb.StartCoroutine(e);
            });
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal readonly List<EngineLoop.Timer> invokes = new List<EngineLoop.Timer>();

        public bool useGUILayout { get; set; }

        public static void print(object message) { Debug.Log(message); }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine(this, routine);
            coroutines.Add(c);
            c.Step();
            return c;
        }

        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
        public Coroutine StartCoroutine(string methodName, object value)
        {
            var m = Find(GetType(), methodName, value == null ? 0 : 1);
            return StartCoroutine((IEnumerator)m.Invoke(this, value == null ? null : new[] { value }));
        }

        public void StopCoroutine(Coroutine routine) { if (routine != null) { routine.done = true; coroutines.Remove(routine); } }
        public void StopCoroutine(IEnumerator routine)
        {
            foreach (var c in coroutines.Where(c => c.Runs(routine)).ToList()) StopCoroutine(c);
        }
        public void StopCoroutine(string methodName)
        {
            foreach (var c in coroutines.Where(c => c.MethodName == methodName).ToList()) StopCoroutine(c);
        }
        public void StopAllCoroutines() { foreach (var c in coroutines.ToList()) StopCoroutine(c); }

        public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, -1f); }
        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            var m = Find(GetType(), methodName);
            EngineLoop.Timer timer = null;
            timer = EngineLoop.After(time, () =>
            {
                if (destroyed) return;
                if (repeatRate > 0) { timer.due = Time.time + repeatRate; EngineLoop.Reschedule(timer); } else invokes.Remove(timer);
                EngineLoop.Call(() => m.Invoke(this, null));
            });
            timer.name = methodName;
            invokes.Add(timer);
        }
        public void CancelInvoke() { foreach (var t in invokes) t.cancelled = true; invokes.Clear(); }
        public void CancelInvoke(string methodName)
        {
            foreach (var t in invokes.Where(t => t.name == methodName).ToList()) { t.cancelled = true; invokes.Remove(t); }
        }
        public bool IsInvoking() { return invokes.Count > 0; }
        public bool IsInvoking(string methodName) { return invokes.Any(t => t.name == methodName); }

        internal void CallMessage(string name, object value)
        {
            var m = Find(GetType(), name, value == null ? 0 : 1) ?? Find(GetType(), name, 1);
            if (m == null) return;
            EngineLoop.Call(() => m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value }));
        }
    }
}
