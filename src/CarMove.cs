/*
 * Drives a car through the children of PointsParent in child order, moving at 10 units per second
 * in x and z only. Awake collects the points and aims at Points[index]. Each trigger contact with
 * a Waypoint-tagged collider moves to the next point, and going past the last point sets StopCar,
 * which halts movement.
 */
using UnityEngine;

public class CarMove : MonoBehaviour {
    GameObject[] Points;
    public GameObject PointsParent;
    Vector3 TargetPosition;

    [HideInInspector]
    public bool StopCar;

    public int index;

    void Awake()
    {
        GetPoints();
        // The target keeps the car's own height, so the car never climbs or sinks toward a point.
        TargetPosition = new Vector3(Points[index].transform.position.x, transform.position.y, Points[index].transform.position.z);
    }
    void GetPoints()
    {
        Points = new GameObject[PointsParent.transform.childCount];
        for (int i = 0; i < PointsParent.transform.childCount; i++)
        {
            Points[i] = PointsParent.transform.GetChild(i).gameObject;
        }
    }
	// Use this for initialization
	void Start ()
    {
    }
	
	// Update is called once per frame
	void Update ()
    {
        // MoveTowards moves at most Time.deltaTime*10 per frame and stops exactly on the target
        // without overshooting.
        if(!StopCar)
        transform.position = Vector3.MoveTowards(transform.position, TargetPosition, Time.deltaTime*10);
    }
    void AssignTarget()
    {
        index++;
        // Example: with 3 points, reaching index 2 makes index 3. That sets StopCar and leaves the
        // last target unchanged.
        if (index >= Points.Length)
        {
            StopCar = true;
        }
        if (index < Points.Length)
            TargetPosition = new Vector3(Points[index].transform.position.x, transform.position.y, Points[index].transform.position.z);
    }
    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.CompareTag("Waypoint"))
        {
            AssignTarget();
        }
    }
    /// <summary>
    /// Vibrates the device and knocks the player down when the car hits the player.
    /// </summary>
    void OnCollisionEnter(Collision collide)
    {

            if (collide.gameObject.CompareTag("Player"))
            {
                Handheld.Vibrate();
                collide.gameObject.GetComponent<PlayerController>().CarHit();
            }
    }
}
