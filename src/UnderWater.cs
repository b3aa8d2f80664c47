/*
 * Switches bubbles, fog and skybox as this object's height crosses underwaterLevel. Start saves
 * the scene's fog and skybox settings and sets the main camera's background colour. LateUpdate
 * compares this object's own y position with underwaterLevel each frame and either applies the
 * underwater look or restores the saved values.
 */
using UnityEngine;

public class UnderWater : MonoBehaviour
{
	public int underwaterLevel=0;
    private ParticleSystem bubbles;
    private Transform cameraTransform;
    private Color defaultFogColor;
    private Material defaultSkybox;
    private Material noSkybox;
	private float defaultFogDensity;
	private bool defaultFog;
    
	void Start ()
	{
		// The first child must have a ParticleSystem; the bubbles are taken from it.
		bubbles=transform.GetChild(0).GetComponent<ParticleSystem>();
        defaultFog = RenderSettings.fog;
        defaultFogColor = RenderSettings.fogColor;
		defaultFogDensity=RenderSettings.fogDensity;
        defaultSkybox = RenderSettings.skybox;
        
        // This colour is set once, and the underwater fog reads it each frame, so a later change
        // to the background colour also changes the fog.
        Camera.main.backgroundColor = new Color(0.1f, 0.3f, 0.4f, 0.7f);
        
        cameraTransform = transform;
	}
    
    
    void LateUpdate()
    {
                // Below underwaterLevel the bubbles play and the view fogs over in the blue-green
                // colour of Start, with no skybox; above it the settings saved in Start come back.
                if (cameraTransform.position.y < underwaterLevel)
                {
                    // Play is called only when the bubbles are idle, so they are not restarted
                    // every frame.
                    if (!bubbles.isPlaying)
                        bubbles.Play();


                    RenderSettings.fog = true;
                    RenderSettings.fogColor = Camera.main.backgroundColor;
                    // Fog density is the saved value in both states; only the fog switch, its
                    // colour and the skybox change.
                    RenderSettings.fogDensity = defaultFogDensity;
                    RenderSettings.skybox = noSkybox;
                }
                else
                {
                    // The settings are restored only while the bubbles are still running, so the
                    // restore happens once per surfacing rather than every frame.
                    if (!bubbles.isStopped)
                    {
	                   bubbles.Stop();

                    RenderSettings.fog = defaultFog;
                    RenderSettings.fogColor = defaultFogColor;
                    RenderSettings.fogDensity = defaultFogDensity;
                    RenderSettings.skybox = defaultSkybox;
                    }
                }
    }
    
    
}
