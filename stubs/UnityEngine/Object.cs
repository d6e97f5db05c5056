// Stand-in for Unity's Object, GameObject, Component, Behaviour and MonoBehaviour: identity, the object
// tree, activity and the messages Unity sends, coroutines and Invoke (run by Host).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int lastId;
        readonly int id = ++lastId;
        internal bool destroyed;
        string objectName;

        public virtual string name { get => objectName; set => objectName = value; }
        public int GetInstanceID() => id;
        public override string ToString() => name + " (" + GetType().Name + ")";
        public override bool Equals(object other) => other is Object o ? this == o : other == null && destroyed;
        public override int GetHashCode() => id;

        static bool IsNull(Object o) => o is null || o.destroyed;
        public static bool operator ==(Object a, Object b) => IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);

        public static void Destroy(Object o) => Destroy(o, 0f);
        public static void Destroy(Object o, float t)
        {
            if (IsNull(o)) return;
            if (t > 0) Host.After(t, () => Host.destroyQueue.Add(o));
            else Host.destroyQueue.Add(o);
        }
        public static void DestroyImmediate(Object o) => Host.DestroyNow(o);
        /// <summary>
        /// This stub marks the root of any object passed in as kept; Unity applies
        /// DontDestroyOnLoad only to root objects, and for a child it warns and does nothing.
        /// </summary>
        public static void DontDestroyOnLoad(Object o)
        {
            var go = o is Component c ? c.gameObject : o as GameObject;
            if (go != null) go.transform.root.gameObject.kept = true;
        }

        public static T Instantiate<T>(T original) where T : Object => (T)Clone(original, null, false, null);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Clone(original, parent, false, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
            => (T)Clone(original, null, true, (position, rotation));
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
            => (T)Clone(original, parent, true, (position, rotation));
        public static Object Instantiate(Object original) => Clone(original, null, false, null);

        static Object Clone(Object original, Transform parent, bool worldPlaced, (Vector3, Quaternion)? place)
        {
            // Only a GameObject or a Component can be cloned here, because any other Object fails
            // this cast with an InvalidCastException; Unity also copies other Objects.
            var sourceGo = original is Component c ? c.gameObject : (GameObject)original;
            var map = new Dictionary<Object, Object>();
            Host.deferWake++;
            GameObject clone;
            try
            {
                clone = CloneTree(sourceGo, map);
                clone.name = sourceGo.name + "(Clone)";
                foreach (var pair in map.ToList())
                    if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
                    else if (pair.Key is Transform ft) ((Transform)pair.Value).CopyLocal(ft);
                if (parent != null) clone.transform.SetParent(parent, false);
                else { clone.transform.position = sourceGo.transform.position; clone.transform.rotation = sourceGo.transform.rotation; }
                if (place.HasValue) { clone.transform.position = place.Value.Item1; clone.transform.rotation = place.Value.Item2; }
            }
            finally { Host.deferWake--; }
            Host.Wake(clone);
            return original is Component ? map[original] : clone;
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name, source.transform is RectTransform ? new[] { typeof(RectTransform) } : Type.EmptyTypes);
            go.tag = source.tag;
            go.layer = source.layer;
            go.active = source.active;
            map[source] = go;
            map[source.transform] = go.transform;
            foreach (var comp in source.components)
            {
                if (comp is Transform) continue;
                var copy = go.AddComponentRaw(comp.GetType());
                if (comp is Behaviour b) ((Behaviour)copy).on = b.on;
                map[comp] = copy;
            }
            foreach (var child in source.transform.children)
                CloneTree(child.gameObject, map).transform.SetParent(go.transform, false);
            return go;
        }

        // Copies what Unity serializes: public and [SerializeField] fields of serializable types.
        static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            for (var t = from.GetType(); t != null && t != typeof(Component) && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (Serialized(f)) f.SetValue(to, CopyValue(f.GetValue(from), f.FieldType, map));
        }

        // Unity's serializer leaves no serialized string, list, array, event or [Serializable] class null.
        internal static void FillSerialized(object target, int depth = 0)
        {
            if (depth > 7) return;
            for (var t = target.GetType(); t != null && t != typeof(Component) && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!Serialized(f) || f.GetValue(target) != null || typeof(Object).IsAssignableFrom(f.FieldType) || f.FieldType.IsValueType) continue;
                    object value = f.FieldType == typeof(string) ? "" : f.FieldType.IsArray ? Array.CreateInstance(f.FieldType.GetElementType(), 0)
                        : f.FieldType.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null ? null
                        : Activator.CreateInstance(f.FieldType, true);
                    if (value != null && !(value is string) && !(value is Array) && !(value is IList) && !(value is Events.UnityEventBase)) FillSerialized(value, depth + 1);
                    f.SetValue(target, value);
                }
        }

        static bool Serialized(FieldInfo f)
            => !f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField))) && SerializableType(f.FieldType);

        static bool SerializableType(Type t)
        {
            // Nested arrays and lists, such as List<int[]>, count as serialized in this stub;
            // Unity's serializer skips such fields.
            if (t.IsArray) return SerializableType(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return SerializableType(t.GetGenericArguments()[0]);
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
                || typeof(Events.UnityEventBase).IsAssignableFrom(t)
                || t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t) && t.Assembly != typeof(object).Assembly
                || t.Namespace == "UnityEngine";
        }

        static object CopyValue(object value, Type type, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out var mapped) ? mapped : o;
                case string _: return value;
                case Array a:
                    var arr = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) arr.SetValue(CopyValue(a.GetValue(i), a.GetType().GetElementType(), map), i);
                    return arr;
                case IList list:
                    var copy = (IList)Activator.CreateInstance(value.GetType());
                    foreach (var item in list) copy.Add(CopyValue(item, null, map));
                    return copy;
                case Events.UnityEventBase e: return e.CloneFor(map);
            }
            var vt = value.GetType();
            if (vt.IsValueType || vt.Namespace == "UnityEngine") return value;
            var obj = Activator.CreateInstance(vt, true);
            foreach (var f in vt.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                if (Serialized(f)) f.SetValue(obj, CopyValue(f.GetValue(value), f.FieldType, map));
            return obj;
        }

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
        public static T[] FindObjectsOfType<T>() where T : Object
            => Host.objects.Where(g => !g.destroyed && g.activeInHierarchy)
                .SelectMany(g => g.components).OfType<T>().Where(c => !c.destroyed).ToArray();
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        internal bool kept;
        internal string scene;
        public Transform transform { get; private set; }
        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            scene = Host.sceneName;
            transform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            transform.gameObject = this;
            this.components.Add(transform);
            Host.objects.Add(this);
            foreach (var t in components) if (t != typeof(RectTransform)) AddComponent(t);
        }

        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool was = activeInHierarchy;
            active = value;
            Host.ActivityChanged(this, was);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        /// <summary>
        /// DisallowMultipleComponent is ignored here, so a second copy is always added; Unity
        /// refuses to add it.
        /// </summary>
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(r.m_Type) == null) AddComponent(r.m_Type);
            var c = AddComponentRaw(type);
            // As in Unity, a new box fits the sprite's local bounds.
            if (c is BoxCollider box && GetComponent<SpriteRenderer>() is SpriteRenderer sr && sr.sprite != null)
            {
                var b = sr.sprite.bounds;
                box.center = b.center;
                box.size = new Vector3(b.size.x, b.size.y, box.size.z);
            }
            if (activeInHierarchy) Host.Wake(this);
            return c;
        }

        internal Component AddComponentRaw(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            FillSerialized(c);
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault(c => !((Object)(object)c).destroyed);
        public Component GetComponent(Type type) => components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed);
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
        public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
            => transform.Tree().Where(t => includeInactive || t.gameObject.activeInHierarchy)
                .SelectMany(t => t.gameObject.components.OfType<T>()).ToArray();
        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t.parent)
                if (t.gameObject.activeInHierarchy && t.GetComponent<T>() is T found && found != null) return found;
            return default;
        }
        public static GameObject Find(string path)
        {
            var parts = path.TrimStart('/').Split('/');
            foreach (var g in Host.objects.ToArray())
                if (!g.destroyed && g.activeInHierarchy && g.name == parts[parts.Length - 1])
                {
                    var t = g.transform;
                    bool ok = true;
                    for (int i = parts.Length - 2; i >= 0 && ok; i--) { t = t.parent; ok = t != null && t.name == parts[i]; }
                    if (ok && (!path.StartsWith("/") || t.parent == null)) return g;
                }
            return null;
        }
        /// <summary>
        /// A tag with no match gives null here even when the tag is not defined; Unity throws a
        /// UnityException for an undefined tag.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
            => Host.objects.FirstOrDefault(g => !g.destroyed && g.activeInHierarchy && g.tag == tag);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public Component GetComponent(Type type) => gameObject.GetComponent(type);
        public T[] GetComponents<T>() => gameObject.GetComponents<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => gameObject.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();
    }

    public class Behaviour : Component
    {
        internal bool on = true, awoken, started, live;
        public bool enabled
        {
            get => on;
            set
            {
                if (on == value) return;
                on = value;
                if (value) Host.Wake(gameObject);
                else if (live) { live = false; Host.Send(this, "OnDisable"); }
            }
        }
        internal bool isActiveAndEnabled => on && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        public static void print(object message) => Debug.Log(message);

        public Coroutine StartCoroutine(IEnumerator routine) => Host.StartRoutine(this, routine, null);
        public Coroutine StartCoroutine(string methodName)
            => Host.StartRoutine(this, (IEnumerator)Host.Method(GetType(), methodName).Invoke(this, null), methodName);
        public void StopCoroutine(IEnumerator routine) => Host.routines.RemoveAll(r => r.owner == this && r.root == routine);
        public void StopCoroutine(Coroutine routine) => Host.routines.Remove(routine);
        public void StopCoroutine(string methodName) => Host.routines.RemoveAll(r => r.owner == this && r.methodName == methodName);

        public void Invoke(string methodName, float time)
            => Host.invokes.Add(new Host.Invocation { owner = this, method = methodName, at = Time.time + time });
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator root;
        internal string methodName;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object waitingFor;
        internal float resumeAt;
        internal bool done;
    }

    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    /// <summary>
    /// Unlike Unity's class, this one does not implement IEnumerator, so it cannot itself be
    /// iterated as one.
    /// </summary>
    public abstract class CustomYieldInstruction
    {
        public abstract bool keepWaiting { get; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type;
        public RequireComponent(Type type) { m_Type = type; }
    }
    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
    [AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public sealed class DisallowMultipleComponent : Attribute { }
}
