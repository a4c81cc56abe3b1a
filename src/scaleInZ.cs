/*
 * Keeps backScale's z scale tied to this object's distance from frontScale while the object is
 * dragged along world z. Start and scaleWall do the same arithmetic. The near face is the object's
 * z minus half its z scale, and the gap is that face minus frontScale's z. The gap is added to
 * backScale's current z scale. OnMouseDown stores the grab depth and offset for OnMouseDrag, which
 * moves only z and resizes when z changed.
 */
using UnityEngine;

public class scaleInZ : MonoBehaviour
{
    public Transform backScale;
    public Transform frontScale;
    public Transform wall4;
    float bs_scaleZ;
    float fs_posZ;
    float wall3_posZ;
    float wall3_scaleZ;
    float wall3_scale_halfZ;
    float wall3_reqPosZ;
    float distance;
    float scale_req;
    Vector3 screenPoint;
    Vector3 offset;
    Vector3 mouseToWorld;
    GameObject drag_obj;
    Vector3 lastPos;

    void Start()
    {
        bs_scaleZ = backScale.localScale.z;
        fs_posZ = frontScale.position.z;
        wall3_posZ = transform.position.z;
        wall3_scaleZ = transform.localScale.z;
        wall3_scale_halfZ = wall3_scaleZ / 2;
        wall3_reqPosZ = wall3_posZ - wall3_scale_halfZ;
        // E.g. object z 10 with z scale 2 puts the face at 9; frontScale at z 4 gives a gap of 5,
        // so a backScale z scale of 3 becomes 8.
        distance = wall3_reqPosZ - fs_posZ;
        scale_req = bs_scaleZ + distance;
        backScale.localScale = new Vector3(backScale.localScale.x, backScale.localScale.y, scale_req);
    }
    // Update is called once per frame
    void Update()
    {

    }
    void OnMouseDown()
    {
        Vector3 EjectPos = transform.position;
        screenPoint = Camera.main.WorldToScreenPoint(EjectPos);
        offset = EjectPos - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z));
    }
    void OnMouseUp()
    {
    }

    void OnMouseDrag()
    {
        lastPos = transform.position;
        Vector3 curInBox = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z);
        Vector3 curScreenPoint = Camera.main.ScreenToWorldPoint(curInBox) + offset;
        transform.position = new Vector3(transform.position.x, transform.position.y, curScreenPoint.z);
        if (lastPos.z != transform.position.z)
            scaleWall();
    }
    void scaleWall()
    {
        bs_scaleZ = backScale.localScale.z;
        fs_posZ = frontScale.position.z;
        wall3_posZ = transform.position.z;
        wall3_scaleZ = transform.localScale.z;
        wall3_scale_halfZ = wall3_scaleZ / 2;
        wall3_reqPosZ = wall3_posZ - wall3_scale_halfZ;
        distance = wall3_reqPosZ - fs_posZ;
        // The gap is added to whatever z scale backScale has now, so repeated calls accumulate and
        // a negative gap shrinks it.
        scale_req = bs_scaleZ + distance;
        backScale.localScale = new Vector3(backScale.localScale.x, backScale.localScale.y, scale_req);
    }
}
