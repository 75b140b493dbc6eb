using UnityEngine;

/// <summary>
/// Put on every copy a RueSinglePool makes. Destroyed is set when the copy is destroyed through
/// the pool, so the pool drops it before the engine removes it at the end of the frame.
/// </summary>
public class RuePoolNode : MonoBehaviour
{
    public bool Destroyed;
}
