using UnityEngine;

/// <summary>
/// A bird among the prey.
/// </summary>
public class BirdsController : MonoBehaviour
{
    /// <summary>
    /// A killed bird stops flying and falls.
    /// </summary>
    public void SetDeath()
    {
        GetComponent<Rigidbody>().useGravity = true;
    }
}
