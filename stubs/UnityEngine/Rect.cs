// Stand-in for Unity's UnityEngine.Rect (plain).
namespace UnityEngine
{
    /// <summary>A rectangle's width and height (its corner is not kept: nothing reads it).</summary>
    public struct Rect
    {
        public float width;
        public float height;

        public Rect(float x, float y, float width, float height) { this.width = width; this.height = height; }
    }
}
