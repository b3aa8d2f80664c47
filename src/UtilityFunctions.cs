using UnityEngine;

public static class UtilityFunctions
{
    /// <summary>
    /// Turns the transform toward the target, a turnSpeed share of the way each second.
    /// </summary>
    public static void lookAtTarget(Transform transform, Transform target, float turnSpeed)
    {
        Quaternion targetRotation = Quaternion.LookRotation(target.position - transform.position);
        transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, turnSpeed * Time.deltaTime);
    }
}
