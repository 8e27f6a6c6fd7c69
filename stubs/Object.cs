// Stand-in for UnityEngine's object model: Object, GameObject, Component, Behaviour, MonoBehaviour,
// Transform and the script attributes. Plain objects whose messages the Host's frames deliver.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }

        // A destroyed object compares equal to null and tests false, as in Unity.
        public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
        public static bool operator ==(Object a, Object b) => a ? ReferenceEquals(a, b) : !b;
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => ReferenceEquals(this, o);
        public override int GetHashCode() => base.GetHashCode();

        public static void Destroy(Object obj, float t = 0) => Host.After(null, t, () => DestroyImmediate(obj));

        /// <summary>
        /// Neither branch sends OnDisable or OnDestroy in this stub, whereas Unity calls both on
        /// the scripts it destroys.
        /// </summary>
        public static void DestroyImmediate(Object obj)
        {
            if (!obj) return;
            if (obj is GameObject go)
            {
                go.transform.parent?.children.Remove(go.transform);
                go.Kill();
                return;
            }
            obj.destroyed = true;
            if (obj is Component c) c.gameObject.components.Remove(c);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            var t = target is GameObject go ? go.transform : ((Component)target).transform;
            while (t.parent) t = t.parent;
            t.gameObject.keep = true;
        }

        public static T FindObjectOfType<T>() where T : Object =>
            Host.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().FirstOrDefault();

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            Host.loading++;
            var copy = original.Copy(null);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Host.loading--;
            Host.Flush();
            return copy;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool keep;
        public string tag = "Untagged";
        public int layer;
        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && !destroyed && (!transform.parent || transform.parent.gameObject.activeInHierarchy);
        public GameObject gameObject => this;

        public GameObject(string name = "New Game Object", params Type[] components)
        {
            this.name = name;
            transform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            transform.gameObject = this;
            this.components.Add(transform);
            Host.objects.Add(this);
            foreach (var type in components.Where(t => t != typeof(RectTransform))) AddComponent(type);
        }

        /// <summary>
        /// Turning an object off sends nothing here, unlike Unity, which sends OnDisable to the
        /// enabled scripts of a hierarchy that goes inactive.
        /// </summary>
        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            activeSelf = value;
            if (!was && activeInHierarchy && Host.loading == 0) Enable();
        }

        // Wakes, or enables again, the scripts of a hierarchy that has just become active.
        void Enable()
        {
            if (!activeSelf) return;
            foreach (var c in components.ToArray())
            {
                if (!c.awoken) c.Wake();
                else if (c is not Behaviour b || b.enabled) c.Enabled();
            }
            foreach (var t in transform.children.ToArray()) t.gameObject.Enable();
        }

        internal void Kill()
        {
            foreach (var t in transform.children.ToArray()) t.gameObject.Kill();
            destroyed = true;
            components.ForEach(c => c.destroyed = true);
            Host.objects.Remove(this);
        }

        internal GameObject Copy(Transform parent)
        {
            var go = new GameObject(parent ? name : name + "(Clone)") { tag = tag, layer = layer, activeSelf = activeSelf };
            go.transform.SetParent(parent, false);
            go.transform.localPosition = transform.localPosition;
            go.transform.localRotation = transform.localRotation;
            go.transform.localScale = transform.localScale;
            foreach (var c in components.Skip(1))
            {
                var copy = c.Clone();
                copy.gameObject = go;
                go.components.Add(copy);
                Host.pending.Add(copy);
            }
            foreach (var t in transform.children) t.gameObject.Copy(go.transform);
            return go;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            // While a scene is built, Awake waits until all of it stands, as when Unity loads one.
            if (Host.loading > 0) Host.pending.Add(c);
            else if (activeInHierarchy) c.Wake();
            return c;
        }

        public bool CompareTag(string tag) => this.tag == tag;
        string path => transform.parent ? transform.parent.gameObject.path + "/" + name : name;

        // Active objects only; "A/B/C" is a path of names.
        public static GameObject Find(string name) => Host.objects.FirstOrDefault(g => g.activeInHierarchy && ("/" + g.path).EndsWith("/" + name));
        public static GameObject FindGameObjectWithTag(string tag) => Host.objects.FirstOrDefault(g => g.activeInHierarchy && g.tag == tag);
    }

    public class Component : Object
    {
        internal bool awoken, started;
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public bool CompareTag(string tag) => gameObject.tag == tag;

        internal Component Clone()
        {
            var c = (Component)MemberwiseClone();
            c.awoken = c.started = false;
            return c;
        }

        internal virtual void Enabled() { }

        internal void Wake()
        {
            awoken = true;
            Host.Call(this, "Awake");
            if (!destroyed && (this is not Behaviour b || b.enabled)) Enabled();
        }
    }

    public class Behaviour : Component
    {
        bool on = true;
        public bool enabled
        {
            get => on;
            // Setting enabled to false sends nothing in this stub, whereas Unity sends OnDisable
            // to an active script.
            set
            {
                bool was = on;
                on = value;
                if (!was && on && awoken && gameObject.activeInHierarchy) Enabled();
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal override void Enabled() => Host.Call(this, "OnEnable");
        public void StartCoroutine(IEnumerator routine) => Host.Run(this, routine);
        public void StartCoroutine(string methodName) => Host.Call(this, methodName);
        public void Invoke(string methodName, float time) => Host.After(this, time, () => Host.Call(this, methodName));
        public void InvokeRepeating(string methodName, float time, float repeatRate) => Host.After(this, time, () => Host.Call(this, methodName), repeatRate);
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;
        public Transform parent { get; private set; }
        public Transform GetChild(int index) => children[index];

        public Transform Find(string path)
        {
            Transform t = this;
            foreach (var n in path.Split('/')) t = t?.children.Find(c => c.name == n);
            return t;
        }

        /// <summary>
        /// When worldPositionStays is true, only world position and rotation are kept here; Unity
        /// also adjusts localScale to keep the world scale.
        /// </summary>
        public void SetParent(Transform parent, bool worldPositionStays)
        {
            Vector3 p = position;
            Quaternion r = rotation;
            this.parent?.children.Remove(this);
            this.parent = parent;
            parent?.children.Add(this);
            if (worldPositionStays) { position = p; rotation = r; }
        }

        public Vector3 TransformPoint(Vector3 p)
        {
            var local = localPosition + localRotation * Vector3.Scale(localScale, p);
            return parent ? parent.TransformPoint(local) : local;
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            if (parent) p = parent.InverseTransformPoint(p);
            var s = localScale;
            var q = Quaternion.Inverse(localRotation) * (p - localPosition);
            return new Vector3(s.x == 0 ? 0 : q.x / s.x, s.y == 0 ? 0 : q.y / s.y, s.z == 0 ? 0 : q.z / s.z);
        }

        public Vector3 position
        {
            get => parent ? parent.TransformPoint(localPosition) : localPosition;
            set => localPosition = parent ? parent.InverseTransformPoint(value) : value;
        }

        public Quaternion rotation
        {
            get => parent ? parent.rotation * localRotation : localRotation;
            set => localRotation = parent ? Quaternion.Inverse(parent.rotation) * value : value;
        }

        public void Translate(Vector3 translation) => Translate(translation, Space.Self);

        public void Translate(Vector3 translation, Space relativeTo) =>
            position += relativeTo == Space.Self ? rotation * translation : translation;

        public void Rotate(Vector3 eulers, Space relativeTo)
        {
            if (relativeTo == Space.Self) localRotation *= Quaternion.Euler(eulers);
            else rotation = Quaternion.Euler(eulers) * rotation;
        }

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            var q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }
    }

    /// <summary>
    /// The body is empty, so Unity's anchors, pivot and size don't exist here, and a RectTransform
    /// acts only as a Transform.
    /// </summary>
    public class RectTransform : Transform { }

    public class HideInInspector : Attribute { }
    public class SerializeField : Attribute { }
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    /// <summary>
    /// The required type is ignored here: Unity adds that component when a component carrying this
    /// attribute is added, and this stub does not.
    /// </summary>
    public class RequireComponent : Attribute { public RequireComponent(Type requiredComponent) { } }
}
