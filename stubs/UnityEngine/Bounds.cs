// Stand-in for Unity's UnityEngine.Bounds (plain, an axis-aligned box).
namespace UnityEngine
{
    /// <summary>An axis-aligned box in world space: center and size.</summary>
    public struct Bounds
    {
        public Vector3 center;
        public Vector3 size;

        public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
    }
}
