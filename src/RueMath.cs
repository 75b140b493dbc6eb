using UnityEngine;

/// <summary>
/// Random numbers and interpolations. Every interpolation clamps t to 0..1, so it rests on its
/// end value once t reaches 1.
/// </summary>
public class RueMath
{
    /// <summary>
    /// Max is exclusive: RandomRange(0, 3) gives 0, 1 or 2.
    /// </summary>
    public static int RandomRange(int Min, int Max) { return Random.Range(Min, Max); }
    public static float RandomRange(float Min, float Max) { return Random.Range(Min, Max); }
    /// <summary>
    /// Each component drawn on its own between Min and Max.
    /// </summary>
    public static Vector2 RandomVector2(float Min, float Max) { return new Vector2(Random.Range(Min, Max), Random.Range(Min, Max)); }
    public static Vector3 RandomVector3(float Min, float Max) { return new Vector3(Random.Range(Min, Max), Random.Range(Min, Max), Random.Range(Min, Max)); }

    public static float Lerp(float From, float To, float T) { return From + (To - From) * Mathf.Clamp01(T); }
    public static Vector2 Lerp(Vector2 From, Vector2 To, float T) { return From + (To - From) * Mathf.Clamp01(T); }
    public static Vector3 Lerp(Vector3 From, Vector3 To, float T) { return From + (To - From) * Mathf.Clamp01(T); }

    /// <summary>
    /// Eases out past To by about a tenth of the way and settles back (an ease-out-back curve);
    /// exactly To from T = 1 on.
    /// </summary>
    public static float LerpSmoothBounce(float From, float To, float T) { return From + (To - From) * Bounce(T); }
    public static Vector2 LerpSmoothBounce(Vector2 From, Vector2 To, float T) { return From + (To - From) * Bounce(T); }

    static float Bounce(float T)
    {
        if (T >= 1f) { return 1f; }
        float U = Mathf.Clamp01(T) - 1f;
        return 1f + 2.70158f * U * U * U + 1.70158f * U * U;
    }

    /// <summary>
    /// The parabola through A at T = 0, B at T = 0.5 and C at T = 1 (a jump arc when B is above the
    /// middle of A and C).
    /// </summary>
    public static void MultiPointInterpolation(ref Vector2 Result, float T, Vector2 A, Vector2 B, Vector2 C)
    {
        T = Mathf.Clamp01(T);
        Result = A * (2f * (T - 0.5f) * (T - 1f)) + B * (-4f * T * (T - 1f)) + C * (2f * T * (T - 0.5f));
    }
}
