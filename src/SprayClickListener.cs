/*
 * Waits for one tap after the spray is chosen, holding the game in USING_POWER meanwhile. The back
 * button cancels; any other tap sprays at the tapped world point and consumes a use.
 */
using UnityEngine;
using P31;

public class SprayClickListener : MonoBehaviour {
	
	public GameObject BackButton;
	private GameState LastState;

	void OnEnable()
	{
		EasyTouch.On_SimpleTap += EasyTouch_On_SimpleTap;
		// The state before using a power is kept and restored after the spray is used or cancelled.
		LastState = GamePlayManager.Instance.TheGameState;
		GamePlayManager.Instance.TheGameState = GameState.USING_POWER;
	}
	
	void EasyTouch_On_SimpleTap (Gesture gesture)
	{		
		if(gesture.pickObject == BackButton)
		{
			Cancel();
		}
		else
		{
			// Taps that pick nothing also land here, so a tap on empty space sprays at that point.
			Clicked(gesture.GetTouchToWordlPoint(-10f, false));
		}
	}
	
	private void Clicked(Vector2 position)
	{
		GamePlayManager.Instance.DoSpray(position);
		AllUserData.UseSpray();
		GamePlayManager.Instance.TheGameState = LastState;
		GamePlayManager.Instance.CreateAllGUI();
		Destroy(gameObject);
	}
	
	private void Cancel()
	{
		GamePlayManager.Instance.TheGameState = LastState;
		GamePlayManager.Instance.CreateAllGUI();
		Destroy(gameObject);
	}
	
	void OnDisable()
	{
		EasyTouch.On_SimpleTap -= EasyTouch_On_SimpleTap;
	}
}
