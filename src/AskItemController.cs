using UnityEngine;

/// <summary>
/// A quest holder who asks the player for an item.
/// </summary>
public class AskItemController : MonoBehaviour
{
    public ParticleSystem sparkleEffect;

    public void showSparkleEffect()
    {
        sparkleEffect.Play();
    }
}
