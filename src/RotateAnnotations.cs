/*
 * Lets the user drag this handle around an annotation target to rotate the target about its
 * position. On mouse-down, the euler angles of resetAfterRotateList are saved. While dragging, the
 * handle is kept at a fixed radius from the target, and a pivot object placed at the target looks
 * at the handle; the target is parented to the pivot so it turns with it. On mouse-up, the target
 * returns to AnnotParent, the handle is parented to the target, and the saved angles are put back.
 */
using UnityEngine;
using System.Collections.Generic;

public class RotateAnnotations : MonoBehaviour
{

    public Transform target;
    private Vector3 mousePos; // screen 
    private Vector3 worldMousePos; //  in wall mouse 
    private Vector3 roomPos;
    private Vector3 roomRotatesvDist;
    private Vector3 roomExactCenter;
    private float distance;
    private GameObject eGo;
    private Vector3 savedSize;
    public Camera gridCam;
    public Transform AnnotParent;
    public productInfopannel productInfoScript;

    public List<Transform> resetAfterRotateList = new List<Transform>();
    public List<Vector3> resetAfterRotateEularList = new List<Vector3>();
    GameObject tryRotateObj;
    Transform AnnotParent_Sample;

    Vector3 lastPos;

    void Start()
    {
        eGo = new GameObject();
        eGo.name = "AnnotRotateParent";
        distance = 8;
        transform.position = new Vector3(transform.position.x, transform.position.y, target.position.z);
        SetRotatePos();
    }
    void OnMouseDown()
    {
        if (tryRotateObj == null)
        {
            tryRotateObj = new GameObject();
            tryRotateObj.name = "tryeRotateObj";
        }

        resetAfterRotateEularList.Clear();
        foreach (Transform r in resetAfterRotateList)
        {
            resetAfterRotateEularList.Add(r.eulerAngles);
        }
        RaycastHit ht;
        Physics.Raycast(mousePointer.screenToPointGridCam, out ht, 1000f);
        eGo.transform.position = new Vector3(target.transform.position.x, target.transform.position.y, eGo.transform.position.z);
        eGo.transform.LookAt(transform.position);
        transform.parent = null;
    }

    void OnMouseDrag()
    {

        Vector3 cp = target.transform.position;
        transform.position = new Vector3(mousePointer.mouseToGridWorld.x, transform.position.y, mousePointer.mouseToGridWorld.z);
        distance = 7;
        // Pushes the handle out to 7 units along its direction from the target: a pointer 10 units
        // to the target's right leaves the handle 7 units to its right.
        Vector3 vector = (transform.position - cp).normalized * distance + cp;
        transform.position = new Vector3(vector.x, transform.position.y, vector.z);

        eGo.transform.position = target.transform.position;
        transform.parent = null;
        eGo.transform.LookAt(new Vector3(transform.position.x, eGo.transform.position.y, transform.position.z));
        tryRotateObj.transform.LookAt(transform.position);
        // Re-parenting keeps the target's world pose, so the target only turns when the pivot's
        // LookAt changes on later drag frames.
        target.transform.parent = eGo.transform;
    }

    public void SetRotatePos()
    {
        Vector3 cp = target.transform.position;
        transform.position = new Vector3(mousePointer.mouseToGridWorld.x, transform.position.y, mousePointer.mouseToGridWorld.z);
        distance = 7;
        Vector3 vector = (transform.position - cp).normalized * distance + cp;
        transform.position = new Vector3(vector.x, transform.position.y, vector.z);

        eGo.transform.position = target.transform.position;
    }

    void OnMouseUp()
    {
        if (target != null)
        {
            target.transform.parent = AnnotParent;
            transform.parent = target.transform;
            eGo.transform.eulerAngles = Vector3.zero;
        }

        // Restores the world angles saved on mouse-down, so the listed transforms do not stay
        // turned with the target; both lists must be in the same order.
        for (int i = 0; i < resetAfterRotateList.Count; i++)
        {
            resetAfterRotateList[i].eulerAngles = resetAfterRotateEularList[i];
        }

        // resetAfterRotateList needs at least two entries, and its second entry must carry
        // EditMe_script_arrows.
        resetAfterRotateList[1].GetComponent<EditMe_script_arrows>().Positioning_Scaletool();
    }
}
