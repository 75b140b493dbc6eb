using UnityEngine;

/// <summary>
/// Bring up the options screen
/// </summary>
public class OptionsButton : MonoBehaviour
{
	/// <summary>
	/// Raises the enable event.
	/// </summary>
	void OnEnable() {
		#region Subscibe Tap Event
		EasyTouch.On_SimpleTap += EasyTouch_On_SimpleTap;
		#endregion
	}

	/// <summary>
	/// Handles the simple tap event
	/// </summary>
	/// <param name="gesture">The gesture.</param>
	void EasyTouch_On_SimpleTap(Gesture gesture){
		// The options menu opens only while the level is still in play.
		if (gesture.pickObject != null && gesture.pickObject == gameObject){
			if(GamePlayManager.Instance.TheGameState == GameState.GAME_WON || GamePlayManager.Instance.TheGameState == GameState.GAME_LOST){
				return;
			}
			RuePool.Create(PoolTag.OptionsMenu);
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
