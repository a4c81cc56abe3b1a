/*
 * Breaks up a grouped selection while the productInfopannel on the GUI camera has moveMultipleList
 * set. The trigger is a left click that lands on layer 8 through the GUI camera, or on a GridTag
 * collider on layer 9 through the grid camera. The click disables every boundingBox below this
 * object and the one on its parent, then unparents the object and its children. The add and remove
 * helpers keep multipleList without duplicates.
 */
using System.Collections.Generic;
using UnityEngine;

public class multipleProductFunctions : MonoBehaviour
{

    private Camera mainCam;
    private List<GameObject> multipleList = new List<GameObject>();
    // Start is called before the first frame update
    void Start()
    {
        mainCam = mousePointer.guiCamera;
    }

    // Update is called once per frame

    void Update()
    {
        if (mainCam.GetComponent<productInfopannel>().moveMultipleList)
        {
            RaycastHit hit;
            // The return value is ignored. A miss leaves hit at its default, and the collider null
            // check below filters that out.
            Physics.Raycast(mainCam.ScreenPointToRay(Input.mousePosition), out hit, 1000);
            if (hit.collider != null)
            {

                if (hit.collider.gameObject.layer == 8)
                {

                    if (Input.GetMouseButtonDown(0))
                    {
                        // GetComponentsInChildren includes this object itself, but by default only
                        // active children.
                        boundingBox[] childBoundBox = transform.GetComponentsInChildren<boundingBox>();
                        foreach (boundingBox b in childBoundBox)
                        {
                            b.gameObject.GetComponent<boundingBox>().enabled = false;
                        }
                        if (transform.parent != null)
                            transform.parent.GetComponent<boundingBox>().enabled = false;
                        transform.parent = null;
                        // DetachChildren keeps each child's world position, so nothing moves when
                        // the group splits.
                        transform.DetachChildren();

                    }
                }
            }

            RaycastHit hit2;
            Physics.Raycast(mousePointer.gridCam.ScreenPointToRay(Input.mousePosition), out hit2, 1000);
            if (hit2.collider != null)
            {

                // A grid hit needs both layer 9 and the GridTag tag. This check runs even if the
                // one above already fired on the same click.
                if (hit2.collider.gameObject.layer == 9 && hit2.collider.tag == "GridTag")
                {

                    if (Input.GetMouseButtonDown(0))
                    {

                        ConfigStatics.PrintIt("multipleproductfunctions", "multiple off in Grid");
                        boundingBox[] childBoundBox = GetComponentsInChildren<boundingBox>();
                        foreach (boundingBox b in childBoundBox)
                        {
                            b.gameObject.GetComponent<boundingBox>().enabled = false;
                        }
                        if (transform.parent != null)
                            transform.parent.GetComponent<boundingBox>().enabled = false;
                        transform.parent = null;
                        transform.DetachChildren();

                    }
                }
            }
        }
    }

    private void AddProductInMultipleList(GameObject incomingObj)
    {
        // Contains turns a repeated add of the same object into a no-op.
        if (!multipleList.Contains(incomingObj))
        {
            multipleList.Add(incomingObj);
        }
    }

    private void RemoveProductInMultipleList(GameObject incomingObj)
    {
        multipleList.Remove(incomingObj);
    }

    private void MoveObj(GameObject movingObj, Vector3 movingDir)
    {

    }
}
