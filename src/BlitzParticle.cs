/*
 * Fades and grows a pooled sprite over 0.2 seconds, then deactivates it; OnEnable resets it so a
 * reused object plays the effect again.
 */
using UnityEngine;

public class BlitzParticle : MonoBehaviour {

	public float AliveTime;
	public tk2dSprite SpriteSelf;

	void OnEnable(){
		if(SpriteSelf == null)
			SpriteSelf = GetComponent<tk2dSprite>();
		SpriteSelf.color = Color.white;
		SpriteSelf.scale = new Vector3(1f, 1f, 1f);
		AliveTime = .2f;
	}

	void Update(){
		// Alpha is AliveTime*5 and scale is 1.4-2*AliveTime, so with 0.2 s left the sprite is
		// fully opaque at scale 1.0, and it reaches scale 1.4 as it vanishes.
		SpriteSelf.color = new Color( 255, 255, 255, AliveTime * 5);
		SpriteSelf.scale = new Vector3(1.4f - (AliveTime * 2), 1.4f - (AliveTime * 2), 1);
		AliveTime -= Time.deltaTime;
		if(AliveTime <= 0){
			gameObject.SetActive(false);
		}
	}
}
