// Stand-in for Unity's UnityEngine.Texture and Texture2D (pixels kept in memory, never drawn).
namespace UnityEngine
{
    /// <summary>An image's size.</summary>
    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    /// <summary>A width x height image of Color pixels.</summary>
    public class Texture2D : Texture
    {
        readonly Color[] pixels;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = new Color[width * height];
        }

        public void SetPixel(int x, int y, Color color) { if (x >= 0 && y >= 0 && x < width && y < height) pixels[y * width + x] = color; }
        public Color GetPixel(int x, int y) { return x >= 0 && y >= 0 && x < width && y < height ? pixels[y * width + x] : Color.clear; }
        /// <summary>Nothing to upload.</summary>
        public void Apply() { }
    }
}
