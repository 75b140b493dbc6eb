using UnityEngine;

/// <summary>
/// Mutes/Unmutes the sound of the game
/// </summary>
public class SoundButton : MonoBehaviour
{
	/// <summary>
	/// The anchor for this gameobject (for speed)
	/// </summary>
	GameObject Self;

	/// <summary>
	/// The sprite that handles the color change
	/// </summary>
	public tk2dSprite ButtonSprite;

	/// <summary>
	/// Raises the enable event.
	/// </summary>
	void OnEnable() {
		Self = gameObject;
		#region Subscibe Tap Event
		EasyTouch.On_SimpleTap += EasyTouch_On_SimpleTap;
		#endregion
		if(SoundManager.IsMuted()){
			ButtonSprite.SetSprite("GamePlayNoSound_button");
		}else{
			ButtonSprite.SetSprite("GamePlaySound_button");
		}
	}

	/// <summary>
	/// Handles the simple tap event
	/// </summary>
	/// <param name="gesture">The gesture.</param>
	void EasyTouch_On_SimpleTap(Gesture gesture){
		// Mute is called on every tap and the sprite is then set from the state read back, so the
		// icon always matches the real mute state.
		if (gesture.pickObject != null & gesture.pickObject == Self){
			SoundManager.Mute();
			if(SoundManager.IsMuted()){
				ButtonSprite.SetSprite("GamePlayNoSound_button");
			}else{
				ButtonSprite.SetSprite("GamePlaySound_button");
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
}
