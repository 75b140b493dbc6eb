/*
 * Runs the power-up shop panel. Enabling saves the game state and switches to IN_OPTIONS. Taps on
 * the buy buttons go to InAppPurchaseHandler.Instance. Every frame, Update redraws the spray and
 * scrubber counts from AllUserData, so a finished purchase shows up without any extra call.
 */
using UnityEngine;

public class IAPMenuLogic : MonoBehaviour 
{
	public GameObject BuySprayButton, BuyScrubberButton, BackButton;
	public tk2dSprite SprayCount, ScrubberCount;
	public GameState LastState;
	
	void OnEnable()
	{
		EasyTouch.On_SimpleTap += EasyTouch_On_SimpleTap;
		LastState = GamePlayManager.Instance.TheGameState;
		GamePlayManager.Instance.TheGameState = GameState.IN_OPTIONS;
	}
	
	void EasyTouch_On_SimpleTap(Gesture gesture)
	{
		if(gesture.pickObject != null)
		{
			if(gesture.pickObject == BuySprayButton)
				InAppPurchaseHandler.Instance.PurchaseSpray();
			else if(gesture.pickObject == BuyScrubberButton)
				InAppPurchaseHandler.Instance.PurchaseScrubber();
			else if(gesture.pickObject == BackButton)
			{
				// Restores the state saved in OnEnable and rebuilds the GUI unless the game had
				// ended. Deactivating afterwards fires OnDisable, which unsubscribes this handler.
				GamePlayManager.Instance.TheGameState = LastState;
				if(LastState != GameState.GAME_LOST && LastState != GameState.GAME_WON)
					GamePlayManager.Instance.CreateAllGUI();
				
				gameObject.SetActive(false);
			}
		}
	}
	
	void Update()
	{
		// A count of 0 uses "PowerUp_0" and counts 1 to 9 use "pause_n". Any other value leaves
		// the sprite unchanged; the handler stops buying at 9.
		switch(AllUserData.SprayCount)
		{
			case 0:
				SprayCount.SetSprite("PowerUp_0");
				break;
			case 1:
				SprayCount.SetSprite("pause_1");
				break;
			case 2:
				SprayCount.SetSprite("pause_2");
				break;
			case 3:
				SprayCount.SetSprite("pause_3");
				break;
			case 4:
				SprayCount.SetSprite("pause_4");
				break;
			case 5:
				SprayCount.SetSprite("pause_5");
				break;
			case 6:
				SprayCount.SetSprite("pause_6");
				break;
			case 7:
				SprayCount.SetSprite("pause_7");
				break;
			case 8:
				SprayCount.SetSprite("pause_8");
				break;
			case 9:
				SprayCount.SetSprite("pause_9");
				break;
		}
		switch(AllUserData.ScrubberCount)
		{
			case 0:
				ScrubberCount.SetSprite("PowerUp_0");
				break;
			case 1:
				ScrubberCount.SetSprite("pause_1");
				break;
			case 2:
				ScrubberCount.SetSprite("pause_2");
				break;
			case 3:
				ScrubberCount.SetSprite("pause_3");
				break;
			case 4:
				ScrubberCount.SetSprite("pause_4");
				break;
			case 5:
				ScrubberCount.SetSprite("pause_5");
				break;
			case 6:
				ScrubberCount.SetSprite("pause_6");
				break;
			case 7:
				ScrubberCount.SetSprite("pause_7");
				break;
			case 8:
				ScrubberCount.SetSprite("pause_8");
				break;
			case 9:
				ScrubberCount.SetSprite("pause_9");
				break;
		}
	}
	
	void OnDisable()
	{
		EasyTouch.On_SimpleTap -= EasyTouch_On_SimpleTap;
	}
}
