using UnityEngine;

/// <summary>
/// The game's mute switch: muted, AudioListener.volume is 0 and AJSound plays nothing.
/// </summary>
public class SoundManager
{
    static bool Muted;

    public static bool IsMuted()
    {
        return Muted;
    }

    /// <summary>
    /// Toggles the mute state.
    /// </summary>
    public static void Mute()
    {
        Muted = !Muted;
        AudioListener.volume = Muted ? 0f : 1f;
        if (AJSound.Instance != null) { AJSound.Instance.SetMuted(Muted); }
    }
}
