// Plain stand-in for the Unity engine (headless): Object, GameObject, Component, Behaviour, MonoBehaviour, Transform, RectTransform.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }

    public enum Space { World = 0, Self = 1 }

    public class Object
    {
        static int lastId;
        int id = ++lastId;
        string objName = "";
        internal bool destroyed;

        public string name
        {
            get => this is Component c && c.go != null ? c.go.name : objName;
            set { if (this is Component c && c.go != null) c.go.name = value; else objName = value; }
        }

        /// <summary>Called on each component (or other Object) of a clone after Instantiate has
        /// copied its fields, before Awake: deep-copy private state here.</summary>
        protected internal virtual void OnCloned() { }

        internal Object ShallowClone()
        {
            var o = (Object)MemberwiseClone();
            o.id = ++lastId;
            o.objName = objName + "(Clone)";
            return o;
        }

        static bool Dead(Object o) => ReferenceEquals(o, null) || o.destroyed;

        // A destroyed object compares equal to null, as in Unity.
        public static bool operator ==(Object a, Object b)
        {
            bool da = Dead(a), db = Dead(b);
            return da || db ? da && db : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !Dead(o);
        public override bool Equals(object other) => other is Object o ? this == o : other == null && destroyed;
        public override int GetHashCode() => id;
        public override string ToString() => $"{name} ({GetType().FullName})";

        public static void Destroy(Object obj) => Destroy(obj, 0f);
        public static void Destroy(Object obj, float t) { if (!Dead(obj)) Engine.ScheduleDestroy(obj, t); }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.go;
            // This marks the root of the whole hierarchy even when target sits under a parent.
            // Unity accepts only root objects or their components here and logs a warning for
            // others.
            if (!Dead(go)) go.RootGO.keepOnLoad = true;
        }

        public static T[] FindObjectsOfType<T>() where T : Object => Engine.FindAll(typeof(T)).Cast<T>().ToArray();
        public static T FindObjectOfType<T>() where T : Object => (T)Engine.FindAll(typeof(T)).FirstOrDefault();

        public static T Instantiate<T>(T original) where T : Object =>
            (T)Engine.Clone(original, null, false, false, default, default);
        public static T Instantiate<T>(T original, Transform parent) where T : Object =>
            (T)Engine.Clone(original, parent, false, false, default, default);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
            (T)Engine.Clone(original, null, false, true, position, rotation);
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> comps = new List<Component>(); // comps[0] is the Transform
        internal bool activeSelfFlag = true, keepOnLoad, isAsset;
        string tagName = "Untagged";

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, true) { }
        internal GameObject(string name, bool withTransform)
        {
            this.name = name;
            Engine.objects.Add(this);
            if (withTransform) Engine.AddComponent(this, typeof(Transform));
        }

        public Transform transform => comps.Count > 0 ? comps[0] as Transform : null;
        public GameObject gameObject => this;
        /// <summary>
        /// Any string is accepted, whereas Unity throws when the tag is not defined in its tag
        /// list.
        /// </summary>
        public string tag { get => tagName; set => tagName = value; }
        public int layer { get; set; }
        public bool activeSelf => activeSelfFlag;
        public bool activeInHierarchy
        {
            get
            {
                if (destroyed) return false;
                for (Transform t = transform; t != null; t = t.parentT) if (!t.go.activeSelfFlag) return false;
                return true;
            }
        }
        internal GameObject RootGO { get { Transform t = transform; if (t == null) return this; while (t.parentT != null) t = t.parentT; return t.go; } }
        // In the scene: alive and not part of a host-made prefab (Host.MakePrefab).
        internal bool InScene => !destroyed && !RootGO.isAsset;

        public void SetActive(bool value)
        {
            if (destroyed || activeSelfFlag == value) return;
            activeSelfFlag = value;
            if (value) Engine.AwakeTree(this);
        }

        public T AddComponent<T>() where T : Component => (T)Engine.AddComponent(this, typeof(T));
        public Component AddComponent(Type componentType) => Engine.AddComponent(this, componentType);

        public T GetComponent<T>() { foreach (var c in comps) if (c is T t) return t; return default; }
        public T GetComponentInChildren<T>(bool includeInactive = false) => Below(includeInactive).OfType<T>().FirstOrDefault();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => Below(includeInactive).OfType<T>().ToArray();
        public T GetComponentInParent<T>(bool includeInactive = false) => Above(includeInactive).OfType<T>().FirstOrDefault();

        // Components of this object and its descendants, depth first; inactive objects are skipped unless asked for.
        IEnumerable<Component> Below(bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) yield break;
            foreach (var c in comps.ToArray()) yield return c;
            foreach (var ch in transform.children.ToArray())
                foreach (var c in ch.go.Below(includeInactive)) yield return c;
        }
        IEnumerable<Component> Above(bool includeInactive)
        {
            for (Transform t = transform; t != null; t = t.parentT)
                if (includeInactive || t.go.activeInHierarchy)
                    foreach (var c in t.go.comps.ToArray()) yield return c;
        }

        /// <summary>An active object by name, or by a path such as "Parent/Child".</summary>
        public static GameObject Find(string name)
        {
            string[] parts = name.Trim('/').Split('/');
            foreach (var go in Engine.SceneObjects())
            {
                Transform t = go.transform;
                int i = parts.Length - 1;
                while (i >= 0 && t != null && t.go.name == parts[i]) { t = t.parentT; i--; }
                if (i < 0 && (!name.StartsWith("/") || t == null)) return go;
            }
            return null;
        }
        /// <summary>
        /// A tag that is not defined gives null (or an empty array below) in this stub, unlike
        /// Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => Engine.SceneObjects().FirstOrDefault(g => g.tagName == tag);
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.SceneObjects().Where(g => g.tagName == tag).ToArray();
    }

    public class Component : Object
    {
        internal GameObject go;
        internal bool awoken, started;
        internal int createdFrame;
        internal System.Reflection.MethodInfo[] callbacks;

        public GameObject gameObject => go;
        public Transform transform => go?.transform;
        public string tag { get => go.tag; set => go.tag = value; }

        public T GetComponent<T>() => go.GetComponent<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => go.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => go.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>(bool includeInactive = false) => go.GetComponentInParent<T>(includeInactive);
    }

    public class Behaviour : Component
    {
        bool enabledFlag = true;
        /// <summary>
        /// Setting enabled only flips the flag, which Engine.Live reads each pass. No OnEnable or
        /// OnDisable is sent, as Unity would send.
        /// </summary>
        public bool enabled { get => enabledFlag; set => enabledFlag = value; }
    }

    public class MonoBehaviour : Behaviour
    {
        public bool useGUILayout { get; set; } = true;
    }

    public class Transform : Component
    {
        internal Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();
        Vector3 lp;
        Quaternion lr = Quaternion.identity;
        Vector3 ls = Vector3.one;

        protected Transform() { }

        public Vector3 localPosition { get => lp; set => lp = value; }
        public Quaternion localRotation { get => lr; set => lr = value.Unit; }
        public Vector3 localScale { get => ls; set => ls = value; }
        public Vector3 localEulerAngles { get => lr.eulerAngles; set => lr = Quaternion.Euler(value); }

        public Vector3 position
        {
            get => parentT == null ? lp : parentT.TransformPoint(lp);
            set => lp = parentT == null ? value : parentT.InverseTransformPoint(value);
        }
        public Quaternion rotation
        {
            get => parentT == null ? lr : parentT.rotation * lr;
            set => lr = parentT == null ? value.Unit : Quaternion.Inverse(parentT.rotation) * value;
        }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 lossyScale => parentT == null ? ls : Vector3.Scale(parentT.lossyScale, ls);

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 v = lp + lr * Vector3.Scale(ls, p);
            return parentT == null ? v : parentT.TransformPoint(v);
        }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            if (parentT != null) p = parentT.InverseTransformPoint(p);
            Vector3 v = Quaternion.Inverse(lr) * (p - lp);
            return new Vector3(Div(v.x, ls.x), Div(v.y, ls.y), Div(v.z, ls.z));
        }
        public Vector3 TransformDirection(Vector3 d) => rotation * d;
        static float Div(float a, float b) => b == 0f ? 0f : a / b;

        public void Translate(Vector3 translation) => Translate(translation, Space.Self);
        public void Translate(float x, float y, float z) => Translate(new Vector3(x, y, z), Space.Self);
        public void Translate(Vector3 translation, Space relativeTo) =>
            position += relativeTo == Space.World ? translation : TransformDirection(translation);

        public void Rotate(float xAngle, float yAngle, float zAngle) => Rotate(new Vector3(xAngle, yAngle, zAngle), Space.Self);
        public void Rotate(Vector3 eulers, Space relativeTo)
        {
            Quaternion q = Quaternion.Euler(eulers);
            if (relativeTo == Space.Self) lr = lr * q; else rotation = q * rotation;
        }

        public Transform parent { get => parentT; set => SetParent(value, true); }
        public void SetParent(Transform p) => SetParent(p, true);
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == null) p = null; // a destroyed parent counts as none
            if (ReferenceEquals(p, parentT)) return;
            for (Transform t = p; t != null; t = t.parentT) if (t == this) return; // no cycles
            Vector3 wp = position, wsc = lossyScale;
            Quaternion wr = rotation;
            Link(p);
            if (worldPositionStays)
            {
                position = wp;
                rotation = wr;
                ls = p == null ? wsc : new Vector3(Div(wsc.x, p.lossyScale.x), Div(wsc.y, p.lossyScale.y), Div(wsc.z, p.lossyScale.z));
            }
            Engine.AwakeTree(go);
        }
        internal void Link(Transform p)
        {
            parentT?.children.Remove(this);
            parentT = p;
            p?.children.Add(this);
        }
        internal void CopyLocal(Transform src) { lp = src.lp; lr = src.lr; ls = src.ls; }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
    }

    public sealed class RectTransform : Transform
    {
        /// <summary>
        /// The value is stored on its own and is not tied to localPosition, so setting it does not
        /// move the transform. In Unity, anchoredPosition3D and localPosition are linked.
        /// </summary>
        Vector3 anchored;
        public Vector3 anchoredPosition3D { get => anchored; set => anchored = value; }
        public Vector2 sizeDelta { get; set; }
    }
}
