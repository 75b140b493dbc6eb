// Stand-in for Unity's UnityEngine.GameObject (plain, Unity 4 semantics).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// An object in the scene: a Transform plus components. New ones start active at the scene root.
    /// </summary>
    public sealed class GameObject : Object
    {
        internal readonly List<Component> comps = new List<Component>();
        internal bool self = true;
        readonly Transform t;

        public int layer;
        public string tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            t = new Transform();
            t.go = this;
            comps.Add(t);
            Scene.objects.Add(this);
        }

        public Transform transform { get { return t; } }
        public bool activeSelf { get { return self; } }

        public bool activeInHierarchy
        {
            get
            {
                for (Transform x = t; x != null; x = x.p) if (!x.go.self) return false;
                return true;
            }
        }

        /// <summary>
        /// Activating marks the whole tree active, then sends Awake/OnEnable down it; deactivating
        /// sends OnDisable.
        /// </summary>
        public void SetActive(bool value)
        {
            if (self == value) return;
            bool was = activeInHierarchy;
            self = value;
            Scene.ActiveChanged(this, was);
        }

        /// <summary>On an active object Awake and OnEnable run before this returns.</summary>
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type componentType) { return Scene.Add(this, componentType); }

        /// <summary>The first component of that type (base types and interfaces match too), or null.</summary>
        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        public Component GetComponent(Type type)
        {
            foreach (Component c in comps) if (type.IsInstanceOfType(c)) return c;
            return null;
        }

        /// <summary>Depth first, this object first; only active objects are searched, as in Unity 4.</summary>
        public T GetComponentInChildren<T>() { T[] all = Scene.Collect<T>(this, true, false); return all.Length > 0 ? all[0] : default(T); }

        public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
    }
}
