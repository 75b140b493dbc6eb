/*
 * Shows a looping green-janitor help animation while play is paused. Enabling saves the game
 * state, switches it to IN_OPTIONS and calls Setup. Update then walks CurrentStep through five
 * timed steps using ElapsedTime. Tapping BackButton hides the panel and restores the saved state.
 */
using UnityEngine;

public class GreenJanHelp : MonoBehaviour 
{
	public GameObject BackButton;
	public tk2dSprite ParticleOne, ParticleTwo, ParticleThree, ParticleFour, ParticleFive, ParticleSix, HandGraphic;
	public tk2dSprite GreenJanitorGraphic, TapGraphic;
	public Transform HandPosition, GreenJanitorPosition;
	public float ElapsedTime;
	public int CurrentStep;
	public GameState LastState;
	
	void OnEnable()
	{
		CurrentStep = 0;
		// Starts at 0.1 rather than 0 so step 0 does not rerun Setup on the first frame, because
		// OnEnable already calls it.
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
				// Deactivating also fires OnDisable, which removes this handler. The gameplay GUI
				// is rebuilt only if the game was not already won or lost.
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
		ParticleOne.color = Color.clear;
		ParticleTwo.color = Color.clear;
		ParticleThree.color = Color.clear;
		ParticleFour.color = Color.clear;
		ParticleFive.color = Color.clear;
		ParticleSix.color = Color.clear;
		HandGraphic.color = Color.white;
		GreenJanitorGraphic.color = Color.white;
		TapGraphic.color = Color.clear;
		HandPosition.position = new Vector3(-2.33f,-1.05f,0f);
		GreenJanitorPosition.position = new Vector3(-2.45f,-0.15f,0f);
		// Rotation must be reset because step 4 rotates incrementally; without this, each loop
		// would start from the previous tilt.
		GreenJanitorPosition.rotation = Quaternion.identity;
	}
	
	void Update ()
	{
		switch(CurrentStep)
		{
			case 0:
				if(ElapsedTime == 0f)
					Setup();
				// The doubled rate makes this hold about half a second; starting from 0.1, the
				// value reaches 1 after 0.45 seconds.
				ElapsedTime += RueTimer.RealTimeDeltaTime * 2f;
				if(ElapsedTime >= 1f)
				{
					ElapsedTime = 0f;
					CurrentStep++;
				}
				break;
			case 1:
				ElapsedTime += RueTimer.RealTimeDeltaTime;
				GreenJanitorPosition.position = RueMath.Lerp(new Vector3(-2.45f,-0.15f,0f),new Vector3(-3.45f,-0.15f,0f),ElapsedTime);
				HandPosition.position = RueMath.Lerp(new Vector3(-2.33f,-1.05f,0f),new Vector3(-3.33f,-1.05f,0f),ElapsedTime);
				if(ElapsedTime >= 1f)
				{
					// Starting step 2 at -1 holds the pose for a second; the hand hides once
					// ElapsedTime passes 0, and the particles appear at 0.3, 0.6 and 0.9.
					ElapsedTime = -1f;
					CurrentStep++;
				}
				break;
			case 2:
				ElapsedTime += RueTimer.RealTimeDeltaTime;
				if(ElapsedTime > 0f)
					HandGraphic.color = Color.clear;
				GreenJanitorPosition.position = RueMath.Lerp(new Vector3(-3.45f,-0.15f,0f),new Vector3(0.015f,0.37f,0f),ElapsedTime);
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
				if(ElapsedTime >= 1)
				{
					ElapsedTime = 0f;
					CurrentStep++;
				}
				break;
			case 4:
				if(ElapsedTime <= 1)
				{
					GreenJanitorPosition.position = RueMath.Lerp(new Vector3(0.015f,0.37f,0f),new Vector3(-1.36f,-0.55f,0f),ElapsedTime);
					// Rotate adds to the current rotation every frame, so the tilt keeps
					// accumulating for the whole second instead of stopping at 10 degrees.
					GreenJanitorPosition.Rotate(RueMath.Lerp(Vector3.zero,new Vector3(0,0,10f),ElapsedTime));
				}
				if(ElapsedTime > 0.3f)
					ParticleFour.color = Color.white;
				if(ElapsedTime > 0.6f)
					ParticleFive.color = Color.white;
				if(ElapsedTime > 0.9f)
					ParticleSix.color = Color.white;
				ElapsedTime += RueTimer.RealTimeDeltaTime;				
				if(ElapsedTime >= 2f)
				{
					ElapsedTime = 0f;
					// The pose is held until ElapsedTime reaches 2, then the loop wraps;
					// ElapsedTime of 0 makes step 0 call Setup again.
					CurrentStep = 0;					
				}
				break;		
		}
	}
}
