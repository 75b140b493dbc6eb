using UnityEngine;

/// <summary>
/// Script attached to the level select tiles
/// </summary>
public class LevelSelectTile : MonoBehaviour 
{
    // What level is this representing?
    public int LevelRepresenting;

    public tk2dSprite MainSprite, Number, FirstPlunger, SecondPlunger, ThirdPlunger;

    /// <summary>
    /// Setups this instance.
    /// </summary>
    void OnEnable()
    {
        // Reset the plungers
        FirstPlunger.color = Color.clear;
        SecondPlunger.color = Color.clear;
        ThirdPlunger.color = Color.clear;

        // Set color according to if we can visit this level.
        if (LevelRepresenting > AllUserData.UnlockedLevels)
        {
            // Locked tiles hide their number and never subscribe to taps; removing the
            // unsubscribed handler in OnDisable is harmless.
            Number.color = Color.clear;
        }
        else
        {
            // Register to the tap event
            EasyTouch.On_SimpleTap += EasyTouch_On_SimpleTap;

            // Get how many plungers the user has earned on this stage.
            var plunger_count = AllUserData.PlungerCountForLevels[LevelRepresenting-1];

            // Make appropriate plungers visibile.
            if (plunger_count > 0)
                FirstPlunger.color = Color.white;
            // Counts of three or more all show three plungers; zero shows none.
            if (plunger_count > 1)
                SecondPlunger.color = Color.white;
            if (plunger_count > 2)
                ThirdPlunger.color = Color.white;
        }
    }
    
    /// <summary>
    /// Handles the tap.
    /// </summary>
    /// <param name="gesture">Gesture.</param>
    void EasyTouch_On_SimpleTap (Gesture gesture)
    {
        // Check to make sure the object clicked is this level tile
        if (gesture.pickObject == gameObject)
        {
            // Play the scripted story at the start of each stage
            if (LevelRepresenting == 1)
            {
                // Levels 1, 11, 21 and 31 open stages 1–4, so each stage holds ten levels and its
                // comic plays before the first one.
                RuePool.Create(PoolTag.ComicSchool).GetComponent<FirstStageComic>().SetupFromLevelSelect();
                // The destroy callback runs before DestroyInstance, so the drag screen's
                // SelectorGone removes the select screen while the comic takes over.
                LevelSelector.OnDestroyCallBack();
                LevelSelector.DestroyInstance();
            }
            else if (LevelRepresenting == 11)
            {
                RuePool.Create(PoolTag.ComicOffice).GetComponent<SecondStageComic>().SetupFromLevelSelect();
                LevelSelector.OnDestroyCallBack();
                LevelSelector.DestroyInstance();
            }
            else if (LevelRepresenting == 21)
            {
                RuePool.Create(PoolTag.ComicHospital).GetComponent<ThirdStageComic>().SetupFromLevelSelect();
                LevelSelector.OnDestroyCallBack();
                LevelSelector.DestroyInstance();
            }
            else if (LevelRepresenting == 31)
            {
                RuePool.Create(PoolTag.ComicRestaurant).GetComponent<FourthStageComic>().SetupFromLevelSelect();
                LevelSelector.OnDestroyCallBack();
                LevelSelector.DestroyInstance();
            }
            // Just go to the selected level
            else
            {
                // Any level that does not open a stage starts straight away, with no comic.
                LevelSelector.SelectLevel(LevelRepresenting);
            }
        }
    }

    /// <summary>
    /// Exit out of event regristration
    /// </summary>
    void OnDisable()
    {
        EasyTouch.On_SimpleTap -= EasyTouch_On_SimpleTap;
    }
}
