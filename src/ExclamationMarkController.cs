/*
 * Spins its object about its local y axis at 20 degrees per second of game time.
 */
using UnityEngine;

public class ExclamationMarkController : MonoBehaviour
{
	

	private Transform exclamationTransform;
	private float rotateSpeed;
	
	void Awake ()
	{
		exclamationTransform=transform;	
		rotateSpeed=20f;
	}
	
	void LateUpdate(){
		exclamationTransform.Rotate(0,rotateSpeed*Time.deltaTime,0);
	}
}
