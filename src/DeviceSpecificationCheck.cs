/*
 * Runs once per application run. It copies the device's memory, graphics memory and shadow support
 * into StaticVariables and picks quality level 0 when system memory is at most MemorySize (1000,
 * in SystemInfo's megabytes), otherwise level 1. The onlyOnce flag stops later scene loads from
 * repeating this.
 */
using UnityEngine;

public class DeviceSpecificationCheck : MonoBehaviour {

    int MemorySize = 1000;

	// Use this for initialization
	void Start () {
        if (!StaticVariables.onlyOnce)
        {
            StaticVariables.SystemMemorySize = SystemInfo.systemMemorySize;
            StaticVariables.videoGraphicsMemorySize = SystemInfo.graphicsMemorySize;
            StaticVariables.supportShadows = SystemInfo.supportsShadows;

            if (StaticVariables.SystemMemorySize <= MemorySize)
            {
                QualitySettings.SetQualityLevel(0,true);
            }
            else
            {
                QualitySettings.SetQualityLevel(1, true);
            }

            StaticVariables.onlyOnce = true;
        }
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
