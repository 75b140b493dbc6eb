/*
 * Runs the stage-select screen's fade-out once a stage box is tapped. OnEnable works out from
 * AllUserData.UnlockedLevels which later boards are unlocked. CreateLevelSelect, called by the
 * stage tap handlers, flags the selection and spawns the level-select prefab. Update then lowers
 * the alpha of the shared sprites and of each unlocked board, and finally destroys DestroyMe.
 * SomethingSelected is the shared flag that the tap handlers read, so only one selection goes
 * through.
 */
using UnityEngine;
using System.Collections.Generic;
public class GoToLevelSelect : MonoBehaviour
{
    public List<tk2dSprite> FadeOutList = new List<tk2dSprite>();

    /// <summary>
    /// Set by CreateLevelSelect and read by the stage tap handlers, which ignore taps while it is
    /// true; OnEnable clears it again.
    /// </summary>
    public bool SomethingSelected;
    public int ToThisSection;

    public tk2dTextMesh SchoolNumber;
    public tk2dTextMesh SchoolPlungers;

    public List<tk2dSprite> OfficeBoard = new List<tk2dSprite>();
    public List<tk2dSprite> HospitalBoard = new List<tk2dSprite>();
    public List<tk2dSprite> RestaurantBoard = new List<tk2dSprite>();

    public float ElapsedTime;
    public GameObject DestroyMe;

    public GameObject LevelSelectPrefab;

    public tk2dTextMesh OfficeNumber;
    public tk2dTextMesh OfficePlungers;

    public tk2dTextMesh HospitalNumber;
    public tk2dTextMesh HospitalPlungers;

    public tk2dTextMesh RestaurantNumber;
    public tk2dTextMesh RestaurantPlungers;

    bool OfficeActive;
    bool HospitalActive;
    bool RestaurantActive;

    void OnEnable()
    {
        SomethingSelected = false;
        ElapsedTime = 0;

        // A board counts as active only when more levels are unlocked than its start: 11 unlocked
        // activates the office and 10 does not, and likewise 21 for the hospital and 31 for the
        // restaurant.
        if (AllUserData.UnlockedLevels > 10)
        {
            OfficeActive = true;
        }
        else
        {
            OfficeActive = false;
        }

        if (AllUserData.UnlockedLevels > 20)
        {
            HospitalActive = true;
        }
        else
        {
            HospitalActive = false;
        }

        if (AllUserData.UnlockedLevels > 30)
        {
            RestaurantActive = true;
        }
        else
        {
            RestaurantActive = false;
        }

    }

    public void CreateLevelSelect(int ToThis)
    {
        // Set before spawning so any later tap is ignored; ToThis is the section number handed on
        // to LevelSelectionDrag.
        SomethingSelected = true;
        (Instantiate(LevelSelectPrefab) as GameObject).GetComponent<LevelSelectionDrag>().ToState = ToThis;
    }

    void Update()
    {
        if (SomethingSelected)
        {
            int count = FadeOutList.Count;
            // Alpha falls by three per second, so the fade takes about a third of a second;
            // DestroyMe is removed on the frame ElapsedTime reaches 1.
            ElapsedTime += Time.deltaTime * 3;
            Color temp = new Color(255, 255, 255, 1.0f - ElapsedTime);
            for (int i = 0; i < count; i++)
            {
                FadeOutList[i].color = temp;
            }

            SchoolNumber.color = temp;
            SchoolPlungers.color = temp;

            if (OfficeActive)
            {
                count = OfficeBoard.Count;
                for (int i = 0; i < count; i++)
                {
                    OfficeBoard[i].color = temp;
                }

                if (HospitalActive)
                {
                    count = HospitalBoard.Count;
                    for (int i = 0; i < count; i++)
                    {
                        HospitalBoard[i].color = temp;
                    }

                    if (RestaurantActive)
                    {
                        count = RestaurantBoard.Count;
                        for (int i = 0; i < count; i++)
                        {
                            RestaurantBoard[i].color = temp;
                        }
                    }
                }
            }

            if (ElapsedTime >= 1.0f)
            {
                Destroy(DestroyMe);
            }
        }
    }
}
