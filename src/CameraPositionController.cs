/*
 * Switches the main camera between follow and fixed views around the player, using two child
 * transforms of the player found by name in Start. SetFrontCamera turns off SmoothFollow and snaps
 * the camera to the front pose, and ResetCamera turns it back on and snaps to the follow anchor.
 * SetWhaleCamera and ResetWhaleCamera are coroutines for the caller to start; they move the follow
 * anchor's local position out and back.
 */
using UnityEngine;
using System.Collections;

public class CameraPositionController : MonoBehaviour {
	private const string originalCameraPos="EmptyBody";
	private const string frontCameraPos="FrontCameraPos";
	SmoothFollow smoothFollow;
	Transform player;
	Transform originalCamera;
	Transform mermaidFrontCamera;

	void Start () {
		smoothFollow = Camera.main.GetComponent<SmoothFollow> ();
		player = GameObject.FindWithTag ("Player").transform;

		// If either child name is missing, its field stays null, and the methods that use it will
		// fail.
		for (int a = 0; a < player.childCount; a++) {
			if (player.GetChild (a).name.Equals (originalCameraPos)) {
				originalCamera = player.GetChild (a);
			} else if (player.GetChild (a).name.Equals (frontCameraPos)) {
				mermaidFrontCamera = player.GetChild (a);
			}
		}
		
	}

	public void SetFrontCamera()
	{
		smoothFollow.enabled = false;
		Camera.main.transform.position = mermaidFrontCamera.transform.position;
		Camera.main.transform.rotation = mermaidFrontCamera.transform.rotation;
	}

	public IEnumerator SetWhaleCamera()
	{
		float lerpPercentage = 0;
		float changeYAxis = 2;
		// The anchor rises 2 units and moves 14 units toward negative local z over about a third
		// of a second, at 300 percent per second.
		float changeZAxis = 14;
		float cameraSwitchSpeed = 300;

		float positionY=0;
		float positionZ=0;
		
		Vector3 cameraOriginalPosition=originalCamera.localPosition;
		while (lerpPercentage < 100) 
		{
			lerpPercentage += Time.deltaTime * cameraSwitchSpeed;

			positionY = Mathf.Lerp (cameraOriginalPosition.y, cameraOriginalPosition.y+changeYAxis	, lerpPercentage / 100);
			positionZ = Mathf.Lerp (cameraOriginalPosition.z, cameraOriginalPosition.z - changeZAxis, lerpPercentage / 100);

			originalCamera.localPosition = 
				new Vector3 (
					originalCamera.localPosition.x,
					positionY,
					positionZ
				);

			yield return new WaitForFixedUpdate ();
		}
	}

	/// <summary>
	/// Brings the follow anchor back from SetWhaleCamera's pose to where it was before, over the
	/// same time.
	/// </summary>
	public IEnumerator ResetWhaleCamera()
	{
		float lerpPercentage = 100;
		float changeYAxis = 2;
		float changeZAxis = 14;
		float cameraSwitchSpeed = 300;

		float   positionY=0;
		float positionZ=0;
		// The start pose is worked out from the current one, assuming the whale offset was fully
		// applied. For example, (0,5,-19) minus (0,2,-14) gives back (0,3,-5).
		Vector3 cameraOriginalPosition=originalCamera.localPosition - new Vector3 (0, changeYAxis, -changeZAxis);
		while (lerpPercentage > 0) 
		{
			lerpPercentage -= Time.deltaTime * cameraSwitchSpeed;

			positionY = Mathf.Lerp (cameraOriginalPosition.y, cameraOriginalPosition.y+changeYAxis, lerpPercentage / 100);
			positionZ = Mathf.Lerp (cameraOriginalPosition.z, cameraOriginalPosition.z-changeZAxis, lerpPercentage / 100);

			originalCamera.localPosition = 
				new Vector3 (
					originalCamera.localPosition.x,
					positionY,
					positionZ
				);

			yield return new WaitForFixedUpdate ();
		}
	}

	/// <summary>
	/// SmoothFollow is re-enabled after the snap to the anchor, so following resumes from the
	/// anchor pose.
	/// </summary>
	public void ResetCamera()
	{
		smoothFollow.enabled = true;
		Camera.main.transform.position = originalCamera.transform.position;
		Camera.main.transform.rotation = originalCamera.transform.rotation;
	}

}
