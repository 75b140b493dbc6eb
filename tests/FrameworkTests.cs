/*
 * Exercises the shared framework that the game screens rest on; each test that touches game state
 * first calls Play.Start. The pool tests create objects by tag and run Host.Frame before counting
 * Pool.Items, because trims, flushes and destroys are checked only after a frame has run. The
 * globals, math and user-data tests call static helpers and compare the values they return, and
 * the save test starts twice on one directory to see progress carried over. The touch and sound
 * tests hook static events or callbacks, drive them through Play and check what arrived, and in
 * what order.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// The framework the screens rest on, as StartAJGame joins it: RuePool, RueGlobal, RueMath,
/// AllUserData with ES2, EasyTouch and AJSound.
/// </summary>
public class FrameworkTests
{
	[Fact]
	public void PoolCreateFormsPlaceNameAndReuse()
	{
		Play.Start();
		// The returned object sits at z 0 and is named after the tag followed by digits, for
		// example Holder3.
		GameObject Named = RuePool.CreateUnnamed(PoolTag.Holder, 1f, 2f);
		Assert.Equal(new Vector3(1f, 2f, 0f), Named.transform.position);
		Assert.Matches("^Holder[0-9]+$", Named.name);
		// The 90-degree z rotation is read back through eulerAngles, which reports angles in
		// 0..360, and compared to three decimals.
		GameObject Unnamed = RuePool.Create(PoolTag.Holder, new Vector3(3f, 0f, 0f), Quaternion.Euler(0f, 0f, 90f));
		Assert.DoesNotMatch("^Holder[0-9]+$", Unnamed.name);
		Assert.Equal(90f, Unnamed.transform.rotation.eulerAngles.z, 3);
		Transform Parent = new GameObject("Parent").transform;
		GameObject Child = RuePool.CreateWithParent(PoolTag.Holder, Parent, 5f, 5f);
		Assert.Same(Parent, Child.transform.parent);
		Unnamed.SetActive(false);
		// The deactivated item is free again, so the next Create of the same tag must hand back
		// that same object, moved to the parent's position, rather than a new one.
		Assert.Same(Unnamed, RuePool.Create(PoolTag.Holder, Parent));
		Assert.Equal(Parent.position, Unnamed.transform.position);
	}

	[Fact]
	public void PoolFlushTrimEmptyDeactivateAndDestroyItem()
	{
		Play.Start();
		// Pools is indexed by the tag's integer value, so this is the pool that every Holder
		// Create below draws from.
		RueSinglePool Pool = RuePool.UniqueInstance.Pools[(int)PoolTag.Holder];
		GameObject A = RuePool.Create(PoolTag.Holder), B = RuePool.Create(PoolTag.Holder), C = RuePool.Create(PoolTag.Holder);
		RuePool.DeactivateAll();
		Assert.False(A.activeSelf || B.activeSelf || C.activeSelf);
		RuePool.TrimPool(PoolTag.Holder, 1);
		// The trim to one item is counted only after a frame has run.
		Host.Frame();
		Assert.Single(Pool.Items);
		RuePool.EmptyAllPools();
		Host.Frame();
		Assert.Empty(Pool.Items);
		GameObject D = RuePool.Create(PoolTag.Holder);
		RuePool.DestroyItem(D);
		// DestroyItem flags the node at once, but the object compares equal to null, through
		// Unity's == on destroyed objects, only after the next frame.
		Assert.True(D.GetComponent<RuePoolNode>().Destroyed);
		Host.Frame();
		Assert.True(D == null);
		Assert.Empty(Pool.Items);
		RuePool.Create(PoolTag.Holder);
		RuePool.FlushPool(PoolTag.Holder);
		Host.Frame();
		Assert.Empty(Pool.Items);
	}

	[Fact]
	public void GlobalsKeepEachKindAndNoneDoesNothing()
	{
		Play.Start();
		RueGlobal.SetValue(GlobalIntTag.CurrentlyPlayingLevel, 7);
		RueGlobal.SetValue(GlobalIntTag.CurrentPlayingStage, 2);
		Assert.Equal(7, RueGlobal.GetValue(GlobalIntTag.CurrentlyPlayingLevel));
		Assert.Equal(2, RueGlobal.GetValue(GlobalIntTag.CurrentPlayingStage));
		// Each NONE tag ignores the set, and its get returns the default of its kind.
		RueGlobal.SetValue(GlobalIntTag.NONE, 5);
		RueGlobal.SetValue(GlobalBoolTag.NONE, true);
		RueGlobal.SetValue(GlobalFloatTag.NONE, 1f);
		RueGlobal.SetValue(GlobalStringTag.NONE, "x");
		Assert.Equal(0, RueGlobal.GetValue(GlobalIntTag.NONE));
		Assert.False(RueGlobal.GetValue(GlobalBoolTag.NONE));
		Assert.Equal(0f, RueGlobal.GetValue(GlobalFloatTag.NONE));
		Assert.Equal(string.Empty, RueGlobal.GetValue(GlobalStringTag.NONE));
		RueGlobal.UniqueInstance.Booleans.Add(new GlobalBool());
		RueGlobal.UniqueInstance.Floats.Add(new GlobalFloat());
		RueGlobal.UniqueInstance.Strings.Add(new GlobalString());
		// Tag 1 of the bool, float and string kinds is used only after an entry has been added to
		// that kind's list.
		RueGlobal.SetValue((GlobalBoolTag)1, true);
		RueGlobal.SetValue((GlobalFloatTag)1, 2.5f);
		RueGlobal.SetValue((GlobalStringTag)1, "s");
		Assert.True(RueGlobal.GetValue((GlobalBoolTag)1));
		Assert.Equal(2.5f, RueGlobal.GetValue((GlobalFloatTag)1));
		Assert.Equal("s", RueGlobal.GetValue((GlobalStringTag)1));
	}

	[Fact]
	public void MathBoundsClampsEndsAndThreePoints()
	{
		// No draw in 200 may give 2, so the upper bound is excluded.
		for(int i = 0; i < 200; i++) { Assert.InRange(RueMath.RandomRange(0, 2), 0, 1); }
		// Lerp clamps t: 2 gives the end value 10, and -1 gives the start value on vectors.
		Assert.Equal(10f, RueMath.Lerp(0f, 10f, 2f));
		Assert.Equal(Vector2.zero, RueMath.Lerp(Vector2.zero, Vector2.one, -1f));
		// LerpSmoothBounce lands exactly on 4 at t 1 but overshoots above 4 at 0.8.
		Assert.Equal(4f, RueMath.LerpSmoothBounce(0f, 4f, 1f));
		Assert.True(RueMath.LerpSmoothBounce(0f, 4f, 0.8f) > 4f);
		Vector2 A = new Vector2(0, 0), B = new Vector2(1, 3), C = new Vector2(2, 0), R = Vector2.zero;
		// Assert.Equal goes through Vector2.Equals, which is exact, so t 0, 0.5 and 1 must hit A,
		// the middle point B and C exactly, not just closely.
		RueMath.MultiPointInterpolation(ref R, 0f, A, B, C);
		Assert.Equal(A, R);
		RueMath.MultiPointInterpolation(ref R, 0.5f, A, B, C);
		Assert.Equal(B, R);
		RueMath.MultiPointInterpolation(ref R, 1f, A, B, C);
		Assert.Equal(C, R);
	}

	[Fact]
	public void UserDataSpendsAddsUnlocksAndKeepsBests()
	{
		Play.Start();
		// The only spray is spent by the first call; the second finds none, returns false and
		// leaves the count at 0.
		Assert.True(AllUserData.UseSpray());
		Assert.False(AllUserData.UseSpray());
		Assert.Equal(0, AllUserData.SprayCount);
		// A fresh start holds one scrubber, so adding one gives 2.
		AllUserData.AddScrubber();
		Assert.Equal(2, AllUserData.ScrubberCount);
		AllUserData.UnlockNextLevel(0);
		// Unlocking from level 0 twice leaves 2 levels unlocked, not 3.
		AllUserData.UnlockNextLevel(0);
		Assert.Equal(2, AllUserData.UnlockedLevels);
		// 900 is a new best; 800 is not, yet its 3 plungers still replace the 2 on level 0, so
		// plungers total 3 + 1 = 4 and scores 900 + 400 = 1300.
		Assert.True(AllUserData.PassScore(900, 2, 0));
		Assert.False(AllUserData.PassScore(800, 3, 0));
		Assert.Equal(900, AllUserData.GetCurrentMaxScore(0));
		AllUserData.PassScore(400, 1, 1);
		Assert.Equal(1300, AllUserData.GetAllScoresAdded());
		Assert.Equal(4, AllUserData.GetPlungerCountFromTo(0, 10));
		Assert.Equal(900, AllUserData.GetMaxScoreOfLevelsBetween(0, 10));
	}

	[Fact]
	public void ProgressSavedIsLoadedByTheNextStartAndNoSaveKeepsDefaults()
	{
		// A fresh temporary directory holds no save, so the first start shows the defaults.
		string Dir = System.IO.Directory.CreateTempSubdirectory().FullName;
		Play.Start(Dir);
		Assert.Equal(1, AllUserData.UnlockedLevels);
		Assert.Equal(1, AllUserData.ScrubberCount);
		AllUserData.UnlockNextLevel(0);
		AllUserData.PassScore(700, 3, 0);
		AllUserData.UseScrubber();
		// Starting again on the same directory must load what the first run left: the unlock, the
		// best of 700 with 3 plungers, and the spent scrubber.
		Play.Start(Dir);
		Assert.Equal(2, AllUserData.UnlockedLevels);
		Assert.Equal(700, AllUserData.MaxScoreForLevels[0]);
		Assert.Equal(3, AllUserData.PlungerCountForLevels[0]);
		Assert.Equal(0, AllUserData.ScrubberCount);
	}

	[Fact]
	public void TouchTellsTapDragAndSwipeApartAndPicksThroughTheGUICamera()
	{
		Play.Start();
		GameObject Button = new GameObject("Button");
		// The button sits on the GUI layer with a 2D collider, so a tap can pick it through the
		// GUI camera.
		Button.layer = LayerMask.NameToLayer("GUI");
		Button.transform.position = new Vector3(1f, 1f, 0f);
		Button.AddComponent<BoxCollider2D>();
		List<string> Seen = new List<string>();
		GameObject Picked = null;
		EasyTouch.SimpleTapHandler Tap = G => { Seen.Add("tap"); Picked = G.pickObject; };
		EasyTouch.DragEndHandler DragEnd = G => Seen.Add("drag");
		EasyTouch.SwipeHandler Swipe = G => Seen.Add("swipe " + G.swipe);
		EasyTouch.On_SimpleTap += Tap;
		EasyTouch.On_DragEnd += DragEnd;
		EasyTouch.On_Swipe += Swipe;
		try
		{
			// Screen point 612, 484 is expected to land on the button at world 1, 1; the 88-pixel
			// drag from there must end as a drag, and the 100-pixel leftward move as a Left swipe.
			Play.TapAt(612f, 484f);
			Play.Drag(612f, 484f, 700f, 484f);
			Play.Drag(200f, 200f, 100f, 200f);
		}
		finally
		{
			// The events are static, so the handlers are removed even when a gesture throws;
			// otherwise they would keep firing in later tests.
			EasyTouch.On_SimpleTap -= Tap;
			EasyTouch.On_DragEnd -= DragEnd;
			EasyTouch.On_Swipe -= Swipe;
		}
		Assert.Same(Button, Picked);
		Assert.Equal(new[] { "tap", "drag", "swipe Left" }, Seen);
	}

	[Fact]
	public void SoundEndCallbackArrivesAlsoWhenMuted()
	{
		Play.Start();
		int Ended = 0;
		// One sound starts unmuted and one after Mute; neither end callback may arrive by 0.5 s,
		// and both must have arrived by 1.5 s.
		AJSound.PlaySound(AJSoundTag.Stinger_SuccessFanfare, () => Ended++);
		SoundManager.Mute();
		AJSound.PlaySound(AJSoundTag.Stinger_FailureStinger, () => Ended++);
		Play.Wait(0.5f);
		Assert.Equal(0, Ended);
		Play.Wait(1f);
		SoundManager.Mute();
		Assert.Equal(2, Ended);
	}
}
