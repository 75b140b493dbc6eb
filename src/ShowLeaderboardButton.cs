/*
 * Tapping this object creates the leaderboard from the pool and asks AJFacebook.Instance for the
 * player's score.
 */
using UnityEngine;

public class ShowLeaderboardButton : MonoBehaviour
{
	public GameObject TheOptionsMenu;
	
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
				RuePool.Create(PoolTag.LeaderBoards);
				AJFacebook.Instance.GetMyScore();
			}
		}
	}

	void OnDisable()
	{
		EasyTouch.On_SimpleTap -= EasyTouch_On_SimpleTap;
	}
}
