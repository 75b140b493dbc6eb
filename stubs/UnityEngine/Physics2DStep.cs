// Stand-in for Unity's 2D physics step (Box2D inside Unity): moves the bodies and sends the collision messages.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public static partial class Physics2D
    {
        const float Skin = 0.02f;          // solid shapes this close touch (Box2D's skin, 0.01 a shape)
        const float Slop = 0.005f;         // overlap of the skins left in place, so resting contacts persist
        const float BounceSpeed = 1f;      // slower approaches do not bounce (Box2D's velocity threshold)
        const float SleepSpeed = 0.1f, SleepSpin = 2f, SleepTime = 0.5f;
        const int VelocityIterations = 60, PositionIterations = 3;

        /// <summary>Two colliders by reference (a destroyed collider equals null, so Object.Equals will not do).</summary>
        struct Pair : IEquatable<Pair>
        {
            public Collider2D A, B;
            public bool Equals(Pair o) { return ReferenceEquals(A, o.A) && ReferenceEquals(B, o.B); }
            public override int GetHashCode() { return RuntimeHelpers.GetHashCode(A) * 31 + RuntimeHelpers.GetHashCode(B); }
        }

        /// <summary>A live collider as the step sees it: world centre, half size (radius for circles), its body.</summary>
        sealed class Shape
        {
            public Collider2D c;
            public Rigidbody2D body;
            public Vector2 center, half;
            public bool circle;
            public int order;
            public float Left { get { return center.x - half.x; } }
        }

        /// <summary>One touching pair this step; n points from a to b.</summary>
        sealed class Contact
        {
            public Shape a, b;
            public Vector2 n, point, rel;
            public float depth, ia, ib, target, mu, jn, jt;
            public bool trigger, active;
            public Pair key;
        }

        /// <summary>Pairs touching (or overlapping, for triggers) and the last step they were seen.</summary>
        static readonly Dictionary<Pair, int> touching = new Dictionary<Pair, int>();
        static int stamp;

        static bool Dynamic(Rigidbody2D b) { return b != null && !b.isKinematic; }
        static bool Awake(Rigidbody2D b) { return Dynamic(b) && !b.asleep; }
        static Vector2 Vel(Rigidbody2D b) { return b == null || (b.asleep && !b.isKinematic) ? Vector2.zero : b.v; }
        static Vector2 Moved(Rigidbody2D b) { return b == null ? Vector2.zero : b.move; }

        /// <summary>
        /// One physics step of dt seconds (Time.deltaTime: 0 while the game is paused, and then
        /// nothing happens), run each frame after Start and before Update. Contacts are found at
        /// the bodies' start positions (islands of touching bodies wake together); then gravity,
        /// forces and drag; then rounds of impulses (no approach along the normal, restitution,
        /// friction); then the moves and 3 rounds of push-out; then sleeping; then the messages,
        /// which read the solved velocities, as after Unity's step.
        /// </summary>
        internal static void Step(float dt)
        {
            if (dt <= 0) return;
            stamp++;
            List<Rigidbody2D> bodies = new List<Rigidbody2D>();
            foreach (Rigidbody2D b in Rigidbody2D.All.ToArray())
                if (!b.dead && b.go.activeInHierarchy) { bodies.Add(b); b.stepped = true; b.move = Vector2.zero; }

            // Broad phase: sweep along x over the shapes' boxes.
            List<Shape> shapes = new List<Shape>();
            Collider2D[] all = Collider2D.All.ToArray();
            for (int i = 0; i < all.Length; i++)
            {
                Collider2D c = all[i];
                if (!c.Live) continue;
                CircleCollider2D circle = c as CircleCollider2D;
                float r = circle != null ? circle.WorldRadius : 0f;
                shapes.Add(new Shape { c = c, body = c.attachedRigidbody, center = c.WorldCenter, circle = circle != null, order = i,
                    half = circle != null ? new Vector2(r, r) : ((BoxCollider2D)c).WorldHalf });
            }
            shapes.Sort((p, q) => p.Left.CompareTo(q.Left));
            List<Contact> contacts = new List<Contact>();
            for (int i = 0; i < shapes.Count; i++)
                for (int j = i + 1; j < shapes.Count && shapes[j].Left <= shapes[i].center.x + shapes[i].half.x + Skin; j++)
                {
                    Shape a = shapes[i], b = shapes[j];
                    if (a.order > b.order) { Shape s = a; a = b; b = s; }
                    if (Math.Abs(a.center.y - b.center.y) > a.half.y + b.half.y + Skin) continue;
                    if ((!Dynamic(a.body) && !Dynamic(b.body)) || a.body == b.body) continue;
                    if (GetIgnoreLayerCollision(a.c.go.layer, b.c.go.layer)) continue;
                    Contact k = Touch(a, b);
                    k.key = new Pair { A = a.c, B = b.c };
                    k.trigger = a.c.isTrigger || b.c.isTrigger;
                    if (!k.trigger) k.depth += Skin;
                    if (k.depth <= 0) continue;
                    contacts.Add(k);
                }

            // Islands: dynamic bodies joined by solid contacts wake together (and sleep together), as in Box2D.
            foreach (Rigidbody2D b in bodies) b.root = b;
            foreach (Contact k in contacts)
                if (!k.trigger && Dynamic(k.a.body) && Dynamic(k.b.body)) Root(k.a.body).root = Root(k.b.body);
            HashSet<Rigidbody2D> moving = new HashSet<Rigidbody2D>();
            foreach (Rigidbody2D b in bodies) if (Awake(b)) moving.Add(Root(b));
            foreach (Rigidbody2D b in bodies) if (Dynamic(b) && moving.Contains(Root(b))) b.asleep = false;

            // Gravity, forces and drag on awake dynamic bodies.
            foreach (Rigidbody2D b in bodies)
            {
                if (Awake(b))
                {
                    b.v += (gravity * b.gravityScale + b.force / b.mass) * dt;
                    b.v *= 1f / (1f + b.drag * dt);
                    b.av *= 1f / (1f + b.angularDrag * dt);
                }
                b.force = Vector2.zero;
            }

            // Contacts: no approach along the normal (with restitution), friction along the surface.
            List<Contact> solid = new List<Contact>();
            foreach (Contact k in contacts)
            {
                k.active = k.trigger || Awake(k.a.body) || Awake(k.b.body);
                k.rel = Vel(k.b.body) - Vel(k.a.body);
                if (!k.active || k.trigger) continue;
                k.ia = Awake(k.a.body) ? 1f / k.a.body.mass : 0f;
                k.ib = Awake(k.b.body) ? 1f / k.b.body.mass : 0f;
                float vn = Vector2.Dot(k.rel, k.n);
                PhysicsMaterial2D ma = k.a.c.sharedMaterial, mb = k.b.c.sharedMaterial;
                float e = Math.Max(ma != null ? ma.bounciness : 0f, mb != null ? mb.bounciness : 0f);
                k.target = vn < -BounceSpeed ? -e * vn : 0f;
                k.mu = (float)Math.Sqrt((ma != null ? ma.friction : 0.4f) * (mb != null ? mb.friction : 0.4f));
                solid.Add(k);
            }
            // Lower contacts first: stacks settle faster.
            solid.Sort((p, q) => p.point.y.CompareTo(q.point.y));
            // Up to 60 rounds, until nothing changes (many, as there is no warm start: heavy bodies on light ones need them).
            float change = 1f;
            for (int it = 0; it < VelocityIterations && change > 1e-5f; it++)
            {
                change = 0f;
                foreach (Contact k in solid)
                {
                    Vector2 n = k.n, t = new Vector2(-n.y, n.x);
                    float m = k.ia + k.ib, old = k.jn;
                    k.jn = Math.Max(old + (k.target - Vector2.Dot(Vel(k.b.body) - Vel(k.a.body), n)) / m, 0f);
                    Apply(k, n * (k.jn - old));
                    change = Math.Max(change, Math.Abs(k.jn - old) * m);
                    old = k.jt;
                    k.jt = Mathf.Clamp(old - Vector2.Dot(Vel(k.b.body) - Vel(k.a.body), t) / m, -k.mu * k.jn, k.mu * k.jn);
                    Apply(k, t * (k.jt - old));
                    change = Math.Max(change, Math.Abs(k.jt - old) * m);
                }
            }

            // Moves: awake dynamic bodies and kinematic ones; then overlaps pushed out by inverse mass.
            foreach (Rigidbody2D b in bodies)
            {
                if (b.asleep && !b.isKinematic) continue;
                b.move = b.v * dt;
                if (!b.fixedAngle && b.av != 0) b.transform.rotation = Quaternion.Euler(0, 0, b.av * dt) * b.transform.rotation;
            }
            for (int it = 0; it < PositionIterations; it++)
                foreach (Contact k in solid)
                {
                    float d = k.depth - Vector2.Dot(Moved(k.b.body) - Moved(k.a.body), k.n) - Slop;
                    if (d <= 0) continue;
                    Vector2 push = k.n * (Math.Min(d * 0.4f, 0.2f) / (k.ia + k.ib));
                    if (k.ia > 0) k.a.body.move -= push * k.ia;
                    if (k.ib > 0) k.b.body.move += push * k.ib;
                }
            foreach (Rigidbody2D b in bodies)
                if (b.move.sqrMagnitude > 0) b.transform.position += new Vector3(b.move.x, b.move.y, 0);
            // Sleeping: an island whose bodies have all stayed nearly in place (moved slower than SleepSpeed, after
            // the push-out, and not overlapping) for half a second stops.
            foreach (Rigidbody2D b in bodies)
                b.still = !Awake(b) || b.sleepMode == RigidbodySleepMode2D.NeverSleep || b.move.sqrMagnitude >= SleepSpeed * SleepSpeed * dt * dt
                    || Math.Abs(b.av) >= SleepSpin ? 0f : b.still + dt;
            foreach (Contact k in solid)
                if (k.depth - Vector2.Dot(Moved(k.b.body) - Moved(k.a.body), k.n) > Skin)
                {
                    if (k.ia > 0) k.a.body.still = 0;
                    if (k.ib > 0) k.b.body.still = 0;
                }
            Dictionary<Rigidbody2D, float> least = new Dictionary<Rigidbody2D, float>();
            foreach (Rigidbody2D b in bodies)
            {
                float m;
                if (Awake(b)) least[Root(b)] = least.TryGetValue(Root(b), out m) ? Math.Min(m, b.still) : b.still;
            }
            foreach (Rigidbody2D b in bodies)
                if (Awake(b) && least[Root(b)] >= SleepTime) { b.asleep = true; b.v = Vector2.zero; b.av = 0; }

            // Messages, after the step. A pair of sleeping bodies stays in contact without messages.
            foreach (Contact k in contacts)
            {
                bool known = touching.ContainsKey(k.key);
                if (!k.active) { if (known) touching[k.key] = stamp; continue; }
                touching[k.key] = stamp;
                if (k.trigger)
                {
                    if (!known) { Send(k.a, "OnTriggerEnter2D", k.b.c); Send(k.b, "OnTriggerEnter2D", k.a.c); }
                    continue;
                }
                string message = known ? "OnCollisionStay2D" : "OnCollisionEnter2D";
                Send(k.a, message, Seen(k.b));
                Send(k.b, message, Seen(k.a));
            }

            // Pairs no longer touching (or destroyed) are dropped; a body losing a solid contact wakes, as in Box2D.
            List<Pair> ended = new List<Pair>();
            foreach (KeyValuePair<Pair, int> kv in touching) if (kv.Value != stamp) ended.Add(kv.Key);
            foreach (Pair p in ended)
            {
                touching.Remove(p);
                if (p.A.isTrigger || p.B.isTrigger) continue;
                foreach (Collider2D c in new[] { p.A, p.B })
                    if (c.Live) { Rigidbody2D b = c.attachedRigidbody; if (b != null) b.asleep = false; }
            }
        }

        /// <summary>The body standing for b's island.</summary>
        static Rigidbody2D Root(Rigidbody2D b)
        {
            while (b.root != b) b = b.root = b.root.root;
            return b;
        }

        /// <summary>An impulse (as a velocity change times mass) along a contact: b gets it, a the opposite.</summary>
        static void Apply(Contact k, Vector2 j)
        {
            if (k.ia > 0) k.a.body.v -= j * k.ia;
            if (k.ib > 0) k.b.body.v += j * k.ib;
        }

        /// <summary>Sends a message to the collider's object, and to its body's object when that is another one.</summary>
        static void Send(Shape s, string message, object arg)
        {
            Scene.SendMessageToAll(s.c.go, message, arg);
            if (s.body != null && s.body.go != s.c.go) Scene.SendMessageToAll(s.body.go, message, arg);
        }

        /// <summary>The contact as one side sees it: the other's collider and body.</summary>
        static Collision2D Seen(Shape other)
        {
            return new Collision2D { collider = other.c, rigidbody = other.body };
        }

        /// <summary>The overlap of two shapes: normal from a to b, depth (negative when apart) and a contact point.</summary>
        static Contact Touch(Shape a, Shape b)
        {
            Contact k = new Contact { a = a, b = b };
            Vector2 d = b.center - a.center;
            if (a.circle && b.circle)
            {
                float dist = d.magnitude;
                k.n = dist > 1e-6f ? d / dist : Vector2.up;
                k.depth = a.half.x + b.half.x - dist;
                k.point = a.center + k.n * (a.half.x - k.depth * 0.5f);
            }
            else if (!a.circle && !b.circle)
            {
                float ox = a.half.x + b.half.x - Math.Abs(d.x), oy = a.half.y + b.half.y - Math.Abs(d.y);
                if (ox < oy) { k.n = new Vector2(d.x < 0 ? -1 : 1, 0); k.depth = ox; }
                else { k.n = new Vector2(0, d.y < 0 ? -1 : 1); k.depth = oy; }
                Vector2 lo = new Vector2(Math.Max(a.center.x - a.half.x, b.center.x - b.half.x), Math.Max(a.center.y - a.half.y, b.center.y - b.half.y));
                Vector2 hi = new Vector2(Math.Min(a.center.x + a.half.x, b.center.x + b.half.x), Math.Min(a.center.y + a.half.y, b.center.y + b.half.y));
                k.point = (lo + hi) * 0.5f;
            }
            else
            {
                // The circle against the box: the normal from the box to the circle, flipped when the circle is a.
                Shape box = a.circle ? b : a, circle = a.circle ? a : b;
                Vector2 rel = circle.center - box.center, h = box.half;
                Vector2 q = new Vector2(Mathf.Clamp(rel.x, -h.x, h.x), Mathf.Clamp(rel.y, -h.y, h.y));
                float dist = (rel - q).magnitude, r = circle.half.x;
                if (dist > 1e-6f) { k.n = (rel - q) / dist; k.depth = r - dist; }
                else if (h.x - Math.Abs(rel.x) < h.y - Math.Abs(rel.y)) { k.n = new Vector2(rel.x < 0 ? -1 : 1, 0); k.depth = r + h.x - Math.Abs(rel.x); }
                else { k.n = new Vector2(0, rel.y < 0 ? -1 : 1); k.depth = r + h.y - Math.Abs(rel.y); }
                k.point = box.center + q;
                if (a.circle) k.n = -k.n;
            }
            return k;
        }
    }
}
