/*
 * Fades the stage-select screen in when it is enabled. OnEnable reads AllUserData.UnlockedLevels
 * to decide which of the office, hospital and restaurant boards are unlocked. It sets those
 * boards, plus the school board, its text and both extra stage sprites, to zero alpha, while
 * locked boards keep their colour. Update raises the alpha until ElapsedTime reaches 1 and then
 * removes only this component.
 */
using UnityEngine;
using System.Collections.Generic;
public class StageSelectFadeIn : MonoBehaviour
{
	public List<tk2dSprite> SpritesToFade = new List<tk2dSprite>();

    public List<tk2dSprite> OfficeBoard = new List<tk2dSprite>();
    public List<tk2dSprite> HospitalBoard = new List<tk2dSprite>();
    public List<tk2dSprite> RestaurantBoard = new List<tk2dSprite>();
	public tk2dTextMesh SchoolNumber;
    public tk2dTextMesh SchoolPlungers;

    public tk2dTextMesh OfficeNumber;
    public tk2dTextMesh OfficePlungers;

    public tk2dTextMesh HospitalNumber;
    public tk2dTextMesh HospitalPlungers;

    public tk2dTextMesh RestaurantNumber;
    public tk2dTextMesh RestaurantPlungers;

    public tk2dSprite ExtraStage01;
    public tk2dSprite ExtraStage02;

    /// <summary>
    /// Set in OnEnable and read every Update, so only unlocked boards are faded.
    /// </summary>
    bool OfficeActive;
    bool HospitalActive;
	bool RestaurantActive;

    float ElapsedTime;

    public GameObject StageShiftButton;
    public GameObject FirstStageHolder;
    public GameObject SecondStageHolder;
    public GameObject ThirdStageHolder;
    public GameObject FourthStageHolder;
    public GameObject FifthStageHolder;
    public GameObject SixthStageHolder;

    void OnEnable()
    {
        ElapsedTime = 0.0f;
        int SpriteCount = SpritesToFade.Count;
        // Alpha starts at ElapsedTime, which was just reset, so everything starts fully
        // transparent.
        Color temp = new Color(255, 255, 255, ElapsedTime);

        // More than 10 unlocked levels opens the office board: 11 does and 10 does not. The same
        // pattern applies with 20 and 30 below.
        if (AllUserData.UnlockedLevels > 10)
        {
            int BoardCount = OfficeBoard.Count;
            for (int i = 0; i < BoardCount; i++)
            {
                OfficeBoard[i].color = temp;
            }
            OfficeNumber.color = temp;
            OfficePlungers.color = temp;
            OfficeActive = true;
        }
        else
        {
            OfficeActive = false;
        }

        if (AllUserData.UnlockedLevels > 20)
        {
            int BoardCount = HospitalBoard.Count;
            for (int i = 0; i < BoardCount; i++)
            {
                HospitalBoard[i].color = temp;
            }
            HospitalNumber.color = temp;
            HospitalPlungers.color = temp;
            HospitalActive = true;
        }
        else
        {
            HospitalActive = false;
        }

        if (AllUserData.UnlockedLevels > 30)
        {
            int BoardCount = RestaurantBoard.Count;
            for (int i = 0; i < BoardCount; i++)
            {
                RestaurantBoard[i].color = temp;
            }
            RestaurantNumber.color = temp;
            RestaurantPlungers.color = temp;
            RestaurantActive = true;
        }
        else
        {
            RestaurantActive = false;
        }

        for (int i = 0; i < SpriteCount; i++)
        {
            SpritesToFade[i].color = temp;
        }
        SchoolNumber.color = temp;
        SchoolPlungers.color = temp;

        ExtraStage01.color = temp;
        ExtraStage02.color = temp;
    }

    void Update()
    {
        if (ElapsedTime < 1.0f)
        {
            // At two per second the fade takes about half a second; the check above runs before
            // the increment, so the final frame can leave alpha above 1, e.g. 0.95 plus 0.1 gives
            // 1.05.
            ElapsedTime += Time.deltaTime * 2.0f;
            int spriteCount = SpritesToFade.Count;
            Color temp = new Color(255, 255, 255, ElapsedTime);
            for (int i = 0; i < spriteCount; i++)
            {
                SpritesToFade[i].color = temp;
            }
            SchoolNumber.color = temp;
            SchoolPlungers.color = temp;

            ExtraStage01.color = temp;
            ExtraStage02.color = temp;

            // Hospital and restaurant boards are faded only inside the office branch, so they
            // change only while the office board is active too.
            if (OfficeActive)
            {
                spriteCount = OfficeBoard.Count;
                for (int i = 0; i < spriteCount; i++)
                {
                    OfficeBoard[i].color = temp;
                }
                OfficeNumber.color = temp;
                OfficePlungers.color = temp;

                if (HospitalActive)
                {
                    spriteCount = HospitalBoard.Count;
                    for (int i = 0; i < spriteCount; i++)
                    {
                        HospitalBoard[i].color = temp;
                    }
                    HospitalNumber.color = temp;
                    HospitalPlungers.color = temp;
                }

                if (RestaurantActive)
                {
                    spriteCount = RestaurantBoard.Count;
                    for (int i = 0; i < spriteCount; i++)
                    {
                        RestaurantBoard[i].color = temp;
                    }
                    RestaurantNumber.color = temp;
                    RestaurantPlungers.color = temp;
                }
            }
        }
        else
        {
            // Destroy(this) removes this component only; the sprites keep the alpha set on the
            // last frame.
            Destroy(this);
        }
    }
}
