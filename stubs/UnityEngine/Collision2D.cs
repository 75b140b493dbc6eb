// Stand-in for Unity's UnityEngine.Collision2D (what the collision messages carry).
namespace UnityEngine
{
    /// <summary>A contact as one object sees it: the other collider, its body and object.</summary>
    public class Collision2D
    {
        public Collider2D collider { get; internal set; }
        public Rigidbody2D rigidbody { get; internal set; }

        /// <summary>The other body's object, else the other collider's.</summary>
        public GameObject gameObject { get { return rigidbody != null ? rigidbody.gameObject : collider != null ? collider.gameObject : null; } }
    }
}
