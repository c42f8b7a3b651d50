// Stand-in for Unity's object model: Object, GameObject, Component, Behaviour, MonoBehaviour and the
// attributes the scripts carry. Objects live in the frame loop of UnityEngine.Hosting.Engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Hosting;

namespace UnityEngine
{
    /// <summary>
    /// A destroyed object counts as null: the == operator, Equals and the bool conversion all treat
    /// it like a null reference, and ids from a shared counter serve as hash codes. A GameObject
    /// keeps its Transform as its first component and reports creation, activation changes and
    /// added components to Engine. Component lookups and messages forward to the owning
    /// GameObject's list, skipping destroyed components.
    /// </summary>
    public class Object
    {
        static int nextId;
        readonly int id = ++nextId;
        internal bool destroyed;
        string objectName = "";

        public virtual string name { get { return objectName; } set { objectName = value; } }
        public override string ToString() { return name + " (" + GetType().Name + ")"; }
        public override bool Equals(object other) { return other is Object o ? this == o : other == null && destroyed; }
        public override int GetHashCode() { return id; }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }

        public static void Destroy(Object obj) { Destroy(obj, 0); }
        public static void Destroy(Object obj, float t) { if (obj) Engine.ScheduleDestroy(obj, t); }
        public static void DestroyImmediate(Object obj) { if (obj) Engine.DestroyNow(obj); }
        public static void DontDestroyOnLoad(Object obj)
        {
            var go = obj as GameObject ?? (obj as Component)?.gameObject;
            // Unity honours this only for root objects and warns otherwise; this stub instead
            // marks the root of whatever hierarchy the object is in.
            if (go) go.transform.root.gameObject.keep = true;
        }
        public static Object Instantiate(Object original) { return Engine.Clone(original, null, null); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Engine.Clone(original, position, rotation); }

        public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }
        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
        public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }
        public static Object[] FindObjectsOfType(Type type)
        {
            return Engine.Live().Where(g => g.activeInHierarchy)
                .SelectMany(g => type == typeof(GameObject) ? new Object[] { g } : g.Alive().Where(type.IsInstanceOfType).ToArray<Object>())
                .ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool live, keep, self = true;
        /// <summary>
        /// Any string can be set as a tag here, whereas Unity throws when the tag is not defined in
        /// its tag list.
        /// </summary>
        public string tag = "Untagged";
        public int layer;
        public Transform transform { get; private set; }
        public GameObject gameObject { get { return this; } }

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            transform.go = this;
            components.Add(transform);
            Engine.Created(this);
        }
        public GameObject(string name, params Type[] types) : this(name) { foreach (var t in types) AddComponent(t); }

        public bool activeSelf { get { return self; } }
        public bool activeInHierarchy { get { return self && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
        public bool active { get { return activeInHierarchy; } set { SetActive(value); } }
        public void SetActive(bool value)
        {
            if (self == value) return;
            bool was = activeInHierarchy;
            self = value;
            Engine.ActiveChanged(this, was);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (var need in new[] { r.m_Type0, r.m_Type1, r.m_Type2 })
                    if (need != null && GetComponent(need) == null) AddComponent(need);
            var c = (Component)Activator.CreateInstance(type);
            c.go = this;
            components.Add(c);
            Engine.Added(c);
            return c;
        }

        public Component AddComponent(string className)
        {
            var type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(className)).FirstOrDefault(t => t != null && typeof(Component).IsAssignableFrom(t));
            if (type == null) { Debug.LogError("AddComponent: no script named " + className); return null; }
            return AddComponent(type);
        }

        internal IEnumerable<Component> Alive() { return components.Where(c => !c.destroyed); }
        public Component GetComponent(Type type) { return Alive().FirstOrDefault(type.IsInstanceOfType); }
        public Component GetComponent(string type) { return Alive().FirstOrDefault(c => c.GetType().Name == type); }
        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public T[] GetComponents<T>() { return Alive().OfType<T>().ToArray(); }
        public Component[] GetComponents(Type type) { return Alive().Where(type.IsInstanceOfType).ToArray(); }
        public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }
        public Component GetComponentInChildren(Type type) { return (Component)GetComponentsInChildren(type).FirstOrDefault(); }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return GetComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray(); }
        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
        {
            return transform.All().Where(t => includeInactive || t.gameObject.activeInHierarchy)
                .SelectMany(t => t.gameObject.Alive().Where(type.IsInstanceOfType)).ToArray();
        }

        public void SendMessage(string methodName) { Engine.Send(this, methodName, null, false, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value) { Engine.Send(this, methodName, value, true, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, SendMessageOptions options) { Engine.Send(this, methodName, null, false, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options) { Engine.Send(this, methodName, value, true, options); }
        public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool any = false;
            foreach (var t in transform.All().ToList()) any |= Engine.Send(t.gameObject, methodName, value, value != null, SendMessageOptions.DontRequireReceiver);
            if (!any && options == SendMessageOptions.RequireReceiver) Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
        }
        public void BroadcastMessage(string methodName, SendMessageOptions options) { BroadcastMessage(methodName, null, options); }

        public static GameObject Find(string name)
        {
            foreach (var g in Engine.Live().Where(g => g.activeInHierarchy && g.transform.parent == null))
            {
                if (g.name == name) return g;
                var path = name.TrimStart('/');
                if (path.StartsWith(g.name + "/") && g.transform.Find(path.Substring(g.name.Length + 1)) is Transform t && t.gameObject.activeInHierarchy) return t.gameObject;
            }
            return name.Contains("/") ? null : Engine.Live().FirstOrDefault(g => g.activeInHierarchy && g.name == name);
        }

        public Camera camera { get { return GetComponent<Camera>(); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public Animation animation { get { return GetComponent<Animation>(); } }
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }
        public override string name { get { return go.name; } set { go.name = value; } }
        public string tag { get { return go.tag; } set { go.tag = value; } }

        public Component GetComponent(Type type) { return go.GetComponent(type); }
        public Component GetComponent(string type) { return go.GetComponent(type); }
        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public T[] GetComponents<T>() { return go.GetComponents<T>(); }
        public Component[] GetComponents(Type type) { return go.GetComponents(type); }
        public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
        public Component GetComponentInChildren(Type type) { return go.GetComponentInChildren(type); }
        public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return go.GetComponentsInChildren<T>(includeInactive); }
        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) { return go.GetComponentsInChildren(type, includeInactive); }

        public void SendMessage(string methodName) { go.SendMessage(methodName); }
        public void SendMessage(string methodName, object value) { go.SendMessage(methodName, value); }
        public void SendMessage(string methodName, SendMessageOptions options) { go.SendMessage(methodName, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options) { go.SendMessage(methodName, value, options); }
        public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { go.BroadcastMessage(methodName, value, options); }
        public void BroadcastMessage(string methodName, SendMessageOptions options) { go.BroadcastMessage(methodName, options); }

        public Camera camera { get { return go.camera; } }
        public Renderer renderer { get { return go.renderer; } }
        public Collider collider { get { return go.collider; } }
        public AudioSource audio { get { return go.audio; } }
        public Animation animation { get { return go.animation; } }
    }

    public class Behaviour : Component
    {
        [SerializeField] bool on = true;
        public bool enabled
        {
            get { return on; }
            set { if (on == value) return; on = value; Engine.EnabledChanged(this); }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public static void print(object message) { Debug.Log(message); }

        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine, null); }
        public Coroutine StartCoroutine(string methodName, object value = null)
        {
            var r = Engine.Call(this, methodName, value, value != null, true) as IEnumerator;
            return r == null ? null : Engine.StartCoroutine(this, r, methodName);
        }
        public void StopCoroutine(string methodName) { Engine.StopCoroutines(this, r => r.method == methodName); }
        public void StopCoroutine(IEnumerator routine) { Engine.StopCoroutines(this, r => r.Has(routine)); }
        public void StopCoroutine(Coroutine routine) { Engine.StopCoroutines(this, r => r.handle == routine); }

        public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time); }
        public void CancelInvoke() { Engine.CancelInvoke(this, null); }
        public void CancelInvoke(string methodName) { Engine.CancelInvoke(this, methodName); }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
    public enum Space { World, Self }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0, m_Type1, m_Type2;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
        public RequireComponent(Type requiredComponent, Type requiredComponent2) : this(requiredComponent) { m_Type1 = requiredComponent2; }
        public RequireComponent(Type requiredComponent, Type requiredComponent2, Type requiredComponent3) : this(requiredComponent, requiredComponent2) { m_Type2 = requiredComponent3; }
    }
    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
}
