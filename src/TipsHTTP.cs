/*
 * Shows a random tip sprite while enabled and opens a web page chosen by that sprite's id when the
 * sprite itself is tapped. Tap handling runs only between OnEnable and OnDisable.
 */
using UnityEngine;

public class TipsHTTP : MonoBehaviour 
{
	//--------------//
	// PUBLIC Units //
	//--------------//
	
	//Public State
	public tk2dSprite TipsSprite;

	//--------------//
	// Init Methods //
	//--------------//
	private void OnEnable() 
	{
		TipsSprite = GetComponent<tk2dSprite>();
		
		// Picks the tip at random each time the object is enabled.
		TipsSprite.SetSprite(RueMath.RandomRange(0, 19));
		
	
		EasyTouch.On_SimpleTap += EasyTouch_On_SimpleTap;
	}
	
	private void EasyTouch_On_SimpleTap (Gesture gesture)
	{	
		// Ignores taps that land on nothing or on other objects.
		if(gesture.pickObject != null && gesture.pickObject == this.gameObject)
		{
		 	// Sprite 8 opens one page, sprites 4, 14 and 15 a second, and any other id a third.
		 	switch(TipsSprite.spriteId) 
			{
				case 8:
					 Application.OpenURL("http://www.cleaning-association.example/valuegraphic");
				break;
				case 14:
				case 15:
				case 4:
					 Application.OpenURL("http://www.cleaning-association.example/cleaningtips");
				break;
				default:
					 Application.OpenURL("http://www.cleaning-association.example/valuetips");
				break;
			}
		}
	}

	void OnDisable()
	{
	
		// Detaches the handler so a disabled tip no longer reacts to taps.
		EasyTouch.On_SimpleTap -= EasyTouch_On_SimpleTap;
	}
	
	
}
