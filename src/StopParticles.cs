/*
 * Stops its particle system emitting three seconds after the object wakes. Particles already
 * emitted play out.
 */
using UnityEngine;

public class StopParticles : MonoBehaviour {

	private ParticleSystem successEffect;
 
	private const float stopTime=3;
	
	void Awake () {
		successEffect=GetComponent<ParticleSystem>();
		Invoke ("stopParticles",stopTime);
	}
	
	void stopParticles()
	{
		successEffect.Stop();
	}
}
