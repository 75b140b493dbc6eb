// Stand-in for Unity's UnityEngine.LayerMask (the project's layers: Default 0, GUI 8, Janitors 9).
namespace UnityEngine
{
    /// <summary>The layer names the project settings define.</summary>
    public struct LayerMask
    {
        static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", null, null, null, "GUI", "Janitors" };

        /// <summary>The layer's number, or -1 for an unknown name.</summary>
        public static int NameToLayer(string layerName) { return layerName == null ? -1 : System.Array.IndexOf(names, layerName); }
    }
}
