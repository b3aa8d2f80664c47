/*
 * Handles the player cougar's kills. While the inherited KillIt is on, any Enemy or Animal staying
 * in this trigger is killed by SharedCodeAnimalHuman. That method lowers the mission count, plays
 * effects, moves the body to DyingNPCPosition and untags it. Timed coroutines follow: at 4.25
 * seconds GrabObject tries to attach listed prey kinds to the Jaw-tagged object and pose them, and
 * 2.75 seconds later SetFree drops and destroys the prey. The col field carries the prey between
 * these steps, so each timed step first points col back at its own prey.
 */
using UnityEngine;
using System.Collections;

public class NPCDetectorCougarEdition : NPCDetector
{
    /// <summary>
    /// The parent's Animator, read in Awake. ShortAttack, LongAttack and the JumpAttack check in
    /// SharedCodeAnimalHuman use it.
    /// </summary>
    Animator PlayerAnim;

    public Transform Jaw;

    Transform DyingNPCPosition;

    /// <summary>
    /// The prey shared by the grab and release steps. GetTarget, SetFree and parts of GrabObject
    /// act on it instead of on a parameter.
    /// </summary>
    Collider col;

    /// <summary>
    /// Stays true for the 10 seconds after a grab starts it. A grab inside that window pays coins
    /// instead of restarting the effect.
    /// </summary>
    public bool isStealthActive;

    void Awake()
    {
        PlayerAnim = transform.parent.GetComponent<Animator>();
        // Found by name, so Awake throws if the scene has no object called DyingNPCPosition.
        DyingNPCPosition = GameObject.Find("DyingNPCPosition").transform;
        isStealthActive = false;
    }

    // Update is called once per frame
    void Update()
    {
    }
    void GetTarget()
    {
        // Makes the prey kinematic first, so physics no longer moves it once it follows the jaw.
        col.gameObject.GetComponent<Rigidbody>().isKinematic = true;
        if (col.gameObject.name.Equals("Duck") || col.gameObject.name.Equals("Eagle") || col.gameObject.name.Equals("Sparrow") || col.gameObject.name.Contains("CHICKEN") || col.gameObject.name.Contains("Male") || col.gameObject.name.Contains("Female") || col.gameObject.name.Equals("PetCat") || col.gameObject.name.Equals("cu_cat") || col.gameObject.name.Equals("ArmyMan"))
        {
            // Only prey within 2 units of the Player is attached. Prey farther away stays in
            // place, but remains kinematic.
            if (Vector3.Distance(col.gameObject.transform.position, GameObject.FindGameObjectWithTag("Player").transform.position) < 2f)
            {
                // With fewer than 2 children on the jaw, the prey becomes a child. Otherwise the
                // child at index 1 is released back to physics, and this prey is not attached.
                if (GameObject.FindGameObjectWithTag("Jaw").transform.childCount < 2)
                {
                    col.gameObject.transform.parent = GameObject.FindGameObjectWithTag("Jaw").transform;
                }
                else
                {
                    Transform heldPrey = GameObject.FindGameObjectWithTag("Jaw").transform.GetChild(1);
                    heldPrey.parent = null;
                    heldPrey.gameObject.GetComponent<Rigidbody>().isKinematic = false;
                }
            }
        }

    }
    void OnTriggerStay(Collider collide)
    {
        // The attack buttons open KillIt for one second. A prey already inside the trigger is
        // killed only while that window is open.
        if (collide.CompareTag("Enemy") && KillIt)
        {
            // Starts the player's attack only if it is not already attacking, and sets
            // MovementFactor to zero so the player stops moving.
            if (!GameObject.FindGameObjectWithTag("Player").GetComponent<Animator>().GetBool("Attack"))
            {
                GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>().Attack();
                 GameObject.FindGameObjectWithTag("Player").GetComponent<Animator>().SetFloat("MovementFactor", 0);
            }
            col = collide;
            // col is shared by all pending kills, so the timed call points it at this prey again
            // before it runs.
            StartCoroutine(ForPrey(collide, 3.5f, GetTarget));
            // SharedCodeAnimalHuman untags the prey, so later OnTriggerStay calls match neither
            // branch and each prey is killed once.
            SharedCodeAnimalHuman(collide);

            if (collide.gameObject.name.Contains("Female"))
            {
                SingeltonBase <GameManager>.Instance.ChangeState(GameManager.SoundState.FEMALESCREAMSOUND);
            }
            else if (collide.gameObject.name.Contains("Male"))
            {
                SingeltonBase <GameManager>.Instance.ChangeState(GameManager.SoundState.HUMANKILLSOUND);
            }
            // Gives each non-trigger BoxCollider a fixed size and center for the dead body.
            // Trigger boxes keep their shape.
            BoxCollider[] boxcollider = collide.GetComponents<BoxCollider>();
            for (int i = 0; i < boxcollider.Length; i++)
            {
                if (!boxcollider[i].isTrigger)
                {
                    boxcollider[i].center = new Vector3(0.01932714f, 0.1695936f, 0.1765169f);
                    boxcollider[i].size = new Vector3(0.3480337f, 0.1980515f, 1.063581f);
                }
            }
            StartCoroutine(AssignRotation(collide));
            collide.GetComponent<RendrerPerformanceOptimization>().enabled = false;
            collide.GetComponent<Rigidbody>().isKinematic = true;
            // Timeline from the kill: tilt at 0.1 s, blood at 0.9 s, GetTarget at 3.5 s,
            // GrabObject at 4.25 s, SetFree at 4.25 + 2.75 = 7.0 s.
            StartCoroutine(DisapperEnemyOrAniaml(collide));
        }

        // Animals get no 3.5-second GetTarget. Only birds set col here; other animals first take
        // col at the 4.25-second grab.
        if (collide.CompareTag("Animal") && KillIt)
        {
            if (collide.gameObject.name.Equals("Duck") || collide.gameObject.name.Equals("Eagle") || collide.gameObject.name.Equals("Sparrow"))
            {
                col = collide;
                collide.gameObject.GetComponent<BirdsController>().SetDeath();
            }
                PlayAnimalDeathSound(collide);
            SharedCodeAnimalHuman(collide);
            StartCoroutine(DisapperEnemyOrAniaml(collide));
            // The blood splat appears 1.1 s after the kill.
            StartCoroutine(AnimalBlood(collide));

        }
    }
    IEnumerator AnimalBlood(Collider collide)
    {
        yield return new WaitForSeconds(1.1f);
        GameObject bloodSplat = (GameObject)Instantiate(Resources.Load("Effects/BloodSplat"), collide.transform.position + collide.transform.forward * 0.2f, Quaternion.identity);

        // Only bird splats are destroyed, after 1.5 s. Splats from other animals stay in the
        // scene.
        if (collide.gameObject.name.Equals("Duck") || collide.gameObject.name.Equals("Eagle") || collide.gameObject.name.Equals("Sparrow"))
        {
            Destroy(bloodSplat, 1.5f);
        }
    }
    /// <summary>
    /// Tilts the body to 354 degrees about x after 0.1 s, keeping its y and z angles. After another
    /// 0.8 s it spawns blood 0.4 units in front of the body.
    /// </summary>
    IEnumerator AssignRotation(Collider collide)
    {
        yield return new WaitForSeconds(0.1f);
        collide.transform.localEulerAngles = new Vector3(354, collide.transform.localEulerAngles.y, collide.transform.localEulerAngles.z);
        yield return new WaitForSeconds(0.8f);
        Instantiate(Resources.Load("Effects/BloodSplat"), collide.transform.position + collide.transform.forward * 0.4f, Quaternion.identity);

    }
    /// <summary>
    /// Runs 10 s after the grab that opened the stealth window. It closes the window and stops the
    /// player's stealth effect.
    /// </summary>
    void ResetStealthAttack()
    {
        isStealthActive = false;
        GameObject.FindGameObjectWithTag("Player").gameObject.GetComponent<PlayerRunningEffectController>().stopStealthEffect();
    }
    void GrabObject(Collider collide)
    {
        // Tries to attach col to the jaw before the stealth check. If col still has no parent
        // afterwards, it tries once more.
        GetTarget();
        if (!isStealthActive)
        {
            isStealthActive = true;
            GameObject.FindGameObjectWithTag("Player").gameObject.GetComponent<PlayerRunningEffectController>().playStealthEffect();
            Invoke("ResetStealthAttack", 10f);
        }
        else if (isStealthActive)
        {
            UserPrefs.totalCoins += 20;
            UserPrefs.Save();
            GameObject player = GameObject.FindGameObjectWithTag("Player");
            GameObject comicEffect = (GameObject)Instantiate(Resources.Load("ComicEffect"), new Vector3(player.transform.position.x, player.transform.position.y + 1.2f, player.transform.position.z + 1f), Quaternion.identity);
            Destroy(comicEffect, 2f);
        }

        if (col.gameObject.transform.parent == null)
        {
            GetTarget();
        }

        // Each prey kind gets a fixed local pose relative to its parent. PetCat and ArmyMan are
        // matched on collide, humans and birds on col; DisapperEnemyOrAniaml set both to the same
        // collider.
        if (collide.gameObject.name.Equals("PetCat"))
        {
            collide.gameObject.GetComponent<Rigidbody>().isKinematic = true;
            collide.gameObject.transform.localPosition = new Vector3(-0.517f, 0.131f, 0.023f);
            collide.gameObject.transform.localRotation = Quaternion.Euler(296.925f, 160.0515f, 187.822f);
        }
        else if (col.gameObject.name.Contains("Male") || col.gameObject.name.Contains("Female"))
        {
            // Sets IsAttached and clears the Death flag that SharedCodeAnimalHuman set at the
            // kill.
            col.gameObject.GetComponent<Animator>().SetBool("IsAttached", true);
            col.gameObject.GetComponent<Animator>().SetBool("Death", false);
            col.gameObject.transform.localPosition = new Vector3(-0.55f, -0.06f, 0.95f);
            col.gameObject.transform.localRotation = Quaternion.Euler(273.2199f, 160.0522f, 187.8229f);
        }
        else if (collide.gameObject.name.Equals("Duck") || collide.gameObject.name.Equals("Eagle") || collide.gameObject.name.Equals("Sparrow") || collide.gameObject.name.Contains("CHICKEN"))
        {
            col.gameObject.GetComponent<Animator>().SetBool("IsAttached", true);
            col.gameObject.GetComponent<Animator>().SetBool("Death", false);
            col.gameObject.transform.localPosition = new Vector3(-0.43f, -0.38f, 0.34f);
            col.gameObject.transform.localRotation = Quaternion.Euler(296.925f, 160.0516f, 187.8219f);
        }
        else if (collide.gameObject.name.Equals("ArmyMan"))
        {
            collide.gameObject.GetComponent<Animator>().SetBool("IsAttached", true);
            // ArmyMan releases its gun before it is posed.
            collide.gameObject.GetComponent<ShooterController>().ReleaseGun();
            collide.gameObject.GetComponent<Rigidbody>().isKinematic = true;
            collide.gameObject.transform.localPosition = new Vector3(-0.42f, 0.12f, 0.96f);
            collide.gameObject.transform.localRotation = Quaternion.Euler(85.37462f, 130.9958f, 323.8658f);
        }
        // Releases the prey 2.75 s after the grab; ForPrey points col back at it first.
        StartCoroutine(ForPrey(collide, 2.75f, SetFree));
    }
    void SetFree()
    {
        // Skips the release when col is null, including when it refers to a Unity object that is
        // already destroyed.
        if (col != null)
        {
            col.gameObject.GetComponent<Rigidbody>().isKinematic = false;
            col.gameObject.transform.parent = null;
            // The prey object is destroyed half a second after it is unparented.
            Destroy(col.gameObject, 0.5f);
            col = null;
        }
    }
    IEnumerator DisapperEnemyOrAniaml(Collider collide)
    {

        yield return new WaitForSeconds(4.25f);
        // Points col back at this prey, because another kill may have changed col during the
        // 4.25-second wait.
        col = collide;
        GrabObject(collide);

    }
    /// <summary>
    /// Runs a kill's timed step once the delay is over, with col pointed at that kill's prey, as a
    /// later kill may have taken col in the meantime.
    /// </summary>
    IEnumerator ForPrey(Collider collide, float delay, System.Action step)
    {
        yield return new WaitForSeconds(delay);
        col = collide;
        step();
    }
    void ShortAttack()
    {
        PlayerAnim.SetBool("IsShortAttack", true);
    }
    void LongAttack()
    {
        PlayerAnim.SetBool("IsLongAttack", true);
    }
    void SharedCodeAnimalHuman(Collider collide)
    {
        // Counts the prey as taken: the mission count drops by one and the HUD prey counter is
        // refreshed.
        Variables.currentMissionCount--;
        GameObject.FindGameObjectWithTag("Hud").GetComponent<EventHandler>().setPreyCount();
        Vector3 pos = new Vector3(collide.transform.position.x, collide.transform.position.y + 0.5f, collide.transform.position.z);
        Instantiate(Resources.Load("Effects/AttackEffect"), pos, Quaternion.identity);
        // Birds set the short-attack flag and all other prey set the long one, each 0.3 s later.
        if (collide.gameObject.name.Equals("Duck") || collide.gameObject.name.Equals("Eagle") || collide.gameObject.name.Equals("Sparrow"))
        {
            Invoke("ShortAttack", 0.3f);
        }
        else
            Invoke("LongAttack", 0.3f);
        // During a jump attack, the Attack flag is set as well.
        if (PlayerAnim.GetBool("JumpAttack"))
        {
            PlayerAnim.SetBool("Attack", true);
        }
        // Moves the body to DyingNPCPosition's x and z, keeping its own height.
        collide.transform.position = new Vector3(DyingNPCPosition.position.x, collide.transform.position.y, DyingNPCPosition.transform.position.z);
        // Deactivates the child object holding the RAIN AIRig, so that AI no longer runs on the
        // body.
        if(collide.GetComponentInChildren<RAIN.Core.AIRig>())
        {
            collide.GetComponentInChildren<RAIN.Core.AIRig>().transform.gameObject.SetActive(false);
        }
        if(collide.gameObject.name.Equals("ArmyMan"))
        {
            collide.gameObject.GetComponent<ShooterController>().ShooterDead();
        }
        if(collide.GetComponent<Animator>())
        {
        collide.GetComponent<Animator>().SetBool("Death", true);
        }
        if(collide.gameObject.tag.Equals("Animal"))
        {
            collide.gameObject.GetComponent<Rigidbody>().isKinematic = true;
        }
        // After untagging, neither branch here nor the tutorial triggers treat the body as prey
        // again.
        collide.gameObject.tag = "Untagged";
    }
    /// <summary>
    /// Picks a SoundManager clip index by a substring of the collider's name. The first match wins,
    /// and a name that matches none plays nothing.
    /// </summary>
    void PlayAnimalDeathSound(Collider collide)
    {
        if (collide.name.Contains("SHEEP"))
        {
            SingeltonBase<SoundManager>.Instance.playAnimalSound(0);

        }
        else if (collide.name.Contains("COW"))
        {
            SingeltonBase<SoundManager>.Instance.playAnimalSound(1);
        }
        else if (collide.name.Contains("CHICKEN"))
        {
            SingeltonBase<SoundManager>.Instance.playAnimalSound(2);

        }
        else if (collide.name.Contains("GOAT"))
        {
            SingeltonBase<SoundManager>.Instance.playAnimalSound(3);

        }
        else if (collide.name.Contains("Deer"))
        {
            SingeltonBase<SoundManager>.Instance.playAnimalSound(4);

        }
    }
}
