// Replacement for the EasyTouch plug-in (small working version: one finger read from Input; taps, drags and swipes).
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Reads the finger (Input.mousePosition, mouse button 0) every Update and raises the static
/// gesture events. A press and release that moves less than TapDistance pixels is a tap
/// (On_SimpleTap on release); moving further is a drag when the press picked an object
/// (On_DragStart once, On_Drag on each frame the finger moves, On_DragEnd on release), else a
/// swipe (On_Swipe on release).
/// </summary>
public class EasyTouch : MonoBehaviour
{
    public enum SwipeType { Left, Right, Up, Down }

    public delegate void SimpleTapHandler(Gesture gesture);
    public delegate void DragStartHandler(Gesture gesture);
    public delegate void DragHandler(Gesture gesture);
    public delegate void DragEndHandler(Gesture gesture);
    public delegate void SwipeHandler(Gesture gesture);

    public static event SimpleTapHandler On_SimpleTap;
    public static event DragStartHandler On_DragStart;
    public static event DragHandler On_Drag;
    public static event DragEndHandler On_DragEnd;
    public static event SwipeHandler On_Swipe;

    /// <summary>
    /// The cameras asked for the object under the finger: GUI cameras first, then the others, each
    /// in list order.
    /// </summary>
    public List<ECamera> touchCameras = new List<ECamera>();

    const float TapDistance = 10;

    bool down, moved, dragging;
    Vector2 start, last;
    GameObject picked;

    void Update()
    {
        Vector2 position = Input.mousePosition;
        if (Input.GetMouseButton(0))
        {
            if (!down)
            {
                down = true;
                moved = dragging = false;
                start = last = position;
                picked = Pick(position);
                return;
            }
            if (!moved && (position - start).magnitude >= TapDistance)
            {
                moved = true;
                dragging = picked != null;
                if (dragging && On_DragStart != null)
                    On_DragStart(MakeGesture(position));
            }
            if (dragging && position != last && On_Drag != null)
                On_Drag(MakeGesture(position));
            last = position;
        }
        else if (down)
        {
            down = false;
            if (!moved)
            {
                if (On_SimpleTap != null)
                    On_SimpleTap(MakeGesture(position));
            }
            else if (dragging)
            {
                if (On_DragEnd != null)
                    On_DragEnd(MakeGesture(position));
            }
            else if (On_Swipe != null)
                On_Swipe(MakeGesture(position));
        }
    }

    Gesture MakeGesture(Vector2 position)
    {
        Gesture gesture = new Gesture();
        gesture.pickObject = picked;
        gesture.position = position;
        gesture.swipeVector = position - start;
        Vector2 v = gesture.swipeVector;
        if (Mathf.Abs(v.x) >= Mathf.Abs(v.y))
            gesture.swipe = v.x < 0 ? SwipeType.Left : SwipeType.Right;
        else
            gesture.swipe = v.y < 0 ? SwipeType.Down : SwipeType.Up;
        return gesture;
    }

    /// <summary>
    /// The object under the screen point: each camera tests the 2D colliders of the layers it shows
    /// at the point's world position; of several, the one whose centre is nearest wins (the janitors
    /// queuing by the sling overlap with their big grab circles).
    /// </summary>
    GameObject Pick(Vector2 screenPoint)
    {
        for (int pass = 0; pass < 2; pass++)
        {
            foreach (ECamera touchCamera in touchCameras)
            {
                if (touchCamera.guiCamera != (pass == 0) || touchCamera.camera == null)
                    continue;
                Vector2 point = touchCamera.camera.ScreenToWorldPoint(screenPoint);
                Collider2D nearest = null;
                foreach (Collider2D hit in Physics2D.OverlapPointAll(point, touchCamera.camera.cullingMask))
                {
                    if (nearest == null || ((Vector2)hit.bounds.center - point).sqrMagnitude < ((Vector2)nearest.bounds.center - point).sqrMagnitude)
                        nearest = hit;
                }
                if (nearest != null)
                    return nearest.gameObject;
            }
        }
        return null;
    }
}
