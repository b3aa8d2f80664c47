using UnityEngine;

/// <summary>
/// The humpback whale that the player can ride. While the player is in its trigger the HUD offers
/// the ride; the ride carries the player on the whale's back while it swims on for rideTime
/// seconds, with the camera pulled back.
/// </summary>
public class HumpbackWhaleRideController : MonoBehaviour
{
    public float rideTime = 10f;
    public float swimSpeed = 5f;

    private bool isRiding;
    private Transform player;

    void Update()
    {
        if (isRiding)
        {
            transform.Translate(0, 0, swimSpeed * Time.deltaTime);
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            Variables.isWhaleArea = true;
            GameObject.FindWithTag("Hud").GetComponent<EventHandler>().ShowTriggerButton();
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            Variables.isWhaleArea = false;
            GameObject.FindWithTag("Hud").GetComponent<EventHandler>().HideTriggerButton();
        }
    }

    public void StartRide()
    {
        if (!isRiding)
        {
            isRiding = true;
            player = GameObject.FindWithTag("Player").transform;
            player.parent = transform;
            player.localPosition = Vector3.up * 2;
            StartCoroutine(GameObject.FindWithTag("Manager").GetComponent<CameraPositionController>().SetWhaleCamera());
            Invoke("EndRide", rideTime);
        }
    }

    void EndRide()
    {
        isRiding = false;
        StartCoroutine(GameObject.FindWithTag("Manager").GetComponent<CameraPositionController>().ResetWhaleCamera());
        player.parent = null;
    }
}
