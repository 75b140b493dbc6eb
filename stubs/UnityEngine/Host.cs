// The host's side of the engine stand-in (not part of Unity's API): what Unity's player does around the scripts.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Runs frames, drives the one finger (screen pixels, origin bottom left, 1024 x 768) and
    /// resets the scene for tests.
    /// </summary>
    public static class Host
    {
        public const float FrameLength = 1f / 60f;

        /// <summary>Every GUILayout.Label call's text and style, in order (cleared by Reset).</summary>
        public static readonly List<KeyValuePair<string, GUIStyle>> Labels = new List<KeyValuePair<string, GUIStyle>>();

        /// <summary>One frame of 1/60 s.</summary>
        public static void Frame() { Scene.Frame(FrameLength); }
        public static void Frame(float step) { Scene.Frame(step); }

        /// <summary>Frames of 1/60 s covering the given seconds.</summary>
        public static void Run(float seconds)
        {
            int frames = (int)Math.Ceiling(seconds / FrameLength - 1e-3);
            for (int i = 0; i < frames; i++) Frame();
        }

        public static void Press(float x, float y) { Input.Press(x, y); }
        public static void Move(float x, float y) { Input.Move(x, y); }
        public static void Release() { Input.Release(); }

        /// <summary>
        /// Destroys every object at once (OnDisable/OnDestroy sent), then clears the finger, the
        /// frame clock (timeScale back to 1), the layer collision matrix, the GUI state and Labels.
        /// Game statics are not touched.
        /// </summary>
        public static void Reset() { Scene.Reset(); }
    }
}
