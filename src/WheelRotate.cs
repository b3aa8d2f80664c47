using UnityEngine;

/// <summary>
/// Spins the wheel every frame; only in scene 2 is it tied to the parent car's StopCar flag.
/// </summary>
public class WheelRotate : MonoBehaviour {

    Rigidbody rig;
    CarMove move;
	// Use this for initialization
	void Start ()
    {
        rig = GetComponentInParent<Rigidbody>();
	    if(Application.loadedLevel==2)
        {
            move = GetComponentInParent<CarMove>();
        }
	}
	
	// Update is called once per frame
	void Update ()
    {
	    // Without a CarMove, the wheel always spins.
	    if(move)
        {
            if(!move.StopCar)
            transform.Rotate(100, 0, 0);
        }
	    else
        transform.Rotate(100, 0, 0);
	}
}
