/*
 * Shows a looping yellow-janitor help animation while play is paused. Enabling saves the game
 * state, forces IN_OPTIONS and calls Setup, and BackButton restores the state. Update runs five
 * steps: a hold, a slide, a move with particles, a tap prompt, and a slow stage showing the two
 * shadow images.
 */
using UnityEngine;

public class YellowJanHelp : MonoBehaviour 
{
	public GameObject BackButton;
	public tk2dSprite ParticleOne, ParticleTwo, ParticleThree, HandGraphic;
	public tk2dSprite YellowJanitorGraphic, TapGraphic, ShadowImageOne, ShadowImageTwo;
	public Transform HandPosition, YellowJanitorPosition;
	public float ElapsedTime;
	public int CurrentStep;
	public GameState LastState;
	
	void OnEnable()
	{
		CurrentStep = 0;
		// 0.1 rather than 0 stops step 0 from calling Setup again right after OnEnable.
		ElapsedTime = 0.1f;
		EasyTouch.On_SimpleTap += EasyTouch_On_SimpleTap;
		LastState = GamePlayManager.Instance.TheGameState;
		GamePlayManager.Instance.TheGameState = GameState.IN_OPTIONS;
		Setup();
	}
	
	void EasyTouch_On_SimpleTap(Gesture gesture)
	{
		if(gesture.pickObject != null)
		{
			if(gesture.pickObject == BackButton)
			{
				// Deactivating triggers OnDisable, which unsubscribes this handler. The GUI is
				// rebuilt unless the game was won or lost.
				gameObject.SetActive(false);
				GamePlayManager.Instance.TheGameState = LastState;
				if(LastState != GameState.GAME_LOST && LastState != GameState.GAME_WON)
					GamePlayManager.Instance.CreateAllGUI();
			}
		}
	}
	
	void OnDisable()
	{
		EasyTouch.On_SimpleTap -= EasyTouch_On_SimpleTap;
	}
	
	public void Setup()
	{
		// The shadows and tap prompt start hidden; steps 3 and 4 show them, and each loop back to
		// step 0 hides them again.
		ShadowImageOne.color = Color.clear;
		ShadowImageTwo.color = Color.clear;
		ParticleOne.color = Color.clear;
		ParticleTwo.color = Color.clear;
		ParticleThree.color = Color.clear;
		HandGraphic.color = Color.white;
		YellowJanitorGraphic.color = Color.white;
		TapGraphic.color = Color.clear;
		HandPosition.position = new Vector3(-2.33f,-1.05f,0f);
		YellowJanitorPosition.position = new Vector3(-2.45f,-0.15f,0f);
	}
	
	void Update ()
	{
		switch(CurrentStep)
		{
			case 0:
				if(ElapsedTime == 0f)
					Setup();
				ElapsedTime += RueTimer.RealTimeDeltaTime * 2f;
				if(ElapsedTime >= 1f)
				{
					ElapsedTime = 0f;
					CurrentStep++;
				}
				break;
			case 1:
				ElapsedTime += RueTimer.RealTimeDeltaTime;
				YellowJanitorPosition.position = RueMath.Lerp(new Vector3(-2.45f,-0.15f,0f),new Vector3(-3.45f,-0.15f,0f),ElapsedTime);
				HandPosition.position = RueMath.Lerp(new Vector3(-2.33f,-1.05f,0f),new Vector3(-3.33f,-1.05f,0f),ElapsedTime);
				if(ElapsedTime >= 1f)
				{
					// Step 2 starts at -1, so the hand hides one second later and the particles
					// appear at 0.3, 0.6 and 0.9.
					ElapsedTime = -1f;
					CurrentStep++;
				}
				break;
			case 2:
				ElapsedTime += RueTimer.RealTimeDeltaTime;
				if(ElapsedTime > 0f)
					HandGraphic.color = Color.clear;
				YellowJanitorPosition.position = RueMath.Lerp(new Vector3(-3.45f,-0.15f,0f),new Vector3(-0.23f,0.37f,0f),ElapsedTime);
				if(ElapsedTime > 0.3f)
					ParticleOne.color = Color.white;
				if(ElapsedTime > 0.6f)
					ParticleTwo.color = Color.white;
				if(ElapsedTime > 0.9f)
					ParticleThree.color = Color.white;
				if(ElapsedTime >= 1f)
				{
					ElapsedTime = 0f;
					CurrentStep++;
				}
				break;
			case 3:
				ElapsedTime += RueTimer.RealTimeDeltaTime;
				TapGraphic.color = Color.white;
				if(ElapsedTime >= 1.0f)
				{
					ElapsedTime = 0f;
					CurrentStep++;
				}
				break;
			case 4:
				// ElapsedTime is exactly 0 only on entry, so the shadows are shown once.
				if(ElapsedTime == 0f)
				{
					ShadowImageOne.color = Color.white;
					ShadowImageTwo.color = Color.white;
				}
				// At a 0.33 rate, this step lasts about three seconds before the loop wraps and
				// Setup runs again.
				ElapsedTime += RueTimer.RealTimeDeltaTime * 0.33f;
				if(ElapsedTime >= 1f)
				{
					ElapsedTime = 0f;
					CurrentStep = 0;
				}
				break;		
		}
	}
}
