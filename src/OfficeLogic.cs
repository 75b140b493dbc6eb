/*
 * Drives the office stage box on the stage-select screen. With at least 10 levels unlocked,
 * OnEnable shows the open box, fills in the plunger count and best score for levels 10 to 20, and
 * subscribes to EasyTouch taps; otherwise it shows the locked sprite and never listens. A tap on
 * this object, while its sprite is fully opaque and no stage has been chosen yet, asks the shared
 * GoToLevelSelect to open section 2. OnDisable removes the tap handler again.
 */
using UnityEngine;

public class OfficeLogic : MonoBehaviour
{
    public GoToLevelSelect Selector;
    public tk2dSprite Sprite;
    public tk2dTextMesh NumberOfPlungers;
    public tk2dTextMesh MaxScore;
    public tk2dSprite ScoreGraphic;
    public tk2dSprite BGGraphic;
    public tk2dSprite PlungerGraphic;
    void MakeVisible()
    {
        NumberOfPlungers.color = Color.white;
        MaxScore.color = Color.white;
        ScoreGraphic.color = Color.white;
        BGGraphic.color = Color.white;
        PlungerGraphic.color = Color.white;
    }

    void HideScoreBoard()
    {
        NumberOfPlungers.color = Color.clear;
        MaxScore.color = Color.clear;
        ScoreGraphic.color = Color.clear;
        BGGraphic.color = Color.clear;
        PlungerGraphic.color = Color.clear;
    }

    void OnEnable()
    {
        if (AllUserData.UnlockedLevels > 9)
        {
            Sprite.SetSprite("StageSelectionOfficeStageBox");
            EasyTouch.On_SimpleTap += EasyTouch_On_SimpleTap;
            NumberOfPlungers.text = AllUserData.GetPlungerCountFromTo(10, 20) + "/30";
            // Formatted with thousands separators, e.g. 54321 becomes 54,321.
            MaxScore.text = AllUserData.GetMaxScoreOfLevelsBetween(10, 20).ToString("#,##0");
        }
        else
        {
            Sprite.SetSprite("StageSelectionOfficeStageBox_locked");
        }
    }

    void EasyTouch_On_SimpleTap(Gesture gesture)
    {
        // is clicked on this object!
        if (gesture.pickObject == this.gameObject)
        {
            // Are we in focus?
            if (Sprite.color.a >= 1.0f)
            {
                if (!Selector.SomethingSelected)
                {
                    Selector.CreateLevelSelect(2);
                }
            }
        }
    }

    void OnDisable()
    {
        EasyTouch.On_SimpleTap -= EasyTouch_On_SimpleTap;
    }


}
