/*
 * Drifts an object in a random XY direction at random speed, then deactivates it after a random
 * lifetime.
 */
using UnityEngine;

public class TravelDeath : MonoBehaviour 
{
	public float AliveTime;
	public Vector3 Direction;
	public float Speed;
	public Transform Position;
	void OnEnable () 
	{
		if (Position == null)
			Position = transform;

		AliveTime = RueMath.RandomRange(0.1f,1.0f);
		Direction = RueMath.RandomVector3(-1.0f,1.0f);
		// Zeroing z keeps motion flat in the 2D plane.
		Direction.z = 0.0f;
		Speed = RueMath.RandomRange(1.0f,2.2f);
	}
	
	void Update () 
	{
		// Direction is not normalized, so the actual speed also scales with its length.
		Position.position = (Direction * Speed) * Time.deltaTime + Position.position;


		AliveTime -= Time.deltaTime;

		if (AliveTime <= 0f) {
				
				gameObject.SetActive(false);

		}
	}
}
