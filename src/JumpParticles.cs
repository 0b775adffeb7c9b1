/*
 * Destroys its own game object 0.4 seconds after the component starts.
 */
using UnityEngine;

public class JumpParticles : MonoBehaviour 
{	
	void Start () 
	{
		Destroy(gameObject, .4f);
	}
}
