// Stand-in for 2D Toolkit's tk2dSpriteAnimator (plain: steps its clip's frames on the object's tk2dSprite).
using UnityEngine;

/// <summary>
/// Plays a clip of its library on the tk2dSprite of its object: while playing, each Update advances the
/// clip by Time.deltaTime. UpdateAnimation and SetFrame also work on a stopped clip, for scripts
/// that step the animation by hand.
/// </summary>
public class tk2dSpriteAnimator : MonoBehaviour
{
    tk2dSpriteAnimation library;

    int clipId = -1;
    float clipTime;
    int shownFrame = -1;
    bool playing;
    tk2dSprite sprite;

    /// <summary>
    /// Adds an animator to go (and a tk2dSprite if it has none) playing clip clipId of library; the
    /// clip's first frame shows at once.
    /// </summary>
    public static tk2dSpriteAnimator AddComponent(GameObject go, tk2dSpriteAnimation library, int clipId)
    {
        tk2dSpriteAnimator animator = go.AddComponent<tk2dSpriteAnimator>();
        animator.library = library;
        animator.Play(clipId);
        return animator;
    }

    tk2dSpriteAnimationClip Clip
    {
        get { return library == null || clipId < 0 || clipId >= library.clips.Length ? null : library.clips[clipId]; }
    }

    /// <summary>
    /// Plays clip id of its library from its first frame.
    /// </summary>
    public void Play(int id)
    {
        clipId = id;
        if (Clip == null)
        {
            Debug.LogError("tk2dSpriteAnimator - Clip not found: " + id);
            return;
        }
        playing = true;
        SetFrame(0);
    }

    /// <summary>
    /// Stops advancing; the current frame stays shown.
    /// </summary>
    public void Stop()
    {
        playing = false;
    }

    /// <summary>
    /// Shows frame (from 0) of the current clip.
    /// </summary>
    public void SetFrame(int frame)
    {
        clipTime = frame;
        shownFrame = -1;
        UpdateAnimation(0);
    }

    /// <summary>
    /// Advances the current clip by deltaTime seconds and shows the frame reached.
    /// </summary>
    public void UpdateAnimation(float deltaTime)
    {
        tk2dSpriteAnimationClip clip = Clip;
        if (clip == null || clip.frames.Length == 0)
            return;
        int count = clip.frames.Length;
        clipTime += deltaTime * clip.fps;
        if (clip.wrapMode == tk2dSpriteAnimationClip.WrapMode.Loop)
            clipTime %= count;
        else if (clipTime >= count)
        {
            clipTime = count - 1;
            playing = false;
        }
        int frame = (int)clipTime;
        if (frame == shownFrame)
            return;
        shownFrame = frame;
        if (sprite == null)
            sprite = GetComponent<tk2dSprite>();
        if (sprite == null)
            sprite = gameObject.AddComponent<tk2dSprite>();
        sprite.SetSprite(clip.frames[frame].spriteCollection, clip.frames[frame].spriteId);
    }

    void Update()
    {
        if (playing)
            UpdateAnimation(Time.deltaTime);
    }
}
