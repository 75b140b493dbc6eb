/*
 * Waits for one tap after the scrubber is chosen. The back button restores the GUI without using
 * anything; any other tap, even one that picks nothing, runs the scrubber, consumes a use,
 * restores the GUI and destroys this listener.
 */
using UnityEngine;
using P31;

public class ScrubberClickListener : MonoBehaviour {

	public GameObject BackButton;

	void OnEnable()
	{
		EasyTouch.On_SimpleTap += EasyTouch_On_SimpleTap;
	}
	
	void EasyTouch_On_SimpleTap (Gesture gesture)
	{
		if(gesture.pickObject == BackButton)
		{
			Cancel();
		}
		else
		{
			Clicked();
		}
	}

	private void Clicked()
	{
		GamePlayManager.Instance.DoScrubber();
		AllUserData.UseScrubber();
		GamePlayManager.Instance.CreateAllGUI();
		Destroy(gameObject);
	}

	private void Cancel()
	{
		GamePlayManager.Instance.CreateAllGUI();
		Destroy(gameObject);
	}
	
	void OnDisable()
	{
		EasyTouch.On_SimpleTap -= EasyTouch_On_SimpleTap;
	}
}
