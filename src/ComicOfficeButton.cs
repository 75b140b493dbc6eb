/*
 * The tap handler is subscribed only while this object is enabled. A tap on this object creates
 * the office comic, runs its SetupFromButton, removes the level selector and deactivates
 * LevelSelect.
 */
using UnityEngine;

public class ComicOfficeButton : MonoBehaviour
{
	public GameObject LevelSelect;
	
	private void OnEnable()
	{
		EasyTouch.On_SimpleTap += EasyTouch_On_SimpleTap;
	}
	
	void EasyTouch_On_SimpleTap (Gesture gesture)
	{
		if(gesture.pickObject != null)
		{
			if(gesture.pickObject == gameObject)
			{
				GameObject comic = RuePool.Create(PoolTag.ComicOffice);
				comic.GetComponent<SecondStageComic>().SetupFromButton();
				LevelSelector.DestroyInstance();
				LevelSelect.SetActive(false);
			}
		}
	}

	void OnDisable()
	{
		EasyTouch.On_SimpleTap -= EasyTouch_On_SimpleTap;
	}
}
