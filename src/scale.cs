/*
 * Drags the object along world z only and keeps frontScale's z position on it while stretching
 * frontScale in z. Start runs the same sizing once. OnMouseDown stores the grab depth and offset
 * that OnMouseDrag needs, and the drag resizes only when z actually changed.
 */
using UnityEngine;

public class scale : MonoBehaviour
{
    public Transform backScale;
    public Transform frontScale;
    public Transform wallFront;
    public Transform wallBack;
    public Vector3 lastPos;
    Vector3 screenPoint;
    Vector3 offset;
    Vector3 frontScalePos;

    // Use this for initialization
    void Start()
    {
        scaleWall();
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
        wallFront = this.transform;
        frontScalePos = frontScale.position;
        frontScalePos.z = wallFront.position.z;
        frontScale.position = frontScalePos;

        // Gap from wallBack's half thickness to backScale, added to frontScale's current z scale;
        // e.g. backScale z 5, wallBack z 1, wallBack scale 2 and frontScale scale 4 give 3 + 4 =
        // 7.
        float distanceBackFront = backScale.position.z - wallBack.position.z - wallBack.localScale.z / 2;
        float scaleDis = distanceBackFront + frontScale.localScale.z;
        frontScale.localScale = new Vector3(frontScale.localScale.x, frontScale.localScale.y, scaleDis);
    }
}
