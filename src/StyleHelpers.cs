using UnityEngine;

/// <summary>
/// Builds GUI styles for LabelHelper.
/// </summary>
public class StyleHelpers
{
    /// <summary>
    /// A copy of the skin's label style whose background is a 1 x 1 texture of the given colour.
    /// </summary>
    public static GUIStyle CreateWithBGColor(Color color)
    {
        Texture2D Background = new Texture2D(1, 1);
        Background.SetPixel(0, 0, color);
        Background.Apply();
        GUIStyle Style = new GUIStyle(GUI.skin.label);
        Style.normal.background = Background;
        return Style;
    }
}
