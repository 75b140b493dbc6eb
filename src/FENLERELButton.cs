using UnityEngine;

/// <summary>
/// Opens the FENLEREL website
/// </summary>
public class FENLERELButton : MonoBehaviour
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
		// Opens the sponsor page in the system browser; it does not check the game state.
		if (gesture.pickObject != null & gesture.pickObject == Self){
			Application.OpenURL("http://www.sponsor-association.example");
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
