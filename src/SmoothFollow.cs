using UnityEngine;

/// <summary>
/// Eases the camera toward a point myDistance behind its target, at the height of the chosen
/// camera mode, looking at the target. The target is the player's camera anchor.
/// </summary>
public class SmoothFollow : MonoBehaviour
{
    public Transform target;
    public float myDistance = 5f;
    public float height;

    /// <summary>
    /// The camera's height above the target for the camera modes 1 to 8.
    /// </summary>
    private readonly float[] modeHeights = { 2f, 2.5f, 3f, 3.5f, 4f, 5f, 6f, 1.5f };
    private float positionDamping = 5f;

    void Start()
    {
        SetCameraAngle();
    }

    void LateUpdate()
    {
        Vector3 wantedPosition = target.position - target.forward * myDistance + Vector3.up * height;
        transform.position = Vector3.Lerp(transform.position, wantedPosition, positionDamping * Time.deltaTime);
        transform.LookAt(target);
    }

    public void SetCameraAngle()
    {
        height = modeHeights[UserPrefs.currentCameraControl - 1];
    }
}
