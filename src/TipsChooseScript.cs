/*
 * Shows a random tip sprite, id 0 to 14, whenever enabled.
 */
using UnityEngine;
using P31;

public class TipsChooseScript : MonoBehaviour {

	public tk2dSprite Sprite;
	
	void OnEnable () {
		Sprite.SetSprite(Random.Range(0,15));
	}
}
