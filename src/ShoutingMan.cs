using UnityEngine;

public class ShoutingMan : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    /// <summary>
    /// Sets the parent's ShoutNow flag on player contact; nothing here clears it.
    /// </summary>
    void OnTriggerEnter(Collider col)
    {
        if(col.gameObject.CompareTag("Player"))
        {
            GetComponentInParent<Animator>().SetBool("ShoutNow", true);
        }
    }
}
