/*
 * Closes the options menu on a tap. OnEnable records the game state before forcing IN_OPTIONS, so
 * the tap can put it back.
 */
using UnityEngine;

public class ResumeGameButton : MonoBehaviour
{
	public GameObject OptionsMenu;
	public GameState LastState;
	
	private void OnEnable()
	{
		EasyTouch.On_SimpleTap += EasyTouch_On_SimpleTap;
		LastState = GamePlayManager.Instance.TheGameState;
		GamePlayManager.Instance.TheGameState = GameState.IN_OPTIONS;
	}
	
	private void EasyTouch_On_SimpleTap(Gesture gesture)
	{
		if(gesture.pickObject != null)
		{
			if(gesture.pickObject == gameObject)
			{
				GamePlayManager.Instance.TheGameState = LastState;
				// Rebuilds the gameplay GUI only when the game has not been won or lost; the
				// options menu is destroyed either way.
				if(LastState != GameState.GAME_LOST && LastState != GameState.GAME_WON)
					GamePlayManager.Instance.CreateAllGUI();
				Destroy(OptionsMenu);
			}
		}
	}
	
	private void OnDisable()
	{
		EasyTouch.On_SimpleTap -= EasyTouch_On_SimpleTap;
	}
}
