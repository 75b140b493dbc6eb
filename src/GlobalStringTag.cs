using UnityEngine;

/// <summary>
/// Tags of RueGlobal's strings. The game keeps none, so only NONE exists, which reads and writes
/// nothing.
/// </summary>
public enum GlobalStringTag
{
    NONE
}
