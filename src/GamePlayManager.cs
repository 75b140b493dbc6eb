using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs one level: keeps the score, the scrubber and spray power-ups, the on-screen buttons, and
/// decides win or loss. Only one instance is reached through the static Instance.
/// </summary>
public class GamePlayManager : MonoBehaviour
{
	/// <summary>
	/// The level data, that has everything we will need
	/// </summary>
	public LevelDataEntry LevelData;

	/// <summary>
	/// The game state, Use GameState.AWAITING_INPUT, or GameState.WAITING to block
	/// </summary>
	public GameState TheGameState;

	/// <summary>
	/// The current score
	/// </summary>
	public float CurrentScore;

	/// <summary>
	/// The slingshot for the level
	/// </summary>
	public SlingShot TheSlingShot;

	/// <summary>
	/// The sprite for the fade out
	/// </summary>
	public tk2dSprite FadeOut;

	/// <summary>
	/// The instance of the GamePlayManager
	/// </summary>
	public static GamePlayManager Instance;

	/// <summary>
	/// Sets a flag if we are in game
	/// </summary>
	public static bool IsInGame;

	/// <summary>
	/// THe score bar reference
	/// </summary>
	public GameObject ScoreBar;

	/// <summary>
	/// The hi score GUI backdrop object
	/// </summary>
	public GameObject HiScoreBar;

	/// <summary>
	/// The options button
	/// </summary>
	public GameObject OptsButton;

	/// <summary>
	/// The sound button
	/// </summary>
	public GameObject SoundButton;

	/// <summary>
	/// The In-app purchase button
	/// </summary>
	public GameObject IAPButton;

	/// <summary>
	/// The help button
	/// </summary>
	public GameObject HelpButton;

	/// <summary>
	/// The fenlerel button
	/// </summary>
	public GameObject FENLERELButton;

	/// <summary>
	/// The sprayer button
	/// </summary>
	public GameObject SprayerButton;

	/// <summary>
	/// The scrubber button
	/// </summary>
	public GameObject ScrubberButton;

	/// <summary>
	/// If we are doing a scrubber
	/// </summary>
	public bool DoingScrubber;

	/// <summary>
	/// The scrubber timer
	/// </summary>
	public float ScrubberTimer;

	/// <summary>
	/// If we are doing a spray
	/// </summary>
	public bool DoingSpray;

	/// <summary>
	/// The spray target position
	/// </summary>
	public Vector2 SprayTargetPosition;

	/// <summary>
	/// The spray timer
	/// </summary>
	public float SprayTimer;

	/// <summary>
	/// The scrubber graphic
	/// </summary>
	public tk2dSprite ScrubberGraphic;

	/// <summary>
	/// The sprayer graphic
	/// </summary>
	public tk2dSprite SprayGraphic;

	/// <summary>
	/// Destroy this game level
	/// </summary>
	public static void DestroyThisLevel(){
		// Cleared first so a music callback that arrives later does not start level music.
		IsInGame = false;
		Destroy(Instance.gameObject);
	}

	/// <summary>
	/// Gives out score
	/// </summary>
	/// <param name="Score">Score.</param>
	public static void GiveScore(int Score){
		Instance.CurrentScore += Score;
	}

	/// <summary>
	/// Instantiates a new instance, its automatically done tho
	/// </summary>
	void OnEnable() {
		// Janitors are set up after Setup, because they need TheSlingShot and LevelData, which
		// Setup fills in.
		Instance = this;
		IsInGame = true;
		Setup ();
		for(int a = 0, b = LevelData.Janitors.Count; a < b; a++){
			LevelData.Janitors[a].Setup(LevelData.Janitors ,a, TheSlingShot, this);
		}
	}

	/// <summary>
	/// If this instance of the game is destroied
	/// </summary>
	void OnDisable() {
		// Resets the time scale because the options state sets it to zero, and leaving it there
		// would freeze whatever comes next.
		Time.timeScale = 1f;
		if(ScoreBar != null){
			ScoreBar.SetActive(false);
		}
		ScoreBar = null;
		if(HiScoreBar != null){
			HiScoreBar.SetActive(false);
		}
		HiScoreBar = null;
		if(ScrubberGraphic != null){
			ScrubberGraphic.gameObject.SetActive(false);
		}
		ScrubberGraphic = null;
		if(SprayGraphic != null){
			SprayGraphic.gameObject.SetActive(false);
		}
		SprayGraphic = null;
	}

	/// <summary>
	/// Sets up the game
	/// </summary>
	public void Setup () {
		CameraControl.ResetZoomAndPos();
		gameObject.layer = LayerMask.NameToLayer("GUI");
		FadeOut = gameObject.AddComponent<tk2dSprite>();
		FadeOut.SetSprite(StartAJGame.Instance.GameGUI,"FaceOut");
		FadeOut.SortingOrder = 100;
		TheGameState = GameState.AWAITING_INPUT;
		TheSlingShot = gameObject.GetComponentInChildren<SlingShot>();
		LevelData = gameObject.GetComponent<LevelDataEntry>();
		StartAJGame.Instance.SetBGSprite(gameObject, LevelData.BGType);
		CurrentScore = 0;
		// When muted, no fanfare plays and so no callback would arrive, so the level music is
		// started directly.
		if(SoundManager.IsMuted()){
			PlayMusicCB();
		}else{
			AJSound.PlaySound(AJSoundTag.Stinger_LevelStartFanfare, PlayMusicCB);
		}
		ScrubberGraphic = RuePool.Create(PoolTag.ScrubberGraphic).GetComponent<tk2dSprite>();
		// Both power-up graphics are created hidden and shown only while their effect runs.
		ScrubberGraphic.color = Color.clear;
		SprayGraphic = RuePool.Create(PoolTag.SprayAnimation).GetComponent<tk2dSprite>();
		SprayGraphic.color = Color.clear;
		DoingScrubber = false;
		DoingSpray = false;
		ScrubberTimer = 0;
		SprayTimer = 0;
		CreateAllGUI();
	}

	/// <summary>
	/// Does the scrubber animatino
	/// </summary>
	public void DoScrubber(){
		DoingScrubber = true;
		ScrubberGraphic.color = Color.white;
		// The scrubber shakes every block for 2 seconds and takes 2 HP per second, so about 4 HP
		// per block in total.
		ScrubberTimer = 2f;
	}

	/// <summary>
	/// Does the sprayer animation.
	/// </summary>
	/// <param name="Position">Position.</param>
	public void DoSpray(Vector2 Position){
		DoingSpray = true;
		SprayTargetPosition = Position;
		SprayGraphic.color = Color.white;
		// The spray hits once when its 1-second timer ends, not over time.
		SprayTimer = 1f;
	}

	/// <summary>
	/// Raises the music CB event
	/// </summary>
	public void PlayMusicCB(){
		if(!IsInGame){
			return;
		}
		switch(LevelData.BGType){
		case 1:
			AJSound.PlayMusic(AJSoundTag.Music_School);
			break;
		case 2:
			AJSound.PlayMusic(AJSoundTag.Music_Office);
			break;
		case 3:
			AJSound.PlayMusic(AJSoundTag.Music_Hospital);
			break;
		case 4:
			AJSound.PlayMusic(AJSoundTag.Music_Restaurant);
			break;
		}
	}

	/// <summary>
	/// Update per frame
	/// </summary>
	void Update () {
		// After a win or loss the manager stops updating, so the end check and its stinger run
		// only once.
		if(TheGameState == GameState.GAME_WON || TheGameState == GameState.GAME_LOST){
			return;
		}
		RueGlobal.SetValue(GlobalIntTag.CurrentLevelScore, (int) CurrentScore);
		RegularItemsUpdate();
		if(TheGameState == GameState.IN_OPTIONS){
			// The options state pauses physics by setting the time scale to zero; other states set
			// it back to one below.
			Time.timeScale = 0;
			return;
		}
		Time.timeScale = 1;

		#region Do Scrubber Stuff
		if(DoingScrubber){
			ScrubberTimer -= Time.deltaTime;
			for(int a = LevelData.Blocks.Count, b = 0; b < a; b++){
				Rigidbody2D TheBody = LevelData.Blocks[b].Body;
				TheBody.AddForce(RueMath.RandomVector2(-300f, 300f));
				LevelData.Blocks[b].HP -= Time.deltaTime * 2f;
			}
			CameraControl.Shake();
			if(ScrubberTimer <= 0){
				DoingScrubber = false;
				ScrubberGraphic.color = Color.clear;
			}
		}
		#endregion
		#region Do Sprayer Stuff

		if(DoingSpray){
			SprayTimer -= Time.deltaTime;
			if(SprayTimer <= 0){
				// Every body in a 1.2-unit radius with a damage handler takes 100 damage.
				Collider2D[] Collided = Physics2D.OverlapCircleAll(SprayTargetPosition, 1.2f);
				Debug.Log(SprayTargetPosition);
				Debug.Log(Collided.Length);
				foreach(Collider2D A in Collided){
					CollisionInformation CollideInfo = A.gameObject.GetComponent<CollisionInformation>();
					if(CollideInfo != null){
						if(CollideInfo.DamageReceiver != null){
							CollideInfo.DamageReceiver(100f);
						}
					}
				}
				DoingSpray = false;
				SprayGraphic.color = Color.clear;
			}
		}

		#endregion 

		if(FadeOut.color.a > 0f){
			// The fade alpha drops by one per second until it is clear.
			FadeOut.color = new Color(255,255,255,FadeOut.color.a - Time.deltaTime);
		}
		// The level is won only once every germ is gone and no block is still moving faster than
		// about 0.54 units per second, the square root of 0.29, so falling debris settles first.
		if(LevelData.Germs.Count <= 0){
			bool IsMoving = false;
			for(int a = 0; a < LevelData.Blocks.Count; a++){
				BlocksData A = LevelData.Blocks[a];
				if(A.Body.velocity.sqrMagnitude >= .29f){
					IsMoving = true;
					break;
				}
			}
			if(!IsMoving){
				AJSound.StopMusic();
				ReleaseAllGUI();
                AJSound.PlaySound(AJSoundTag.Stinger_SuccessFanfare, OnWonGame);
				TheGameState = GameState.GAME_WON;
				for(int a = 0; a < LevelData.Janitors.Count; a++){
					LevelData.Janitors[a].State = JanitorState.GAMEFINISHED;
				}					
			}
		}else if(LevelData.Janitors.Count <= 0){
			bool IsMoving = false;
			for(int a = 0; a < LevelData.Blocks.Count; a++){
				BlocksData A = LevelData.Blocks[a];
				if(A.Body.velocity.sqrMagnitude >= .29f){
					IsMoving = true;
					break;
				}
			}
			if(!IsMoving){
				AJSound.StopMusic();
				ReleaseAllGUI();
                AJSound.PlaySound(AJSoundTag.Stinger_FailureStinger, OnLostGame);
				TheGameState = GameState.GAME_LOST;
				for(int a = 0; a < LevelData.Janitors.Count; a++){
					LevelData.Janitors[a].State = JanitorState.GAMEFINISHED;
				}
			}
		}
	}

	/// <summary>
	/// Raises the lost game event.
	/// </summary>
	public void OnLostGame(){
		ReleaseAllGUI();
		RuePool.Create(PoolTag.LoseScreen);
	}

	/// <summary>
	/// Raises the won game event.
	/// </summary>
	public void OnWonGame(){
		ReleaseAllGUI();
		RuePool.Create(PoolTag.WinScreen);
	}

	/// <summary>
	/// Does all the normal mundane object updates
	/// </summary>
	public void RegularItemsUpdate(){
		if(TheGameState == GameState.IN_OPTIONS){
			return;
		}
		List<BaseJanitor> Janitors = LevelData.Janitors;
		int Total = Janitors.Count;
		for(int a = 0; a < Total; a++){
			Janitors[a].ReactToState();
		}
		List<GermsData> Germs = LevelData.Germs;
		Total = Germs.Count;
		for(int a = 0; a < Total; a++){
			Germs[a].GermUpdate();
		}
		List<BlocksData> Blocks = LevelData.Blocks;
		Total = Blocks.Count;
		for(int a = 0; a < Total; a++){
			Blocks[a].BlockUpdate();
		}
	}

	/// <summary>
	/// Gets the number of unused janitors
	/// </summary>
	/// <returns>The un used janitors.</returns>
	public int GetUnUsedJanitors(){
		int Found = 0;
		for(int a = 0; a < LevelData.Janitors.Count; a++){
			if(!LevelData.Janitors[a].WasLaunched){
				Found++;
			}
		}
		return Found;
	}

	/// <summary>
	/// Releases the all gui from the level and destroys it
	/// </summary>
	public void ReleaseAllGUI(){
        // Each button is hidden and its reference cleared, so calling this again does nothing and
        // CreateAllGUI can fill in new ones.
        if (OptsButton != null)
        {
            OptsButton.SetActive(false);
            OptsButton = null;
        }
        if (HiScoreBar != null)
        {
            HiScoreBar.SetActive(false);
            HiScoreBar = null;
        }
        if (ScoreBar != null)
        {
            ScoreBar.SetActive(false);
            ScoreBar = null;
        }
        if (SoundButton != null)
        {
            SoundButton.SetActive(false);
            SoundButton = null;
        }
        if (HelpButton != null)
        {
            HelpButton.SetActive(false);
            HelpButton = null;
        }
        if (IAPButton != null)
        {
            IAPButton.SetActive(false);
            IAPButton = null;
        }
        if (FENLERELButton != null)
        {
            FENLERELButton.SetActive(false);
            FENLERELButton = null;
        }
        if (ScrubberButton != null)
        {
            ScrubberButton.SetActive(false);
            ScrubberButton = null;
        }
        if (SprayerButton != null)
        {
            SprayerButton.SetActive(false);
            SprayerButton = null;
        }
	}

	/// <summary>
	/// Creates the all gui.
	/// </summary>
	public void CreateAllGUI(){
        // Positions are fixed screen coordinates; the options and shop buttons sit top left, sound
        // and help bottom left.
        OptsButton = RuePool.Create(PoolTag.OptionsButton, -4.75f, 3.46f, 0);
        SoundButton = RuePool.Create(PoolTag.SoundButton, -4f, -3.46f, 0);
        HelpButton = RuePool.Create(PoolTag.HelpButton, -4.75f, -3.46f, 0);
        FENLERELButton = RuePool.Create(PoolTag.FENLERELButton, 4f, -3.46f, 0);
        IAPButton = RuePool.Create(PoolTag.IAPButton, -4f, 3.46f, 0);
        ScrubberButton = RuePool.Create(PoolTag.scrubberbutton, -2.5f, 3.46f, 0);
        SprayerButton = RuePool.Create(PoolTag.sprayButton, 0f, 3.46f, 0);
        ScoreBar = RuePool.Create(PoolTag.ScoreBar, 4f, 3.4f, 0);
        HiScoreBar = RuePool.Create(PoolTag.HighScorebanner, 4f, 2.9f, 0);
	}
}
