// Stand-in for Unity's UnityEngine.Rigidbody2D and its enums (the body's data; Physics2DStep.cs moves it).
using System.Collections.Generic;

namespace UnityEngine
{
    public enum RigidbodySleepMode2D { NeverSleep, StartAwake, StartAsleep }
    public enum RigidbodyInterpolation2D { None, Interpolate, Extrapolate }

    /// <summary>
    /// A 2D body. Giving it a velocity or a force wakes it; StartAsleep makes a body not yet
    /// stepped start asleep. interpolation is kept but ignored. Physics2DStep.cs moves it.
    /// </summary>
    public sealed class Rigidbody2D : Component
    {
        /// <summary>Live bodies, in creation order (destroyed ones leave at the end of the frame).</summary>
        internal static readonly List<Rigidbody2D> All = new List<Rigidbody2D>();

        // Velocity and angular velocity (degrees a second), read and written by the step without waking.
        internal Vector2 v;
        internal float av;
        RigidbodySleepMode2D sleep = RigidbodySleepMode2D.StartAwake;

        public float mass = 1f;
        public float gravityScale = 1f;
        public float drag;
        public float angularDrag = 0.05f;
        public bool isKinematic;
        public bool fixedAngle;
        public RigidbodyInterpolation2D interpolation;

        internal bool asleep;
        /// <summary>Set by the step once it has moved this body (StartAsleep only applies before).</summary>
        internal bool stepped;
        /// <summary>Forces added since the last step (the step applies and clears it).</summary>
        internal Vector2 force;
        /// <summary>The step's scratch: seconds spent nearly still, this step's displacement, its island.</summary>
        internal float still;
        internal Vector2 move;
        internal Rigidbody2D root;

        public Vector2 velocity { get { return v; } set { v = value; if (value != Vector2.zero) asleep = false; } }

        /// <summary>Degrees per second.</summary>
        public float angularVelocity { get { return av; } set { av = value; if (value != 0f) asleep = false; } }

        public RigidbodySleepMode2D sleepMode
        {
            get { return sleep; }
            set { sleep = value; if (value == RigidbodySleepMode2D.StartAsleep && !stepped) asleep = true; }
        }

        public void AddForce(Vector2 force) { this.force += force; asleep = false; }
        /// <summary>Stops the body (its velocities become zero, as in Box2D) until something wakes it.</summary>
        public void Sleep() { asleep = true; v = Vector2.zero; av = 0; }
    }
}
