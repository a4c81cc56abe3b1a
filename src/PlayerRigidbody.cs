/*
 * On Awake, makes this object's collider ignore collisions with every other collider under the
 * same root transform.
 */
using UnityEngine;

public class PlayerRigidbody : MonoBehaviour
{
    void Awake ()
    {
        Collider rootcollider = GetComponent<Collider>();
        
        
        Collider[] colliders = transform.root.GetComponentsInChildren<Collider>();
        
        foreach(Collider c in colliders)
        {
            if(rootcollider != c)
                Physics.IgnoreCollision(rootcollider, c);
        }
        
    }
}
