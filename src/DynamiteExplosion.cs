/*
 * Pushes away each body with a Rigidbody2D that enters its trigger by replacing that body's
 * velocity.
 */
using UnityEngine;

public class DynamiteExplosion : MonoBehaviour 
{
    private Transform   Position;
    private bool        FirstTick;

    void OnEnable()
    {
        FirstTick   = true;
        Position    = gameObject.transform;
    }

    void OnTriggerEnter2D(Collider2D Col)
    {
        GameObject      ObjectCollidedWith  = Col.gameObject;
        Rigidbody2D     Rigidbody           = ObjectCollidedWith.GetComponent<Rigidbody2D>();
        if (Rigidbody != null)
        {
            Transform   ObjectTransform     = ObjectCollidedWith.transform;
            Vector3     difference          = Position.position - ObjectTransform.position;
            Vector3     normalDir           = difference.normalized;
            // Push speed falls off with distance: a body 1 unit away is sent outward at 2.5 × 4 =
            // 10 units per second, one 3 units away at 2.
            float       difmag              = 3.5f - difference.magnitude;
            Rigidbody.velocity              = new Vector2(normalDir.x, normalDir.y) * difmag * - 4;
        }  
    }

	// Update is called once per frame
	void Update () 
    {
        // The object removes itself on its second Update, so it only acts over a very short time.
        if (FirstTick)
        {
            FirstTick = false;
        }
        else
        {
            Object.Destroy(gameObject);
        }
	}
}
