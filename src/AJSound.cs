using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the game's sounds on the sound object: one looping source for music and one for the
/// effects. Each AJSoundTag has a silent placeholder clip, 1 s long (music 30 s), made when first
/// played. While muted nothing is played, but an end callback still arrives after the clip's
/// length.
/// </summary>
public class AJSound : MonoBehaviour
{
    public static AJSound Instance;
    public AudioSource Music;
    public AudioSource Effects;

    Dictionary<AJSoundTag, AudioClip> Clips = new Dictionary<AJSoundTag, AudioClip>();
    List<KeyValuePair<float, System.Action>> Waiting = new List<KeyValuePair<float, System.Action>>();

    void Awake()
    {
        Instance = this;
        Music = gameObject.AddComponent<AudioSource>();
        Music.loop = true;
        Effects = gameObject.AddComponent<AudioSource>();
        Music.mute = Effects.mute = SoundManager.IsMuted();
    }

    static float Length(AJSoundTag Tag)
    {
        return Tag.ToString().StartsWith("Music_") ? 30f : 1f;
    }

    static AudioClip Clip(AJSoundTag Tag)
    {
        AudioClip Found;
        if (!Instance.Clips.TryGetValue(Tag, out Found))
        {
            Found = AudioClip.Create(Tag.ToString(), (int)(Length(Tag) * 44100), 1, 44100, false);
            Instance.Clips[Tag] = Found;
        }
        return Found;
    }

    public static void PlaySound(AJSoundTag Tag)
    {
        if (!SoundManager.IsMuted()) { Instance.Effects.PlayOneShot(Clip(Tag)); }
    }

    /// <summary>
    /// OnEnd is called from Update once the clip's length has passed in real time, muted or not.
    /// </summary>
    public static void PlaySound(AJSoundTag Tag, System.Action OnEnd)
    {
        PlaySound(Tag);
        Instance.Waiting.Add(new KeyValuePair<float, System.Action>(Time.realtimeSinceStartup + Length(Tag), OnEnd));
    }

    /// <summary>
    /// Stops the current music and loops the new one (no crossfade).
    /// </summary>
    public static void PlayMusic(AJSoundTag Tag)
    {
        AudioSource Source = Instance.Music;
        Source.Stop();
        Source.clip = Clip(Tag);
        if (!SoundManager.IsMuted()) { Source.Play(); }
    }

    public static void PlayMusicInstantly(AJSoundTag Tag)
    {
        PlayMusic(Tag);
    }

    public static void StopMusic()
    {
        Instance.Music.Stop();
        Instance.Music.clip = null;
    }

    /// <summary>
    /// Called by SoundManager.Mute: mutes both sources; the music stops while muted and starts
    /// again on unmuting.
    /// </summary>
    public void SetMuted(bool Muted)
    {
        Music.mute = Effects.mute = Muted;
        if (Muted) { Music.Stop(); }
        else if (Music.clip != null) { Music.Play(); }
    }

    void Update()
    {
        float Now = Time.realtimeSinceStartup;
        for (int i = 0; i < Waiting.Count; i++)
        {
            if (Waiting[i].Key > Now) { continue; }
            System.Action OnEnd = Waiting[i].Value;
            Waiting.RemoveAt(i--);
            OnEnd();
        }
    }
}
