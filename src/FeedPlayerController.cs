/*
 * While startFade is set, pulses the CanvasGroup alpha up and down between about 0.2 and 0.8, at
 * 0.8 per second. While it is clear, the alpha is held at 0, so each pulse starts from invisible.
 */
using UnityEngine;

public class FeedPlayerController : MonoBehaviour {

	private CanvasGroup canvas_group;
	private bool fadein; 
	private bool fadeout; 
	private float fadeFactor = 0.8f;

	public bool startFade;

	void Start () {

		canvas_group = GetComponent<CanvasGroup> ();
		fadein = true;
	}
	
	void Update () {
		if (startFade) {
			// Starting from 0, the alpha takes about a second to pass 0.8. Each later swing across
			// the 0.6 gap takes about 0.75 seconds.
			if (fadeout) {
				canvas_group.alpha -= Time.deltaTime * fadeFactor;
				fadein = false;
				if (canvas_group.alpha < 0.2f) {
					fadein = true;
					fadeout = false;
				}
			} else {
				canvas_group.alpha += Time.deltaTime * fadeFactor;
				fadeout = false;
				if (canvas_group.alpha > 0.8f) {
					fadeout = true;
					fadein = false;
				}
			}
		} else {
			canvas_group.alpha = 0;	
		}
	}
}
