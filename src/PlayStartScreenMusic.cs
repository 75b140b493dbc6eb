/*
 * Starts the title screen music instantly when the object first starts.
 */
using UnityEngine;

public class PlayStartScreenMusic : MonoBehaviour
{
    void Start()
    {
        AJSound.PlayMusicInstantly(AJSoundTag.Music_TitleScreen);
    }
}
