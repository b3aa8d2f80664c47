/*
 * Points this object at the object tagged Hud that is nearest the player. EnableHintArrow scans
 * every Hud object once to pick the target, and LateUpdate then turns toward it each frame while
 * both the arrow and the target exist.
 */
using UnityEngine;
using System.Collections.Generic;

public class ArrowController : MonoBehaviour {
    GameObject arrow;
    GameObject currTarget;
    GameObject player;
    Rigidbody[] animals;

    [SerializeField] Dictionary<int, string> targets;

    void Start()
    {
        arrow = this.gameObject;
        animals = FindObjectsOfType<Rigidbody>();
        player = GameObject.FindWithTag("Player");
        targets = new Dictionary<int, string>();
        populateObjectiveDictionary();
    }

    void LateUpdate()
    {
        if (arrow != null && currTarget != null)
        {
            arrow.transform.LookAt(currTarget.transform.position);  
        }
    }

    public void EnableHintArrow(List<int> objectives)
    {
        // Objects 1000 units or farther away are never picked; if none is closer, currTarget keeps
        // whatever it held before.
        float minDistance = 1000;
        GameObject[] items = GameObject.FindGameObjectsWithTag("Hud");
        for(int i=0; i<items.Length;i++)
        {
            // The player is looked up again if the cached reference is missing or was destroyed.
            if (!player)
                player = GameObject.FindWithTag("Player");
            float currDist = Vector3.Distance(player.transform.position, items[i].transform.position);
            if (currDist < minDistance)
            {
                currTarget = items[i];
                minDistance = currDist;
            }
        }
        
  }

    public void UpdateArrowTarget()
    {
    }

    public void EnableHintArrow()
    {
    }

    private void populateObjectiveDictionary()
    {
    }

    string getObjectiveName(int key)
    {
        // The Dictionary indexer throws KeyNotFoundException for a key that was never added.
        return targets[key];
    }
}
