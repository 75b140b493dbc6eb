// Stand-in for Unity's UnityEngine.Renderer and MeshRenderer (no drawing: only where it is).
namespace UnityEngine
{
    /// <summary>
    /// What draws an object. bounds is the world-space box it covers; unlike Unity it can be set,
    /// so the tk2d stand-in keeps it in step with its sprite.
    /// </summary>
    public class Renderer : Component
    {
        public Bounds bounds { get; set; }
    }

    /// <summary>The renderer tk2d puts on its sprites and text meshes.</summary>
    public class MeshRenderer : Renderer
    {
    }
}
