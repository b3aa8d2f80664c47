/*
 * Plays the main camera's AudioSource when a Car-tagged collider enters this trigger, but only if
 * sound is on, the game is not paused, missions remain and the source is not already playing. A
 * pause or a mission count of zero stops the source instead.
 */
using UnityEngine;

public class HornAlert : MonoBehaviour
{
    AudioSource source;
   public static bool gamePaused;
	// Use this for initialization
	void Start ()
    {
        source = Camera.main.GetComponent<AudioSource>();
    }
	
	// Update is called once per frame
	void Update ()
    {
	
	}
    void OnTriggerEnter(Collider collide)
    {
        if (collide.gameObject.CompareTag("Car") && !source.isPlaying && Variables.currentMissionCount>0 &&UserPrefs.isSound&&!gamePaused)
        {
            source.Play();
        }
        if(gamePaused)
        {
            source.Stop();
        }
        if(Variables.currentMissionCount==0)
        {
            source.Stop();
        }
    }
}
