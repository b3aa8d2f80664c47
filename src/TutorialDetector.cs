/*
 * Runs the in-level tutorial prompts. Awake hides the Radar for two seconds; on level 1, turning
 * it back on also shows a radar hint for 2.5 seconds. On level 0, the first Enemy or Animal
 * trigger contact shows the attack prompt, which after 2.5 seconds gives way to the jump prompt
 * for another 2.5 seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialDetector : MonoBehaviour
{
    Image AttackButtonImage;
    Image JumpButtonImage;
    Text jumpText;
    Text attackText;
    int preyContacts;
    void Awake()
    {
        // preyContacts limits the attack prompt to the first prey contact.
        preyContacts = 0;
        FindObjectOfType<Radar>().enabled = false;
        Invoke("EnableRadar", 2);
        // The prompt objects are looked up only on level 0, so OnTriggerEnter checks the level
        // before it touches them.
        if (UserPrefs.currentLevel == 0)
        {
            AttackButtonImage = GameObject.Find("AttackNowImage").GetComponent<Image>();
            attackText = GameObject.Find("AttackNowText").GetComponent<Text>();
            JumpButtonImage = GameObject.Find("JumpNowImage").GetComponent<Image>();
            jumpText = GameObject.Find("JumpNowText").GetComponent<Text>();

        }
    }

    void EnableRadar()
    {
        FindObjectOfType<Radar>().enabled = true;
        if (UserPrefs.currentLevel == 1)
        {
            GameObject.Find("RadarImage").GetComponent<Image>().enabled = true;
            GameObject.Find("RadarText").GetComponent<Text>().enabled = true;
            Invoke("DisbaleRadarTutorial", 2.5f);
        }
    }

    void DisbaleRadarTutorial()
    {
        GameObject.Find("RadarImage").GetComponent<Image>().enabled = false;
        GameObject.Find("RadarText").GetComponent<Text>().enabled = false;
    }

    void Update()
    {

    }
    void OnTriggerEnter(Collider collide)
    {
        if (UserPrefs.currentLevel == 0 && preyContacts == 0)
        {
            if (collide.gameObject.CompareTag("Enemy") || collide.gameObject.CompareTag("Animal"))
            {
                preyContacts++;
                AttackButtonImage.enabled = true;
                attackText.enabled = true;
                // DisableNow then calls DisableJump, so the whole prompt sequence lasts five
                // seconds from the contact.
                Invoke("DisableNow", 2.5f);
            }
        }
    }
    void DisableNow()
    {
        AttackButtonImage.enabled = false;
        attackText.enabled = false;
        JumpButtonImage.enabled = true;
        jumpText.enabled = true;
        Invoke("DisableJump", 2.5f);
    }
    void DisableJump()
    {
        JumpButtonImage.enabled = false;
        jumpText.enabled = false;
    }
}
