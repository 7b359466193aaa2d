// Stands in for the Unity engine: the player loop, messages by reflection, destruction, cloning and scene loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();   // live, in creation order
        internal static readonly List<Component> comps = new List<Component>();       // live, in creation order
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        static readonly List<Object> doomed = new List<Object>();
        internal static List<Component> building;   // components made while a scene builder runs
        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static readonly Dictionary<int, string> sceneByIndex = new Dictionary<int, string>();
        internal static string pendingScene, currentScene;
        internal static int frame;
        internal static double now, unow;      // scaled and unscaled seconds
        internal static float dt, udt;
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>(), keysHeld = new HashSet<KeyCode>();
        internal static bool mouseDown;

        // ---- messages ----
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static void Send(Component c, string message)
        {
            if (c is not MonoBehaviour) return;
            var key = (c.GetType(), message);
            if (!methods.TryGetValue(key, out var m))
            {
                for (var t = key.Item1; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    m = t.GetMethod(message, Any, null, Type.EmptyTypes, null);
                methods[key] = m;
            }
            if (m == null) return;
            try { m.Invoke(c, null); }
            catch (TargetInvocationException e) { Fail(e.InnerException); }
        }

        internal static void Fail(Exception e) => UnityStub.Driver.Write(e.ToString());

        /// <summary>Brings one component in line with its object's state: Awake once active, then OnEnable / OnDisable.</summary>
        internal static void Sync(Component c)
        {
            if (c.destroyed || c.pending || c.go.dying) return;
            bool act = c.go.activeInHierarchy;
            if (act && !c.awoken)
            {
                c.awoken = true;
                Send(c, "Awake");
                act = c.go.activeInHierarchy;
            }
            bool want = act && (c is not Behaviour b || b.en);
            if (want && !c.live) { c.live = true; Send(c, "OnEnable"); c.Live(true); }
            else if (!want && c.live) { c.live = false; Send(c, "OnDisable"); c.Live(false); }
            if (!act) StopRoutines(c);
        }

        internal static void SyncTree(GameObject g)
        {
            foreach (var c in g.comps.ToArray()) Sync(c);
            foreach (var k in g.transform.kids.ToArray()) SyncTree(k.gameObject);
        }

        internal static IEnumerable<GameObject> Tree(GameObject g)
            => new[] { g }.Concat(g.transform.kids.ToArray().SelectMany(k => Tree(k.gameObject)));

        internal static void StopRoutines(Component c)
        {
            foreach (var r in routines) if (ReferenceEquals(r.owner, c)) r.done = true;
        }

        // ---- components ----
        internal static void Attach(GameObject g, Component c)
        {
            c.go = g;
            g.comps.Add(c);
            comps.Add(c);
            if (c is Transform t) g.transform = t;
        }

        internal static Component Add(GameObject g, Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (g.GetComponent(r.type) == null) Add(g, r.type);
            if (typeof(Transform).IsAssignableFrom(type))
                return type.IsInstanceOfType(g.transform) ? g.transform : Retype(g, (Transform)Activator.CreateInstance(type));
            var c = (Component)Activator.CreateInstance(type);
            Attach(g, c);
            Settle(c);
            return c;
        }

        static void Settle(Component c)
        {
            if (building != null) { c.pending = true; building.Add(c); }
            else Sync(c);
        }

        /// <summary>Puts a RectTransform in the place of a plain Transform, keeping its place and values.</summary>
        static Transform Retype(GameObject g, Transform n)
        {
            var o = g.transform;
            n.localPosition = o.localPosition; n.localScale = o.localScale; n.rotation = o.rotation;
            n.par = o.par;
            if (o.par != null) o.par.kids[o.par.kids.IndexOf(o)] = n;
            foreach (var k in o.kids) { k.par = n; n.kids.Add(k); }
            n.go = g;
            g.comps[g.comps.IndexOf(o)] = n;
            comps[comps.IndexOf(o)] = n;
            g.transform = n;
            o.destroyed = true;
            return n;
        }

        // ---- destruction ----
        internal static void Destroy(Object o)
        {
            if (o is null || o.destroyed || doomed.Contains(o)) return;
            doomed.Add(o);
        }

        internal static void Flush()
        {
            while (doomed.Count > 0)
            {
                var list = doomed.ToArray();
                doomed.Clear();
                foreach (var o in list) Kill(o);
            }
        }

        /// <summary>OnDisable then OnDestroy over the whole hierarchy, then the objects go.</summary>
        internal static void Kill(Object o)
        {
            if (o.destroyed) return;
            // This stub silently ignores destroying a Transform, whereas Unity refuses it and logs
            // an error.
            if (o is Transform) return;
            var gos = o is GameObject g ? Tree(g).ToList() : new List<GameObject>();
            var cs = o is Component one ? new List<Component> { one } : gos.SelectMany(x => x.comps).ToList();
            foreach (var x in gos) x.dying = true;
            foreach (var c in cs) if (c.live) { c.live = false; Send(c, "OnDisable"); c.Live(false); }
            foreach (var c in cs) if (c.awoken) Send(c, "OnDestroy");
            foreach (var c in cs) { c.destroyed = true; c.go.comps.Remove(c); StopRoutines(c); }
            foreach (var x in gos) x.destroyed = true;
            if (gos.Count > 0) gos[0].transform.par?.kids.Remove(gos[0].transform);
            comps.RemoveAll(c => c.destroyed);
            objects.RemoveAll(x => x.destroyed);
            if (o is not GameObject && o is not Component) o.destroyed = true;
        }

        internal static void Keep(Object target)
        {
            var g = target as GameObject ?? (target as Component)?.gameObject;
            if (g is null) return;
            if (g.transform.parent != null) { Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects."); return; }
            g.keep = true;
        }

        // ---- Instantiate ----
        internal static T Clone<T>(T original, Transform parent, Vector3? position, Quaternion rotation) where T : Object
        {
            var src = original as GameObject ?? (original as Component)?.gameObject
                      ?? throw new ArgumentException("Instantiate takes a GameObject or a Component");
            var map = new Dictionary<Object, Object>();
            var made = new List<Component>();
            var copy = CloneTree(src, map, made);
            copy.name = src.name + "(Clone)";
            foreach (var pair in map)
                if (pair.Key is Component sc && sc is not Transform)
                    foreach (var f in Fields(sc.GetType())) f.SetValue(pair.Value, CloneValue(f.GetValue(sc), map));
            if (parent != null) copy.transform.SetParent(parent, false);
            if (position.HasValue) { copy.transform.position = position.Value; copy.transform.rotation = rotation; }
            foreach (var c in made) c.pending = false;
            foreach (var c in made) Settle(c);
            return (T)map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map, List<Component> made)
        {
            var g = new GameObject(src.name) { self = src.self };
            // Of a RectTransform, this stub copies only sizeDelta besides position, scale and
            // rotation, whereas Unity's Instantiate copies the whole component.
            if (src.transform is RectTransform sr) ((RectTransform)Add(g, typeof(RectTransform))).sizeDelta = sr.sizeDelta;
            var t = g.transform;
            t.localPosition = src.transform.localPosition; t.localScale = src.transform.localScale; t.rotation = src.transform.rotation;
            map[src] = g; map[src.transform] = t;
            foreach (var sc in src.comps)
            {
                if (sc is Transform) continue;
                var c = (Component)Activator.CreateInstance(sc.GetType());
                Attach(g, c);
                c.pending = true;
                map[sc] = c;
                made.Add(c);
            }
            foreach (var k in src.transform.kids)
            {
                var kt = CloneTree(k.gameObject, map, made).transform;
                kt.par = t;
                t.kids.Add(kt);
            }
            return g;
        }

        /// <summary>What the engine copies: every field of its own types, and for the game's types the
        /// serialized ones (public or [SerializeField], not static, readonly or [NonSerialized], of a serializable type).</summary>
        internal static IEnumerable<FieldInfo> Fields(Type type)
        {
            for (var t = type; t != null && t != typeof(Component) && t != typeof(object); t = t.BaseType)
            {
                bool own = t.Assembly == typeof(Engine).Assembly;
                foreach (var f in t.GetFields(Any))
                    if (own ? !f.IsDefined(typeof(NonSerializedAttribute)) : Serialized(f)) yield return f;
            }
        }

        internal static bool Serialized(FieldInfo f)
            => !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute)) && (f.IsPublic || f.IsDefined(typeof(SerializeField)))
               && SerialType(f.FieldType);

        static bool SerialType(Type t)
            => t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
               || (t.IsArray ? t.GetArrayRank() == 1 && SerialType(t.GetElementType())
               : t.IsGenericType ? t.GetGenericTypeDefinition() == typeof(List<>) && SerialType(t.GetGenericArguments()[0])
               : Plain(t));

        static bool Plain(Type t) => !typeof(Delegate).IsAssignableFrom(t) && !t.IsAbstract && t.IsDefined(typeof(SerializableAttribute), false);

        static object CloneValue(object v, Dictionary<Object, Object> map)
        {
            switch (v)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out var n) ? n : o;
                case string _: case Delegate _: return v;
                case Array a:
                    var arr = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) arr.SetValue(CloneValue(a.GetValue(i), map), i);
                    return arr;
                case IList l when v.GetType().IsGenericType:
                    var list = (IList)Activator.CreateInstance(v.GetType());
                    foreach (var x in l) list.Add(CloneValue(x, map));
                    return list;
            }
            var type = v.GetType();
            if (type.IsValueType || !Plain(type)) return v;
            var copy = Activator.CreateInstance(type);
            foreach (var f in Fields(type)) f.SetValue(copy, CloneValue(f.GetValue(v), map));
            return copy;
        }

        // ---- finding ----
        internal static GameObject FindPath(string path)
        {
            var parts = path.Trim('/').Split('/');
            var rest = string.Join("/", parts.Skip(1));
            foreach (var root in objects.Where(g => g.transform.parent is null && g.name == parts[0]).ToArray())
            {
                var t = parts.Length == 1 ? root.transform : root.transform.Find(rest);
                if (t != null) return t.gameObject;
            }
            return null;
        }

        // ---- scenes ----
        internal static void RequestLoad(string name)
        {
            if (name == null || !scenes.ContainsKey(name))
                Debug.LogError($"Scene '{name}' couldn't be loaded: it is not registered with the driver.");
            else pendingScene = name;
        }

        /// <summary>Every object not kept by DontDestroyOnLoad goes, then the registered builder makes the new scene.</summary>
        internal static void Load()
        {
            var name = pendingScene;
            pendingScene = null;
            Flush();
            foreach (var g in objects.Where(g => g.transform.parent is null && !g.keep).ToArray()) Kill(g);
            currentScene = name;
            building = new List<Component>();
            try { scenes[name](); }
            finally
            {
                var list = building;
                building = null;
                foreach (var c in list) c.pending = false;
                foreach (var c in list) Sync(c);
            }
            UnityStub.Driver.Loaded(name);
            Flush();
        }

        // ---- the frame ----
        internal static void Frame()
        {
            frame++;
            // Every frame here advances exactly 1/60 second, scaled by Time.timeScale for dt. In
            // Unity, deltaTime and unscaledDeltaTime measure the real time each frame took.
            udt = 1f / 60f;
            dt = udt * Time.timeScale;
            now += dt;
            unow += 1.0 / 60.0;
            Starts();
            foreach (var c in comps.ToArray())
                if (c.live && c.started && !c.destroyed) Send(c, "Update");
            foreach (var r in routines.ToArray())
                if (!r.done && r.Ready) r.Step();
            routines.RemoveAll(r => r.done);
            Flush();
            if (pendingScene != null) Load();
            keysDown.Clear();
            mouseDown = false;
        }

        /// <summary>Start for each live behaviour not yet started: first in a frame, and before input that comes between frames.</summary>
        internal static void Starts()
        {
            foreach (var c in comps.ToArray())
                if (c is MonoBehaviour && c.live && !c.started && !c.destroyed) { c.started = true; Send(c, "Start"); }
        }

        /// <summary>Every object goes, kept ones too, with OnDisable and OnDestroy so that static events lose their handlers.</summary>
        internal static void Reset()
        {
            building = null;
            foreach (var g in objects.Where(g => g.transform.parent is null).ToArray()) Kill(g);
            comps.Clear(); objects.Clear(); routines.Clear(); doomed.Clear();
            pendingScene = currentScene = null;
            frame = 0; now = unow = 0; dt = udt = 0f;
            Time.timeScale = 1f;
            keysDown.Clear(); keysHeld.Clear(); mouseDown = false;
        }
    }
}
