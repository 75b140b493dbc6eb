/*
 * Starts the restaurant comic on a tap. The handler listens only between OnEnable and OnDisable
 * and ignores taps on any other object. On a hit it creates the comic, calls SetupFromButton,
 * destroys the level selector and hides LevelSelect.
 */
using UnityEngine;

public class ComicRestaurantButton : MonoBehaviour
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
				GameObject comic = RuePool.Create(PoolTag.ComicRestaurant);
				comic.GetComponent<FourthStageComic>().SetupFromButton();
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
