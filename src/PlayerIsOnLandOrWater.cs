using UnityEngine;

/// <summary>
/// Knows whether the player is in water, from the water triggers it enters and leaves, and whether
/// it is running.
/// </summary>
public class PlayerIsOnLandOrWater : MonoBehaviour
{
    public bool OnWater;
    public bool isRun;

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Water"))
        {
            OnWater = true;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Water"))
        {
            OnWater = false;
        }
    }
}
