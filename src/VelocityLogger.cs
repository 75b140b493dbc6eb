/*
 * Writes the attached Rigidbody2D's velocity to the console every frame.
 */
using UnityEngine;

public class VelocityLogger : MonoBehaviour {
	Rigidbody2D Body;
	void OnEnable () 
	{
		Body = GetComponent<Rigidbody2D>();
	}
	
	void Update () 
	{
		Debug.Log(Body.velocity);
	}
}
