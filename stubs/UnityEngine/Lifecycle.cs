// Plain stand-in for the Unity engine (headless): the object registry, script callbacks, Destroy and Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Engine
    {
        /// <summary>
        /// OnEnable and OnDisable are not among the callbacks this stub looks up, so it never calls
        /// them. Unity calls OnEnable after Awake and when a script or object is enabled, and
        /// OnDisable on deactivation and before OnDestroy.
        /// </summary>
        internal enum Cb { Awake, Start, FixedUpdate, Update, LateUpdate, OnGUI, OnDestroy, OnApplicationQuit }

        internal static readonly List<GameObject> objects = new List<GameObject>();     // creation order
        internal static readonly List<Component> components = new List<Component>();    // creation order
        static readonly List<(Object obj, double due)> destroyQueue = new List<(Object, double)>();

        const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Dictionary<Type, MethodInfo[]> callbackCache = new Dictionary<Type, MethodInfo[]>();
        static readonly Dictionary<Type, FieldInfo[]> serializedCache = new Dictionary<Type, FieldInfo[]>();
        static readonly Dictionary<Type, FieldInfo[]> copyCache = new Dictionary<Type, FieldInfo[]>();

        // ---- callbacks: found by name on the type or its bases; the most derived declaration wins ----

        static MethodInfo[] CallbacksOf(Type type)
        {
            if (callbackCache.TryGetValue(type, out var found)) return found;
            string[] names = Enum.GetNames(typeof(Cb));
            found = new MethodInfo[names.Length];
            for (int i = 0; i < names.Length; i++)
                for (Type t = type; t != null && t != typeof(Object) && found[i] == null; t = t.BaseType)
                {
                    var m = t.GetMethod(names[i], Declared, null, Type.EmptyTypes, null);
                    if (m != null && !m.IsAbstract && !m.ContainsGenericParameters) found[i] = m;
                }
            return callbackCache[type] = found;
        }

        // Exceptions thrown by the script reach the caller unwrapped.
        static void Call(Component c, Cb which) =>
            c.callbacks[(int)which]?.Invoke(c, BindingFlags.DoNotWrapExceptions, null, null, null);

        static bool Live(Component c) =>
            !c.destroyed && c.go.activeInHierarchy && c.go.InScene && (!(c is Behaviour b) || b.enabled);

        internal static IEnumerable<GameObject> SceneObjects() =>
            objects.ToArray().Where(g => g.activeInHierarchy && g.InScene);

        internal static IEnumerable<Object> FindAll(Type type)
        {
            foreach (var g in SceneObjects())
            {
                if (type.IsInstanceOfType(g)) yield return g;
                foreach (var c in g.comps.ToArray()) if (!c.destroyed && type.IsInstanceOfType(c)) yield return c;
            }
        }

        // ---- components ----

        static Component Create(GameObject go, Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.go = go;
            c.callbacks = CallbacksOf(type);
            c.createdFrame = Time.frameCount;
            go.comps.Add(c);
            components.Add(c);
            return c;
        }

        internal static Component AddComponent(GameObject go, Type type)
        {
            if (go.destroyed) throw new InvalidOperationException("AddComponent on a destroyed GameObject");
            if (type == null || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract)
                throw new ArgumentException("AddComponent needs a concrete Component type: " + type);
            Transform old = go.transform;
            if (old != null && typeof(Transform).IsAssignableFrom(type))
                return type.IsInstanceOfType(old) ? old : ReplaceTransform(old, type);
            var c = Create(go, type);
            InitSerializedFields(c);
            if (go.activeInHierarchy && go.InScene) { c.awoken = true; Call(c, Cb.Awake); }
            return c;
        }

        // AddComponent<RectTransform>() on an object with a plain Transform swaps it in place.
        static Transform ReplaceTransform(Transform old, Type type)
        {
            GameObject go = old.go;
            var nt = (Transform)Create(go, type);
            go.comps.Remove(nt);
            go.comps[0] = nt;
            nt.CopyLocal(old);
            Transform p = old.parentT;
            if (p != null) { p.children[p.children.IndexOf(old)] = nt; nt.parentT = p; }
            foreach (var ch in old.children) { ch.parentT = nt; nt.children.Add(ch); }
            old.children.Clear();
            old.parentT = null;
            old.destroyed = true;
            components.Remove(old);
            nt.awoken = true;
            return nt;
        }

        // Public and [SerializeField] strings, arrays and lists left null start as "", empty, new (Unity's serializer).
        static void InitSerializedFields(Component c)
        {
            Type type = c.GetType();
            if (!serializedCache.TryGetValue(type, out var fields))
            {
                var list = new List<FieldInfo>();
                for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
                    foreach (var f in t.GetFields(Declared))
                    {
                        if (!(f.IsPublic || f.IsDefined(typeof(SerializeField), false)) || (f.Attributes & FieldAttributes.NotSerialized) != 0 || f.IsInitOnly) continue;
                        Type ft = f.FieldType;
                        if (ft == typeof(string) || (ft.IsArray && ft.GetArrayRank() == 1) ||
                            (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)))
                            list.Add(f);
                    }
                serializedCache[type] = fields = list.ToArray();
            }
            foreach (var f in fields)
            {
                if (f.GetValue(c) != null) continue;
                Type ft = f.FieldType;
                f.SetValue(c, ft == typeof(string) ? "" : ft.IsArray ? Array.CreateInstance(ft.GetElementType(), 0) : Activator.CreateInstance(ft));
            }
        }

        // ---- lifecycle ----

        // Awake for every component not yet awoken in go's subtree, once go is active in the scene.
        internal static void AwakeTree(GameObject go)
        {
            if (go == null || !go.activeInHierarchy || !go.InScene) return;
            foreach (var c in go.comps.ToArray())
                if (!c.awoken && !c.destroyed && go.activeInHierarchy) { c.awoken = true; Call(c, Cb.Awake); }
            foreach (var ch in go.transform.children.ToArray()) AwakeTree(ch.go);
        }

        internal static void RunStarts()
        {
            foreach (var c in components.ToArray())
                if (!c.started && c.awoken && c.createdFrame < Time.frameCount && Live(c))
                {
                    c.started = true;
                    Call(c, Cb.Start);
                }
        }

        /// <summary>
        /// An exception from one component's callback ends this pass at once and reaches the
        /// caller, so later components miss the pass. Unity instead logs the exception and goes on
        /// with the remaining scripts.
        /// </summary>
        internal static void RunPass(Cb which)
        {
            foreach (var c in components.ToArray())
                if (c.callbacks[(int)which] != null && c.started && Live(c)) Call(c, which);
        }

        internal static void SendQuit()
        {
            foreach (var c in components.ToArray())
                if (c.awoken && c.callbacks[(int)Cb.OnApplicationQuit] != null && !c.destroyed && c.go.activeInHierarchy && c.go.InScene)
                    Call(c, Cb.OnApplicationQuit);
        }

        // ---- destroy ----

        internal static void ScheduleDestroy(Object o, float delay) =>
            destroyQueue.Add((o, Time.timeD + Math.Max(0f, delay)));

        // End of frame: destroy what is due (a little slack for float steps).
        internal static void ProcessDestroys()
        {
            while (true)
            {
                int i = destroyQueue.FindIndex(e => e.obj.destroyed || e.due <= Time.timeD + 1e-5);
                if (i < 0) return;
                var e = destroyQueue[i];
                destroyQueue.RemoveAt(i);
                if (!e.obj.destroyed) DestroyNow(e.obj);
            }
        }

        internal static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            switch (o)
            {
                case GameObject go: DestroyGameObject(go); break;
                // The Transform stays and nothing is reported here, whereas Unity also logs an
                // error for this call.
                case Transform _: break; // Unity refuses to remove a Transform
                case Component c:
                    try { if (c.awoken) Call(c, Cb.OnDestroy); }
                    finally { c.destroyed = true; c.go.comps.Remove(c); components.Remove(c); }
                    break;
                default: o.destroyed = true; break;
            }
        }

        static void DestroyGameObject(GameObject root)
        {
            var all = new List<GameObject>();
            void Collect(GameObject g) { all.Add(g); foreach (var ch in g.transform.children) Collect(ch.go); }
            Collect(root);
            try
            {
                foreach (var g in all)
                    foreach (var c in g.comps.ToArray())
                        if (c.awoken && !c.destroyed) Call(c, Cb.OnDestroy);
            }
            finally
            {
                root.transform.Link(null);
                foreach (var g in all) { g.destroyed = true; foreach (var c in g.comps) c.destroyed = true; }
                objects.RemoveAll(g => g.destroyed);
                components.RemoveAll(c => c.destroyed);
            }
        }

        // Scene change: destroys every scene root not kept by DontDestroyOnLoad (prefabs stay).
        internal static void DestroyScene()
        {
            foreach (var g in objects.ToArray())
                if (!g.destroyed && g.transform.parentT == null && !g.keepOnLoad && !g.isAsset) DestroyNow(g);
            destroyQueue.RemoveAll(e => e.obj.destroyed);
        }

        // Host.Reset: destroys everything (OnDestroy called); returns the first exception a script threw.
        internal static Exception DestroyAll()
        {
            Exception first = null;
            foreach (var g in objects.ToArray())
                if (!g.destroyed && (g.transform == null || g.transform.parentT == null))
                {
                    try { DestroyNow(g); } catch (Exception e) { first ??= e; }
                }
            foreach (var g in objects) { g.destroyed = true; foreach (var c in g.comps) c.destroyed = true; }
            objects.Clear();
            components.Clear();
            destroyQueue.Clear();
            return first;
        }

        // ---- instantiate ----

        internal static Object Clone(Object original, Transform parent, bool worldStays, bool hasPose, Vector3 pos, Quaternion rot)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject srcRoot = original as GameObject ?? (original as Component)?.go;
            if (srcRoot == null)
            {
                // This is a memberwise copy, so reference-typed fields such as arrays and lists
                // are shared with the original. Unity's Instantiate gives the copy its own copies
                // of the serialized data.
                var copy = original.ShallowClone();
                copy.OnCloned();
                return copy;
            }

            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<(Component src, Component dst)>();
            GameObject dstRoot = CloneTree(srcRoot, null, map, pairs); // built inactive: no Awake yet
            foreach (var (s, d) in pairs) CopyFields(s, d, map);
            foreach (var (s, d) in pairs) d.OnCloned();

            Transform st = srcRoot.transform, dt = dstRoot.transform;
            if (parent != null)
            {
                dt.Link(parent); // local values stay the original's
                if (worldStays) { dt.position = st.position; dt.rotation = st.rotation; }
            }
            else { dt.localPosition = st.position; dt.localRotation = st.rotation; }
            if (hasPose) { dt.position = pos; dt.rotation = rot; }
            dstRoot.name = srcRoot.name + "(Clone)";
            if (srcRoot.activeSelf) dstRoot.SetActive(true); // Awake when active in hierarchy
            return original is GameObject ? dstRoot : map[original];
        }

        static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
        {
            var dst = new GameObject(src.name, false) { tag = src.tag, layer = src.layer };
            dst.activeSelfFlag = parent != null && src.activeSelfFlag;
            map[src] = dst;
            foreach (var sc in src.comps.ToArray())
            {
                if (sc.destroyed) continue;
                var dc = Create(dst, sc.GetType());
                map[sc] = dc;
                pairs.Add((sc, dc));
            }
            dst.transform.CopyLocal(src.transform);
            if (parent != null) dst.transform.Link(parent);
            foreach (var ch in src.transform.children.ToArray()) CloneTree(ch.go, dst.transform, map, pairs);
            return dst;
        }

        // All instance fields declared below Component (Transform's own state is copied by CopyLocal).
        static void CopyFields(Component s, Component d, Dictionary<Object, Object> map)
        {
            Type type = s.GetType();
            if (!copyCache.TryGetValue(type, out var fields))
            {
                var list = new List<FieldInfo>();
                for (Type t = type; t != typeof(Component); t = t.BaseType)
                    if (t != typeof(Transform)) list.AddRange(t.GetFields(Declared));
                copyCache[type] = fields = list.ToArray();
            }
            // Every instance field is copied, private and non-serialized ones included. Unity's
            // Instantiate copies only serialized fields and leaves the others as a newly created
            // instance has them.
            foreach (var f in fields) f.SetValue(d, Remap(f.GetValue(s), map));
        }

        // References into the cloned hierarchy point at the clones; arrays and lists are copied.
        static object Remap(object v, Dictionary<Object, Object> map)
        {
            switch (v)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out var r) ? r : o;
                case Array a when a.Rank == 1:
                    Type et = a.GetType().GetElementType();
                    var na = Array.CreateInstance(et, a.Length);
                    if (et.IsValueType) Array.Copy(a, na, a.Length);
                    else for (int i = 0; i < a.Length; i++) na.SetValue(Remap(a.GetValue(i), map), i);
                    return na;
                case Array a: return a.Clone();
            }
            Type vt = v.GetType();
            if (vt.IsGenericType && vt.GetGenericTypeDefinition() == typeof(List<>))
            {
                var src = (IList)v;
                var nl = (IList)Activator.CreateInstance(vt, src.Count);
                foreach (var e in src) nl.Add(Remap(e, map));
                return nl;
            }
            // Any other reference, such as an instance of a plain serializable class, is shared
            // between original and clone. Unity gives the clone its own copy of serialized class
            // instances.
            return v;
        }
    }
}
