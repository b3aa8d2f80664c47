using UnityEngine;

/// <summary>
/// The player's prey detector; a kill happens only while KillIt is set.
/// </summary>
public class NPCDetector : MonoBehaviour
{
    [HideInInspector]
    public bool KillIt;
}
