/*
 * Destroys its own object once its particle system has stopped and no particles remain.
 */
using UnityEngine;

public class DestroyParticles : MonoBehaviour
{
	void LateUpdate()
	{	
		if(GetComponent<ParticleSystem>().IsAlive()==false)
		{
			Destroy (gameObject);
		}
	}
}
