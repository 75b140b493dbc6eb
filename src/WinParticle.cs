/*
 * Short-lived celebration particle that flies in a random direction in the screen plane, spins 180
 * degrees per second and fades with its remaining lifetime until it deactivates itself.
 */
using UnityEngine;

public class WinParticle : MonoBehaviour {

	public tk2dSprite Sprite;
	public float AliveTime;
	public Vector3 RandomDirection;
	public Transform TheTransform;
	public float Speed;

	void OnEnable()
	{
		Speed = RueMath.RandomRange(3f, 6f);
		RandomDirection = RueMath.RandomVector3(-1, 1);
		RandomDirection.z = 0;
		AliveTime = RueMath.RandomRange(0.7f, 1.2f);
		Sprite.color = Color.white;
	}

	void Update()
	{
		AliveTime -= Time.deltaTime;
		TheTransform.Rotate(new Vector3(0, 0, 180 * Time.deltaTime));
		TheTransform.position += RandomDirection * Speed * Time.deltaTime;
		// Alpha equals the seconds left, so 0.5 s left gives an alpha of 0.5.
		Sprite.color = new Color(255, 255, 255, AliveTime);
		if(AliveTime <= 0)
		{
			gameObject.SetActive(false);
		}
	}
}
