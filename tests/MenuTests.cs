/*
 * Walks the menus as a player would: tapping stage boards, swiping the level select, and sitting
 * through or skipping comics, then checking sprites, positions and globals. One returns the single
 * live instance of a component. OpenLevelSelect waits for the stage page to fade in before it taps
 * the school board, and SwipeLeft drags 500 pixels to the left and then gives the slide a second
 * to finish. The waits encode the fade, slide and comic lengths the screens are expected to keep.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The menus, through StartAJGame and the finger: the stage select page, the level
/// select screen and the comics; then the rules they rest on.
/// </summary>
public class MenuTests
{
	/// <summary>
	/// Unity's FindObjectOfType gives null when no active object of the type exists, which the
	/// tests use to check that a screen has closed.
	/// </summary>
	static T One<T>() where T : Object { return Object.FindObjectOfType<T>(); }

	/// <summary>
	/// Taps the school board once the page has faded in and waits for the level select's slide.
	/// </summary>
	static LevelSelectionDrag OpenLevelSelect()
	{
		Play.Wait(1);
		Play.Tap(Play.Find("School"));
		Play.Wait(1.5f);
		return One<LevelSelectionDrag>();
	}

	static void SwipeLeft() { Play.Drag(800, 200, 300, 200); Play.Wait(1); }

	[Fact]
	public void StartShowsTheStagePageWithTitleMusic()
	{
		Play.Start();
		Play.Wait(1);
		Assert.Equal("Music_TitleScreen", AJSound.Instance.Music.clip.name);
		Assert.True(AJSound.Instance.Music.isPlaying);
		Schoollogic School = Play.Find("School").GetComponent<Schoollogic>();
		// With no plungers won, the board reads 0 of 30 with a best of 0, and an alpha of 1 shows
		// the fade-in has finished.
		Assert.Equal("0/30", School.NumberOfPlungers.text);
		Assert.Equal("0", School.MaxScore.text);
		Assert.True(School.Sprite.color.a >= 1f);
		foreach(string Board in new[] { "Office", "Hospital", "Restaurant" })
		{
			Assert.Equal("StageSelection" + Board + "StageBox_locked", Play.Find(Board).GetComponent<tk2dSprite>().CurrentSprite.name);
		}
	}

	[Fact]
	public void ShiftSlidesThePagesAndABoardOpensItsStage()
	{
		Play.Start();
		Play.Wait(1);
		tk2dSprite Shift = Play.Find("StageShiftButton").GetComponent<tk2dSprite>();
		Transform PageOne = Play.Find("StageSelect01").transform, PageTwo = Play.Find("StageSelect02").transform;
		Play.Tap(Shift.gameObject);
		// The shift button shows its off sprite while the pages slide and returns to normal after
		// 1 s, with page one 10.35 to the left and page two in place.
		Assert.Equal("StageSelectionShiftButton_off", Shift.CurrentSprite.name);
		Play.Wait(1);
		Assert.Equal("StageSelectionShiftButton", Shift.CurrentSprite.name);
		Assert.Equal(-10.35f, PageOne.position.x, 3);
		Assert.Equal(0f, PageTwo.position.x, 3);
		Play.Tap(Shift.gameObject);
		Play.Wait(1);
		Assert.Equal(0f, PageOne.position.x, 3);
		Assert.Equal(10.35f, PageTwo.position.x, 3);
		Play.Tap(Play.Find("School"));
		Play.Wait(0.5f);
		// By 0.5 s after the tap on the school board, the stage page's GoToLevelSelect is gone and
		// the level select is on stage 1.
		Assert.Null(One<GoToLevelSelect>());
		Assert.Equal(1, One<LevelSelectionDrag>().ToState);
	}

	[Fact]
	public void LevelSelectShowsTilesMovesByStageAndGoesBack()
	{
		Play.Start();
		AllUserData.PlungerCountForLevels[0] = 2;
		LevelSelectionDrag Screen = OpenLevelSelect();
		LevelSelectTile Tile = Play.Find("Tile1").GetComponent<LevelSelectTile>();
		// Two plungers on level 0 light two of Tile1's three plunger icons; Tile2 is locked, so
		// its number is hidden.
		Assert.Equal(new[] { 1f, 1f, 1f, 0f }, new[] { Tile.Number.color.a, Tile.FirstPlunger.color.a, Tile.SecondPlunger.color.a, Tile.ThirdPlunger.color.a });
		Assert.Equal(0f, Play.Find("Tile2").GetComponent<LevelSelectTile>().Number.color.a);
		SwipeLeft();
		Assert.Equal(2, Screen.ToState);
		// The section holder moves 12 per stage, so stage 2 sits at -12.
		Assert.Equal(-12f, Screen.SectionHolder.position.x, 3);
		Play.Tap(Play.Find("BackButton"));
		Play.Wait(1);
		Assert.Null(One<LevelSelectionDrag>());
		Assert.Null(LevelSelector.Instance);
		Assert.NotNull(One<GoToLevelSelect>());
	}

	[Fact]
	public void TileOnePlaysTheWholeSchoolComicThenSelectsLevelOne()
	{
		Play.Start();
		OpenLevelSelect();
		Play.Tap(Play.Find("Tile1"));
		FirstStageComic Comic = One<FirstStageComic>();
		Assert.Null(One<LevelSelectionDrag>());
		Play.Wait(13.1f);
		// After 13.1 s the comic has reached state 6 and hidden itself.
		Assert.Equal(6, Comic.State);
		Assert.False(Comic.gameObject.activeSelf);
		Assert.Equal(1, RueGlobal.GetValue(GlobalIntTag.CurrentPlayingStage));
		// CurrentlyPlayingLevel is one-based here, while LevelData.LevelNumber reads 0 for the
		// same level.
		Assert.Equal(1, RueGlobal.GetValue(GlobalIntTag.CurrentlyPlayingLevel));
	}

	[Fact]
	public void LockedBoardsAndTilesIgnoreTaps()
	{
		Play.Start();
		Play.Wait(1);
		Play.Tap(Play.Find("Office"));
		Play.Tap(Play.Find("Restaurant"));
		// The locked Office and Restaurant boards take the taps without selecting anything or
		// opening the level select.
		Assert.False(One<GoToLevelSelect>().SomethingSelected);
		Assert.Null(One<LevelSelectionDrag>());
		OpenLevelSelect();
		Play.Tap(Play.Find("Tile2"));
		// Tile2 is locked on a fresh start, so the tap selects nothing and the screen stays open.
		Assert.False(LevelSelector.Instance.HasSomethingBeenSelected);
		Assert.NotNull(One<LevelSelectionDrag>());
	}

	[Fact]
	public void ABoardIgnoresTapsUntilFadedIn()
	{
		Play.Start();
		Play.Tap(Play.Find("School"));
		// A tap before the fade-in finishes is ignored; after 0.6 s the same tap selects the
		// board.
		Assert.False(One<GoToLevelSelect>().SomethingSelected);
		Play.Wait(0.6f);
		Play.Tap(Play.Find("School"));
		Assert.True(One<GoToLevelSelect>().SomethingSelected);
	}

	[Fact]
	public void TheLevelSelectStaysWithinStagesOneToFour()
	{
		Play.Start();
		LevelSelectionDrag Screen = OpenLevelSelect();
		// A 500-pixel rightward drag on stage 1 would go to stage 0, so the screen stays on 1.
		Play.Drag(192, 504, 692, 504);
		Play.Wait(1);
		Assert.Equal(1, Screen.ToState);
		for(int i = 0; i < 4; i++) { SwipeLeft(); }
		Assert.Equal(4, Screen.ToState);
		// Four swipes from stage 1 would reach 5, but the screen stops at 4, with the holder at
		// -12 × 3 = -36.
		Assert.Equal(-36f, Screen.SectionHolder.position.x, 3);
	}

	[Fact]
	public void ASkippedComicEndsOnce()
	{
		Play.Start();
		OpenLevelSelect();
		Play.Tap(Play.Find("Tile1"));
		FirstStageComic Comic = One<FirstStageComic>();
		Play.TapAt(512, 384);
		Play.TapAt(512, 384);
		// The second tap must not end the comic again: it ends in state 10, with a single
		// LevelSelector and level 1 chosen.
		Assert.Equal(10, Comic.State);
		Assert.False(Comic.gameObject.activeSelf);
		Assert.Single(Object.FindObjectsOfType<LevelSelector>());
		Assert.Equal(1, RueGlobal.GetValue(GlobalIntTag.CurrentlyPlayingLevel));
	}

	[Fact]
	public void AComicFromItsButtonReturnsToTheLevelSelectOnItsStage()
	{
		Play.Start();
		OpenLevelSelect();
		SwipeLeft();
		// 512, 134 is taken as the point of the stage's comic button after the swipe to stage 2.
		Play.TapAt(512, 134);
		SecondStageComic Comic = One<SecondStageComic>();
		Assert.True(Comic.FromComicButton);
		Assert.Null(One<LevelSelectionDrag>());
		Play.Wait(14f);
		Assert.Equal(6, Comic.State);
		LevelSelectionDrag Screen = One<LevelSelectionDrag>();
		Assert.Equal(2, Screen.ToState);
		// A comic opened from its button returns to the level select rather than starting a level,
		// back on stage 2 at -12.
		Assert.Equal(-12f, Screen.SectionHolder.position.x, 3);
	}

	[Fact]
	public void ATileBeyondAStagesFirstSelectsItsLevelAndStage()
	{
		Play.Start();
		// With 40 levels unlocked, Tile12 on stage 2 is open; its tap selects stage 2 and level
		// 12, so level numbers keep counting across stages.
		AllUserData.UnlockedLevels = 40;
		OpenLevelSelect();
		SwipeLeft();
		Play.Tap(Play.Find("Tile12"));
		Assert.True(LevelSelector.Instance.HasSomethingBeenSelected);
		Assert.Equal(2, RueGlobal.GetValue(GlobalIntTag.CurrentPlayingStage));
		Assert.Equal(12, RueGlobal.GetValue(GlobalIntTag.CurrentlyPlayingLevel));
	}
}
