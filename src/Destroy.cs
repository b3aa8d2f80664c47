using UnityEngine;

/// <summary>
/// Removes its GameObject four seconds after it starts.
/// </summary>
public class Destroy : MonoBehaviour {
   

	// Use this for initialization
	void Start () {
	    Destroy(this.gameObject, 4f);
	}
	
// Update is called once per frame
	void Update () {
	
	}
}
