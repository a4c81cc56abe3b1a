using UnityEngine;
using UnityEngine.UI;

public class WallSnapCube : MonoBehaviour
{

    public GameObject collidedObject;
    // Start is called before the first frame update
    void Start()
    {




    }

    // Update is called once per frame
    void Update()
    {


    }


    /// <summary>
    /// Returns the nearest object tagged "Wall" within 2 units, measured to its transform position
    /// and not its surface.
    /// </summary>
    public GameObject FindClosestObjects()
    {


        Collider[] hitColliders = Physics.OverlapSphere(transform.position, 2);

        int i = 0;
        float tempLocal = Mathf.Infinity;

        float localFloat = 0;
        int tempIndex = -1;
        while (i < hitColliders.Length)
        {

            if (hitColliders[i].gameObject.tag=="Wall")
        {
                localFloat = Vector3.Distance(transform.position, hitColliders[i].transform.position);
                if (localFloat < tempLocal)
                {
                    tempLocal = localFloat;
                    tempIndex = i;
                }

            }



            i++;

        }

        // If no wall is in range this returns null.
        if (tempIndex < 0)
        {
            return null;
        }
        return hitColliders[tempIndex].gameObject;





    }

}
