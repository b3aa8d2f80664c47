using UnityEngine;
using System.Collections;    //Array list namespace

/// <summary>
/// Normal NPC avoids the player (Example: Rabbit, etc.) 
/// Ally NPC follows the player (Example: Dog)
/// Enemy NPC can attack the player (Example: Hunter)
/// </summary>
public class NPC : MonoBehaviour
{
    protected GameObject NPCObject; //All NPC objects will have this variable
    protected Transform NPCTransform;
    protected Rigidbody NPCRigidbody;
    protected NPCAnimation NPCAnim;
    
    protected GameObject playerObject;
    protected Transform playerTransform;

    protected bool isActive;

    public virtual void navigate()
    {
        
    }

    public void initializeComponents()
    {
        NPCObject = gameObject;
        NPCTransform = transform;
        NPCRigidbody = GetComponent<Rigidbody>();
        NPCAnim = new NPCAnimation(GetComponent<Animator>());
        // NPCs start inactive; setActiveStatus turns them on.
        isActive = false;
    }

    public void getPlayer()
    {
        // Throws if there is no object tagged Player when this is called.
        playerObject = GameObject.FindWithTag("Player");
        playerTransform = playerObject.transform;
    }

    public NPCAnimation getNPCAnimation()
    {
        return NPCAnim;
    }

    public void setActiveStatus(bool toggle)
    {
        isActive = toggle;
    }
}
