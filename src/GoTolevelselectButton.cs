/*
 * Tapping this object leaves the level for level select. It stops the music, creates the select
 * screen aimed at the stage being played, starts the menu loop, then destroys the options menu and
 * the level.
 */
using UnityEngine;

public class GoTolevelselectButton : MonoBehaviour
{
	public GameObject OptionsMenu;
	
	private void OnEnable()
	{
		EasyTouch.On_SimpleTap += EasyTouch_On_SimpleTap;
	}
	
	private void EasyTouch_On_SimpleTap(Gesture gesture)
	{
		if(gesture.pickObject != null)
		{
			if(gesture.pickObject == gameObject)
			{
				AJSound.StopMusic();
				LevelSelectionDrag select = RuePool.Create(PoolTag.LevelSelectScreen).GetComponent<LevelSelectionDrag>();
				select.ToState = RueGlobal.GetValue(GlobalIntTag.CurrentPlayingStage);
				AJSound.PlayMusic(AJSoundTag.Music_MenuLoop);
				Destroy(OptionsMenu);
				GamePlayManager.DestroyThisLevel();
			}
		}
	}
	
	private void OnDisable()
	{
		EasyTouch.On_SimpleTap -= EasyTouch_On_SimpleTap;
	}
}
