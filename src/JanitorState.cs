using UnityEngine;

/// <summary>
/// A janitor's place in its life: queuing, hopping onto the sling, on the sling, in flight, after
/// its first hit, and frozen once the level has ended.
/// </summary>
public enum JanitorState
{
    WAITING_FOR_SLINGSHOT,
    JUMPING_TO_SLINGSHOT,
    DRAGGING_SLINGSHOT,
    FLYING,
    AFTER_IMPACT,
    GAMEFINISHED
}
