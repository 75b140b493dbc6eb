using UnityEngine;

/// <summary>
/// Bring Up IAP menu button
/// </summary>
public class IAPButton : MonoBehaviour
{
	/// <summary>
	/// The anchor for this gameobject (for speed)
	/// </summary>
	GameObject Self;

	/// <summary>
	/// Raises the enable event.
	/// </summary>
	void OnEnable() {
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
		// The shop button stays inactive after a win or loss; opening the shop releases the
		// in-game GUI.
		if (gesture.pickObject != null & gesture.pickObject == Self){
			if(GamePlayManager.Instance.TheGameState == GameState.GAME_WON || GamePlayManager.Instance.TheGameState == GameState.GAME_LOST){
				return;
			}
			RuePool.Create(PoolTag.IAPMenu);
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
