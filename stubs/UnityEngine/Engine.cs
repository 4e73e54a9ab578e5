// Stand-in for Unity's engine core: the player loop, object registry, lifecycle dispatch and the driver API (Engine).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static partial class Engine
    {
        internal static double clock;
        internal static int frameCount;
        internal static float deltaTime;
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Object> pendingDestroy = new List<Object>();
        static readonly HashSet<Object> assets = new HashSet<Object>();
        static bool quitDispatched;

        public static event Action OnReset;
        public static event Action<float> OnFrame;

        public static float Now => (float)clock;

        public static void Frame(float dt)
        {
            frameCount++;
            deltaTime = dt;
            clock += dt;
            RunPendingLoads();
            foreach (var b in behaviours.ToArray())
                if (b.live && !b.started && b.Alive)
                {
                    b.started = true;
                    var r = Call(b, Lifecycle.Of(b.GetType()).Start);
                    if (r is IEnumerator e && b.Alive && b.go.activeInHierarchy) StartCoroutine(b, e);
                }
            foreach (var b in behaviours.ToArray())
            {
                var m = Lifecycle.Of(b.GetType()).Update;
                if (m != null && b.live && b.started && b.Alive) Call(b, m);
            }
            RunCoroutines();
            RunInvokes();
            if (OnFrame != null)
                foreach (Action<float> h in OnFrame.GetInvocationList())
                    try { h(dt); } catch (Exception e) { Debug.LogException(e); }
            if (Application.isQuitting && !quitDispatched)
            {
                quitDispatched = true;
                foreach (var b in behaviours.ToArray())
                    if (b.live && b.Alive) Call(b, Lifecycle.Of(b.GetType()).OnApplicationQuit);
            }
            FlushDestroys();
            behaviours.RemoveAll(b => b.destroyed);
            Input.EndFrame();
        }

        public static void Reset()
        {
            pendingDestroy.Clear();
            foreach (var s in AllScenes().ToList())
                foreach (var g in s.roots.ToList()) DestroyNow(g);
            foreach (var a in assets) a.destroyed = true;
            assets.Clear();
            behaviours.Clear();
            coroutines.Clear();
            invokes.Clear();
            pendingLoads.Clear();
            scenes.Clear();
            registry.Clear();
            foreach (var s in new[] { defaultScene, ddolScene }) { s.roots.Clear(); }
            defaultScene.loaded = true;
            activeScene = defaultScene;
            building = null;
            buildList = null;
            hovered.Clear();
            EventSystem.ResetAll();
            Input.ResetAll();
            Application.ResetState();
            clock = 0; frameCount = 0; deltaTime = 0; quitDispatched = false;
            OnReset?.Invoke();
        }

        internal static void TrackAsset(Object o) => assets.Add(o);

        // ---- lifecycle ----

        internal sealed class Lifecycle
        {
            /// <summary>
            /// Only these seven messages are looked up, so LateUpdate, FixedUpdate, OnGUI and other
            /// Unity messages are never called here, unlike Unity, which sends them.
            /// </summary>
            public MethodInfo Awake, OnEnable, Start, Update, OnDisable, OnDestroy, OnApplicationQuit;
            static readonly Dictionary<Type, Lifecycle> cache = new Dictionary<Type, Lifecycle>();
            public static Lifecycle Of(Type t)
            {
                lock (cache)
                {
                    if (cache.TryGetValue(t, out var l)) return l;
                    l = new Lifecycle
                    {
                        Awake = FindMessage(t, "Awake"), OnEnable = FindMessage(t, "OnEnable"), Start = FindMessage(t, "Start"),
                        Update = FindMessage(t, "Update"), OnDisable = FindMessage(t, "OnDisable"), OnDestroy = FindMessage(t, "OnDestroy"),
                        OnApplicationQuit = FindMessage(t, "OnApplicationQuit"),
                    };
                    cache[t] = l;
                    return l;
                }
            }
        }

        static MethodInfo FindMessage(Type t, string name)
        {
            for (; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                var m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (m != null) return m;
            }
            return null;
        }

        internal static MethodInfo FindMethod(Type t, string name) => FindMessage(t, name);

        internal static object Call(object target, MethodInfo m)
        {
            if (m == null) return null;
            try { return m.Invoke(target, null); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            catch (Exception e) { Debug.LogException(e); }
            return null;
        }

        internal static void Register(MonoBehaviour b)
        {
            if (b.registered) return;
            b.registered = true;
            behaviours.Add(b);
            if (building != null) { b.deferred = true; buildList.Add(b); }
            else UpdateState(b);
        }

        internal static void UpdateState(MonoBehaviour b)
        {
            if (!b.registered || b.deferred) return;
            var l = Lifecycle.Of(b.GetType());
            if (!b.awoken && b.Alive && b.go.activeInHierarchy)
            {
                b.awoken = true;
                Call(b, l.Awake);
            }
            bool should = b.awoken && b.Alive && b._enabled && b.go.activeInHierarchy;
            if (should && !b.live) { b.live = true; Call(b, l.OnEnable); }
            else if (!should && b.live)
            {
                b.live = false;
                Call(b, l.OnDisable);
            }
            if (!b.Alive || !b.go.activeInHierarchy) StopCoroutines(b, null);
        }

        internal static void Refresh(GameObject root)
        {
            var list = new List<MonoBehaviour>();
            foreach (var g in Subtree(root, false))
                foreach (var c in g.components) if (c is MonoBehaviour mb) list.Add(mb);
            foreach (var b in list) UpdateState(b);
        }

        // ---- hierarchy ----

        internal static IEnumerable<GameObject> Subtree(GameObject root, bool activeOnly)
        {
            if (activeOnly && !root.activeSelfFlag) yield break;
            yield return root;
            foreach (var c in root.tr.children.ToArray())
                foreach (var g in Subtree(c.go, activeOnly)) yield return g;
        }

        internal static void AddRoot(GameObject g)
        {
            g.sceneData = building ?? activeScene;
            g.sceneData.roots.Add(g);
        }

        internal static void Reparent(Transform t, Transform p)
        {
            var oldRootScene = t.Root().go.sceneData;
            if (ReferenceEquals(t.parentT, null)) t.go.sceneData?.roots.Remove(t.go);
            else t.parentT.children.Remove(t);
            t.parentT = p;
            if (ReferenceEquals(p, null))
            {
                t.go.sceneData = oldRootScene ?? activeScene;
                t.go.sceneData.roots.Add(t.go);
            }
            else
            {
                t.go.sceneData = null;
                p.children.Add(t);
            }
        }

        public static IEnumerable<GameObject> Roots()
        {
            foreach (var s in AllScenes())
                foreach (var g in s.roots.ToArray()) if (!g.destroyed) yield return g;
        }

        static IEnumerable<GameObject> AllActive()
        {
            foreach (var r in Roots())
                foreach (var g in Subtree(r, true)) yield return g;
        }

        internal static IEnumerable<T> FindActive<T>() where T : Object
        {
            foreach (var g in AllActive())
            {
                if (g is T tg) { yield return tg; continue; }
                foreach (var c in g.components.ToArray()) if (c is T t && !c.destroyed) yield return t;
            }
        }

        internal static GameObject Find(string path)
        {
            if (string.IsNullOrEmpty(path)) return null;
            bool anchored = path[0] == '/';
            var segs = path.Split('/', StringSplitOptions.RemoveEmptyEntries);
            if (segs.Length == 0) return null;
            foreach (var r in Roots())
            {
                if (!r.activeSelfFlag) continue;
                foreach (var g in anchored ? new[] { r } : Subtree(r, true))
                {
                    if (g.name != segs[0]) continue;
                    var cur = g;
                    for (int i = 1; i < segs.Length && cur != null; i++)
                    {
                        GameObject next = null;
                        foreach (var c in cur.tr.children) if (c.go.activeSelfFlag && c.go.name == segs[i]) { next = c.go; break; }
                        cur = next;
                    }
                    if (cur != null) return cur;
                }
            }
            return null;
        }

        // ---- destroy ----

        internal static void DestroyLater(Object o)
        {
            if (ReferenceEquals(o, null) || o.destroyed) return;
            if (o is Transform) { Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead."); return; }
            if (!pendingDestroy.Contains(o)) pendingDestroy.Add(o);
        }

        static void FlushDestroys()
        {
            while (pendingDestroy.Count > 0)
            {
                var batch = pendingDestroy.ToArray();
                pendingDestroy.Clear();
                foreach (var o in batch) DestroyNow(o);
            }
        }

        internal static void DestroyNow(Object o)
        {
            if (ReferenceEquals(o, null) || o.destroyed) return;
            if (o is GameObject g)
            {
                var gos = Subtree(g, false).ToList();
                var mbs = gos.SelectMany(x => x.components.OfType<MonoBehaviour>()).ToList();
                foreach (var b in mbs)
                    if (b.live) { b.live = false; Call(b, Lifecycle.Of(b.GetType()).OnDisable); }
                foreach (var b in mbs)
                {
                    StopCoroutines(b, null);
                    CancelInvoke(b, null);
                    if (b.awoken) Call(b, Lifecycle.Of(b.GetType()).OnDestroy);
                }
                if (g.destroyed) return;
                var t = g.tr;
                if (ReferenceEquals(t.parentT, null)) g.sceneData?.roots.Remove(g);
                else t.parentT.children.Remove(t);
                foreach (var x in gos)
                {
                    x.destroyed = true;
                    foreach (var c in x.components) c.destroyed = true;
                }
                if (hovered.Contains(g)) hovered.RemoveAll(h => h.destroyed);
            }
            else if (o is Component c)
            {
                if (c is MonoBehaviour b)
                {
                    if (b.live) { b.live = false; Call(b, Lifecycle.Of(b.GetType()).OnDisable); }
                    StopCoroutines(b, null);
                    CancelInvoke(b, null);
                    if (b.awoken) Call(b, Lifecycle.Of(b.GetType()).OnDestroy);
                }
                c.destroyed = true;
                c.go?.components.Remove(c);
            }
            else
            {
                o.destroyed = true;
                assets.Remove(o);
            }
        }

        // ---- instantiate ----

        internal static Object Instantiate(Object original, Transform parent, bool worldPositionStays, Action<Transform> place = null)
        {
            if (ReferenceEquals(original, null)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? (original as Component)?.go;
            if (src == null)
            {
                var copy = original.ShallowCopy();
                copy.name = original.name + "(Clone)";
                TrackAsset(copy);
                return copy;
            }
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var clone = CloneTree(src, map);
            clone.name = src.name + "(Clone)";
            foreach (var pair in map)
                if (pair.Value is Component c && !(c is Transform)) FixFields(c, map);
            if (!ReferenceEquals(parent, null))
            {
                clone.tr.parentT = parent;
                parent.children.Add(clone.tr);
                if (worldPositionStays) { clone.tr.position = src.tr.position; clone.tr.rotation = src.tr.rotation; }
            }
            else AddRoot(clone);
            place?.Invoke(clone.tr);
            foreach (var g in Subtree(clone, false))
                foreach (var c in g.components.ToArray()) if (c is MonoBehaviour mb) Register(mb);
            return map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name, true) { activeSelfFlag = src.activeSelfFlag };
            map[src] = go;
            foreach (var c in src.components)
            {
                if (c.destroyed) continue;
                var c2 = (Component)c.ShallowCopy();
                c2.go = go;
                if (c2 is Transform t) { t.children = new List<Transform>(); t.parentT = null; go.tr = (RectTransform)t; }
                if (c2 is MonoBehaviour mb) { mb.awoken = mb.started = mb.live = mb.registered = false; }
                go.components.Add(c2);
                map[c] = c2;
            }
            foreach (var child in src.tr.children)
            {
                if (child.destroyed) continue;
                var g2 = CloneTree(child.go, map);
                g2.tr.parentT = go.tr;
                go.tr.children.Add(g2.tr);
            }
            return go;
        }

        static readonly HashSet<Type> engineBases = new HashSet<Type>
            { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(Transform), typeof(RectTransform) };

        static void FixFields(Component c, Dictionary<Object, Object> map)
        {
            for (var t = c.GetType(); t != null && !engineBases.Contains(t); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.FieldType.IsValueType || f.FieldType.IsPointer) continue;
                    var v = f.GetValue(c);
                    if (v == null) continue;
                    var nv = Remap(v, map);
                    if (!ReferenceEquals(nv, v)) f.SetValue(c, nv);
                }
        }

        static object Remap(object v, Dictionary<Object, Object> map)
        {
            if (v is Object o) return map.TryGetValue(o, out var m) ? m : v;
            if (v is Events.UnityEventBase ev) return ev.CopyForClone();
            if (v is Array arr)
            {
                var copy = (Array)arr.Clone();
                if (!arr.GetType().GetElementType().IsValueType)
                    for (int i = 0; i < copy.Length; i++)
                        if (copy.GetValue(i) is Object e && map.TryGetValue(e, out var me)) copy.SetValue(me, i);
                return copy;
            }
            var vt = v.GetType();
            if (vt.IsGenericType && vt.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(vt, v);
                for (int i = 0; i < list.Count; i++)
                    if (list[i] is Object e && map.TryGetValue(e, out var me)) list[i] = me;
                return list;
            }
            return v;
        }

        // ---- pointer events ----

        static readonly List<GameObject> hovered = new List<GameObject>();

        static List<T> Handlers<T>(GameObject g) where T : class
        {
            var list = new List<T>();
            if (g == null || !g.activeInHierarchy) return list;
            foreach (var c in g.components.ToArray())
                if (c is T h && !c.destroyed && !(c is Behaviour b && !b._enabled)) list.Add(h);
            return list;
        }

        public static void Click(GameObject go, PointerEventData.InputButton button)
        {
            if (!go || !go.activeInHierarchy || Covered(go)) return;
            for (Transform t = go?.tr; !ReferenceEquals(t, null); t = t.parentT)
            {
                var hs = Handlers<IPointerClickHandler>(t.go);
                if (hs.Count == 0) continue;
                foreach (var h in hs)
                    try { h.OnPointerClick(new PointerEventData(EventSystem.current) { button = button }); }
                    catch (Exception e) { Debug.LogException(e); }
                return;
            }
        }

        /// <summary>
        /// The raycaster hits the top-most graphic: one drawn later (a later sibling of the object or of one of its
        /// parents) that stretches over its whole parent takes the pointer, as a blocking panel does.
        /// </summary>
        static bool Covered(GameObject go)
        {
            for (Transform t = go.tr; !ReferenceEquals(t.parentT, null); t = t.parentT)
                for (int i = t.GetSiblingIndex() + 1; i < t.parentT.childCount; i++)
                {
                    var over = (RectTransform)t.parentT.GetChild(i);
                    var g = over.GetComponent<UnityEngine.UI.Graphic>();
                    // Only the anchors are checked here; the pointer position and the graphic's
                    // offsets play no part, unlike Unity's GraphicRaycaster, which tests the
                    // screen point against each graphic's rectangle.
                    if (over.gameObject.activeInHierarchy && g && g.enabled && g.raycastTarget
                        && over.anchorMin == Vector2.zero && over.anchorMax == Vector2.one) return true;
                }
            return false;
        }

        public static void Hover(GameObject go)
        {
            var chain = new List<GameObject>();
            if (go && go.activeInHierarchy && !Covered(go))
                for (Transform t = go.tr; !ReferenceEquals(t, null); t = t.parentT) chain.Add(t.go);
            var data = new PointerEventData(EventSystem.current);
            foreach (var old in hovered.ToArray())
                if (!chain.Contains(old))
                    foreach (var h in Handlers<IPointerExitHandler>(old))
                        try { h.OnPointerExit(data); } catch (Exception e) { Debug.LogException(e); }
            foreach (var g in chain)
                if (!hovered.Contains(g))
                    foreach (var h in Handlers<IPointerEnterHandler>(g))
                        try { h.OnPointerEnter(data); } catch (Exception e) { Debug.LogException(e); }
            hovered.Clear();
            hovered.AddRange(chain);
        }
    }
}
