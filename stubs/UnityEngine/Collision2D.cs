// Stand-in for Unity's UnityEngine.Collision2D and ContactPoint2D (what the collision messages carry).
namespace UnityEngine
{
    /// <summary>One contact point: where, the normal, and the two colliders.</summary>
    public struct ContactPoint2D
    {
        public Vector2 point { get; internal set; }
        public Vector2 normal { get; internal set; }
        public Collider2D collider { get; internal set; }
        public Collider2D otherCollider { get; internal set; }
    }

    /// <summary>A contact as one object sees it: the other collider, its body and object.</summary>
    public class Collision2D
    {
        public Collider2D collider { get; internal set; }
        public Rigidbody2D rigidbody { get; internal set; }
        public ContactPoint2D[] contacts { get; internal set; }
        public Vector2 relativeVelocity { get; internal set; }

        /// <summary>The other body's object, else the other collider's.</summary>
        public GameObject gameObject { get { return rigidbody != null ? rigidbody.gameObject : collider != null ? collider.gameObject : null; } }
        public Transform transform { get { GameObject g = gameObject; return g != null ? g.transform : null; } }
    }
}
