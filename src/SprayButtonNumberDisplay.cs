/*
 * Polls the spray count every 60 frames and shows it as a single-digit sprite on the Number
 * sprite, so the display can lag a change by up to 60 frames.
 */
using UnityEngine;

//  Used in scene to see how many sprays we currently have.
public class SprayButtonNumberDisplay : MonoBehaviour {

    public tk2dSprite Number;
    /// <summary>
    /// Starting at 60 makes the first Update refresh at once: 60 becomes 61, passes the check, and
    /// drops to 1.
    /// </summary>
    public int OncePerSecond = 60;

    // Update is called once per frame
    void Update() {
        OncePerSecond++;

        if ( OncePerSecond >= 60 ) {
            CheckNumber();
            OncePerSecond -= 60;
        }
    }

    void CheckNumber() {
        // Counts outside 0 to 9 match no case and leave the current sprite as it was.
        switch ( AllUserData.SprayCount ) {
            case 0:
                // Zero takes its sprite from the PowerUp names, while 1 to 9 use the pause names.
                Number.SetSprite("PowerUp_0");
                break;
            case 1:
                Number.SetSprite("pause_1");
                break;
            case 2:
                Number.SetSprite("pause_2");
                break;
            case 3:
                Number.SetSprite("pause_3");
                break;
            case 4:
                Number.SetSprite("pause_4");
                break;
            case 5:
                Number.SetSprite("pause_5");
                break;
            case 6:
                Number.SetSprite("pause_6");
                break;
            case 7:
                Number.SetSprite("pause_7");
                break;
            case 8:
                Number.SetSprite("pause_8");
                break;
            case 9:
                Number.SetSprite("pause_9");
                break;
        }
    }

}
