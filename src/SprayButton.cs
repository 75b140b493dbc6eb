/*
 * Same flow as the scrubber button, but for the spray. When the spray is usable and the game is
 * neither won nor lost, it releases the GUI. It then either opens the spray listener or, on first
 * use, saves HasUsedSprayBefore and shows the helper with Origin 0.
 */
using UnityEngine;
using P31;

public class SprayButton : MonoBehaviour {
	
	void OnEnable()
	{
		EasyTouch.On_SimpleTap += EasyTouch_On_SimpleTap;
	}
	
	void EasyTouch_On_SimpleTap (Gesture gesture)
	{
		if(gesture.pickObject != null && gesture.pickObject == gameObject)
		{
			if(AllUserData.CanUseSpray() && GamePlayManager.Instance.TheGameState != GameState.GAME_WON && GamePlayManager.Instance.TheGameState != GameState.GAME_LOST)
			{
				GamePlayManager.Instance.ReleaseAllGUI();
				if(AllUserData.HasUsedSprayBefore)
				{
					RuePool.Create(PoolTag.SprayListener, new Vector3(0, 3.46f, 0));
				}
				else
				{	
					AllUserData.HasUsedSprayBefore = true;
					AllUserData.Instance.Save();
					RuePool.Create(PoolTag.PowerHelper).GetComponent<PowerHelperScreen>().Origin = 0;
				}
			}
		}
	}
	
	void OnDisable()
	{
		EasyTouch.On_SimpleTap -= EasyTouch_On_SimpleTap;
	}
}
