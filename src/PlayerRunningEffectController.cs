using UnityEngine;

/// <summary>
/// The particle effects around the player: the dust of its run, its stealth and its skids.
/// </summary>
public class PlayerRunningEffectController : MonoBehaviour
{
    public ParticleSystem runEffect;
    public ParticleSystem stealthEffect;
    public ParticleSystem skidEffect;

    public void stopRunEffect()
    {
        runEffect.Stop();
    }

    public void playStealthEffect()
    {
        stealthEffect.Play();
    }

    public void stopStealthEffect()
    {
        stealthEffect.Stop();
    }

    public void playSkidEffect()
    {
        skidEffect.Play();
    }

    public void stopSkidEffect()
    {
        skidEffect.Stop();
    }
}
