using UnityEngine;
using System.Linq;
using System;
using System.Collections.Generic;

/// <summary>
/// Script difference from ArrowController.cs:
///     1. ArrowController.cs simply does a LookAt( the direction of Hint objects), which acts as the 'activation' script for particular arrow.
///     2. this script only points to the correct direction of the QUEST holding player, or the triggers containing correct Hint objects to take, which have triggered by the QUEST holding player.
/// </summary>
public class ArrowDirectionController : MonoBehaviour {
    /// <summary>
    /// Points the tagged AlignedArrow at the nearest copy of the current challenge's target, or at
    /// a quest holder.
    /// </summary>
    GameObject arrow;
    GameObject []allObjects;
    /// <summary>
    /// Keyed by distance, so First gives the nearest; two targets at exactly the same distance
    /// would make Add throw.
    /// </summary>
    SortedDictionary<float, GameObject> targets;
    GameObject currTarget;
	
	MeshRenderer arrowRend;

    GameObject player;

    void Start()
    {
        arrow = GameObject.FindWithTag("AlignedArrow");
		// The arrow mesh starts hidden until EnableHintArrow is called.
		if (arrow != null) {
			arrowRend = arrow.transform.GetChild (0).gameObject.GetComponent<MeshRenderer> ();
			arrowRend.enabled = false;
		}
        targets = new SortedDictionary<float, GameObject>();
        allObjects = FindObjectsOfType(typeof(GameObject)) as GameObject[];
        player = GameObject.FindWithTag("Player");
        
    }
    
    void LateUpdate()
    {
		if (arrow != null && arrowRend.enabled && currTarget != null)
			arrow.transform.LookAt (currTarget.transform.position);
        
        
    }

    public void EnableHintArrow()
    {
        if (arrow == null)
        {
            arrow = GameObject.FindWithTag("AlignedArrow");
            arrowRend = arrow.transform.GetChild(0).gameObject.GetComponent<MeshRenderer>();
        }
        if (!player)
        {
            player = GameObject.FindWithTag("Player");
        }
        Variables.hintActive = true;
        // Objects are fetched again each call so that copies spawned after Start are found.
        allObjects = FindObjectsOfType(typeof(GameObject)) as GameObject[];
        // The target is looked for afresh, so an earlier challenge's target is not kept.
        currTarget = null;

        if ( isFetchingQuest() )
        {
            targets.Clear();

            foreach (GameObject curr in allObjects)
            {
                // Fetching quests match only the exact name, while the other branch also accepts
                // the "(Clone)" name.
                if (curr != null && curr.name.Equals(Constants.ARROW_TARGETS[Variables.areaID][Variables.selectedChallengeID]))
                {
                    targets.Add(Vector3.Distance(player.transform.position, curr.transform.position), curr);
                }

            }
            // With no match, targets is empty and currTarget stays null.
            if (targets.Count > 0)
            {
                currTarget = targets.First().Value;
            }
        }
        else
        {
            foreach (GameObject curr in allObjects)
            {
                if (curr != null)
                {
                    string objectToCompare = Constants.ARROW_TARGETS[Variables.areaID][Variables.selectedChallengeID];
                    string cloneObjToComp = objectToCompare + "(Clone)";
                    if (curr.name.Equals(objectToCompare) || curr.name.Equals(cloneObjToComp))
                    {
                        currTarget = curr;
                        break;
                    }
                }
            }
            
        }
        // With no copy of the target in the scene there is nothing to point at.
        if (currTarget == null)
        {
            HideArrow();
            return;
        }
        // A sparkle effect is shown on the target if it has either item controller.
        if (currTarget.GetComponent<GoAndGetItemsController>() != null)
        {
            currTarget.GetComponent<GoAndGetItemsController>().showSparkleEffect();
        }
        else if (currTarget.GetComponent<AskItemController>() != null)
        {
            currTarget.GetComponent<AskItemController>().showSparkleEffect();
        }
        arrowRend.enabled = true;

    }

    public void HideArrow()
    {
        if (arrow == null)
        {
            arrow = GameObject.FindWithTag("AlignedArrow");
            arrowRend = arrow.transform.GetChild(0).gameObject.GetComponent<MeshRenderer>();
        }
        Variables.hintActive = false;
        // The renderer is fetched again even when arrow was already set.
        arrowRend = arrow.transform.GetChild(0).gameObject.GetComponent<MeshRenderer>();
        arrowRend.enabled = false;
    }

    /// <summary>
    /// Sets the arrow target to the tagged character for the listed area and challenge pairs; other
    /// pairs keep the current target.
    /// </summary>
    public void UpdateArrowTarget()
    {
        if (Variables.areaID == 4 && Variables.selectedChallengeID == 0)
        {
            currTarget = GameObject.FindGameObjectWithTag("SinkBoatExclamationMark");
        }
        else if (Variables.areaID == 5 && Variables.selectedChallengeID >= 0 && Variables.selectedChallengeID <= 3)
        {
            currTarget = GameObject.FindGameObjectWithTag("Dolphin");
        }
        else if (Variables.areaID == 6 && Variables.selectedChallengeID >= 0 && Variables.selectedChallengeID <= 2)
        {
            currTarget = GameObject.FindGameObjectWithTag("Octopus");
        }
        else if (Variables.areaID == 7 && Variables.selectedChallengeID >= 0 && Variables.selectedChallengeID <= 2)
        {
            currTarget = GameObject.FindGameObjectWithTag("Turtle");
        }
        else if (Variables.areaID == 8 && Variables.selectedChallengeID >= 0 && Variables.selectedChallengeID <= 1)
        {
            currTarget = GameObject.FindGameObjectWithTag("RedSeaDragon");
        }
    }

	// these challenges result in a quest holder, not a challenge target
	private bool isFetchingQuest() {

		// Areas 0 to 3 with challenges 0 to 4, and area 5 challenge 4, are quest-holder
		// challenges.
		if (Variables.areaID >= 0 && Variables.areaID <= 3 && Variables.selectedChallengeID >= 0 && Variables.selectedChallengeID <= 4 ||
		    Variables.areaID == 5 && Variables.selectedChallengeID == 4) {
			return true;
		} 
		return false;
	}
}
