/*
 * Drives the school stage box, which OnEnable treats as always open: it subscribes to EasyTouch
 * taps and fills in the plunger count and best score for levels 0 to 10 without checking
 * AllUserData.UnlockedLevels. A tap on this object, while its sprite is fully opaque and
 * GoToLevelSelect has no selection yet, opens section 1. OnDisable unsubscribes.
 */
using UnityEngine;

public class Schoollogic : MonoBehaviour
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
        EasyTouch.On_SimpleTap += EasyTouch_On_SimpleTap;
        NumberOfPlungers.text = AllUserData.GetPlungerCountFromTo(0, 10) + "/30";
        // Shown with thousands separators, e.g. 98765 becomes 98,765.
        MaxScore.text = AllUserData.GetMaxScoreOfLevelsBetween(0, 10).ToString("#,##0");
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
                    Selector.CreateLevelSelect(1);
                }
            }
        }
    }

    void OnDisable()
    {
        EasyTouch.On_SimpleTap -= EasyTouch_On_SimpleTap;
    }
}
