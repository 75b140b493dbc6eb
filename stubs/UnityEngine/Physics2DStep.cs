// Stand-in for Unity's 2D physics step (Box2D inside Unity): moves the bodies and sends the collision messages.
namespace UnityEngine
{
    public static partial class Physics2D
    {
        /// <summary>
        /// One physics step of dt seconds (Time.deltaTime: 0 while the game is paused), run each
        /// frame after Start and before Update. Empty for now: the step comes with the levels
        /// (issue 4). Live bodies are in Rigidbody2D.All, live colliders in Collider2D.All;
        /// messages go out through Scene.SendMessageToAll.
        /// </summary>
        internal static void Step(float dt)
        {
        }
    }
}
