using System;
using UnityEngine;
/// <summary>
/// Attached to physics bodies so that others can find and call their damage handlers.
/// </summary>
public class CollisionInformation : MonoBehaviour
{
	/// <summary>
	/// The Body Type for this body
	/// </summary>
	public BodyType BODYTYPE;

	/// <summary>
	/// This is called with the Damage we recieve when someone tries to damage us
	/// </summary>
	public Action<float> DamageReceiver;

	/// <summary>
	/// This is called with the Damage we are decealing when we collide with another body
	/// </summary>
	public Action<float> DamageDealer;
}
