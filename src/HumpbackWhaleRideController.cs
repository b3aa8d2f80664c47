using UnityEngine;

/// <summary>
/// The humpback whale that the player can ride.
/// </summary>
public class HumpbackWhaleRideController : MonoBehaviour
{
    public void StartRide()
    {
    }
}
