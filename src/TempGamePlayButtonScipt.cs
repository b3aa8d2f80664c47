/*
 * Attack button handlers. Each sets its Animator flag on the Player and turns on the cougar
 * detector's KillIt for one second. During that second prey contact counts as a kill, and
 * DisableKillIt closes the window.
 */
using UnityEngine;

public class TempGamePlayButtonScipt : MonoBehaviour
{

    public Animator anim;
    public NPCDetectorCougarEdition NPCDetectByCougar;

    void Awake()
    {
        anim = GameObject.FindGameObjectWithTag("Player").GetComponent<Animator>();
        NPCDetectByCougar = FindObjectOfType<NPCDetectorCougarEdition>();

    }

    void Update()
    {

    }

    public void JumpAttack()
    {
        anim.SetBool("JumpAttack", true);
        NPCDetectByCougar.KillIt = true;
        Invoke("DisableKillIt", 1.0f);
    }

    public void NormalAttack()
    {
        anim.SetBool("NormalAttack", true);
        NPCDetectByCougar.KillIt = true;
        Invoke("DisableKillIt", 1.0f);
    }

    void DisableKillIt()
    {
        NPCDetectByCougar.KillIt = false;
    }
}
