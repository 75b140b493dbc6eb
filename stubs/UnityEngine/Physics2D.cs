// Stand-in for Unity's UnityEngine.Physics2D (queries and the layer collision matrix; the step is in Physics2DStep.cs).
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// 2D physics settings and queries. Queries see enabled colliders on active objects, triggers
    /// included, in creation order.
    /// </summary>
    public static partial class Physics2D
    {
        public const int IgnoreRaycastLayer = 1 << 2;
        public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;

        public static Vector2 gravity = new Vector2(0f, -9.81f);

        // ignored[a] has bit b set when layers a and b do not collide.
        static readonly int[] ignored = new int[32];

        public static void IgnoreLayerCollision(int layer1, int layer2) { IgnoreLayerCollision(layer1, layer2, true); }

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore)
        {
            if (ignore) { ignored[layer1] |= 1 << layer2; ignored[layer2] |= 1 << layer1; }
            else { ignored[layer1] &= ~(1 << layer2); ignored[layer2] &= ~(1 << layer1); }
        }

        public static bool GetIgnoreLayerCollision(int layer1, int layer2) { return (ignored[layer1] & (1 << layer2)) != 0; }

        internal static void ResetLayers() { System.Array.Clear(ignored, 0, ignored.Length); }

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius) { return OverlapCircleAll(point, radius, DefaultRaycastLayers); }

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask)
        {
            List<Collider2D> hits = new List<Collider2D>();
            foreach (Collider2D c in Collider2D.All) if (c.Live && (layerMask & (1 << c.go.layer)) != 0 && c.OverlapCircle(point, radius)) hits.Add(c);
            return hits.ToArray();
        }

        public static Collider2D[] OverlapPointAll(Vector2 point, int layerMask)
        {
            List<Collider2D> hits = new List<Collider2D>();
            foreach (Collider2D c in Collider2D.All) if (c.Live && (layerMask & (1 << c.go.layer)) != 0 && c.OverlapPoint(point)) hits.Add(c);
            return hits.ToArray();
        }

        /// <summary>The newest collider at the point (in practice the one drawn on top), or null.</summary>
        public static Collider2D OverlapPoint(Vector2 point) { return OverlapPoint(point, DefaultRaycastLayers); }

        public static Collider2D OverlapPoint(Vector2 point, int layerMask)
        {
            Collider2D[] hits = OverlapPointAll(point, layerMask);
            return hits.Length > 0 ? hits[hits.Length - 1] : null;
        }
    }
}
