// Stand-in for the Unity engine: EngineRunner, the host-facing loop (scene load, frames, input, taps) and the engine's internals.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineRunner
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> pendingDestroys = new List<Object>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        internal static int frame, suppress;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        const BindingFlags Declared = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        public static bool QuitRequested { get; set; }

        // Unloads the current scene, builds the new one with waking suppressed, then wakes it.
        public static void LoadScene(string name, Action build)
        {
            var old = SceneManager.active;
            // Every object is destroyed, with no exception for objects Unity would keep across the
            // load through DontDestroyOnLoad.
            if (SceneManager.loaded)
            {
                while (objects.Count > 0) DestroyNow(objects.FirstOrDefault(g => g.transform.parentT == null) ?? objects[0]);
                pendingDestroys.Clear();
                routines.Clear();
                Contacts2D.contacts.Clear();
                SceneManager.loaded = false;
                SceneManager.RaiseUnloaded(old);
            }
            QuitRequested = false;
            Input.keys.Clear(); Input.pendingKeys.Clear(); Input.mouseDown = Input.pendingMouse = false;
            var scene = new Scene(name);
            SceneManager.active = scene;
            SceneManager.loaded = true;
            suppress++;
            try { build(); } finally { suppress--; }
            foreach (var root in objects.Where(g => g.transform.parentT == null).ToArray()) if (root.activeInHierarchy) Wake(root);
            SceneManager.RaiseLoaded(old, scene);
            // Methods marked RuntimeInitializeOnLoadMethod run after every LoadScene and are
            // looked up only in EngineRunner's own assembly. Unity runs each of them once per
            // application start and finds them in all loaded assemblies.
            foreach (var t in typeof(EngineRunner).Assembly.GetTypes())
                foreach (var m in t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).OrderBy(m => m.MetadataToken))
                    if (m.IsDefined(typeof(RuntimeInitializeOnLoadMethodAttribute), false))
                        try { m.Invoke(null, null); } catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            DestroyPending();
        }

        // One frame: Starts, 2D physics, Update, coroutines, LateUpdate, end-of-frame coroutines, destroys, time.
        public static void Step()
        {
            frame++;
            (Input.keys, Input.pendingKeys) = (Input.pendingKeys, Input.keys);
            Input.pendingKeys.Clear();
            Input.mouseDown = Input.pendingMouse;
            Input.pendingMouse = false;
            if (Input.mouseDown) Input.mousePosition = Input.pendingPosition;

            foreach (var mb in Behaviours())
                if (mb.awoken && !mb.started && mb.enabled && !mb.destroyed && mb.go.activeInHierarchy) { mb.started = true; Send(mb, "Start"); }
            Contacts2D.Step();
            SendStarted("Update");
            foreach (var r in routines.ToArray())
                if (!r.stopped && r.frame < frame && (r.wait == 0 || (r.wait == 1 && Time.now + 1e-5 >= r.until))) Advance(r);
            SendStarted("LateUpdate");
            foreach (var r in routines.ToArray()) if (!r.stopped && r.wait == 2) Advance(r);
            DestroyPending();
            Time.now += Time.deltaTime;
            Input.keys.Clear();
            Input.mouseDown = false;
        }

        public static void Run(float seconds)
        {
            int n = (int)Math.Round(seconds / Time.deltaTime);
            for (int i = 0; i < n && !QuitRequested; i++) Step();
        }

        public static void PressKey(KeyCode key) { Input.pendingKeys.Add(key); }
        public static void PressScreen(Vector3 screenPos) { Input.pendingMouse = true; Input.pendingPosition = screenPos; }

        public static void SendApplicationPause(bool paused)
        {
            foreach (var mb in Behaviours()) if (mb.awoken && !mb.destroyed && mb.isActiveAndEnabled) Send(mb, "OnApplicationPause", paused, typeof(bool));
        }

        // Pointer down, up and click on the named active object; null when delivered, else why not.
        public static string Tap(string objectName)
        {
            var go = GameObject.Find(objectName);
            if (go == null) return "not found";
            var graphic = go.GetComponent<UI.Graphic>();
            if (graphic != null && !graphic.raycastTarget) return "raycastTarget off";
            for (var t = go.transform; t != null; t = t.parentT)
            {
                var group = t.go.GetComponent<CanvasGroup>();
                if (group != null && !group.blocksRaycasts) return "blocksRaycasts off on " + t.go.name;
            }
            // A screen-covering Graphic drawn later (above) catches the tap; the target's parents come before it.
            var order = Ordered();
            foreach (var above in order.Skip(order.IndexOf(go) + 1))
            {
                var cover = above.GetComponent<UI.Graphic>();
                if (cover != null && cover.coversScreen && cover.raycastTarget && cover.isActiveAndEnabled) return "covered by " + above.name;
            }
            var data = new PointerEventData();
            // Handlers are called only on the tapped object itself, whereas Unity's event system
            // passes each pointer event up the parents to the first object that handles it.
            Deliver<IPointerDownHandler>(go, h => h.OnPointerDown(data));
            Deliver<IPointerUpHandler>(go, h => h.OnPointerUp(data));
            Deliver<IPointerClickHandler>(go, h => h.OnPointerClick(data));
            return null;
        }

        static void Deliver<T>(GameObject go, Action<T> call)
        {
            foreach (var c in go.components.ToArray())
                if (c is T h && !c.destroyed && (!(c is Behaviour b) || b.isActiveAndEnabled))
                    try { call(h); } catch (Exception e) { Debug.LogException(e); }
        }

        // ---- internals ----

        internal static List<GameObject> Ordered()
        {
            var list = new List<GameObject>();
            foreach (var go in objects.ToArray()) if (go.transform.parentT == null) Walk(go, list);
            return list;
        }
        static void Walk(GameObject go, List<GameObject> list)
        {
            list.Add(go);
            foreach (var child in go.transform.children) Walk(child.go, list);
        }
        static List<MonoBehaviour> Behaviours()
        {
            var list = new List<MonoBehaviour>();
            foreach (var go in Ordered()) foreach (var c in go.components) if (c is MonoBehaviour mb) list.Add(mb);
            return list;
        }
        static void SendStarted(string message)
        {
            foreach (var mb in Behaviours()) if (mb.started && mb.enabled && !mb.destroyed && mb.go.activeInHierarchy) Send(mb, message);
        }

        // Calls a message found by name, most-derived declaration first; exceptions are logged.
        internal static void Send(MonoBehaviour mb, string name, object arg = null, Type argType = null)
        {
            var key = (mb.GetType(), name);
            if (!methods.TryGetValue(key, out var m))
            {
                var args = argType == null ? Type.EmptyTypes : new[] { argType };
                for (var t = key.Item1; t != null && m == null; t = t.BaseType) m = t.GetMethod(name, Declared, null, args, null);
                methods[key] = m;
            }
            if (m == null) return;
            try { m.Invoke(mb, argType == null ? null : new[] { arg }); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }

        internal static void Advance(Coroutine r)
        {
            bool more;
            try { more = r.routine.MoveNext(); } catch (Exception e) { Debug.LogException(e); more = false; }
            if (r.stopped) return;
            if (!more) { routines.Remove(r); return; }
            var y = r.routine.Current;
            r.frame = frame;
            // Anything yielded other than WaitForSeconds or WaitForEndOfFrame resumes on the next
            // frame, a Coroutine or nested IEnumerator included. Unity waits for a yielded
            // coroutine or enumerator to finish first.
            r.wait = y is WaitForSeconds ? 1 : y is WaitForEndOfFrame ? 2 : 0;
            if (y is WaitForSeconds w) r.until = Time.now + w.seconds;
        }
        internal static void StopRoutine(Coroutine r) { r.stopped = true; routines.Remove(r); }
        internal static void StopAll(MonoBehaviour mb) { foreach (var r in routines.ToArray()) if (r.owner == (object)mb) StopRoutine(r); }

        internal static void ActiveChanged(GameObject go, bool was)
        {
            bool now = go.activeInHierarchy;
            if (was && !now) Deactivate(go);
            else if (!was && now) Wake(go);
        }
        // Awake (once) and OnEnable for an object that is active in the hierarchy, then its children.
        internal static void Wake(GameObject go)
        {
            if (suppress > 0) return;
            foreach (var c in go.components.ToArray())
            {
                if (!go.activeInHierarchy) return;
                if (c is MonoBehaviour mb && !mb.destroyed) mb.Wake();
            }
            foreach (var t in go.transform.children.ToArray()) if (t.go.activeInHierarchy) Wake(t.go);
        }
        static void Deactivate(GameObject go)
        {
            foreach (var c in go.components.ToArray()) if (c is MonoBehaviour mb) { StopAll(mb); mb.Sleep(); }
            foreach (var t in go.transform.children.ToArray()) if (t.go.active) Deactivate(t.go);
        }

        static void DestroyPending()
        {
            while (pendingDestroys.Count > 0)
            {
                var o = pendingDestroys[0];
                pendingDestroys.RemoveAt(0);
                DestroyNow(o);
            }
        }
        // OnDisable, then OnDestroy (also for components that never woke), for the object and its children.
        internal static void DestroyNow(Object o)
        {
            if ((object)o == null || o.destroyed) return;
            if (o is Component c)
            {
                if (c is MonoBehaviour m) { StopAll(m); m.Sleep(); Send(m, "OnDestroy"); }
                c.destroyed = true;
                c.go.components.Remove(c);
                return;
            }
            if (!(o is GameObject go)) { o.destroyed = true; return; }
            if (go.dying) return;
            var tree = new List<GameObject>();
            Walk(go, tree);
            foreach (var g in tree) g.dying = true;
            foreach (var g in tree) foreach (var comp in g.components.ToArray()) if (comp is MonoBehaviour mb) { StopAll(mb); mb.Sleep(); }
            // OnDestroy reaches components on objects that were never active, whereas Unity calls
            // OnDestroy only for objects that have been active before.
            foreach (var g in tree) foreach (var comp in g.components.ToArray()) if (comp is MonoBehaviour mb && !mb.destroyed) Send(mb, "OnDestroy");
            foreach (var g in tree)
            {
                g.destroyed = true;
                foreach (var comp in g.components) comp.destroyed = true;
                objects.Remove(g);
            }
            go.transform.parentT?.children.Remove(go.transform);
        }

        // Clones the whole hierarchy: new component instances, serialized fields copied, inner references remapped.
        internal static Object Clone(Object original, Transform parent, Vector3? position = null, Quaternion? rotation = null)
        {
            // Only a GameObject or Component can be cloned, since any other Object fails this cast
            // with an InvalidCastException. Unity's Instantiate also copies assets such as
            // ScriptableObjects.
            var src = original is Component oc ? oc.go : (GameObject)original;
            var map = new Dictionary<Object, Object>();
            GameObject root;
            suppress++;
            try
            {
                root = CloneTree(src, parent, map);
                root.name = src.name + "(Clone)";
                if (position.HasValue) root.transform.position = position.Value;
                if (rotation.HasValue) root.transform.rotation = rotation.Value;
                foreach (var pair in map)
                    if (pair.Key is Component sc && !(sc is Transform)) CopyFields(sc, (Component)pair.Value, map);
            }
            finally { suppress--; }
            if (root.activeInHierarchy) Wake(root);
            return map[original];
        }
        static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            var children = src.transform.children.ToArray();
            var go = new GameObject(src.name) { tag = src.tag, active = src.active };
            var t = go.transform;
            map[src] = go;
            map[src.transform] = t;
            t.localPosition = src.transform.localPosition;
            t.localEulerAngles = src.transform.localEulerAngles;
            t.localScale = src.transform.localScale;
            if (parent != null) { t.parentT = parent; parent.children.Add(t); }
            foreach (var c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.go = go;
                go.components.Add(copy);
                map[c] = copy;
            }
            foreach (var child in children) CloneTree(child.go, t, map);
            return go;
        }
        static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
        {
            for (var t = src.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(Declared))
                {
                    if (f.IsInitOnly || (f.IsPublic ? f.IsDefined(typeof(NonSerializedAttribute), false) : !f.IsDefined(typeof(SerializeField), false))) continue;
                    var ft = f.FieldType;
                    bool list = ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>);
                    // Fields of other types, such as serializable classes, other structs or lists
                    // of them, keep the values the new instance was constructed with. Unity copies
                    // those serialized fields as well.
                    if (Simple(ft) || (ft.IsArray && Simple(ft.GetElementType())) || (list && Simple(ft.GetGenericArguments()[0])))
                        f.SetValue(dst, CopyValue(f.GetValue(src), map));
                }
        }
        static bool Simple(Type t)
        {
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(Vector2) || t == typeof(Vector3) || t == typeof(Color)
                || t == typeof(Color32) || t == typeof(Quaternion) || typeof(Object).IsAssignableFrom(t);
        }
        static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out var mapped) ? mapped : o;
            if (value is Array a)
            {
                var copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) copy.SetValue(CopyValue(a.GetValue(i), map), i);
                return copy;
            }
            if (value is IList l)
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (var e in l) copy.Add(CopyValue(e, map));
                return copy;
            }
            return value;
        }
    }
}
