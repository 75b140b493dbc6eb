// Stand-in for Unity's UnityEngine.Object (plain, Unity 4 semantics).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Base of everything the engine owns. A destroyed object compares equal to null and is false
    /// in an if, as in Unity; Destroy takes effect at the end of the frame.
    /// </summary>
    public class Object
    {
        string objectName = "";
        /// <summary>Destroyed for good (after the end-of-frame destroy).</summary>
        internal bool dead;
        /// <summary>Destroy was called; it happens at the end of the frame.</summary>
        internal bool doomed;

        /// <summary>A component's name is its GameObject's.</summary>
        public string name
        {
            get { Component c = this as Component; return c != null ? c.gameObject.name : objectName; }
            set { Component c = this as Component; if (c != null) c.gameObject.name = value; else objectName = value; }
        }

        public static void Destroy(Object obj)
        {
            if (obj == null || obj.doomed) return;
            obj.doomed = true;
            Scene.doomed.Add(obj);
        }

        /// <summary>Does nothing: there are no scene loads.</summary>
        public static void DontDestroyOnLoad(Object target) { }

        /// <summary>
        /// Copies a GameObject tree (or the tree of a component's GameObject, returning the matching
        /// component) to the scene root; references into the copied tree point at the copies.
        /// </summary>
        public static Object Instantiate(Object original) { return Scene.Clone(original, false, Vector3.zero, Quaternion.identity); }

        internal Object ShallowCopy() { return (Object)MemberwiseClone(); }

        /// <summary>The first object of that type on an active GameObject, or null.</summary>
        public static Object FindObjectOfType(Type type) { Object[] all = FindObjectsOfType(type); return all.Length > 0 ? all[0] : null; }

        /// <summary>GameObjects or components of that type on active GameObjects, in creation order.</summary>
        public static Object[] FindObjectsOfType(Type type)
        {
            List<Object> found = new List<Object>();
            foreach (GameObject go in Scene.objects)
            {
                if (go.dead || !go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) found.Add(go);
                foreach (Component c in go.comps) if (type.IsInstanceOfType(c)) found.Add(c);
            }
            return found.ToArray();
        }

        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
        public static T[] FindObjectsOfType<T>() where T : Object { return Array.ConvertAll(FindObjectsOfType(typeof(T)), o => (T)o); }

        static bool IsNull(Object o) { return (object)o == null || o.dead; }

        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object exists) { return !IsNull(exists); }

        public override bool Equals(object other) { return (other == null || other is Object) && this == (other as Object); }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }
    }
}
