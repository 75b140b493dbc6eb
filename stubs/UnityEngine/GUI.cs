// Stand-in for Unity's immediate-mode GUI: GUI, GUISkin, GUILayout, GUIStyle, GUIStyleState, GUILayoutOption (labels are recorded in Host.Labels, not drawn).
namespace UnityEngine
{
    /// <summary>The shared skin and tint.</summary>
    public static class GUI
    {
        public static GUISkin skin { get; private set; } = new GUISkin();
        public static Color color { get; set; } = Color.white;

        internal static void Reset() { skin = new GUISkin(); color = Color.white; }
    }

    /// <summary>The styles of the GUI controls (only the label's).</summary>
    public sealed class GUISkin
    {
        public GUIStyle label = new GUIStyle();
    }

    /// <summary>Layout controls. Label appends its text and style to Host.Labels.</summary>
    public static class GUILayout
    {
        public static void Label(string text, params GUILayoutOption[] options) { Host.Labels.Add(new System.Collections.Generic.KeyValuePair<string, GUIStyle>(text, GUI.skin.label)); }
        public static void Label(string text, GUIStyle style, params GUILayoutOption[] options) { Host.Labels.Add(new System.Collections.Generic.KeyValuePair<string, GUIStyle>(text, style)); }
    }

    /// <summary>How a control looks.</summary>
    public class GUIStyle
    {
        public GUIStyleState normal = new GUIStyleState();
        public int fontSize;
        public bool richText;

        public GUIStyle() { }

        /// <summary>A copy with its own state.</summary>
        public GUIStyle(GUIStyle other)
        {
            normal = new GUIStyleState { background = other.normal.background, textColor = other.normal.textColor };
            fontSize = other.fontSize;
            richText = other.richText;
        }
    }

    /// <summary>A style's look in one state.</summary>
    public class GUIStyleState
    {
        public Texture2D background;
        public Color textColor;
    }

    /// <summary>A layout option (width, height...); carries nothing here.</summary>
    public sealed class GUILayoutOption
    {
        internal GUILayoutOption() { }
    }
}
