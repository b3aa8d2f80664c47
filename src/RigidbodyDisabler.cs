using UnityEngine;

/// <summary>
/// Empty component; its collision handler does nothing.
/// </summary>
public class RigidbodyDisabler : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    void OnCollisionEnter(Collision collide)
    {
    }
}
