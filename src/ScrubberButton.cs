/*
 * Starts the scrubber power when this button is tapped, but only if a scrubber use is available
 * and the game is neither won nor lost. The first use saves HasUsedScrubberBefore and shows the
 * helper screen with Origin 1; later uses open the scrubber listener directly.
 */
using UnityEngine;
using P31;

public class ScrubberButton : MonoBehaviour {
	
	void OnEnable()
	{
		EasyTouch.On_SimpleTap += EasyTouch_On_SimpleTap;
	}
	
	void EasyTouch_On_SimpleTap (Gesture gesture)
	{
		if(gesture.pickObject != null && gesture.pickObject == gameObject)
		{
			if(AllUserData.CanUseScrubber() && GamePlayManager.Instance.TheGameState != GameState.GAME_WON && GamePlayManager.Instance.TheGameState != GameState.GAME_LOST)
			{
				GamePlayManager.Instance.ReleaseAllGUI();
				if(AllUserData.HasUsedScrubberBefore)
				{
					RuePool.Create(PoolTag.ScrubberListener, new Vector3(0, 3.46f, 0));
				}
				else
				{	
					AllUserData.HasUsedScrubberBefore = true;
					AllUserData.Instance.Save();
					RuePool.Create(PoolTag.PowerHelper).GetComponent<PowerHelperScreen>().Origin = 1;
				}
			}
		}
	}
	
	void OnDisable()
	{
		EasyTouch.On_SimpleTap -= EasyTouch_On_SimpleTap;
	}
}
