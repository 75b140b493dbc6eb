/*
 * Plays the same fade-and-grow effect as the blitz particle, but lasts 0.35 seconds and starts
 * with a smaller scale in OnEnable.
 */
using UnityEngine;

public class BoomerParticle : MonoBehaviour {

	public float AliveTime;
	public tk2dSprite SpriteSelf;

	void OnEnable(){
		if(SpriteSelf == null)
			SpriteSelf = GetComponent<tk2dSprite>();
		SpriteSelf.color = Color.white;
		SpriteSelf.scale = new Vector3(.8f, .8f, .8f);
		AliveTime = .35f;
	}

	void Update(){
		SpriteSelf.color = new Color( 255, 255, 255, AliveTime * 5);
		// With 0.35 s left, the first frame gives alpha 1.75 and scale 0.7, which replaces the 0.8
		// set in OnEnable.
		SpriteSelf.scale = new Vector3(1.4f - (AliveTime * 2), 1.4f - (AliveTime * 2), 1);
		AliveTime -= Time.deltaTime;
		if(AliveTime <= 0){
			gameObject.SetActive(false);
		}
	}
}
