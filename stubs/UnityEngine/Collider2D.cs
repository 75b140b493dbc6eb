// Stand-in for Unity's UnityEngine.Collider2D, CircleCollider2D, BoxCollider2D and PhysicsMaterial2D (shapes; boxes are axis-aligned, rotation ignored).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>How bouncy and rough a collider is.</summary>
    public sealed class PhysicsMaterial2D : Object
    {
        public float bounciness;
        public float friction = 0.4f;

        public PhysicsMaterial2D() { }
    }

    /// <summary>
    /// A 2D shape on an object. center offsets it (in local units, turned and scaled with the
    /// object). One added to an object with a Renderer takes its size from Renderer.bounds.
    /// </summary>
    public abstract class Collider2D : Behaviour
    {
        /// <summary>Live colliders, in creation order (destroyed ones leave at the end of the frame).</summary>
        internal static readonly List<Collider2D> All = new List<Collider2D>();

        public bool isTrigger;
        public PhysicsMaterial2D sharedMaterial;
        /// <summary>The shape's offset from the object (Unity 4's name; later Unitys call it offset).</summary>
        public Vector2 center;

        /// <summary>The body on this object or the nearest parent, or null.</summary>
        public Rigidbody2D attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent) { Rigidbody2D b = t.gameObject.GetComponent<Rigidbody2D>(); if (b != null) return b; }
                return null;
            }
        }

        /// <summary>Enabled, not destroyed and on an active object: what physics and queries see.</summary>
        internal bool Live { get { return !dead && enabled && go.activeInHierarchy; } }

        /// <summary>The shape's centre in world space.</summary>
        internal Vector2 WorldCenter { get { return transform.TransformPoint(center); } }

        /// <summary>The world-space box around the shape.</summary>
        public abstract Bounds bounds { get; }

        public abstract bool OverlapPoint(Vector2 point);
        internal abstract bool OverlapCircle(Vector2 point, float radius);

        /// <summary>Sizes the shape from the renderer's world bounds, converted to local units.</summary>
        internal void FitToRenderer()
        {
            Renderer r = go.GetComponent<Renderer>();
            if (r == null) return;
            Vector3 s = transform.lossyScale, size = r.bounds.size;
            Fit(s.x != 0 ? size.x / Math.Abs(s.x) : size.x, s.y != 0 ? size.y / Math.Abs(s.y) : size.y);
        }

        internal abstract void Fit(float width, float height);
    }

    /// <summary>A circle (radius 0.5 by default), scaled by the larger of the object's x and y scale.</summary>
    public sealed class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal float WorldRadius { get { Vector3 s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y)); } }

        public override Bounds bounds { get { float d = WorldRadius * 2; return new Bounds(WorldCenter, new Vector3(d, d, 0)); } }
        public override bool OverlapPoint(Vector2 point) { float r = WorldRadius; return (point - WorldCenter).sqrMagnitude <= r * r; }
        internal override bool OverlapCircle(Vector2 point, float radius) { float r = WorldRadius + radius; return (point - WorldCenter).sqrMagnitude < r * r; }
        internal override void Fit(float width, float height) { radius = Math.Max(width, height) * 0.5f; }
    }

    /// <summary>An axis-aligned box (1 x 1 by default), scaled with the object; its rotation is ignored.</summary>
    public sealed class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1f, 1f);

        /// <summary>Half the box's world size.</summary>
        internal Vector2 WorldHalf { get { Vector3 s = transform.lossyScale; return new Vector2(size.x * Math.Abs(s.x), size.y * Math.Abs(s.y)) * 0.5f; } }

        public override Bounds bounds { get { Vector2 h = WorldHalf; return new Bounds(WorldCenter, new Vector3(h.x * 2, h.y * 2, 0)); } }

        public override bool OverlapPoint(Vector2 point)
        {
            Vector2 c = WorldCenter, h = WorldHalf;
            return Math.Abs(point.x - c.x) <= h.x && Math.Abs(point.y - c.y) <= h.y;
        }

        internal override bool OverlapCircle(Vector2 point, float radius)
        {
            Vector2 c = WorldCenter, h = WorldHalf;
            float dx = Math.Max(Math.Abs(point.x - c.x) - h.x, 0f), dy = Math.Max(Math.Abs(point.y - c.y) - h.y, 0f);
            return dx * dx + dy * dy < radius * radius;
        }

        internal override void Fit(float width, float height) { size = new Vector2(width, height); }
    }
}
