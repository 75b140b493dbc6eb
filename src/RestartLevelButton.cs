/*
 * Tapping this object restarts the level. It stops the music, destroys the current level, asks
 * LevelSelector to restart it, and then destroys the options menu.
 */
using UnityEngine;

public class RestartLevelButton : MonoBehaviour
{
	public GameObject TheOptionsMenu;
	
	private void OnEnable()
	{
		EasyTouch.On_SimpleTap += EasyTouch_On_SimpleTap;
	}
	
	void EasyTouch_On_SimpleTap (Gesture gesture)
	{
		if(gesture.pickObject != null)
		{
			if(gesture.pickObject == gameObject)
			{
				AJSound.StopMusic();
				GamePlayManager.DestroyThisLevel();
				LevelSelector.RestartLevel();
				Destroy(TheOptionsMenu);
			}
		}
	}
	
	void OnDisable()
	{
		EasyTouch.On_SimpleTap -= EasyTouch_On_SimpleTap;
	}
}
