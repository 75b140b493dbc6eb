/*
 * Draws bold labels with Unity's GUILayout, wrapping the text in bold and size rich-text tags and
 * then resetting GUI.color to white. Each overload switches on rich text for the skin's label
 * style before drawing, so the tags render instead of showing as plain characters. Like any
 * GUILayout call, these must run inside an OnGUI pass.
 */
using UnityEngine;

/// <summary>
/// Turns a string into a label, takes formatting into accont
/// </summary>
public class LabelHelper
{
	/// <summary>
	/// This overload uses a fixed size of 14. Text goes in unescaped, so any tags it contains are
	/// parsed as well.
	/// </summary>
	public static void ChickLabel(string Text)
	{
		GUI.skin.label.richText = true;
		GUILayout.Label("<b><size=14>" + Text + "</size></b>");
		GUI.color = Color.white;
	}
	public static void ChickLabel(string Text, int Size)
	{
		GUI.skin.label.richText = true;
		GUILayout.Label("<b><size=" + Size + ">" + Text + "</size></b>");
		GUI.color = Color.white;
	}
	public static void ChickLabel(string Text, int Size, GUIStyle Style)
	{
		GUI.skin.label.richText = true;
		// The caller's style is changed in place, so richText stays on for every later use of that
		// style.
		Style.richText = true;
		GUILayout.Label("<b><size=" + Size + ">" + Text + "</size></b>", Style);
		GUI.color = Color.white;
	}
	public static void ChickLabel(string Text, int Size, Color color)
	{
		GUI.skin.label.richText = true;
		GUILayout.Label("<b><size=" + Size + ">" + Text + "</size></b>", StyleHelpers.CreateWithBGColor(color));
		GUI.color = Color.white;
	}
	public static void ChickLabel(string Text, int Size, Color color, params GUILayoutOption[] options)
	{
		GUI.skin.label.richText = true;
		GUILayout.Label("<b><size=" + Size + ">" + Text + "</size></b>", StyleHelpers.CreateWithBGColor(color), options);
		GUI.color = Color.white;
	}
}
