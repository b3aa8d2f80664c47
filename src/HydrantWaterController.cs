using UnityEngine;

public class HydrantWaterController : MonoBehaviour {

	public GameObject waterEffect;
    /// <summary>
    /// Ensures the splash plays only once in this hydrant's lifetime, even after the water stops.
    /// </summary>
    private bool alreadyRun;
	// Use this for initialization
	void Start () {
        alreadyRun = false;
	}
		
	// Update is called once per frame
	void Update () {
	
	}

	//start the water the first time the player hits this object

	void OnCollisionEnter(Collision collision) 
	{
		if(collision.gameObject.CompareTag("Player") && !alreadyRun)
		{
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.WATERSPLASHSOUND);
			alreadyRun = true;
			waterEffect.SetActive(true);
			// Water shows for 3 seconds. waterEffect must be assigned in the inspector.
			Invoke("StopWater",3.0f);
		}
	}

	//remove the water after the set up time
	void StopWater()
	{
		waterEffect.SetActive(false);
	}
}
