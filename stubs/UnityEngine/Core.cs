// Stand-in for the Unity engine's object model (UnityEngine), not the real engine: game objects,
// components, transforms and the MonoBehaviour lifecycle, run the way Unity runs them, so the
// game's scripts work without Unity. What only the host needs is marked "stand-in only".
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public class Object
    {
        private string objectName;
        internal bool destroyed;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        internal virtual bool Alive { get { return !destroyed; } }

        /// <summary>
        /// Only this bool conversion treats a destroyed object as null here; no == operator is
        /// defined, so obj == null compares references and is false for a destroyed object, unlike
        /// Unity, whose == also reports destroyed objects as null.
        /// </summary>
        public static implicit operator bool(Object o) { return o is not null && o.Alive; }

        /// <summary>
        /// Destruction takes effect at once here, while Unity defers it to the end of the frame;
        /// OnDestroy is never called, and destroying a single component also skips its OnDisable,
        /// both of which Unity calls.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject go) go.DestroyTree();
            else if (obj is Component c && !(c is Transform)) { c.gameObject.components.Remove(c); c.Destroyed(); }
            else if (obj != null) obj.destroyed = true;
        }

        /// <summary>Clones a game object's whole hierarchy (or a component's object), with the
        /// references inside the copy pointed at the copy's own objects.</summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            GameObject source = original is Component c ? c.gameObject : (GameObject)(Object)original;
            var map = new Dictionary<Object, Object>();
            GameObject copy = GameObject.CloneTree(source, map);
            foreach (var pair in map)
            {
                if (pair.Key is Component) CopyFields(pair.Key, pair.Value, map);
            }
            copy.name = source.name + "(Clone)";
            copy.Register();
            if (copy.activeInHierarchy) GameObject.ActivationChanged(copy, true);
            return (T)map[original];
        }

        /// <summary>
        /// Copies every instance field, private ones included, unless it is marked NonSerialized,
        /// whereas Unity copies only public or SerializeField fields. References to other class
        /// types are not copied at all and keep the clone's constructor values, whereas Unity
        /// copies Serializable classes by value.
        /// </summary>
        private static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
                    object value = f.GetValue(from);
                    if (value is Object o) f.SetValue(to, map.TryGetValue(o, out Object mapped) ? mapped : o);
                    else if (value is Array array)
                    {
                        Array clone = (Array)array.Clone();
                        for (int i = 0; i < clone.Length; i++)
                        {
                            if (clone.GetValue(i) is Object e && map.TryGetValue(e, out Object m)) clone.SetValue(m, i);
                        }
                        f.SetValue(to, clone);
                    }
                    else if (value is IList list)
                    {
                        IList clone = (IList)Activator.CreateInstance(value.GetType());
                        foreach (object e in list) clone.Add(e is Object eo && map.TryGetValue(eo, out Object m) ? m : e);
                        f.SetValue(to, clone);
                    }
                    else if (value == null || value is string || f.FieldType.IsValueType) f.SetValue(to, value);
                }
            }
        }

        /// <summary>Stand-in only: destroys every object, as leaving the scene does.</summary>
        public static void DestroyAll()
        {
            foreach (GameObject go in GameObject.all.ToArray()) go.DestroyTree();
        }
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        private bool active = true;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            Attach(new Transform());
            all.Add(this);
        }

        /// <summary>A copy under construction: no transform yet, not in the scene until done.</summary>
        private GameObject(string name, bool active)
        {
            this.name = name;
            this.active = active;
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value)
        {
            bool before = activeInHierarchy;
            active = value;
            if (before != activeInHierarchy) ActivationChanged(this, activeInHierarchy);
        }

        public T GetComponent<T>() where T : class
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            if (c is Transform t)
            {
                Transform old = transform;
                t.parent = old.parent;
                t.children.AddRange(old.children);
                t.localPosition = old.localPosition;
                t.localScale = old.localScale;
                if (t.parent != null) t.parent.children[t.parent.children.IndexOf(old)] = t;
                foreach (Transform child in t.children) child.parent = t;
                components[0] = t;
                t.gameObject = this;
                return t;
            }
            Attach(c);
            if (c is MonoBehaviour mb && activeInHierarchy) mb.Activate(true);
            return c;
        }

        private void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
        }

        internal void Register()
        {
            all.Add(this);
            foreach (Transform child in transform.children) child.gameObject.Register();
        }

        internal static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name, source.active);
            map[source] = go;
            foreach (Component c in source.components)
            {
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                go.Attach(copy);
                map[c] = copy;
            }
            foreach (Transform child in source.transform.children)
            {
                GameObject childCopy = CloneTree(child.gameObject, map);
                childCopy.transform.parent = go.transform;
                go.transform.children.Add(childCopy.transform);
            }
            return go;
        }

        /// <summary>Runs Awake/OnEnable or OnDisable down the hierarchy whose activation changed.</summary>
        internal static void ActivationChanged(GameObject go, bool active)
        {
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToArray()) mb.Activate(active);
            foreach (Transform child in go.transform.children.ToArray())
            {
                if (child.gameObject.activeSelf) ActivationChanged(child.gameObject, active);
            }
        }

        internal void DestroyTree()
        {
            if (destroyed) return;
            if (activeInHierarchy) ActivationChanged(this, false);
            if (transform.parent != null) transform.parent.children.Remove(transform);
            transform.parent = null;
            MarkDestroyed();
        }

        private void MarkDestroyed()
        {
            destroyed = true;
            all.Remove(this);
            foreach (Component c in components) c.Destroyed();
            foreach (Transform child in transform.children) child.gameObject.MarkDestroyed();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        internal override bool Alive { get { return !destroyed && gameObject.Alive; } }

        public T GetComponent<T>() where T : class
        {
            return gameObject.GetComponent<T>();
        }

        internal virtual void Destroyed()
        {
            destroyed = true;
        }
    }

    public class Behaviour : Component
    {
        private bool isEnabled = true;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                EnabledChanged();
            }
        }

        internal virtual void EnabledChanged() { }
    }

    public class MonoBehaviour : Behaviour
    {
        private static readonly List<MonoBehaviour> live = new List<MonoBehaviour>();
        [NonSerialized] private bool awoken;
        [NonSerialized] private bool started;

        internal void Activate(bool active)
        {
            if (active && !awoken)
            {
                awoken = true;
                live.Add(this);
                Call("Awake");
            }
            if (awoken && enabled && !destroyed) Call(active ? "OnEnable" : "OnDisable");
        }

        internal override void EnabledChanged()
        {
            if (awoken && gameObject.activeInHierarchy) Call(enabled ? "OnEnable" : "OnDisable");
        }

        internal override void Destroyed()
        {
            base.Destroyed();
            live.Remove(this);
        }

        private bool Running { get { return enabled && !destroyed && gameObject.activeInHierarchy; } }

        /// <summary>Calls a lifecycle method by its name, whatever its access, as Unity does.</summary>
        private void Call(string method)
        {
            for (Type t = GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (m == null) continue;
                // Exceptions reach the caller here, rethrown with their original stack, so a
                // throwing Awake or Update stops the frame, or the test, that called it; Unity
                // instead logs such exceptions and carries on.
                try
                {
                    m.Invoke(this, null);
                }
                catch (TargetInvocationException e)
                {
                    ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                }
                return;
            }
        }

        /// <summary>Stand-in only: runs one frame, Start once before the first Update, then Update of
        /// every active, enabled MonoBehaviour.</summary>
        public static void RunFrame(float deltaTime = 1f / 60f)
        {
            Time.deltaTime = deltaTime;
            MonoBehaviour[] frame = live.ToArray();
            foreach (MonoBehaviour mb in frame)
            {
                if (mb.Running && !mb.started)
                {
                    mb.started = true;
                    mb.Call("Start");
                }
            }
            foreach (MonoBehaviour mb in frame)
            {
                if (mb.Running && mb.started) mb.Call("Update");
            }
        }

        /// <summary>Stand-in only: runs frames for the given seconds.</summary>
        public static void RunSeconds(float seconds)
        {
            for (float t = 0; t < seconds; t += 1f / 60f) RunFrame();
        }
    }

    public class Transform : Component, IEnumerable
    {
        [NonSerialized] internal Transform parentRef;
        [NonSerialized] internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;

        public Transform parent { get { return parentRef; } internal set { parentRef = value; } }

        /// <summary>
        /// World position here is the sum of local positions up the parent chain; unlike Unity,
        /// parent scale and rotation are ignored.
        /// </summary>
        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        /// <summary>Keeps the world position, as Unity does.</summary>
        public void SetParent(Transform newParent)
        {
            bool before = gameObject.activeInHierarchy;
            Vector3 world = position;
            if (parent != null) parent.children.Remove(this);
            parent = newParent;
            if (newParent != null) newParent.children.Add(this);
            position = world;
            if (before != gameObject.activeInHierarchy) GameObject.ActivationChanged(gameObject, !before);
        }

        public Transform Find(string path)
        {
            Transform found = this;
            foreach (string part in path.Split('/'))
            {
                found = found.children.FirstOrDefault(c => c.name == part);
                if (found == null) return null;
            }
            return found;
        }

        public IEnumerator GetEnumerator()
        {
            return children.ToList().GetEnumerator();
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;

        /// <summary>
        /// This equals localPosition here, and setting it sets z to 0; in Unity, anchoredPosition
        /// is measured from the anchors and pivot.
        /// </summary>
        public Vector2 anchoredPosition { get { return localPosition; } set { localPosition = value; } }
    }
}
