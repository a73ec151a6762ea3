// Stand-in for the Unity engine: Object (destroyed-is-null), Component, Behaviour, MonoBehaviour, coroutines, attributes.
using System;
using System.Collections;

namespace UnityEngine
{
    public class Object
    {
        static int nextId;
        internal readonly int id = ++nextId;
        internal bool destroyed;
        string objName;
        public virtual string name { get { return objName; } set { objName = value; } }

        public static bool operator ==(Object a, Object b)
        {
            bool an = (object)a == null || a.destroyed, bn = (object)b == null || b.destroyed;
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return o != null; }
        /// <summary>
        /// Equals compares references only, so a destroyed object does not equal null here, unlike
        /// with ==. Unity's Equals applies the same destroyed-is-null comparison as ==.
        /// </summary>
        public override bool Equals(object o) { return ReferenceEquals(this, o); }
        public override int GetHashCode() { return id; }

        /// <summary>
        /// Any Object is queued, a Transform too, and DestroyNow then marks it destroyed and
        /// removes it from its GameObject. Unity refuses to destroy a Transform and logs an error
        /// instead.
        /// </summary>
        public static void Destroy(Object o) { if (o != null && !EngineRunner.pendingDestroys.Contains(o)) EngineRunner.pendingDestroys.Add(o); }
        public static void DestroyImmediate(Object o) { EngineRunner.DestroyNow(o); }

        public static T Instantiate<T>(T original) where T : Object { return (T)EngineRunner.Clone(original, null); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)EngineRunner.Clone(original, parent); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent)
        {
            return EngineRunner.Clone(original, parent, position, rotation);
        }

        // Active objects only, in hierarchy order.
        public static Object FindObjectOfType(Type type)
        {
            foreach (var go in EngineRunner.Ordered())
                if (go.activeInHierarchy)
                    foreach (var c in go.components) if (type.IsInstanceOfType(c) && !c.destroyed) return c;
            return null;
        }
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }
        public override string name { get { return go.name; } set { go.name = value; } }
        public string tag { get { return go.tag; } set { go.tag = value; } }
        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public Component GetComponent(Type type) { return go.GetComponent(type); }
        public T[] GetComponents<T>() { return go.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
        public T GetComponentInParent<T>() { return go.GetComponentInParent<T>(); }
    }

    public class Behaviour : Component
    {
        [SerializeField] bool m_Enabled = true;
        public bool enabled
        {
            get { return m_Enabled; }
            set { if (m_Enabled == value) return; m_Enabled = value; (this as MonoBehaviour)?.EnabledChanged(); }
        }
        internal bool isActiveAndEnabled { get { return m_Enabled && go.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, live, started;

        internal void Wake()
        {
            if (!awoken) { awoken = true; EngineRunner.Send(this, "Awake"); }
            if (enabled && !live && !destroyed && go.activeInHierarchy) { live = true; EngineRunner.Send(this, "OnEnable"); }
        }
        internal void Sleep() { if (live) { live = false; EngineRunner.Send(this, "OnDisable"); } }
        internal void EnabledChanged()
        {
            if (!awoken || !go.activeInHierarchy) return;
            if (enabled) Wake(); else Sleep();
        }

        // Runs at once up to the first yield; a stopped enumerator started again goes on after its last yield.
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!go.activeInHierarchy) { Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!"); return null; }
            var r = new Coroutine { owner = this, routine = routine };
            EngineRunner.routines.Add(r);
            EngineRunner.Advance(r);
            return r;
        }
        public void StopCoroutine(IEnumerator routine)
        {
            foreach (var r in EngineRunner.routines.ToArray())
                if (r.owner == (object)this && r.routine == routine) EngineRunner.StopRoutine(r);
        }
        public void StopAllCoroutines() { EngineRunner.StopAll(this); }
    }

    public class YieldInstruction { }
    public class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
    public class WaitForEndOfFrame : YieldInstruction { }
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal int wait; // 0 next frame, 1 seconds, 2 end of frame
        internal double until;
        internal int frame;
        internal bool stopped;
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public class HeaderAttribute : Attribute { public readonly string header; public HeaderAttribute(string header) { this.header = header; } }
    [AttributeUsage(AttributeTargets.Method)] public class RuntimeInitializeOnLoadMethodAttribute : Attribute { }
}
