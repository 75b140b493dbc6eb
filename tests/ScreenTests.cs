/*
 * Drives the game end to end through the Play and Host helpers. Level boots the game, taps the
 * school board and selects a level. Win, Lose and Launch then act on the running level through M.
 * Tests read results from screens found with One, from sprite names and from AllUserData, and many
 * check the text that Play.Printed captures from sound, store, link and network output. Win, Lose
 * and Launch read M.LevelData, so each must follow a call to Level.
 */
using System;
using System.IO;
using System.Reflection;
using Prime31;
using UnityEngine;
using Xunit;

/// <summary>
/// The screens a level opens, the shop, sharing and progress, through StartAJGame, a level of
/// Levels.xml and the finger; then the rules they rest on.
/// </summary>
public class ScreenTests
{
	/// <summary>
	/// M is read afresh on every use. A held reference such as Was can therefore compare equal to
	/// null once destroyed, while M already returns the restarted level's manager.
	/// </summary>
	static GamePlayManager M { get { return GamePlayManager.Instance; } }

	/// <summary>
	/// Returns one loaded, active instance of T, or null when there is none. Tests use it to wait
	/// for a screen to appear.
	/// </summary>
	static T One<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectOfType<T>(); }

	/// <summary>
	/// Opens the level select by the school board and starts level N, or the first level whose
	/// sling janitor is a Colour; returns once the janitor is on the sling.
	/// </summary>
	static GamePlayManager Level(int N = 1, string Dir = null, Type Colour = null)
	{
		Play.Start(Dir);
		Play.Wait(1);
		Play.Tap(Play.Find("School"));
		Play.Wait(1.5f);
		// FindIndex is zero-based and levels count from one, hence the 1 +. A match at index 4
		// selects level 5. When no level matches, FindIndex gives -1 and N becomes 0.
		if(Colour != null) { N = 1 + LevelSelector.Instance.AllTheLevels.FindIndex(L => Colour.IsInstanceOfType(L.GetComponent<LevelDataEntry>().Janitors[0])); }
		LevelSelector.SelectLevel(N);
		Play.Wait(2);
		return M;
	}

	static void Until(Func<bool> Done)
	{
		// Steps at most 600 frames and stops early once Done holds. The assert checks again, so a
		// timeout fails the test instead of letting it go on.
		for(int i = 0; i < 600 && !Done(); i++) { Host.Frame(); }
		Assert.True(Done());
	}

	/// <summary>
	/// Every germ takes the spray's 100-fold damage and dies by the game's own path; returns the
	/// win screen once its count-up is over.
	/// </summary>
	static WinScript Win()
	{
		// The loop walks a copy, so germs leaving the list as they die do not disturb the
		// enumeration.
		foreach(GermsData G in M.LevelData.Germs.ToArray()) { G.CollInfo.DamageReceiver(10000f); }
		Until(() => One<WinScript>() != null);
		// This wait outlasts the count-up, which CountUpLightsThePlungersAtSixtyAndNinetyPercent
		// shows is over once Elapsed passes 1.
		Play.Wait(1.2f);
		return One<WinScript>();
	}

	/// <summary>
	/// The janitors leave as those flying off the play area do.
	/// </summary>
	static LoseScript Lose()
	{
		// Destroy takes effect only at the end of the frame, so Until must step frames before the
		// lose screen can appear.
		foreach(BaseJanitor J in M.LevelData.Janitors.ToArray()) { UnityEngine.Object.Destroy(J.gameObject); }
		Until(() => One<LoseScript>() != null);
		return One<LoseScript>();
	}

	static void Launch()
	{
		Vector3 P = Play.ScreenOf(M.TheSlingShot.CurrentlyHolding.gameObject);
		// Drags from the held janitor's screen point to a point 80 px left and 40 px lower.
		Play.Drag(P.x, P.y, P.x - 80, P.y - 40);
	}

	static string Sprite(tk2dSprite S) { return S.CurrentSprite.name; }

	[Fact]
	public void WinCountsUpUnlocksSavesAndNextStartsLevelTwo()
	{
		Level();
		WinScript W = null;
		// W is assigned inside the lambda, so the screen stays reachable after Printed returns.
		Assert.Contains("[sound] Stinger_SuccessFanfare", Play.Printed(() => W = Win()));
		// One germ (500) and two janitors left (2 x 1000) against a target of 1600: three plungers.
		Assert.Equal("2,500", W.ScoreMesh.text);
		Assert.Equal("ScorePlunger2", Sprite(W.SecondPlunger));
		Assert.Equal("ScorePlunger3", Sprite(W.ThirdPlunger));
		// Alpha 1 means the high-score graphic shows.
		// AReplayWonAgainNeitherBeatsTheBestNorUnlocksAgain expects 0 when the best is only
		// equalled.
		Assert.Equal(1f, W.NewHighScoreGraphic.color.a);
		Assert.Equal(2, AllUserData.UnlockedLevels);
		// Index 0 of the per-level arrays holds level 1.
		Assert.Equal(2500, AllUserData.MaxScoreForLevels[0]);
		Assert.Equal(3, AllUserData.PlungerCountForLevels[0]);
		Assert.Contains("[url] http://www.cleaning-association.example/", Play.Printed(() => Play.Tap(W.TipsArea)));
		Play.Tap(W.NextLevelButton);
		Play.Wait(1);
		Assert.True(W == null);
		// LevelNumber counts from zero, so 1 here is level two. Likewise level 12 is stored as 11
		// and level 13 as 12.
		Assert.Equal(1, M.LevelData.LevelNumber);
		Assert.Equal(GameState.AWAITING_INPUT, M.TheGameState);
	}

	[Fact]
	public void CountUpLightsThePlungersAtSixtyAndNinetyPercent()
	{
		// 2,500 points: 60% and 90% of 2700 are both passed during the count, of 3125 only 60%.
		foreach(int Target in new[] { 2700, 3125 })
		{
			Level();
			// The target is set before any germ dies, so the win screen measures against it.
			M.LevelData.TargetScore = Target;
			foreach(GermsData G in M.LevelData.Germs.ToArray()) { G.CollInfo.DamageReceiver(10000f); }
			Until(() => One<WinScript>() != null);
			WinScript W = One<WinScript>();
			while(W.Elapsed <= 1f)
			{
				Host.Frame();
				// Comparing two booleans makes the plunger unlit before its threshold and lit from
				// it on, on every frame, not merely lit at the end.
				Assert.Equal(W.CurrentScore >= Target * 0.6f, Sprite(W.SecondPlunger) == "ScorePlunger2");
				Assert.Equal(W.CurrentScore >= Target * 0.9f, Sprite(W.ThirdPlunger) == "ScorePlunger3");
			}
			Host.Frame();
			// The saved count is the first plunger plus those lit: 3 for 2700, 2 for 3125.
			Assert.Equal(Target == 2700 ? 3 : 2, AllUserData.PlungerCountForLevels[0]);
		}
	}

	[Fact]
	public void EachUnusedJanitorAddsAThousand()
	{
		Level();
		// One janitor is launched and given 5 s, which leaves one unused at the win. The bonus is
		// therefore exactly 1000 over M.CurrentScore.
		Launch();
		Play.Wait(5);
		WinScript W = Win();
		Assert.Equal((int)M.CurrentScore + 1000, W.MaxScore);
		// With the invariant culture, "0,0" groups thousands with commas, so 2500 prints as 2,500.
		Assert.Equal(W.MaxScore.ToString("0,0", System.Globalization.CultureInfo.InvariantCulture), W.ScoreMesh.text);
	}

	[Fact]
	public void NextOnTheLastLevelOpensTheLevelSelectOnItsStage()
	{
		// Level 40 is the last level, so Next leaves play and opens the level select at ToState 4.
		Level(40);
		Play.Tap(Win().NextLevelButton);
		Play.Wait(1);
		Assert.True(M == null);
		Assert.Equal(4, One<LevelSelectionDrag>().ToState);
	}

	[Fact]
	public void AReplayWonAgainNeitherBeatsTheBestNorUnlocksAgain()
	{
		Level();
		Play.Tap(Win().ReplayLevelButton);
		Play.Wait(2);
		WinScript W = Win();
		Assert.Equal(0f, W.NewHighScoreGraphic.color.a);
		// The replay scores 2500 again. An equal score neither replaces the best nor shows the
		// graphic.
		Assert.Equal(2500, AllUserData.MaxScoreForLevels[0]);
		Assert.Equal(2, AllUserData.UnlockedLevels);
	}

	[Fact]
	public void LoseShowsTheLoseScreenWhoseReplayAndLevelSelectWork()
	{
		// Level 12 is stored as LevelNumber 11, and the replay must keep that number.
		Level(12);
		LoseScript L = null;
		Assert.Contains("[sound] Stinger_FailureStinger", Play.Printed(() => L = Lose()));
		Assert.Equal(GameState.GAME_LOST, M.TheGameState);
		Play.Tap(L.ReplayLevelButton);
		Play.Wait(2);
		Assert.True(L == null);
		Assert.Equal(GameState.AWAITING_INPUT, M.TheGameState);
		Assert.Equal(11, M.LevelData.LevelNumber);
		Play.Tap(Lose().LevelSelectButton);
		Play.Wait(1);
		Assert.True(M == null);
		Assert.Equal(2, One<LevelSelectionDrag>().ToState);
	}

	[Fact]
	public void OptionsShowStageAndLevelAndTheirButtonsWork()
	{
		Level(13);
		Play.Tap(M.OptsButton);
		// Level 13 shows stage 2 and number 3 on the options screen.
		Assert.Equal("pause_stage2title", Sprite(Play.Find("StageBanner").GetComponent<tk2dSprite>()));
		Assert.Equal("level_selection_numbers_3", Sprite(Play.Find("StageNumber").GetComponent<tk2dSprite>()));
		// The options button is gone while the options screen is up.
		Assert.True(M.OptsButton == null);
		Play.Tap(Play.Find("ShowLeaderboardButton"));
		Play.Wait(0.5f);
		Assert.Equal("Player (me)", LeaderboardsScript.Instance.Names[0].text);
		Play.Tap(LeaderboardsScript.Instance.BackButton);
		Assert.Null(LeaderboardsScript.Instance);
		GamePlayManager Was = M;
		Play.Tap(Play.Find("RestartLevelButton"));
		Play.Wait(2);
		// Restart replaces the manager: Was is destroyed while M is the new one at the same level.
		Assert.True(Was == null);
		Assert.Equal(12, M.LevelData.LevelNumber);
		Assert.Null(One<ResumeGameButton>());
		Play.Tap(M.OptsButton);
		Play.Tap(Play.Find("GoTolevelselectButton"));
		Play.Wait(1);
		Assert.True(M == null);
		Assert.Equal(2, One<LevelSelectionDrag>().ToState);
	}

	[Fact]
	public void OptionsPauseAFlightAndResumeGoesOn()
	{
		Level();
		Launch();
		BaseJanitor Flying = M.LevelData.Janitors[0];
		// The flight state is kept, so resume is checked to restore exactly that state and not
		// AWAITING_INPUT.
		GameState Before = M.TheGameState;
		Play.Tap(M.OptsButton);
		Vector3 Held = Flying.transform.position;
		Play.Wait(1);
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(GameState.IN_OPTIONS, M.TheGameState);
		// With timeScale at 0, the janitor in flight does not move during the wait.
		Assert.Equal(Held, Flying.transform.position);
		Play.Tap(Play.Find("ResumeGameButton"));
		Play.Wait(0.2f);
		Assert.Equal(Before, M.TheGameState);
		Assert.Equal(1f, Time.timeScale);
		// Moving again after 0.2 s shows the flight carried on.
		Assert.NotEqual(Held, Flying.transform.position);
		Assert.True(M.OptsButton.activeSelf);
	}

	[Fact]
	public void HelpAnimatesWhilePausedAndBackRestores()
	{
		Level();
		Play.Tap(M.HelpButton);
		RedJanHelp Help = One<RedJanHelp>();
		Play.Wait(2);
		Assert.Equal(0f, Time.timeScale);
		// The help advances to step 2 and moves its janitor off x = -2.45 even while the game is
		// paused.
		Assert.Equal(2, Help.CurrentStep);
		Assert.NotEqual(-2.45f, Help.RedJanPosition.position.x);
		Play.Tap(Help.BackButton);
		Assert.False(Help.gameObject.activeSelf);
		Assert.Equal(GameState.AWAITING_INPUT, M.TheGameState);
		Assert.True(M.HelpButton.activeSelf && M.OptsButton.activeSelf);
	}

	[Fact]
	public void HelpIsForTheSlingJanitorAndRedWithNone()
	{
		// Colour starts the first level whose sling janitor has that type, so each help screen can
		// be checked against it.
		Level(Colour: typeof(BlueJanitor));
		Play.Tap(M.HelpButton);
		Assert.NotNull(One<BlueJanHelp>());
		Level(Colour: typeof(GreenJanitor));
		Play.Tap(M.HelpButton);
		Assert.NotNull(One<GreenJanHelp>());
		Level(Colour: typeof(YellowJanitor));
		Play.Tap(M.HelpButton);
		YellowJanHelp Yellow = One<YellowJanHelp>();
		// Its last step, shown from about 4.5 s on, lasts about 3 s of real time while the level is paused.
		Play.Wait(8);
		// After 8 s the last step has ended, so CurrentStep is no longer 4.
		Assert.NotEqual(4, Yellow.CurrentStep);
		Play.Tap(Yellow.BackButton);
		Launch();
		Play.Tap(M.HelpButton);
		Assert.Null(M.TheSlingShot.CurrentlyHolding);
		Assert.Null(One<YellowJanHelp>());
		// Once the launch has emptied the sling, help falls back to the red janitor's.
		Assert.NotNull(One<RedJanHelp>());
	}

	[Fact]
	public void ShopShowsTheStockAndAnUnpaidBuyChangesNothing()
	{
		Level();
		Play.Tap(M.IAPButton);
		IAPMenuLogic Shop = One<IAPMenuLogic>();
		// The open shop counts as the options state until Back closes it.
		Assert.Equal(GameState.IN_OPTIONS, M.TheGameState);
		// Pays is false here, so the store reports the purchase as unpaid and the count stays 1.
		Assert.Contains("[store] purchase aj.power.spray: not paid", Play.Printed(() => Play.Tap(Shop.BuySprayButton)));
		Assert.Equal(1, AllUserData.SprayCount);
		Assert.Equal("pause_1", Sprite(Shop.SprayCount));
		Play.Tap(Shop.BackButton);
		Assert.False(Shop.gameObject.activeSelf);
		Assert.Equal(GameState.AWAITING_INPUT, M.TheGameState);
		Assert.True(M.IAPButton.activeSelf);
	}

	[Fact]
	public void APaidBuyAddsOneSavedButNeverPastNine()
	{
		Level();
		Play.Tap(M.IAPButton);
		IAPMenuLogic Shop = One<IAPMenuLogic>();
		// Pays is static, so finally resets it even when an assert fails. Other tests then see
		// unpaid purchases again.
		IAP.Pays = true;
		try
		{
			Play.Tap(Shop.BuyScrubberButton);
			Assert.Equal("pause_2", Sprite(Shop.ScrubberCount));
			// The saved key already holds 2, so the purchase was written out and not only kept in
			// memory.
			Assert.Equal(2, ES2.Load<int>("ScrubberCount"));
			AllUserData.ScrubberCount = 9;
			// At 9 no store request is made at all, and the count stays 9.
			Assert.DoesNotContain("[store]", Play.Printed(() => Play.Tap(Shop.BuyScrubberButton)));
			Assert.Equal(9, AllUserData.ScrubberCount);
		}
		finally { IAP.Pays = false; }
	}

	[Fact]
	public void ShareShowsTheScoreAndLevel()
	{
		Level();
		WinScript W = Win();
		Assert.Contains("I just got 2500 points in level 1, can you beat my score?", Play.Printed(() => { Play.Tap(W.FacebookButton); Play.Wait(0.1f); }));
	}

	[Fact]
	public void LeaderboardLogsInPostsTheTotalAndShowsTheRows()
	{
		Level();
		// Level 6 gets 1000, so the posted 3500 (2500 + 1000) shows that scores are summed across
		// levels.
		AllUserData.MaxScoreForLevels[5] = 1000;
		WinScript W = Win();
		string Out = Play.Printed(() => { Play.Tap(W.LeaderboardsButton); Play.Wait(0.5f); });
		// (.|\n)* lets the match span lines, and the login, reauthorize and post lines must appear
		// in that order.
		Assert.Matches("login asking for email(.|\n)*reauthorize asking for publish_actions(.|\n)*post score 3500", Out);
		LeaderboardsScript Board = LeaderboardsScript.Instance;
		Assert.Equal("Player (me)", Board.Names[0].text);
		Assert.Equal("3500", Board.Scores[0].text);
		// Only one row comes back, so the second name is left blank.
		Assert.Equal("", Board.Names[1].text);
		// The win screen takes no taps while the board is up; its back closes it.
		Play.Tap(W.ReplayLevelButton);
		// W still exists after the tap, so the board kept the replay from acting.
		Assert.True(W != null);
		Play.Tap(Board.BackButton);
		Assert.Null(LeaderboardsScript.Instance);
		Assert.False(Board.gameObject.activeSelf);
		// A later login asks for publish rights again and posts nothing.
		Out = Play.Printed(() => { AJFacebook.Instance.LoginIntoFacebook(); Play.Wait(0.5f); });
		Assert.Contains("reauthorization succeeded", Out);
		Assert.DoesNotContain("post score", Out);
	}

	[Fact]
	public void LeaderboardLoggedInWithoutPublishRightsAsksForThemThenPosts()
	{
		Level();
		WinScript W = Win();
		// A read-only login first means only the publish rights are missing, so no new login is
		// asked for.
		FacebookCombo.loginWithReadPermissions(new[] { "email" });
		Play.Wait(0.1f);
		string Out = Play.Printed(() => { Play.Tap(W.LeaderboardsButton); Play.Wait(0.5f); });
		Assert.DoesNotContain("login asking", Out);
		Assert.Matches("reauthorize asking for publish_actions(.|\n)*post score 2500", Out);
		Out = Play.Printed(() => { AJFacebook.Instance.LoginIntoFacebook(); Play.Wait(0.5f); });
		Assert.Contains("reauthorization succeeded", Out);
		Assert.DoesNotContain("post score", Out);
	}

	[Fact]
	public void LeaderboardMarksOnlyMyRowAndBadAnswersLeaveItUnchanged()
	{
		Level();
		Play.Tap(M.OptsButton);
		Play.Tap(Play.Find("ShowLeaderboardButton"));
		Play.Wait(0.5f);
		LeaderboardsScript Board = LeaderboardsScript.Instance;
		// The handler is private, so reflection calls it directly with crafted rows. Its arguments
		// are an error value and the result.
		MethodInfo Answer = typeof(AJFacebook).GetMethod("OnLeaderboardComplete", BindingFlags.NonPublic | BindingFlags.Instance);
		JsonArray Rows = new JsonArray();
		// Only the row with CurrentId gets " (me)", and each name is cut to its first word.
		foreach(string[] R in new[] { new[] { "7", "Ann Lee" }, new[] { AJFacebook.CurrentId, "Bob Stone" } })
		{
			Rows.Add(new JsonObject { { "user", new JsonObject { { "id", R[0] }, { "name", R[1] } } }, { "score", 900L } });
		}
		Answer.Invoke(AJFacebook.Instance, new object[] { null, new JsonObject { { "data", Rows } } });
		Assert.Equal("Ann", Board.Names[0].text);
		Assert.Equal("Bob (me)", Board.Names[1].text);
		// The cases are an error, a null result, a result without data, and data that is not an
		// array. Each must leave the rows as they were.
		foreach(object[] Bad in new[] { new object[] { "error", null }, new object[] { null, null },
			new object[] { null, new JsonObject() }, new object[] { null, new JsonObject { { "data", new JsonObject() } } } })
		{
			Answer.Invoke(AJFacebook.Instance, Bad);
			Assert.Equal("Bob (me)", Board.Names[1].text);
			Assert.Equal("900", Board.Scores[1].text);
		}
		// A failed score request, or no score yet, still asks for the leaderboard.
		MethodInfo MyScore = typeof(AJFacebook).GetMethod("OnGetScoreComplete", BindingFlags.NonPublic | BindingFlags.Instance);
		foreach(object[] None in new[] { new object[] { "error", null }, new object[] { null, new JsonObject { { "data", new JsonArray() } } } })
		{
			Assert.Contains("graph request GET /YOUR_FACEBOOK_APP_ID/scores", Play.Printed(() => MyScore.Invoke(AJFacebook.Instance, None)));
		}
	}

	[Fact]
	public void ProgressSurvivesARestart()
	{
		// A fresh directory keeps the saved files to this test, and the same Dir is given to the
		// restart.
		string Dir = Directory.CreateTempSubdirectory().FullName;
		Level(1, Dir);
		// The scrubber's first use: its helper, then its listener, then a tap in the level.
		Play.Tap(M.ScrubberButton);
		Play.Tap(One<PowerHelperScreen>().BackButton);
		Play.TapAt(700, 200);
		int Best = Win().MaxScore;
		// Starting again on the same Dir reloads progress from those files.
		Play.Start(Dir);
		Assert.Equal(2, AllUserData.UnlockedLevels);
		Assert.Equal(Best, AllUserData.MaxScoreForLevels[0]);
		Assert.Equal(3, AllUserData.PlungerCountForLevels[0]);
		// The one scrubber is spent, and only the scrubber is marked as used.
		Assert.Equal(0, AllUserData.ScrubberCount);
		Assert.True(AllUserData.HasUsedScrubberBefore);
		Assert.False(AllUserData.HasUsedSprayBefore);
		Play.Wait(1);
		// The school board counts the 3 plungers won on level 1.
		Assert.Equal("3/30", Play.Find("School").GetComponent<Schoollogic>().NumberOfPlungers.text);
	}

	[Fact]
	public void UnusedPartsWorkOnATestsOwnObjects()
	{
		Play.Start();
		GameObject Level = new GameObject("Level");
		GameObject Back = new GameObject("TempBackButton");
		// TempBackButton destroys the object given as Level and opens the level select at ToState
		// 1.
		Back.AddComponent<TempBackButton>().Level = Level;
		Play.Tap(Back);
		Play.Wait(1);
		Assert.True(Level == null);
		Assert.Equal(1, One<LevelSelectionDrag>().ToState);

		Rigidbody2D Body = new GameObject("Body").AddComponent<Rigidbody2D>();
		// Gravity off keeps the velocity at (1.5, -2), so VelocityLogger prints exactly that value
		// on the next frame.
		Body.gravityScale = 0f;
		Body.velocity = new Vector2(1.5f, -2f);
		Body.gameObject.AddComponent<VelocityLogger>();
		Assert.Contains(new Vector2(1.5f, -2f).ToString(), Play.Printed(() => Host.Frame()));
		// DontMove then zeroes the velocity and holds the body at (0, -4.05, 0).
		Body.gameObject.AddComponent<DontMove>();
		Play.Wait(0.1f);
		Assert.Equal(new Vector3(0f, -4.05f, 0f), Body.transform.position);
		Assert.Equal(Vector2.zero, Body.velocity);

		tk2dSprite Spark = new GameObject("Boomer").AddComponent<tk2dSprite>();
		// The particle gets a sprite from the game's GUI collection to fade and grow.
		Spark.SetSprite(StartAJGame.Instance.GameGUI, "ClickParticles/0");
		Spark.gameObject.AddComponent<BoomerParticle>();
		Host.Frame();
		// Alpha and size are read after one frame, so the change is measured from the particle's
		// first update.
		float Alpha = Spark.color.a, Size = Spark.scale.x;
		Play.Wait(0.2f);
		Assert.True(Spark.color.a < Alpha && Spark.scale.x > Size);
		Play.Wait(0.2f);
		// About 0.4 s after it starts, the particle has deactivated its object.
		Assert.False(Spark.gameObject.activeSelf);

		LabelHelper.ChickLabel("Hi", 20, Color.red);
		Assert.True(GUI.skin.label.richText);
		// ChickLabel switches on rich text and wraps the text in bold and size tags. Host.Labels
		// records each label with its style, whose background pixel is the given colour.
		Assert.Equal("<b><size=20>Hi</size></b>", Host.Labels[0].Key);
		Assert.Equal(Color.red, Host.Labels[0].Value.normal.background.GetPixel(0, 0));
	}
}
