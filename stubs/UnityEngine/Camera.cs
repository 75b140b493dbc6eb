// Stand-in for Unity's UnityEngine.Camera (orthographic only; rotation ignored; a 1024 x 768 screen).
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// An orthographic camera looking down +z. orthographicSize is half the view height in world
    /// units; the width follows the 4:3 screen.
    /// </summary>
    public sealed class Camera : Behaviour
    {
        internal static readonly List<Camera> All = new List<Camera>();

        public bool orthographic = true;
        public float orthographicSize = 5f;
        /// <summary>The layers shown, as a bit mask (everything by default).</summary>
        public int cullingMask = -1;

        public float aspect { get { return (float)Screen.width / Screen.height; } }

        bool Shows { get { return !dead && enabled && go.activeInHierarchy; } }

        /// <summary>The first enabled, active camera tagged "MainCamera", or null.</summary>
        public static Camera main { get { foreach (Camera c in All) if (c.Shows && c.go.tag == "MainCamera") return c; return null; } }

        /// <summary>The enabled, active cameras.</summary>
        public static Camera[] allCameras { get { return All.FindAll(c => c.Shows).ToArray(); } }

        /// <summary>Screen pixels to world; the z of the argument is the distance in front of the camera.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (position.x / Screen.width * 2f - 1f) * orthographicSize * aspect,
                               c.y + (position.y / Screen.height * 2f - 1f) * orthographicSize,
                               c.z + position.z);
        }

        /// <summary>World to screen pixels; z is the distance in front of the camera.</summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 c = transform.position;
            return new Vector3(((position.x - c.x) / (orthographicSize * aspect) + 1f) * 0.5f * Screen.width,
                               ((position.y - c.y) / orthographicSize + 1f) * 0.5f * Screen.height,
                               position.z - c.z);
        }
    }
}
