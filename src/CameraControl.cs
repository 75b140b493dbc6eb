using UnityEngine;

/// <summary>
/// The main camera: rests at its home, which shows the sling and the whole play area, follows
/// Target while one is set and goes back home when Target is cleared.
/// </summary>
public class CameraControl : MonoBehaviour
{
    /// <summary>
    /// Size 8.25 shows x -11..11 on the 4:3 screen; at y 3.2 the bottom edge is at -5.05, one unit
    /// below the floor's centre (-4.05), and the sling (-6.96, -2) is in the lower left.
    /// </summary>
    public static readonly Vector3 Home = new Vector3(0f, 3.2f, -10f);
    public const float HomeSize = 8.25f;

    public static CameraControl Instance;
    /// <summary>
    /// Followed in x (up to 5 units either way) and upward in y (up to 3 units above home).
    /// </summary>
    public Transform Target;
    /// <summary>
    /// The share of the remaining way covered each 1/60 s; 1 or more snaps.
    /// </summary>
    public float ChaseSpeed = 0.4f;

    Vector3 Rest = Home;
    int ShakeFrames;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Puts the camera at its home with its home zoom and no target.
    /// </summary>
    public static void ResetZoomAndPos()
    {
        Instance.Target = null;
        Instance.Rest = Home;
        Instance.ShakeFrames = 0;
        Instance.GetComponent<Camera>().orthographicSize = HomeSize;
        Instance.transform.position = Home;
    }

    /// <summary>
    /// Jolts the camera for a few frames; it then settles where it would have been.
    /// </summary>
    public static void Shake()
    {
        Instance.ShakeFrames = 6;
    }

    void LateUpdate()
    {
        Vector3 Goal = Home;
        if (Target != null)
        {
            Vector3 Seen = Target.position;
            Goal = new Vector3(Mathf.Clamp(Seen.x, -5f, 5f), Mathf.Clamp(Seen.y, Home.y, Home.y + 3f), Home.z);
        }
        Rest = RueMath.Lerp(Rest, Goal, ChaseSpeed * Time.deltaTime * 60f);
        Vector3 Jolt = Vector3.zero;
        if (ShakeFrames > 0)
        {
            ShakeFrames--;
            Jolt = RueMath.RandomVector2(-0.1f, 0.1f);
        }
        transform.position = Rest + Jolt;
    }
}
