using UnityEngine;

/// <summary>
/// An item that a fetching quest sends the player to get.
/// </summary>
public class GoAndGetItemsController : MonoBehaviour
{
    public ParticleSystem sparkleEffect;

    public void showSparkleEffect()
    {
        sparkleEffect.Play();
    }
}
