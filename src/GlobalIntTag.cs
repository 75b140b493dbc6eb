using UnityEngine;

/// <summary>
/// Tags of RueGlobal's integers. Value N reads RueGlobal.Integers[N - 1], so the list is filled in
/// this order; NONE reads and writes nothing.
/// </summary>
public enum GlobalIntTag
{
    NONE,
    CurrentLevelScore,
    CurrentPlayingStage,
    CurrentlyPlayingLevel
}
