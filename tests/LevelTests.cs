/*
 * Plays levels end to end: each test reaches a level through the stage page and the level select
 * as a player would, then drags, taps and waits, and checks the janitors, blocks, germs, score and
 * sound. Level chooses the level, Starting and GermOnTheFloor pick one by its first janitor or by
 * a germ low on the floor, and Launch pulls whichever janitor the sling holds. Time passes only
 * through Play.Wait and single Host.Frame steps, so the wait lengths encode the durations the game
 * is expected to keep.
 */
using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// A level of Levels.xml through StartAJGame and the finger: the start, launches, damage and
/// score, the specials, the scrubber, the spray and the sound; then the rules they rest on.
/// </summary>
public class LevelTests
{
	/// <summary>
	/// Reads GamePlayManager.Instance on every use, so it follows the manager of whichever level
	/// was started last.
	/// </summary>
	static GamePlayManager M { get { return GamePlayManager.Instance; } }

	/// <summary>
	/// Opens the level select by the school board and starts the first level Pick accepts (level 1
	/// without one), its best score set to Best; returns once its blocks' spawn time has passed.
	/// </summary>
	static GamePlayManager Level(Predicate<LevelDataEntry> Pick = null, int Best = 0)
	{
		Play.Start();
		Play.Wait(1);
		Play.Tap(Play.Find("School"));
		Play.Wait(1.5f);
		// FindIndex is zero-based while SelectLevel takes a one-based number, hence N + 1; Pick
		// must match some level, since N is also used as an index.
		int N = LevelSelector.Instance.AllTheLevels.FindIndex(L => Pick == null || Pick(L.GetComponent<LevelDataEntry>()));
		// The best is written before the level starts, so the high score banner can show it.
		AllUserData.MaxScoreForLevels[N] = Best;
		LevelSelector.SelectLevel(N + 1);
		Play.Wait(2);
		return M;
	}

	/// <summary>
	/// IsInstanceOfType also accepts subclasses of the given type as the level's first janitor.
	/// </summary>
	static Predicate<LevelDataEntry> Starting(Type Colour) { return E => Colour.IsInstanceOfType(E.Janitors[0]); }

	/// <summary>
	/// A germ below y -3 is treated as lying on the floor, where a janitor or the spray can be
	/// aimed at it directly.
	/// </summary>
	static readonly Predicate<LevelDataEntry> GermOnTheFloor = E => E.Germs.Exists(G => G.transform.position.y < -3f);

	/// <summary>
	/// Pulls the janitor on the sling by Dx, Dy pixels and lets go.
	/// </summary>
	static BaseJanitor Launch(float Dx, float Dy)
	{
		// The janitor is read before the drag, because after a launch the sling moves on to the
		// next janitor.
		BaseJanitor J = M.TheSlingShot.CurrentlyHolding;
		Vector3 P = Play.ScreenOf(J.gameObject);
		// The drag starts on the janitor's screen point, so Dx, Dy is the pull; a pull down and
		// left sends it up and right.
		Play.Drag(P.x, P.y, P.x + Dx, P.y + Dy);
		return J;
	}

	/// <summary>
	/// 512, 600 is used as a point with no button, so the tap reaches the janitor's special.
	/// </summary>
	static void TapTheSky() { Play.TapAt(512, 600); }

	[Fact]
	public void TileOneStartsLevelOneAfterItsComic()
	{
		Play.Start();
		Play.Wait(1);
		Play.Tap(Play.Find("School"));
		Play.Wait(1.5f);
		Play.Tap(Play.Find("Tile1"));
		string Out = Play.Printed(() => { Play.TapAt(512, 384); Play.Wait(2); });
		// LevelNumber is zero-based, so Tile1 gives 0.
		Assert.Equal(0, M.LevelData.LevelNumber);
		// The fanfare must print before the school music: InRange requires its index from 0 up to
		// the music's, so a missing fanfare, at index -1, fails too.
		Assert.InRange(Out.IndexOf("[sound] Stinger_LevelStartFanfare"), 0, Out.IndexOf("[sound] Music_School"));
		Assert.NotEmpty(M.LevelData.Blocks);
		Assert.NotEmpty(M.LevelData.Germs);
		Assert.Equal(M.LevelData.Janitors[0], M.TheSlingShot.CurrentlyHolding);
		foreach(string Name in new[] { "OptionsButton", "SoundButton", "HelpButton", "FENLERELButton", "IAPButton",
			"scrubberbutton", "sprayButton", "ScoreBar", "HighScorebanner", "Background", "Floor" })
		{
			// Each HUD part may be a scene object or a pooled copy, so both names are tried.
			Assert.NotNull(Play.Find(Name) ?? Play.Find(Name + "(Clone)"));
		}
	}

	[Fact]
	public void ADragLaunchesTheJanitorAndTheNextHopsOn()
	{
		Level();
		Transform Next = M.LevelData.Janitors[1].transform;
		float X = Next.position.x;
		BaseJanitor J = Launch(-60, -40);
		// The hop starts where the janitor stands.
		Host.Frame();
		// One frame after the launch the next janitor may have moved at most 0.1 to the right.
		Assert.InRange(Next.position.x - X, 0f, 0.1f);
		Assert.Equal(JanitorState.FLYING, J.State);
		Assert.True(J.Body.velocity.x > 0 && J.Body.velocity.y > 0);
		Assert.Equal(J.transform, CameraControl.Instance.Target);
		Play.Wait(0.3f);
		// After 0.3 s of flight, more than one trail particle exists and the first is still
		// active.
		Assert.True(M.TheSlingShot.ParticleStack.Count > 1 && M.TheSlingShot.ParticleStack[0].activeSelf);
		Play.Wait(0.8f);
		// About 1.1 s after the launch the second janitor is on the sling.
		Assert.Equal(M.LevelData.Janitors[1], M.TheSlingShot.CurrentlyHolding);
	}

	[Fact]
	public void ThePullStopsAt1_2AndTheLaunchSpeedGrowsWithIt()
	{
		Level();
		BaseJanitor J = M.TheSlingShot.CurrentlyHolding;
		Vector3 P = Play.ScreenOf(J.gameObject);
		Host.Press(P.x, P.y);
		Host.Frame();
		Host.Move(P.x - 200, P.y - 100);
		Host.Frame();
		// A pull of about 224 pixels is far past the limit, so the janitor's distance from the
		// sling position is held at 1.2.
		Assert.Equal(1.2f, (SlingShot.SlingPositionFromOrigin - J.Position).magnitude, 3);
		float D = (SlingShot.SlingPositionFromOrigin - (Vector2)J.transform.position).magnitude;
		Host.Release();
		Host.Frame();
		// With D at 1.2 the expected speed is 6.7 × 1.2 + 1.17 × 1.44 = 8.04 + 1.6848 = 9.7248.
		Assert.Equal(6.7f * D + 1.17f * D * D, J.Body.velocity.magnitude, 3);
	}

	[Theory]
	[InlineData(typeof(RedJanitor), 2.6f, 6f)]
	[InlineData(typeof(BlueJanitor), 6f, 2f)]
	[InlineData(typeof(YellowJanitor), 1f, 8f)]
	[InlineData(typeof(GreenJanitor), 2f, 6f)]
	[InlineData(typeof(PinkJanitor), 0f, 1f)]
	public void EachColourFliesWithItsDamageAndMass(Type Colour, float Damage, float Mass)
	{
		Level(Starting(Colour));
		BaseJanitor J = Launch(-60, -40);
		// The values are read right after the launch, so they are the ones the colour flies with,
		// for example damage 2.6 and mass 6 for red.
		Assert.Equal(Damage, J.Damage);
		Assert.Equal(Mass, J.Body.mass);
	}

	[Fact]
	public void AHitBreaksABlockAndTheBarsShowTheScoreAndTheBest()
	{
		Level(null, 1234);
		Launch(-60, -20);
		// The loop runs at most 180 frames, until the first points arrive, and one more frame runs
		// before the bars are read.
		for(int i = 0; i < 180 && M.CurrentScore == 0; i++) { Host.Frame(); }
		Host.Frame();
		Assert.True(M.LevelData.Blocks.Count < 3);
		// The score bar shows the score with comma thousands separators in the invariant culture,
		// and the banner shows the best passed to Level, 1234 as 1,234.
		Assert.Equal(M.CurrentScore.ToString("#,0", CultureInfo.InvariantCulture), Play.Find("ScoreBar(Clone)").GetComponentInChildren<tk2dTextMesh>().text);
		Assert.Equal("1,234", Play.Find("HighScorebanner(Clone)").GetComponentInChildren<tk2dTextMesh>().text);
	}

	[Fact]
	public void ABlockShowsItsDamageStagesAndPaysAtEachAndAtItsBreak()
	{
		Level();
		// Mat 3 is the material the dynamite test looks for; a lower one avoids that block.
		BlocksData B = M.LevelData.Blocks.Find(X => X.Mat < 3);
		// One stage pays the block's area times its rate, for example 2 × 1 × 10 = 20, at each
		// damage stage and again at the break.
		int Pay = B.width * B.height * B.ScoreRate, Paid = 0;
		foreach(string Stage in new[] { "75_", "25_", null })
		{
			// Each hit takes 40 % of MaxHP: 60 % is left after the first hit with a 75_ sprite, 20
			// % after the second with a 25_ sprite, and the third breaks the block.
			B.Info.DamageReceiver(B.MaxHP * 0.4f);
			Host.Frame();
			// The expected score grows by one Pay per hit, so three hits expect 3 × Pay.
			Assert.Equal(Paid += Pay, M.CurrentScore);
			if(Stage != null) { Assert.Contains(Stage, B.Graphics.CurrentSprite.name); }
		}
		Assert.DoesNotContain(B, M.LevelData.Blocks);
	}

	[Fact]
	public void ABlockOutOfThePlayAreaScoresAsBroken()
	{
		Level();
		BlocksData B = M.LevelData.Blocks[1];
		// At x 11.5 the block is out of the play area, and one frame later it has paid its full
		// area score and left the list.
		B.transform.position = new Vector3(11.5f, 0f, 0f);
		Host.Frame();
		Assert.Equal(B.width * B.height * B.ScoreRate, M.CurrentScore);
		Assert.DoesNotContain(B, M.LevelData.Blocks);
	}

	[Fact]
	public void AMovableBlockKeepsABackwardSpin()
	{
		Level();
		BlocksData B = M.LevelData.Blocks.Find(X => !X.Unmovable);
		B.Body.angularVelocity = -2f;
		Host.Frame();
		// A spin of -2 must still be faster than -1 after a frame.
		Assert.True(B.Body.angularVelocity < -1f);
	}

	[Fact]
	public void BrokenDynamitePushesWhatIsNear()
	{
		Level(E => E.Blocks.Exists(B => B.Mat == 3));
		BlocksData D = M.LevelData.Blocks.Find(B => B.Mat == 3);
		Vector2 At = D.transform.position;
		// Near is any other block within 2.5 of the dynamite.
		BlocksData Near = M.LevelData.Blocks.Find(B => B != D && ((Vector2)B.transform.position - At).magnitude < 2.5f);
		D.Info.DamageReceiver(100f);
		Host.Frame();
		Host.Frame();
		// The dot product of Near's velocity with its offset from the blast point must exceed 1,
		// so it moves away from the dynamite.
		Assert.True(Vector2.Dot(Near.Body.velocity, (Vector2)Near.transform.position - At) > 1f);
	}

	[Fact]
	public void AGermHitByAJanitorDiesWithItsPoints()
	{
		Level(GermOnTheFloor);
		GermsData G = M.LevelData.Germs.Find(X => X.transform.position.y < -3f);
		BaseJanitor J = Launch(-60, -40);
		// The janitor is placed 1 above the germ and 0.2 to the side, then sent downward, so the
		// hit does not depend on the launch path.
		J.transform.position = G.transform.position + new Vector3(0.2f, 1f, 0f);
		J.Body.velocity = new Vector2(0f, -1f);
		Play.Wait(0.5f);
		Assert.DoesNotContain(G, M.LevelData.Germs);
		Assert.Equal(500, M.CurrentScore);
	}

	[Fact]
	public void AJanitorAtRestFor2sIsRemoved()
	{
		Level();
		// Pulling straight up sends the janitor down near the sling; by 1 s it has come to rest,
		// and by 3.5 s in all it has been destroyed.
		BaseJanitor J = Launch(0, 40);
		Play.Wait(1);
		// Unity's == keeps J != null true until the janitor is destroyed.
		Assert.True(J != null && J.State == JanitorState.AFTER_IMPACT);
		Play.Wait(2.5f);
		Assert.True(J == null);
		Assert.Single(M.LevelData.Janitors);
	}

	[Fact]
	public void ATapInFlightSplitsTheBlueJanitorIntoThree()
	{
		Level(Starting(typeof(BlueJanitor)));
		Launch(-60, -40);
		Play.Wait(0.2f);
		TapTheSky();
		// Counted right after the tap, three BlueJanitor objects must be in FLYING, the split
		// copies included.
		Assert.Equal(3, Array.FindAll(UnityEngine.Object.FindObjectsOfType<BlueJanitor>(), B => B.State == JanitorState.FLYING).Length);
	}

	[Fact]
	public void ATapTurnsTheGreenJanitorIntoABoomerang()
	{
		Level(Starting(typeof(GreenJanitor)));
		BaseJanitor J = Launch(-60, -40);
		Play.Wait(0.2f);
		TapTheSky();
		Play.Wait(0.6f);
		// 0.6 s after the tap the horizontal velocity has turned negative, so the janitor is
		// heading back.
		Assert.True(J.Body.velocity.x < 0);
	}

	[Fact]
	public void ATapMakesTheYellowJanitorBlitz()
	{
		Level(Starting(typeof(YellowJanitor)));
		BaseJanitor J = Launch(-60, -40);
		Play.Wait(0.2f);
		TapTheSky();
		// The blitz sets the speed to 12 and the mass to 10000.
		Assert.Equal(12f, J.Body.velocity.magnitude, 3);
		Assert.Equal(10000f, J.Body.mass);
		// The first contact, here the floor, ends the blitz; later ones leave the mass.
		J.Body.velocity = new Vector2(0f, -12f);
		// Frames run until the janitor leaves FLYING, at most 300 of them, so a janitor that never
		// lands cannot hang the test.
		for(int i = 0; i < 300 && J.State == JanitorState.FLYING; i++) { Host.Frame(); }
		Play.Wait(0.3f);
		// After the blitz the mass is 10, not the 8 the yellow janitor flew with before the tap.
		Assert.Equal(10f, J.Body.mass, 3);
	}

	[Fact]
	public void ATapOnAButtonFiresNoSpecialAndTheSponsorOpensItsPage()
	{
		Level(Starting(typeof(BlueJanitor)));
		Launch(-60, -40);
		Play.Wait(0.2f);
		// The sponsor button is tapped mid-flight; the printed [url] line shows that its page was
		// opened.
		string Out = Play.Printed(() => Play.Tap(Play.Find("FENLERELButton(Clone)")));
		Assert.Contains("[url] http://www.sponsor-association.example", Out);
		// The janitor count stays 2, so the tap added no split copies.
		Assert.Equal(2, M.LevelData.Janitors.Count);
	}

	[Fact]
	public void TheScrubberShowsItsHelperOnceThenShakesTheBlocksFor2s()
	{
		Level();
		// Kept immune, so that the shaking cannot end the level meanwhile.
		M.LevelData.Germs.ForEach(G => G.InvulnerableTime = 9f);
		Play.Tap(Play.Find("scrubberbutton(Clone)"));
		PowerHelperScreen Helper = UnityEngine.Object.FindObjectOfType<PowerHelperScreen>();
		// On its first use the scrubber opens the helper screen, whose Origin is 1.
		Assert.Equal(1, Helper.Origin);
		Play.Tap(Helper.BackButton);
		Play.TapAt(512, 384);
		// The saved count is already 0 right after use, read straight from ES2 rather than from
		// AllUserData.
		Assert.Equal(0, ES2.Load<int>("ScrubberCount"));
		Play.Wait(1.9f);
		// The shake lasts 2 s: it is still on at 1.9 s and off by 2.1 s.
		Assert.True(M.DoingScrubber);
		Play.Wait(0.2f);
		Assert.False(M.DoingScrubber);
		Play.Tap(Play.Find("scrubberbutton(Clone)"));
		// With no scrubber left, the tap leaves the HUD as it was.
		Assert.NotNull(Play.Find("OptionsButton(Clone)"));
		AllUserData.AddScrubber();
		Play.Tap(Play.Find("scrubberbutton(Clone)"));
		// With a scrubber again, the tap goes straight to the ScrubberClickListener; the helper is
		// shown only once.
		Assert.NotNull(UnityEngine.Object.FindObjectOfType<ScrubberClickListener>());
	}

	[Fact]
	public void TheSprayHitsTheTappedGermASecondLater()
	{
		Level(GermOnTheFloor);
		GermsData G = M.LevelData.Germs.Find(X => X.transform.position.y < -3f);
		GameObject Button = Play.Find("sprayButton(Clone)");
		Play.Tap(Button);
		Play.Tap(UnityEngine.Object.FindObjectOfType<PowerHelperScreen>().BackButton);
		Play.Tap(G.gameObject);
		Play.Wait(0.9f);
		// The germ survives 0.9 s after the tap on it and is gone by 1.1 s.
		Assert.Contains(G, M.LevelData.Germs);
		Play.Wait(0.2f);
		Assert.DoesNotContain(G, M.LevelData.Germs);
		// With the one spray spent, the button's number sprite reads PowerUp_0, and a further tap
		// opens neither the helper nor the listener.
		Assert.Equal("PowerUp_0", Button.GetComponent<SprayButtonNumberDisplay>().Number.CurrentSprite.name);
		Play.Tap(Button);
		Assert.Null(UnityEngine.Object.FindObjectOfType<PowerHelperScreen>());
		Assert.Null(UnityEngine.Object.FindObjectOfType<SprayClickListener>());
	}

	[Fact]
	public void BackingOutOfTheSprayLeavesTheSpecialsFiring()
	{
		Level(Starting(typeof(YellowJanitor)));
		Play.Tap(Play.Find("sprayButton(Clone)"));
		Play.Tap(UnityEngine.Object.FindObjectOfType<PowerHelperScreen>().BackButton);
		// After backing out of both the helper and the listener, the yellow janitor's blitz speed
		// of 12 shows that specials still fire.
		Play.Tap(UnityEngine.Object.FindObjectOfType<SprayClickListener>().BackButton);
		BaseJanitor J = Launch(-60, -40);
		Play.Wait(0.2f);
		TapTheSky();
		Assert.Equal(12f, J.Body.velocity.magnitude, 3);
	}

	[Fact]
	public void TheSprayReachesOnlyBodiesWithin1_2()
	{
		Level(GermOnTheFloor);
		GermsData G = M.LevelData.Germs.Find(X => X.transform.position.y < -3f);
		// Edge is the germ's left edge, its collider centre less the radius 0.375 the test
		// assumes; sprays 1.3 and 1.1 to its left fall just outside and just inside the 1.2 reach.
		Vector2 Edge = G.GetComponent<CircleCollider2D>().bounds.center - new Vector3(0.375f, 0f, 0f);
		M.DoSpray(Edge - new Vector2(1.3f, 0f));
		// Each spray is given 1.1 s, longer than its one-second delay.
		Play.Wait(1.1f);
		Assert.Contains(G, M.LevelData.Germs);
		M.DoSpray(Edge - new Vector2(1.1f, 0f));
		Play.Wait(1.1f);
		Assert.DoesNotContain(G, M.LevelData.Germs);
	}

	[Fact]
	public void TheLevelIsPausedWhileInOptions()
	{
		Level();
		BaseJanitor J = Launch(-60, -40);
		// The state is set directly, and after one frame time is stopped, so the flying janitor
		// stays where it was for the next 0.5 s.
		M.TheGameState = GameState.IN_OPTIONS;
		Host.Frame();
		Vector3 At = J.transform.position;
		Play.Wait(0.5f);
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(At, J.transform.position);
	}

	[Fact]
	public void TheSoundButtonMutesAndAMutedLevelStillEnds()
	{
		Level();
		GameObject Button = Play.Find("SoundButton(Clone)");
		string Out = Play.Printed(() =>
		{
			Play.Tap(Button);
			// Muting switches the button to its no-sound sprite.
			Assert.Equal("GamePlayNoSound_button", Button.GetComponent<tk2dSprite>().CurrentSprite.name);
			Launch(-60, -20);
			// The flatter shot must clear the level within 4 s, with no [sound] line printed
			// throughout.
			Play.Wait(4);
		});
		Assert.True(SoundManager.IsMuted());
		Assert.DoesNotContain("[sound]", Out);
		Assert.Equal(GameState.GAME_WON, M.TheGameState);
		// The win shows through an active item in the WinScreen pool, even though sound stayed
		// muted.
		Assert.Contains(RuePool.UniqueInstance.Pools[(int)PoolTag.WinScreen].Items, N => N.gameObject.activeSelf);
	}
}
