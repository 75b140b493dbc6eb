// Stand-in for Unity's UnityEngine.Transform (plain, Unity 4 semantics).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Position, rotation and scale of a GameObject relative to its parent, and its children.
    /// Setting the parent keeps the world pose.
    /// </summary>
    public sealed class Transform : Component, IEnumerable
    {
        internal Vector3 lp;
        internal Quaternion lr = Quaternion.identity;
        internal Vector3 ls = Vector3.one;
        internal Transform p;
        internal readonly List<Transform> kids = new List<Transform>();

        internal Transform() { }

        public Vector3 localPosition { get { return lp; } set { lp = value; } }
        public Vector3 localScale { get { return ls; } set { ls = value; } }

        public Vector3 position
        {
            get { return p == null ? lp : p.TransformPoint(lp); }
            set { lp = p == null ? value : p.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return p == null ? lr : p.rotation * lr; }
            set { lr = p == null ? value : Quaternion.Inverse(p.rotation) * value; }
        }

        public Vector3 lossyScale { get { return p == null ? ls : Vector3.Scale(p.lossyScale, ls); } }

        /// <summary>A local point to world space.</summary>
        public Vector3 TransformPoint(Vector3 point)
        {
            Vector3 q = lr * Vector3.Scale(ls, point) + lp;
            return p == null ? q : p.TransformPoint(q);
        }

        /// <summary>A world point to local space (a zero scale axis gives 0).</summary>
        public Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 q = Quaternion.Inverse(lr) * ((p == null ? point : p.InverseTransformPoint(point)) - lp);
            return new Vector3(Div(q.x, ls.x), Div(q.y, ls.y), Div(q.z, ls.z));
        }

        static float Div(float a, float b) { return b == 0 ? 0 : a / b; }

        public Transform parent { get { return p; } set { SetParent(value, true); } }

        /// <summary>
        /// With worldPositionStays the world position, rotation and scale are kept. An object that
        /// becomes active or inactive in the hierarchy gets its messages, as in Unity.
        /// </summary>
        public void SetParent(Transform parent, bool worldPositionStays)
        {
            if (parent == p) return;
            for (Transform x = parent; x != null; x = x.p) if (x == this) return;
            bool was = go.activeInHierarchy;
            Vector3 wp = position, ws = lossyScale;
            Quaternion wr = rotation;
            if (p != null) p.kids.Remove(this);
            p = parent;
            if (p != null) p.kids.Add(this);
            if (worldPositionStays)
            {
                position = wp;
                rotation = wr;
                Vector3 ps = p == null ? Vector3.one : p.lossyScale;
                ls = new Vector3(ps.x == 0 ? ls.x : ws.x / ps.x, ps.y == 0 ? ls.y : ws.y / ps.y, ps.z == 0 ? ls.z : ws.z / ps.z);
            }
            Scene.ActiveChanged(go, was);
        }

        public Transform root { get { Transform x = this; while (x.p != null) x = x.p; return x; } }
        public int childCount { get { return kids.Count; } }
        public Transform GetChild(int index) { return kids[index]; }

        /// <summary>Iterates over a snapshot of the children.</summary>
        public IEnumerator GetEnumerator() { return kids.ToArray().GetEnumerator(); }

        /// <summary>Rotates around the object's own axes by Euler angles in degrees.</summary>
        public void Rotate(Vector3 eulerAngles) { lr = lr * Quaternion.Euler(eulerAngles); }
    }
}
