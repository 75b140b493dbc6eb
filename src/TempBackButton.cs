/*
 * Back button that builds itself when enabled: a sprite, a fixed position, the GUI layer and a
 * circle collider so that taps can pick it. A tap opens a new level-select prefab set to state 1
 * and destroys Level.
 */
using UnityEngine;

public class TempBackButton : MonoBehaviour {

	public GameObject Level;

	void OnEnable()
	{
		EasyTouch.On_SimpleTap += EasyTouch_On_SimpleTap;
		tk2dSprite TheSprite = gameObject.AddComponent<tk2dSprite>();
		TheSprite.SetSprite(StartAJGame.Instance.GameGUI, "level_selection_back");
		TheSprite.SortingOrder = 10;
		transform.position = new Vector3(-4f, 3.3f, 0);
		gameObject.layer = LayerMask.NameToLayer("GUI");
		gameObject.AddComponent<CircleCollider2D>();
	}

	void EasyTouch_On_SimpleTap (Gesture gesture)
	{
		if(gesture.pickObject != null && gesture.pickObject == gameObject)
		{
			GameObject tempWithSelector = Instantiate(StartAJGame.Instance.LevelSelectPreFab) as GameObject;
			tempWithSelector.GetComponent<LevelSelectionDrag>().ToState = 1;
			Destroy(Level);
		}
	}
	
	void OnDisable()
	{
		EasyTouch.On_SimpleTap -= EasyTouch_On_SimpleTap;
	}
}
