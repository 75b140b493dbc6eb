// Stand-in for Unity's UnityEngine.Input (the touch screen: one finger the host drives, reported as the mouse).
namespace UnityEngine
{
    /// <summary>
    /// The finger as Unity reports a mouse: position in screen pixels (origin bottom left) and
    /// button 0. The state is taken at the start of each frame; a press released before any frame
    /// saw it still counts as held for one frame.
    /// </summary>
    public static class Input
    {
        static bool down, pressed, held;
        static Vector3 finger;

        public static Vector3 mousePosition { get { return finger; } }
        public static bool GetMouseButton(int button) { return button == 0 && held; }

        internal static void Press(float x, float y) { finger = new Vector3(x, y, 0); down = true; pressed = true; }
        internal static void Move(float x, float y) { finger = new Vector3(x, y, 0); }
        internal static void Release() { down = false; }

        internal static void Advance()
        {
            held = down || pressed;
            pressed = false;
        }

        internal static void Reset() { down = pressed = held = false; finger = Vector3.zero; }
    }
}
