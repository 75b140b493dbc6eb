using UnityEngine;

/// <summary>
/// The blue janitor specific help animation
/// </summary>
public class BlueJanHelp : MonoBehaviour
{
	/// <summary>
	/// The back button
	/// </summary>
	public GameObject BackButton;

	/// <summary>
	/// The first particle for the blue sprayer
	/// </summary>
	public tk2dSprite ParticleOne;

	/// <summary>
	/// The second particle for the blue sprayer
	/// </summary>
	public tk2dSprite ParticleTwo;

	/// <summary>
	/// The third particle for the blue sprayer
	/// </summary>
	public tk2dSprite ParticleThree;

	/// <summary>
	/// The sprite for the hand grabbing the janitor
	/// </summary>
	public tk2dSprite HandGraphic;

	/// <summary>
	/// The sprite for the blue janitor
	/// </summary>
	public tk2dSprite BlueJanitorGraphic;

	/// <summary>
	/// The sprite for the tap figure
	/// </summary>
	public tk2dSprite TapGraphic;

	/// <summary>
	/// The first splitting fragement A
	/// </summary>
	public tk2dSprite JanSplitOne;

	/// <summary>
	/// The first splitting fragement B
	/// </summary>
	public tk2dSprite JanSplitTwo;

	/// <summary>
	/// The starting, and ending position of the janitor
	/// </summary>
	public Transform HandPosition, BlueJanPosition;

	/// <summary>
	/// The elapsed time in the current state
	/// </summary>
	public float ElapsedTime;

	/// <summary>
	/// The current step in the animation
	/// </summary>
	public int CurrentStep;

	/// <summary>
	/// The last state of the game before opening this menu
	/// </summary>
	public GameState LastState;

	/// <summary>
	/// Raises the enable event.
	/// </summary>
	void OnEnable () {
		// Starting at 0.1 skips the Setup call in step 0 on the first pass, since OnEnable already
		// calls Setup.
		CurrentStep = 0;
		ElapsedTime = .1f;
		EasyTouch.On_SimpleTap += EasyTouch_On_SimpleTap;
		LastState = GamePlayManager.Instance.TheGameState;
		// Setting IN_OPTIONS pauses the level, which is why the animation runs on real time
		// instead of scaled time.
		GamePlayManager.Instance.TheGameState = GameState.IN_OPTIONS;
		Setup();
	}

	/// <summary>
	/// Handles the simple tap event
	/// </summary>
	/// <param name="gesture">The gesture.</param>
	void EasyTouch_On_SimpleTap(Gesture gesture){
		if (gesture.pickObject != null){
			if(gesture.pickObject == BackButton){
				gameObject.SetActive(false);
				GamePlayManager.Instance.TheGameState = LastState;
				// The GUI is not brought back if the level had already ended.
				if(LastState != GameState.GAME_LOST && LastState != GameState.GAME_WON){
					GamePlayManager.Instance.CreateAllGUI();
				}
			}
		}
	}

	/// <summary>
	/// Raises the disable event.
	/// </summary>
	void OnDisable () {
		EasyTouch.On_SimpleTap -= EasyTouch_On_SimpleTap;
	}

	/// <summary>
	/// Setup this instance.
	/// </summary>
	public void Setup(){
		JanSplitOne.color = Color.clear;
		JanSplitTwo.color = Color.clear;
		ParticleOne.color = Color.clear;
		ParticleTwo.color = Color.clear;
		ParticleThree.color = Color.clear;
		HandGraphic.color = Color.white;
		BlueJanitorGraphic.color = Color.white;
		TapGraphic.color = Color.clear;
		HandPosition.position = new Vector3(-2.33f,-1.05f,0f);
		BlueJanPosition.position = new Vector3(-2.45f,-.15f,0);
	}

	/// <summary>
	/// Updates per frame
	/// </summary>
	void Update () {
		switch(CurrentStep){
		case 0:
			if(ElapsedTime == 0){
				Setup();
			}
			// Step 0 is a half-second pause before the janitor moves.
			ElapsedTime += RueTimer.RealTimeDeltaTime * 2;
			if(ElapsedTime >= 1f){
				ElapsedTime = 0;
				CurrentStep ++;
			}
			break;
		case 1:
			ElapsedTime += RueTimer.RealTimeDeltaTime;
			BlueJanPosition.position = RueMath.Lerp(new Vector3(-2.45f,-.15f,0), new Vector3(-3.45f,-.15f,0),ElapsedTime);
			HandPosition.position = RueMath.Lerp(new Vector3(-2.33f,-1.05f,0f), new Vector3(-3.33f,-1.05f,0f),ElapsedTime);
			if(ElapsedTime >= 1f){
				// Starting at -1 gives a one-second wait before the hand is hidden, while the lerp
				// below stays at its start point.
				ElapsedTime = -1;
				CurrentStep ++;
			}
			break;
		case 2:
			ElapsedTime += RueTimer.RealTimeDeltaTime;
			if(ElapsedTime > 0f){
				HandGraphic.color = Color.clear;
			}
			BlueJanPosition.position = RueMath.Lerp(new Vector3(-3.45f,-.15f,0f), new Vector3(-.23f,.37f,0f), ElapsedTime);
			if(ElapsedTime > .3f){
				ParticleOne.color = Color.white;
			}
			if(ElapsedTime > .6f){
				ParticleTwo.color = Color.white;
			}
			if(ElapsedTime > .9f){
				ParticleThree.color = Color.white;
			}
			if(ElapsedTime >= 1f){
				ElapsedTime = 0;
				CurrentStep ++;
			}
			break;
		case 3:
			// This adds a whole unit per frame, so step 3 ends after a single frame.
			ElapsedTime ++;
			TapGraphic.color = Color.white;
			if(ElapsedTime >= 1f){
				ElapsedTime = 0;
				CurrentStep ++;
			}
			break;
		case 4:
			// Step 4 shows the split for about three seconds, at 0.33 per second, then the loop
			// starts again.
			if(ElapsedTime == 0){
				JanSplitOne.color = Color.white;
				JanSplitTwo.color = Color.white;
			}
			ElapsedTime += RueTimer.RealTimeDeltaTime * .33f;
			if(ElapsedTime >= 1f){
				ElapsedTime = 0;
				CurrentStep = 0;
			}
			break;
		}
	}
}
