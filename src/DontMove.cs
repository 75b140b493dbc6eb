using UnityEngine;

public class DontMove : MonoBehaviour {

	Rigidbody2D Body;
	Transform Position;
	// Use this for initialization
	void Start () {
		Body = GetComponent<Rigidbody2D>();
		Position = transform;
	}
	
	// Update is called once per frame
	void Update () {
		Body.velocity = Vector2.zero;
		Position.position = new Vector3(0, -4.05f, 0);
	}
}
