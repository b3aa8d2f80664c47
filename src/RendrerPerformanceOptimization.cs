/*
 * Switches this object's renderer and its Animator off while no camera sees it, and back on when
 * it becomes visible, using Unity's visibility callbacks. Awake caches a MeshRenderer if there is
 * one, otherwise a SkinnedMeshRenderer, so only one renderer is ever toggled.
 */
using UnityEngine;

public class RendrerPerformanceOptimization : MonoBehaviour
{
    MeshRenderer meshRendrer;
    SkinnedMeshRenderer skinMeshRendrer;

    Animator anim;
    // Use this for initialization
    void Awake()
    {
       if(GetComponent<MeshRenderer>())
       {
            meshRendrer = GetComponent<MeshRenderer>();
       }
        else if(GetComponent<SkinnedMeshRenderer>())
        {
            skinMeshRendrer = GetComponent<SkinnedMeshRenderer>();
        }
        // GetComponentInParent also finds an Animator on this same object, not only on its
        // parents.
        if (GetComponentInParent<Animator>())
        {
            anim = GetComponentInParent<Animator>();
        }
        
    }
    void OnBecameVisible()
    {
        if (meshRendrer)
        {
            meshRendrer.enabled = true;
        }
        else if (skinMeshRendrer)
        {
            skinMeshRendrer.enabled = true;
        }
        if (anim)
        {
            anim.enabled = true;
        }
    }
    void OnBecameInvisible()
    {
        if (meshRendrer)
        {
            meshRendrer.enabled = false;
        }
        else if (skinMeshRendrer)
        {
            skinMeshRendrer.enabled = false;
        }
        if (anim)
        {
            anim.enabled = false;
        }
    }
}
