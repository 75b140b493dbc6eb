/*
 * Shows a looping hint animation when a power is first used, and returns to play when the back
 * button is tapped. Update cycles CurrentStep through a click marker, a hand, a banner and a
 * pause. While shown, the game state is USING_POWER, with the previous state kept in LastState.
 * Closing restores that state and, unless the game was won or lost, spawns the scrubber or spray
 * listener chosen by Origin.
 */
using UnityEngine;
using P31;

public class PowerHelperScreen : MonoBehaviour {
	public GameObject BackButton;
	public float ElapsedTime;
	public int CurrentStep;
	public tk2dSprite HandGraphic;
	public tk2dSprite Banner;
	public GameState LastState;
	public tk2dSprite FirstClick;
	public int Origin; //1 = Scrubber, 0 = Spray

	void OnEnable()
	{
		CurrentStep = 0;
		// Starting at 0.1 keeps step 0 from calling Setup again on its first frame; at the doubled
		// rate, that first step then takes 0.45 time units instead of 0.5.
		ElapsedTime = 0.1f;
		Setup();
		EasyTouch.On_SimpleTap += EasyTouch_On_SimpleTap;
		LastState = GamePlayManager.Instance.TheGameState;
		GamePlayManager.Instance.TheGameState = GameState.USING_POWER;
	}

	void EasyTouch_On_SimpleTap (Gesture gesture)
	{
		if(gesture.pickObject != null && gesture.pickObject == BackButton)
		{
			gameObject.SetActive(false);
			// The state is restored before the listener is created, so SprayClickListener's
			// OnEnable records the pre-helper state rather than USING_POWER.
			GamePlayManager.Instance.TheGameState = LastState;
			if(LastState != GameState.GAME_LOST && LastState != GameState.GAME_WON)
			{
				if(Origin == 1)
				{
					RuePool.Create(PoolTag.ScrubberListener, new Vector3(0, 3.46f, 0));
				}
				else
				{
					RuePool.Create(PoolTag.SprayListener, new Vector3(0, 3.46f, 0));
				}
			}
		}
	}
	
	void OnDisable()
	{
		EasyTouch.On_SimpleTap -= EasyTouch_On_SimpleTap;
	}

	public void Setup()
	{
		HandGraphic.color = Color.clear;
		Banner.color = Color.clear;
		FirstClick.color = Color.clear;
	}

	void Update () 
	{
		switch(CurrentStep)
		{
		case(0):
			if(ElapsedTime == 0)
			{
				Setup();
			}
			FirstClick.color = Color.white;
			ElapsedTime += RueTimer.RealTimeDeltaTime * 2.0f;
			if(ElapsedTime >= 1)
			{
				ElapsedTime = 0;
				CurrentStep ++;
			}
			break;
		case(1):
			ElapsedTime += RueTimer.RealTimeDeltaTime;
			HandGraphic.color = Color.white;
			Banner.color = Color.clear;
			if(ElapsedTime >= 1)
			{
				// Starting at -1 makes the banner step last 2 units instead of 1.
				ElapsedTime = -1.0f;
				CurrentStep ++;
			}
			break;
		case(2):
			ElapsedTime += RueTimer.RealTimeDeltaTime;
			HandGraphic.color = Color.clear;
			FirstClick.color = Color.clear;
			Banner.color = Color.white;
			if(ElapsedTime >= 1)
			{
				ElapsedTime = 0;
				CurrentStep ++;
			}
			break;
		case(3):
			ElapsedTime += RueTimer.RealTimeDeltaTime;
			if(ElapsedTime >= 2)
			{
				ElapsedTime = 0;
				CurrentStep = 0;
			}
			break;

		}
	}
}
