/*
 * Shows the extra stage box sprite each time the object is enabled.
 */
using UnityEngine;

public class ExtraStageLogic : MonoBehaviour
{
    public tk2dSprite Sprite;

    void OnEnable()
    {
        Sprite.SetSprite("StageSelectionExtraStageBox");
    }
}
