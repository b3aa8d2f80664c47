using UnityEngine;

/// <summary>
/// Keeps the follow distance of the camera at Variables.cameraDistance.
/// </summary>
public class CameraDistanceController : MonoBehaviour
{
    private SmoothFollow smoothFollow;

    void Awake()
    {
        smoothFollow = GetComponent<SmoothFollow>();
    }

    void Update()
    {
        smoothFollow.myDistance = Variables.cameraDistance;
    }
}
