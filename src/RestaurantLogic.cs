/*
 * Drives the restaurant stage box on the stage-select screen. With at least 30 levels unlocked,
 * OnEnable shows the open box, fills in the plunger count and best score for levels 30 to 40, and
 * subscribes to EasyTouch taps; otherwise it shows the locked sprite and never listens. A tap on
 * this object, while its sprite is fully opaque and no stage has been chosen yet, asks the shared
 * GoToLevelSelect to open section 4. OnDisable removes the tap handler again.
 */
using UnityEngine;

public class RestaurantLogic : MonoBehaviour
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
        if (AllUserData.UnlockedLevels > 29)
        {
            Sprite.SetSprite("StageSelectionRestaurantStageBox");
            EasyTouch.On_SimpleTap += EasyTouch_On_SimpleTap;
            NumberOfPlungers.text = AllUserData.GetPlungerCountFromTo(30, 40) + "/30";
            // Formatted with thousands separators, e.g. 250000 becomes 250,000.
            MaxScore.text = AllUserData.GetMaxScoreOfLevelsBetween(30, 40).ToString("#,##0");
        }
        else
        {
            Sprite.SetSprite("StageSelectionRestaurantStageBox_locked");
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
                    Selector.CreateLevelSelect(4);
                }
            }
        }
    }
    void OnDisable()
    {
        EasyTouch.On_SimpleTap -= EasyTouch_On_SimpleTap;
    }
}
