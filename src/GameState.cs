using UnityEngine;

/// <summary>
/// State of the level GamePlayManager runs. IN_OPTIONS pauses the level; GAME_WON and GAME_LOST
/// end its updates.
/// </summary>
public enum GameState
{
    AWAITING_INPUT,
    WAITING,
    IN_OPTIONS,
    USING_POWER,
    GAME_WON,
    GAME_LOST
}
