using UnityEngine;

/// <summary>
/// The prey radar on the main camera; the tutorial and the HUD switch it on and off.
/// </summary>
public class Radar : MonoBehaviour
{
}
