using UnityEngine;

/// <summary>
/// An armed man among the prey, holding his gun.
/// </summary>
public class ShooterController : MonoBehaviour
{
    public GameObject gun;
    public bool isDead;

    /// <summary>
    /// The gun drops out of his hands.
    /// </summary>
    public void ReleaseGun()
    {
        gun.transform.parent = null;
    }

    public void ShooterDead()
    {
        isDead = true;
    }
}
