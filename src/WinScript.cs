using System.Globalization;
using UnityEngine;

/// <summary>
/// Results screen shown after a win: counts the score up from zero over about one second, lights
/// extra plungers at 60% and 90% of the target, then records the final score once.
/// </summary>
public class WinScript : MonoBehaviour
{
	/// <summary>
	/// The score mesh (the visual text for score)
	/// </summary>
	public tk2dTextMesh ScoreMesh;

	/// <summary>
	/// The new high score graphic
	/// </summary>
	public tk2dSprite NewHighScoreGraphic;

	/// <summary>
	/// The target score
	/// </summary>
	public int TargetScore;

	/// <summary>
	/// The max score
	/// </summary>
	public int MaxScore;

	/// <summary>
	/// The current score
	/// </summary>
	public int CurrentScore;

	/// <summary>
	/// The elapsed
	/// </summary>
	public float Elapsed;

	/// <summary>
	/// If the score was checkd for high score
	/// </summary>
	private bool Check;

	/// <summary>
	/// The state the graphic is in
	/// </summary>
	private int State;

	/// <summary>
	/// If its listenning for inputs
	/// </summary>
	private bool Listening;

	/// <summary>
	/// The owner of the actual win screen
	/// </summary>
	public GameObject Owner;

	/// <summary>
	/// The level select button
	/// </summary>
	public GameObject LevelSelectButton;

	/// <summary>
	/// The next level button
	/// </summary>
	public GameObject NextLevelButton;

	/// <summary>
	/// The replay level button
	/// </summary>
	public GameObject ReplayLevelButton;

	/// <summary>
	/// The facebook button
	/// </summary>
	public GameObject FacebookButton;

	/// <summary>
	/// The leaderboards button
	/// </summary>
	public GameObject LeaderboardsButton;

	/// <summary>
	/// The tips area button
	/// </summary>
	public GameObject TipsArea;

	/// <summary>
	/// The second plunger (when passing a certain amount)
	/// </summary>
	public tk2dSprite SecondPlunger;

	/// <summary>
	/// The third plunger (when passing a certain amount)
	/// </summary>
	public tk2dSprite ThirdPlunger;

	/// <summary>
	/// The transform of this object
	/// </summary>
	private Transform TheTransform;

    /// <summary>
	/// The per tick
	/// </summary>
	public float PerTick;

	/// <summary>
	/// Raises the enable event.
	/// </summary>
	void OnEnable() {
		// Reset on every enable because the screen comes from a pool and may be reused with values
		// left over from the last level.
		PerTick = 0;
		TheTransform = transform;
		#region Cleanup Up Any Allocated Memory

		GamePlayManager.Instance.TheSlingShot.CleanParticleStack();
		Listening = true;
		// Unlocking happens as soon as the screen appears, before any high-score check, so leaving
		// early still keeps the unlock.
		AllUserData.UnlockNextLevel(GamePlayManager.Instance.LevelData.LevelNumber);
		RuePool.Create(PoolTag.LevelSelector);
		NewHighScoreGraphic.color = Color.clear;
		// Each janitor not launched adds 1000, e.g. 5200 points with 2 janitors left gives 7200.
		MaxScore = (int) (GamePlayManager.Instance.CurrentScore) + (GamePlayManager.Instance.GetUnUsedJanitors() * 1000);
		TargetScore = (int) GamePlayManager.Instance.LevelData.TargetScore;
		CurrentScore = 0;
		Elapsed = 0;
		Check = false;
		State = 0;

		#endregion 

		#region Subscibe Tap Event
		// Must be matched by the removal in OnDisable, or a reused screen would handle each tap
		// twice.
		EasyTouch.On_SimpleTap += EasyTouch_On_SimpleTap;
		#endregion
	}

	/// <summary>
	/// Handles the simpe tap event
	/// </summary>
	/// <param name="gesture">The gesture.</param>
	void EasyTouch_On_SimpleTap(Gesture gesture){
		// The first tap during the count-up only skips to the end, so it never also presses a
		// button under the finger.
		if(Elapsed < 1f){
			Elapsed = 1f;
			return;
		}
		if(!Listening){
			return;
		}
		// Taps are ignored while a leaderboard screen exists, so they don't reach the buttons
		// behind it.
		if(LeaderboardsScript.Instance != null){
			return;
		}
		if (gesture.pickObject != null){
			if (gesture.pickObject == LevelSelectButton){
				Listening = false;
				RuePool.Create(PoolTag.LevelSelectScreen).GetComponent<LevelSelectionDrag>().ToState = RueGlobal.GetValue(GlobalIntTag.CurrentPlayingStage);
				AJSound.PlayMusic(AJSoundTag.Music_MenuLoop);
				GamePlayManager.DestroyThisLevel();
				Destroy(Owner);
			}else if(gesture.pickObject == NextLevelButton){
				Listening = false;
				// LevelNumber is zero-based while SelectLevel takes a one-based number, so the
				// next level is LevelNumber + 2; on the last level the player goes to level select
				// instead.
				if(AllUserData.LevelTotal > GamePlayManager.Instance.LevelData.LevelNumber + 1){
					int NewPlay = GamePlayManager.Instance.LevelData.LevelNumber + 2;
					// The number is read before DestroyThisLevel because the manager's level data
					// goes away with it.
					GamePlayManager.DestroyThisLevel();
					LevelSelector.SelectLevel(NewPlay);
				}else{
					RuePool.Create(PoolTag.LevelSelectScreen).GetComponent<LevelSelectionDrag>().ToState = RueGlobal.GetValue(GlobalIntTag.CurrentPlayingStage);
					AJSound.PlayMusic(AJSoundTag.Music_MenuLoop);
					GamePlayManager.DestroyThisLevel();
				}
				Destroy(Owner);
			}else if(gesture.pickObject == ReplayLevelButton){
				Listening = false;
				GamePlayManager.DestroyThisLevel();
				LevelSelector.RestartLevel();
				Destroy(Owner);
			}else if(gesture.pickObject == FacebookButton){
				// The level is shared as one-based, matching the number the player sees.
				AJFacebook.Instance.ShareScoreToFacebook(MaxScore, GamePlayManager.Instance.LevelData.LevelNumber + 1);
			}else if(gesture.pickObject == LeaderboardsButton){
				int Total = AllUserData.GetAllScoresAdded();
				RuePool.Create(PoolTag.LeaderBoards);
				AJFacebook.Instance.PostScore(Total, MaxScore, GamePlayManager.Instance.LevelData.LevelNumber + 1);
			}else if(gesture.pickObject == TipsArea){
			}
		}
	}

	/// <summary>
	/// Raises the disable event.
	/// </summary>
	void OnDisable() {
		#region Unsubscibe Tap Event
		EasyTouch.On_SimpleTap -= EasyTouch_On_SimpleTap;
		#endregion
	}

	/// <summary>
	/// Updates per frame
	/// </summary>
	void Update () {
		if(Elapsed <= 1f){
            // Plays a counting tick every 0.2 seconds of count-up; the remainder is carried over
            // so ticks stay evenly spaced.
            PerTick += Time.deltaTime;
            if (PerTick >= .2f)
            {
                AJSound.PlaySound(AJSoundTag.ScoreCountnew);
                PerTick -= .2f;
            }
			Elapsed += Time.deltaTime;
			// Elapsed runs from 0 to 1, so this walks the score linearly from 0 to MaxScore.
			CurrentScore = (int) RueMath.Lerp(0, MaxScore, Elapsed);
			switch(State){
			case 0:
				// A big jump in one frame can pass both thresholds at once, so the 90% check is
				// repeated here to avoid skipping the third plunger for a frame.
				if(CurrentScore >= TargetScore * .6f){
					SecondPlunger.SetSprite("ScorePlunger2");
					State++;
					for(int a = 0; a < 80; a++){
						RuePool.CreateWithParent(PoolTag.WinScreenParticle, TheTransform, new Vector3(0,2,0));
					}
					if(CurrentScore >= TargetScore * .90f){
						ThirdPlunger.SetSprite("ScorePlunger3");
						State++;
						for(int a = 0; a < 80; a++){
							RuePool.CreateWithParent(PoolTag.WinScreenParticle, TheTransform, new Vector3(.9f,2,0));
						}
					}
				}
				break;
			case 1:
				if(CurrentScore >= TargetScore * .90f){
					ThirdPlunger.SetSprite("ScorePlunger3");
					State++;
					for(int a = 0; a < 80; a++){
						RuePool.CreateWithParent(PoolTag.WinScreenParticle, TheTransform, new Vector3(.9f,2,0));
					}
				}
				break;
			}
			// "#,0" adds thousands separators, e.g. 7200 becomes "7,200" and 5 stays "5".
			ScoreMesh.text = CurrentScore.ToString("#,0",CultureInfo.InvariantCulture);
		}else{
			// Runs only once, after the count-up, so the high score is submitted a single time.
			if(!Check){
				Check = true;
				// Forces the exact total, since the lerp may stop short of MaxScore.
				CurrentScore = MaxScore;
				ScoreMesh.text = CurrentScore.ToString("#,0",CultureInfo.InvariantCulture);
				// State + 1 is the number of plungers earned, from 1 to 3.
				if(AllUserData.PassScore(CurrentScore, State + 1, GamePlayManager.Instance.LevelData.LevelNumber)){
					NewHighScoreGraphic.color = Color.white;
				}
			}
		}
	}
}
