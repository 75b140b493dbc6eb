using UnityEngine;

/// <summary>
/// Bring up the help menu, and lock the users out of the menu
/// </summary>
public class HelpButton : MonoBehaviour
{
	/// <summary>
	/// The anchor for this gameobject (for speed)
	/// </summary>
	GameObject Self;

	/// <summary>
	/// Raises the enable event.
	/// </summary>
	void OnEnable() {
		// Hides the GUI when shown and chooses the help screen that matches the janitor in the
		// slingshot.
		Self = gameObject;
		#region Subscibe Tap Event
		EasyTouch.On_SimpleTap += EasyTouch_On_SimpleTap;
		#endregion
	}

	/// <summary>
	/// Handles the simple tap event
	/// </summary>
	/// <param name="gesture">The gesture.</param>
	void EasyTouch_On_SimpleTap(Gesture gesture){
		// The & operator checks both sides; the null check does not guard the comparison here.
		if (gesture.pickObject != null & gesture.pickObject == Self){
			if(GamePlayManager.Instance.TheGameState == GameState.GAME_WON || GamePlayManager.Instance.TheGameState == GameState.GAME_LOST){
				return;
			}
			if(GamePlayManager.Instance.TheSlingShot.CurrentlyHolding != null){
				switch(GamePlayManager.Instance.TheSlingShot.CurrentlyHolding.JanType){
				case JanitorType.BLUE:
					RuePool.Create(PoolTag.HelpScreenBlue);
					break;
				case JanitorType.GREEN:
					RuePool.Create(PoolTag.HelpScreenGreen);
					break;
				case JanitorType.RED:
					RuePool.Create(PoolTag.HelpScreenRed);
					break;
				case JanitorType.YELLOW:
					RuePool.Create(PoolTag.HelpScreenYellow);
					break;
				}
			}else{
				// With no janitor held, the red help screen is shown.
				RuePool.Create(PoolTag.HelpScreenRed);
			}
			// The help screen brings the GUI back when it closes, so the buttons are released
			// here.
			GamePlayManager.Instance.ReleaseAllGUI();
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
}
