using UnityEngine;

/// <summary>
/// The pose at which the crocodile appears in the next level, kept from the end of the last one.
/// </summary>
public static class LoinGenration
{
    public static Vector3 CrocodilePosition;
    public static Vector3 CrocodileRotation;
}
