// Stand-in for the Unity engine: GameObject (components, activation, look-ups).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public readonly Transform transform;
        public string tag = "Untagged";
        internal bool active = true, dying;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { go = this };
            components.Add(transform);
            EngineRunner.objects.Add(this);
        }

        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && !destroyed && (transform.parentT == null || transform.parentT.go.activeInHierarchy); } }

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool was = activeInHierarchy;
            active = value;
            EngineRunner.ActiveChanged(this, was);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        internal Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            components.Add(c);
            if (c is MonoBehaviour mb && EngineRunner.suppress == 0 && activeInHierarchy) mb.Wake();
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (var c in components) if (c is T t && !c.destroyed) return t;
            return default(T);
        }
        public Component GetComponent(Type type)
        {
            foreach (var c in components) if (type.IsInstanceOfType(c) && !c.destroyed) return c;
            return null;
        }
        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            foreach (var c in components) if (c is T t && !c.destroyed) list.Add(t);
            return list.ToArray();
        }
        // Self first, then children depth first; active objects only.
        public T GetComponentInChildren<T>()
        {
            if (!activeInHierarchy) return default(T);
            var own = GetComponent<T>();
            if (own != null) return own;
            foreach (var child in transform.children)
            {
                var found = child.go.GetComponentInChildren<T>();
                if (found != null) return found;
            }
            return default(T);
        }
        /// <summary>
        /// Inactive objects on the parent chain are searched as well, whereas Unity's
        /// GetComponentInParent without includeInactive skips components on inactive objects.
        /// </summary>
        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t.parentT)
            {
                var found = t.go.GetComponent<T>();
                if (found != null) return found;
            }
            return default(T);
        }

        // First active object of that name, in hierarchy order.
        public static GameObject Find(string name)
        {
            // A name containing slashes is compared literally with object names here, whereas
            // Unity reads it as a path through the hierarchy.
            foreach (var go in EngineRunner.Ordered()) if (go.name == name && go.activeInHierarchy) return go;
            return null;
        }
    }
}
