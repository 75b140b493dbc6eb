/*
 * Runs the lose screen. Enabling it clears the slingshot's trail particles, spawns a level
 * selector and starts taking taps. The level-select button opens the level-select screen at the
 * current stage with menu music, and the replay button restarts the level; both tear down the
 * level and destroy Owner.
 */
using UnityEngine;
using P31;
public class LoseScript : MonoBehaviour {

	public GameObject Owner;
	public GameObject LevelSelectButton;
	public GameObject ReplayLevelButton;
	public GameObject FacebookButton; 
	private bool Listening;

	void OnEnable()
	{
		GamePlayManager.Instance.TheSlingShot.CleanParticleStack();
		RuePool.Create(PoolTag.LevelSelector);
		Listening = true;
		// This handler is added on every enable and removed on disable.
		EasyTouch.On_SimpleTap += EasyTouch_On_SimpleTap;
	}

	void OnDisable()
	{
		EasyTouch.On_SimpleTap -= EasyTouch_On_SimpleTap;
	}

	void EasyTouch_On_SimpleTap (Gesture gesture)
	{
		if(!Listening)
		{
			return;
		}
		if(gesture.pickObject != null)
		{
			if(gesture.pickObject == LevelSelectButton)
			{
				// Cleared first so that a second tap arriving before Destroy takes effect at frame
				// end cannot run the teardown twice.
				Listening = false;
				RuePool.Create(PoolTag.LevelSelectScreen).GetComponent<LevelSelectionDrag>().ToState = RueGlobal.GetValue(GlobalIntTag.CurrentPlayingStage);
				AJSound.PlayMusic(AJSoundTag.Music_MenuLoop);
				GamePlayManager.DestroyThisLevel();
				Destroy(Owner);
			}
			else if(gesture.pickObject == ReplayLevelButton)
			{
				Listening = false;
				GamePlayManager.DestroyThisLevel();
				LevelSelector.RestartLevel();
				Destroy(Owner);
			}
			else if(gesture.pickObject == FacebookButton)
			{
			}
		}
	}

	
}
