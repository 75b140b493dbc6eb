// Replacement for EasyTouch's Gesture (what the gesture events carry).
using UnityEngine;

/// <summary>
/// One gesture: the object picked when the finger went down, the finger's screen position in
/// pixels, and its movement since it went down.
/// </summary>
public class Gesture
{
    public GameObject pickObject;
    public Vector2 position;
    public Vector2 swipeVector;
    public EasyTouch.SwipeType swipe;

    /// <summary>
    /// The finger's point in the world through Camera.main, z being the distance from the camera.
    /// </summary>
    public Vector3 GetTouchToWordlPoint(float z)
    {
        return GetTouchToWordlPoint(z, false);
    }

    /// <summary>
    /// As above; with worldZ, z is a world z instead of a distance from the camera.
    /// </summary>
    public Vector3 GetTouchToWordlPoint(float z, bool worldZ)
    {
        Camera camera = Camera.main;
        if (worldZ)
            z -= camera.transform.position.z;
        return camera.ScreenToWorldPoint(new Vector3(position.x, position.y, z));
    }
}
