using UnityEngine;

/// <summary>
/// Tags of RueGlobal's bools. The game keeps none, so only NONE exists, which reads and writes
/// nothing.
/// </summary>
public enum GlobalBoolTag
{
    NONE
}
