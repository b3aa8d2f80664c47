using UnityEngine;

public class HideHud : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	}

    /// <summary>
    /// Called by name only. It deactivates the object tagged Hud.
    /// </summary>
    void hidehud()
    {
        GameObject.FindWithTag("Hud").gameObject.SetActive(false);
    }
}
