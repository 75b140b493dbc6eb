using UnityEngine;

/// <summary>
/// Keeps the real time between frames, which runs on while Time.timeScale is 0, so the help
/// screens animate while the level is paused.
/// </summary>
public class RueTimer : MonoBehaviour
{
    public static float RealTimeDeltaTime;
    float Last;

    void OnEnable()
    {
        Last = Time.realtimeSinceStartup;
    }

    void Update()
    {
        float Now = Time.realtimeSinceStartup;
        RealTimeDeltaTime = Now - Last;
        Last = Now;
    }
}
