// A stand-in for the Unity engine (not the real engine): objects, components, the transform
// hierarchy, messages in Unity's order, Instantiate and Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        [NonSerialized] internal bool destroyed;
        [NonSerialized] string objectName;
        public virtual string name { get => objectName; set => objectName = value; }

        static bool Alive(Object o) => (object)o != null && !o.destroyed;
        public static bool operator ==(Object a, Object b) => Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true;
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => Alive(o);
        public override bool Equals(object o) => o is Object u ? this == u : o == null && !Alive(this);
        /// <summary>
        /// Hashes by runtime reference here, where Unity hashes by the object's instance ID, which
        /// this stub does not have.
        /// </summary>
        public override int GetHashCode() => RuntimeHelpers.GetHashCode(this);
        /// <summary>
        /// Gives just the name here, while Unity's Object.ToString adds the type in parentheses, as
        /// in "Player (UnityEngine.GameObject)".
        /// </summary>
        public override string ToString() => name;

        /// <summary>
        /// Only the delayed Destroy exists in this stub; Unity also offers DestroyImmediate.
        /// </summary>
        public static void Destroy(Object obj, float t = 0f)
        {
            if ((object)obj == null) return;
            if (t > 0) EngineHost.Schedule(Time.time + t, () => Destroy(obj));
            else EngineHost.pendingDestroy.Add(obj);
        }

        public static T Instantiate<T>(T original) where T : Object => Instantiate(original, null, false);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => Instantiate(original, parent, false);

        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
        {
            var go = original is Component c ? c.gameObject : (GameObject)(Object)original;
            var map = new Dictionary<object, object>();
            var clone = Clone(go, map);
            clone.name = go.name + "(Clone)";
            if (parent != null) clone.transform.SetParent(parent, worldPositionStays);
            clone.EnterScene();
            return (T)map[original];
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent = null) where T : Object
        {
            var go = original is Component c ? c.gameObject : (GameObject)(Object)original;
            var map = new Dictionary<object, object>();
            var clone = Clone(go, map);
            clone.name = go.name + "(Clone)";
            if (parent != null) clone.transform.SetParent(parent, false);
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            clone.EnterScene();
            return (T)map[original];
        }

        static GameObject Clone(GameObject src, Dictionary<object, object> map)
        {
            var pairs = new List<(Component, Component)>();
            var root = CloneTree(src, map, pairs);
            foreach (var (from, to) in pairs) CopyFields(from, to, from.GetType(), map);
            return root;
        }

        static GameObject CloneTree(GameObject src, Dictionary<object, object> map, List<(Component, Component)> pairs)
        {
            var go = new GameObject(src.name, false) { tag = src.tag, layer = src.layer };
            go.activeSelfValue = src.activeSelfValue;
            map[src] = go;
            if (src.transform is RectTransform) go.SetTransform(new RectTransform());
            foreach (var c in src.components)
            {
                var copy = c is Transform ? go.transform : (Component)Activator.CreateInstance(c.GetType(), true);
                if (!(c is Transform)) go.Attach(copy);
                map[c] = copy;
                pairs.Add((c, copy));
            }
            foreach (var child in src.transform.children)
                CloneTree(child.gameObject, map, pairs).transform.SetParent(go.transform, false);
            return go;
        }

        static readonly Assembly engine = typeof(Object).Assembly;

        static void CopyFields(object from, object to, Type type, Dictionary<object, object> map)
        {
            for (var t = type; t != null && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized || f.IsInitOnly) continue;
                    bool serialized = t.Assembly == engine || f.IsPublic || f.IsDefined(typeof(SerializeField));
                    if (!serialized || (t.Assembly != engine && !Serializable(f.FieldType))) continue;
                    f.SetValue(to, CopyValue(f.GetValue(from), map));
                }
        }

        static bool Serializable(Type t)
        {
            if (t.IsArray) return Serializable(t.GetElementType());
            if (t.IsGenericType) return t.GetGenericTypeDefinition() == typeof(List<>) && Serializable(t.GetGenericArguments()[0]);
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || t.Assembly == engine
                || (t.IsSerializable && !typeof(Delegate).IsAssignableFrom(t) && t.Assembly != typeof(object).Assembly);
        }

        static object CopyValue(object v, Dictionary<object, object> map)
        {
            if (v == null) return null;
            if (v is Object u) return map.TryGetValue(u, out var m) ? m : u;
            var t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || v is string) return v;
            if (v is Delegate d)
                return d.Target != null && map.TryGetValue(d.Target, out var target) ? Delegate.CreateDelegate(t, target, d.Method) : d;
            if (v is Array a)
            {
                var r = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) r.SetValue(CopyValue(a.GetValue(i), map), i);
                return r;
            }
            if (v is IList list && t.IsGenericType)
            {
                var r = (IList)Activator.CreateInstance(t);
                foreach (var e in list) r.Add(CopyValue(e, map));
                return r;
            }
            if (t.Assembly == typeof(object).Assembly) return v;
            var copy = RuntimeHelpers.GetUninitializedObject(t);
            CopyFields(v, copy, t, map);
            return copy;
        }

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

        public static T[] FindObjectsOfType<T>() where T : Object =>
            EngineHost.scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();
    }

    /// <summary>
    /// Unity's GameObject also has CompareTag, GetComponentInChildren and GetComponentInParent,
    /// which this stub lacks.
    /// </summary>
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfValue = true;
        internal bool inScene;
        public Transform transform { get; private set; }
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public GameObject gameObject => this;

        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool enterScene)
        {
            this.name = name;
            SetTransform(new Transform());
            if (enterScene && !EngineHost.Building(this)) { inScene = true; EngineHost.scene.Add(this); }
        }

        internal void SetTransform(Transform t)
        {
            if (transform != null) components.Remove(transform);
            transform = t;
            components.Insert(0, t);
            t.gameObject = this;
        }

        public bool activeSelf => activeSelfValue;
        internal bool activeInTree => activeSelfValue && (transform.parent == null || transform.parent.gameObject.activeInTree);
        public bool activeInHierarchy => inScene && activeInTree;

        public void SetActive(bool value)
        {
            if (value == activeSelfValue) return;
            bool was = activeInHierarchy;
            activeSelfValue = value;
            if (!inScene) return;
            if (!was && activeInHierarchy) EngineHost.Activate(this);
            else if (was && !activeInHierarchy) EngineHost.Deactivate(this);
        }

        internal void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
        }

        // Puts a hierarchy built or cloned outside the scene into it, with Unity's messages.
        internal void EnterScene()
        {
            foreach (var t in transform.SelfAndDescendants())
            {
                t.gameObject.inScene = true;
                EngineHost.scene.Add(t.gameObject);
            }
            if (activeInHierarchy) EngineHost.Activate(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            if (type == typeof(RectTransform)) { SetTransform(new RectTransform()); return transform; }
            var c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            if (activeInHierarchy) EngineHost.Awaken(c);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();


        public T[] GetComponentsInChildren<T>(bool includeInactive = false) =>
            transform.SelfAndDescendants().Where(t => includeInactive || t.gameObject.activeInTree)
                .SelectMany(t => t.gameObject.components).OfType<T>().ToArray();

        public void SendMessage(string methodName, object value = null)
        {
            foreach (var mb in components.OfType<MonoBehaviour>().ToArray())
                EngineHost.Call(mb, methodName, value);
        }

        public static GameObject Find(string name)
        {
            var parts = name.Trim('/').Split('/');
            foreach (var g in EngineHost.scene.ToArray())
            {
                if (!g.activeInHierarchy || g.name != parts[parts.Length - 1]) continue;
                var t = g.transform;
                bool match = true;
                for (int i = parts.Length - 2; i >= 0 && match; i--) { t = t.parent; match = t != null && t.name == parts[i]; }
                if (match && (!name.StartsWith("/") || t.parent == null)) return g;
            }
            return null;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            EngineHost.scene.Where(g => g.activeInHierarchy && g.tag == tag).ToArray();
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject owner;
        public GameObject gameObject { get => owner; internal set => owner = value; }
        public Transform transform => owner.transform;
        public override string name { get => owner.name; set => owner.name = value; }
        public string tag { get => owner.tag; set => owner.tag = value; }
        public T GetComponent<T>() => owner.GetComponent<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => owner.GetComponentsInChildren<T>(includeInactive);
        public void SendMessage(string methodName, object value = null) => owner.SendMessage(methodName, value);
    }

    public class Behaviour : Component
    {
        bool enabledValue = true;

        public bool enabled
        {
            get => enabledValue;
            set
            {
                if (value == enabledValue) return;
                enabledValue = value;
                if (owner != null && owner.activeInHierarchy && this is MonoBehaviour mb)
                {
                    if (value) EngineHost.Enable(mb); else EngineHost.Disable(mb);
                }
            }
        }

        public bool isActiveAndEnabled => enabledValue && owner != null && owner.activeInHierarchy;
    }

    /// <summary>
    /// Only StartCoroutine is offered here; Unity's MonoBehaviour also has StopCoroutine, Invoke
    /// and other helpers.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awoken, started, enableCalled;

        public Coroutine StartCoroutine(IEnumerator routine) => EngineHost.StartCoroutine(this, routine);
    }

    /// <summary>
    /// Lacks Unity's Translate, Rotate, LookAt, up and forward; right is the only direction given.
    /// </summary>
    public class Transform : Component
    {
        [NonSerialized] internal Transform parentValue;
        [NonSerialized] internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        Quaternion rotationValue = Quaternion.identity;
        Vector3? eulerHint;

        public Quaternion localRotation { get => rotationValue; set { rotationValue = value; eulerHint = null; } }
        public Vector3 localScale = Vector3.one;

        public Transform parent { get => parentValue; set => SetParent(value, true); }

        public void SetParent(Transform p, bool worldPositionStays = true)
        {
            Vector3 pos = position, scale = lossyScale;
            Quaternion rot = rotation;
            bool was = owner.activeInHierarchy;
            parentValue?.children.Remove(this);
            parentValue = p;
            p?.children.Add(this);
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
                var ps = p != null ? p.lossyScale : Vector3.one;
                localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
            }
            if (!owner.inScene) return;
            if (!was && owner.activeInHierarchy) EngineHost.Activate(owner);
            else if (was && !owner.activeInHierarchy) EngineHost.Deactivate(owner);
        }

        static float Div(float a, float b) => b == 0 ? a : a / b;

        public Vector3 position
        {
            get => parentValue == null ? localPosition : parentValue.TransformPoint(localPosition);
            set => localPosition = parentValue == null ? value : parentValue.InverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get => parentValue == null ? localRotation : parentValue.rotation * localRotation;
            set => localRotation = parentValue == null ? value : Quaternion.Inverse(parentValue.rotation) * value;
        }

        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        // Angles set in degrees read back as they were set (within 0-360), as Unity keeps them.
        public Vector3 localEulerAngles
        {
            get => eulerHint is Vector3 e ? new Vector3(Mathf.Repeat(e.x, 360), Mathf.Repeat(e.y, 360), Mathf.Repeat(e.z, 360)) : rotationValue.eulerAngles;
            set { rotationValue = Quaternion.Euler(value); eulerHint = value; }
        }
        public Vector3 lossyScale => parentValue == null ? localScale : Vector3.Scale(parentValue.lossyScale, localScale);
        public Vector3 right => rotation * Vector3.right;

        public Vector3 TransformPoint(Vector3 p)
        {
            var local = localRotation * Vector3.Scale(localScale, p) + localPosition;
            return parentValue == null ? local : parentValue.TransformPoint(local);
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            if (parentValue != null) p = parentValue.InverseTransformPoint(p);
            var r = Quaternion.Inverse(localRotation) * (p - localPosition);
            return new Vector3(Div(r.x, localScale.x), Div(r.y, localScale.y), Div(r.z, localScale.z));
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public Transform Find(string n)
        {
            Transform t = this;
            foreach (var part in n.Split('/'))
                if ((t = t?.children.FirstOrDefault(c => c.name == part)) == null) return null;
            return t;
        }


        internal IEnumerable<Transform> SelfAndDescendants()
        {
            yield return this;
            foreach (var c in children.ToArray())
                foreach (var d in c.SelfAndDescendants()) yield return d;
        }
    }

    /// <summary>
    /// Empty here: Unity's RectTransform adds anchors, pivot, sizeDelta and anchoredPosition, none
    /// of which exist in this stub.
    /// </summary>
    public class RectTransform : Transform { }

}
