/*
 * Start and Update are both empty, so this component has no effect at runtime.
 */
using UnityEngine;

public class OpenFacebookButton : MonoBehaviour
{
	void Start()
	{
	}
	
	void Update()
	{
	}
}
