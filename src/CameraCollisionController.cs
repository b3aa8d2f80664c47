/*
 * Blends the camera body between its rest pose and one of two target poses when this trigger
 * touches or leaves Terrain or MermaidHome objects. Entering one of them stores the offset to its
 * pose and runs a blend toward it; leaving stores the same offset and runs the blend back. Both
 * coroutines read and write one lerpPercentage, from 0 (rest) to 100 (target), so a blend always
 * starts from wherever the last one stopped. Only the local position and the x rotation are
 * blended; the y and z angles keep their current values.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CameraCollisionController : MonoBehaviour {
	/// <summary>
	/// Local rest pose, captured once in Awake; every blend is measured from it, not from the
	/// current pose.
	/// </summary>
	private Vector3 cameraOriginalPosition;
	private Vector3 cameraOriginalRotation;

	/// <summary>
	/// Target poses are read as local values, so they need the same parent as cameraBodyTransform.
	/// </summary>
	public Transform cameraBodyTransform;
	public Transform cameraBodyUpTranform;
	public Transform cameraBodyCloseUpTransform;

	private Transform playerTransform;

	/// <summary>
	/// Percent per second: at 300, a full blend from 0 to 100 takes about a third of a second of
	/// game time.
	/// </summary>
	private int cameraSwitchSpeed;
	private float positionX;
	/// <summary>
	/// The positionChange fields hold offsets from the rest pose to the active target pose. The
	/// trigger handlers overwrite them before each blend starts.
	/// </summary>
	private float positionChangeX;
	private float positionY;
	private float positionChangeY;
	private float positionZ;
	private float positionChangeZ;
	private float rotationX;
	private float rotationChangeX;

	/// <summary>
	/// The shared blend position, where 0 is the rest pose and 100 the target pose.
	/// </summary>
	private float lerpPercentage;

	void Awake()
	{
		cameraOriginalPosition = cameraBodyTransform.localPosition ;
		cameraOriginalRotation = cameraBodyTransform.transform.localEulerAngles;

		cameraSwitchSpeed = 300;

		lerpPercentage = 0;
	}
	IEnumerator OnCollisionCameraSwitch()
	{

		while (lerpPercentage < 100) 
		{
			// The last step can overshoot, for example 98 + 5 = 103. Mathf.Lerp clamps t to the
			// range 0 to 1, so the pose still ends exactly on the target.
			lerpPercentage += Time.deltaTime * cameraSwitchSpeed;

			positionX = Mathf.Lerp (cameraOriginalPosition.x, cameraOriginalPosition.x + positionChangeX, lerpPercentage / 100);
			positionY = Mathf.Lerp (cameraOriginalPosition.y, cameraOriginalPosition.y + positionChangeY, lerpPercentage / 100);
			positionZ = Mathf.Lerp (cameraOriginalPosition.z, cameraOriginalPosition.z + positionChangeZ, lerpPercentage / 100);
			rotationX = Mathf.Lerp (cameraOriginalRotation.x, cameraOriginalRotation.x + rotationChangeX, lerpPercentage / 100);

			cameraBodyTransform.localPosition = 
				new Vector3 (
					positionX,
					positionY,
					positionZ
				);
			// Only the x angle is blended, and y and z are read back from the transform, so a turn
			// made elsewhere on those axes is kept.
			cameraBodyTransform.localEulerAngles = 
				new Vector3 (
					rotationX,
					cameraBodyTransform.localEulerAngles.y,
					cameraBodyTransform.localEulerAngles.z
				);

			// Steps are paced on the physics loop and scaled by deltaTime, so the blend lasts the
			// same time at any frame rate.
			yield return new WaitForFixedUpdate ();
		}
	}

	IEnumerator OnNoCollisionCameraSwitch()
	{
		while (lerpPercentage > 0) 
		{
			// This can end slightly below 0. Lerp clamps it, and the next forward blend starts
			// from there.
			lerpPercentage -= Time.deltaTime * cameraSwitchSpeed;

			positionX = Mathf.Lerp (cameraOriginalPosition.x, cameraOriginalPosition.x + positionChangeX, lerpPercentage / 100);
			positionY = Mathf.Lerp (cameraOriginalPosition.y, cameraOriginalPosition.y + positionChangeY, lerpPercentage / 100);
			positionZ = Mathf.Lerp (cameraOriginalPosition.z, cameraOriginalPosition.z + positionChangeZ, lerpPercentage / 100);
			rotationX = Mathf.Lerp (cameraOriginalRotation.x, cameraOriginalRotation.x + rotationChangeX, lerpPercentage / 100);

			cameraBodyTransform.localPosition = 
					new Vector3 (
					positionX,
					positionY,
					positionZ
				);
			cameraBodyTransform.localEulerAngles = 
					new Vector3 (
					rotationX,
					cameraBodyTransform.localEulerAngles.y,
					cameraBodyTransform.localEulerAngles.z
				);

			yield return new WaitForFixedUpdate ();
		}
	}

	void OnTriggerEnter(Collider obj)
	{
		// Each tag sets its own target pose. The last trigger entered decides which pose is used.
		if (obj.CompareTag ("Terrain")) {
			positionChangeX = cameraBodyUpTranform.localPosition.x - cameraOriginalPosition.x;
			positionChangeY = cameraBodyUpTranform.localPosition.y - cameraOriginalPosition.y;
			positionChangeZ = cameraBodyUpTranform.localPosition.z - cameraOriginalPosition.z;
			rotationChangeX = cameraBodyUpTranform.localEulerAngles.x - cameraOriginalRotation.x;

			// The blend still running is stopped first, as both move the same lerpPercentage; the
			// new one goes on from where that one reached.
			StopAllCoroutines ();
			StartCoroutine (OnCollisionCameraSwitch ());
		} else if (obj.CompareTag ("MermaidHome")) {

			positionChangeX = cameraBodyCloseUpTransform.localPosition.x - cameraOriginalPosition.x;
			positionChangeY = cameraBodyCloseUpTransform.localPosition.y - cameraOriginalPosition.y;
			positionChangeZ = cameraBodyCloseUpTransform.localPosition.z - cameraOriginalPosition.z;
			rotationChangeX = cameraBodyCloseUpTransform.localEulerAngles.x - cameraOriginalRotation.x;

			StopAllCoroutines ();
			StartCoroutine (OnCollisionCameraSwitch ());
		}

	}

	/// <summary>
	/// The exit handler recomputes the same offsets as entry for that tag, so the blend back
	/// retraces the path toward the rest pose even if another tag's offsets were set in between.
	/// </summary>
	void OnTriggerExit(Collider obj)
	{
		if (obj.CompareTag ("Terrain")) {
			
			positionChangeX = cameraBodyUpTranform.localPosition.x - cameraOriginalPosition.x;
			positionChangeY = cameraBodyUpTranform.localPosition.y - cameraOriginalPosition.y;
			positionChangeZ = cameraBodyUpTranform.localPosition.z - cameraOriginalPosition.z;
			rotationChangeX = cameraBodyUpTranform.localEulerAngles.x - cameraOriginalRotation.x;

			StopAllCoroutines ();
			StartCoroutine (OnNoCollisionCameraSwitch ());
		} else if (obj.CompareTag ("MermaidHome")) {

			positionChangeX = cameraBodyCloseUpTransform.localPosition.x - cameraOriginalPosition.x;
			positionChangeY = cameraBodyCloseUpTransform.localPosition.y - cameraOriginalPosition.y;
			positionChangeZ = cameraBodyCloseUpTransform.localPosition.z - cameraOriginalPosition.z;
			rotationChangeX = cameraBodyCloseUpTransform.localEulerAngles.x - cameraOriginalRotation.x;

			StopAllCoroutines ();
			StartCoroutine (OnNoCollisionCameraSwitch ());
		}

	}
}
