// Stand-in for Unity's UnityEngine.AudioClip, AudioSource and AudioListener (the speakers: a clip that starts prints "[sound] NAME").
using System;

namespace UnityEngine
{
    /// <summary>A silent clip with a length: samples / frequency seconds.</summary>
    public sealed class AudioClip : Object
    {
        public int samples { get; private set; }
        public int frequency { get; private set; }
        public float length { get { return frequency > 0 ? (float)samples / frequency : 0f; } }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool _3D)
        {
            return new AudioClip { name = name, samples = lengthSamples, frequency = frequency };
        }
    }

    /// <summary>
    /// Plays clips in host time (Time.realtimeSinceStartup, so pausing the game does not stop
    /// them). Each clip that starts prints "[sound] NAME" unless the source is muted or the
    /// listener is silent.
    /// </summary>
    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1f;
        public bool mute;

        bool playing;
        float startedAt, oneShotsEnd = float.NegativeInfinity;

        public bool isPlaying
        {
            get
            {
                float now = Time.realtimeSinceStartup;
                bool main = playing && clip != null && (loop || now < startedAt + clip.length);
                return main || now < oneShotsEnd;
            }
        }

        public void Play()
        {
            if (clip == null) return;
            playing = true;
            startedAt = Time.realtimeSinceStartup;
            Announce(clip);
        }

        public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1f); }

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            if (clip == null) return;
            oneShotsEnd = Math.Max(oneShotsEnd, Time.realtimeSinceStartup + clip.length);
            Announce(clip);
        }

        /// <summary>Stops the clip and the one-shots.</summary>
        public void Stop() { playing = false; oneShotsEnd = float.NegativeInfinity; }

        void Announce(AudioClip c)
        {
            if (!mute && AudioListener.volume > 0f && !AudioListener.pause) Console.WriteLine("[sound] " + c.name);
        }
    }

    /// <summary>The ears: volume 0 or pause silences every source.</summary>
    public sealed class AudioListener : Behaviour
    {
        public static float volume = 1f;
        public static bool pause;
    }
}
