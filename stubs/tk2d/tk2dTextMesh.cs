// Stand-in for 2D Toolkit's tk2dTextMesh (plain: draws nothing; keeps the text and its colour).
using UnityEngine;

/// <summary>
/// A line of text; the host's show prints it.
/// </summary>
public class tk2dTextMesh : MonoBehaviour
{
    public string text = "";
    public Color color = Color.white;
}
