/*
 * Sets up and shows the chase tutorial popup. Awake hides JoystickPopup outside level 0 and
 * ChaseToKill outside level 1. On level 1 it keeps ChaseToKill active but blanks its image and
 * text, and the first Enemy trigger contact fills in the text, shows the image and logs a design
 * event once.
 */
using UnityEngine;
using UnityEngine.UI;
public class TutorialTrigger : MonoBehaviour {
    bool chasePromptShown;
    GameObject ChasePopup;
    void Awake()
    {
        if (UserPrefs.currentLevel != 0)
        {
            GameObject.Find("JoystickPopup").SetActive(false);
        }
        if (UserPrefs.currentLevel != 1)
        {
            GameObject.Find("ChaseToKill").SetActive(false);
        }
        if (UserPrefs.currentLevel == 1)
        {
            // The object stays active here, because GameObject.Find does not return inactive
            // objects.
            ChasePopup = GameObject.Find("ChaseToKill");
            ChasePopup.GetComponent<Image>().enabled = false;
            ChasePopup.transform.GetChild(0).GetComponent<Text>().text = string.Empty;
        }
    }
    // Update is called once per frame
    void Update () {
	
	}
    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.CompareTag("Enemy") && UserPrefs.currentLevel == 1 && !chasePromptShown)
        {
            chasePromptShown = true;
            ChasePopup.GetComponent<Image>().enabled = true;
            ChasePopup.transform.GetChild(0).GetComponent<Text>().text = "Chase To Kill";
            SingeltonBase<GAManager>.Instance.LogDesignEvent("Tutorial:ChaseEnabled");
        }
    }
}
