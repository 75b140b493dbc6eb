// Stand-in for 2D Toolkit's tk2dSpriteAnimation, tk2dSpriteAnimationClip and tk2dSpriteAnimationFrame (plain: clips of sprite frames).
using UnityEngine;

/// <summary>
/// A library of animation clips, indexed by clip id.
/// </summary>
public class tk2dSpriteAnimation : MonoBehaviour
{
    public tk2dSpriteAnimationClip[] clips;

    /// <summary>
    /// The id of the clip called name, or -1 when there is none.
    /// </summary>
    public int GetClipIdByName(string name)
    {
        for (int i = 0; i < clips.Length; i++)
        {
            if (clips[i].name == name)
                return i;
        }
        return -1;
    }
}

/// <summary>
/// Frames shown fps a second; a Loop clip starts over, a Once clip stops on its last frame.
/// </summary>
public class tk2dSpriteAnimationClip
{
    public enum WrapMode { Loop, Once }

    public string name;
    public tk2dSpriteAnimationFrame[] frames;
    public float fps = 30;
    public WrapMode wrapMode;
}

/// <summary>
/// One frame: a sprite of a collection.
/// </summary>
public class tk2dSpriteAnimationFrame
{
    public tk2dSpriteCollectionData spriteCollection;
    public int spriteId;
}
