/*
 * Drags the object in x and z and keeps frontScale's position and size along a detected forward
 * axis in step with it. Start runs setForwardAxis, which chooses forward, FwdAxis and RightAxis
 * from short raycasts, then scaleWall; setForwardPos and calcForwardDistance depend on that state.
 * OnMouseDown records the grab depth and offset. Each OnMouseDrag step that moves the object's
 * local coordinate on FwdAxis calls scaleWall again. scaleWall moves frontScale onto the object
 * along forward and adds backScale's distance past wallBack to frontScale's forward scale.
 */
using UnityEngine;

public class scaleAll : MonoBehaviour
{
    public Transform backScale;
    public Transform frontScale;
    public Transform wallFront;
    public Transform wallBack;
    Vector3 forward = Vector3.zero;
    public Vector3 lastPos;
    Vector3 screenPoint;
    Vector3 offset;
    Vector3 frontScalePos;
    Vector3[] fwd = new Vector3[3];
    int FwdAxis;
    const float PI = 3.145f;
    int RightAxis = 2;

    Vector3 offsetMousePos;
    public RaycastHit hit;

    // Use this for initialization
    void Start()
    {
        setForwardAxis();
        scaleWall();
    }
    /// <summary>
    /// Tries wallBack's right, then its forward, each within 0.1 units; the first hit picks x (0)
    /// or z (2) as forward, and no hit falls back to y (1) with backScale's up, with RightAxis 0 in
    /// both the z and y cases.
    /// </summary>
    void setForwardAxis()
    {
        fwd[0] = wallBack.right;
        fwd[1] = wallBack.forward;
        fwd[2] = wallBack.up;
        if (Physics.Raycast(backScale.position, fwd[0], 0.1f))
        {
            forward = backScale.right;
            FwdAxis = 0;
            RightAxis = 2;
        }
        else if (Physics.Raycast(backScale.position, fwd[1], 0.1f))
        {
            forward = backScale.forward;
            FwdAxis = 2;
            RightAxis = 0;
        }
        else
        {
            forward = backScale.up;
            FwdAxis = 1;
            RightAxis = 0;
        }
    }
    /// <summary>
    /// Forward component comes from newFwdAxis and the rest from old; e.g. forward (0,1,0), old
    /// (1,2,3) and new (7,7,7) give (1,7,3).
    /// </summary>
    Vector3 setForwardPos(Vector3 old, Vector3 newFwdAxis)
    {
        Vector3 oldFwd = Vector3.Scale(newFwdAxis, forward);
        Vector3 invFwd = Vector3.one - forward;
        Vector3 oldRest = Vector3.Scale(old, invFwd);
        Vector3 result = oldFwd + oldRest;

        return result;
    }
    /// <summary>
    /// The axis is picked by exact zero tests on forward; e.g. on y with a 6, b 2, half 4 and
    /// scaleFwd 1 the result is 6 - 2 - 2 + 1 = 5.
    /// </summary>
    float calcForwardDistance(Vector3 a, Vector3 b, Vector3 half, Vector3 scaleFwd)
    {
        float distanceBC = 0;
        float scaleDis = 0;
        if (forward.x == 0 && forward.y == 0)
        {
            distanceBC = a.z - b.z - half.z / 2;
            scaleDis = distanceBC + scaleFwd.z;
        }
        else if (forward.z == 0 && forward.y == 0)
        {
            distanceBC = a.x - b.x - half.x / 2;
            scaleDis = distanceBC + scaleFwd.x;
        }
        else
        {
            distanceBC = a.y - b.y - half.y / 2;
            scaleDis = distanceBC + scaleFwd.y;
        }
        return scaleDis;
    }

    void scaleWall()
    {
        // The wallFront field is replaced by this object before it is read.
        wallFront = this.transform;
        frontScale.position = setForwardPos(frontScale.position, wallFront.position);
        float scaleDis = calcForwardDistance(backScale.position, wallBack.position, wallBack.localScale, frontScale.localScale);
        frontScale.localScale = setForwardPos(frontScale.localScale, scaleDis * Vector3.one);
    }
    void scaleWall2()
    {
        backScale.position = setForwardPos(backScale.position, wallBack.position);
        float scaleDis = calcForwardDistance(frontScale.position, wallFront.position, wallFront.localScale, backScale.localScale);
        backScale.localScale = setForwardPos(backScale.localScale, scaleDis * Vector3.one);
    }
    void rotateWall(Transform pointA, Transform pointB)
    {
        Vector3 cross = Vector3.Cross(pointB.localPosition, pointA.localPosition);
        float sign = Mathf.Sign(cross.y);

        float lengthProduct = pointB.localPosition.magnitude * pointA.localPosition.magnitude;
        float angle = Mathf.Asin(cross.magnitude / lengthProduct) * 180 / PI;

        if (sign > 0)
        {
            angle = pointB.localRotation.y + angle;
        }
        else if (sign < 0)
        {
            angle = pointB.localRotation.y - angle;
        }
        // backScale keeps its height and takes wallBack's x and z.
        backScale.position = new Vector3(wallBack.position.x, backScale.position.y, wallBack.position.z);
    }
    /// <summary>
    /// With forward on y, the y component comes from screenPoint and RightAxis 0 then replaces x,
    /// leaving the mouse's z, which Input.mousePosition reports as 0.
    /// </summary>
    void setForward()
    {
        offsetMousePos = Input.mousePosition;
        if (forward.x == 0 && forward.y == 0) offsetMousePos.z = screenPoint.z;
        else if (forward.y == 0 && forward.z == 0) offsetMousePos.x = screenPoint.x;
        else offsetMousePos.y = screenPoint.y;
        offsetMousePos[RightAxis] = screenPoint[RightAxis];
    }
    Vector3 setLocalPosition(Vector3 curPosition)
    {
        Vector3 newPosition = transform.localPosition;
        if (forward.x == 0 && forward.y == 0) newPosition.z = curPosition.z;
        else if (forward.y == 0 && forward.z == 0) newPosition.x = curPosition.x;
        else newPosition.y = curPosition.y;

        newPosition[RightAxis] = curPosition[RightAxis];

        return newPosition;
    }

    void Update()
    {
        offsetMousePos = Input.mousePosition;
        // The mouse point is given the screen depth of the grabbed handle.
        offsetMousePos.z = screenPoint.z;
    }
    void OnMouseDown()
    {
        Vector3 EjectPos = transform.localPosition;
        screenPoint = Camera.main.WorldToScreenPoint(EjectPos);
        setForward();
        // setForward must run first so offsetMousePos holds the grab depth.
        offset = EjectPos - Camera.main.ScreenToWorldPoint(offsetMousePos);
    }

    void OnMouseDrag()
    {
        lastPos = transform.localPosition;
        // Height is kept; x and z come from the point under the mouse plus offset.
        Vector3 curPosition = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z)) + offset;
        transform.position = new Vector3(curPosition.x, transform.position.y, curPosition.z);
        // Only a change in the local coordinate on FwdAxis, compared by exact float equality,
        // triggers scaleWall.
        if (lastPos[FwdAxis] != transform.localPosition[FwdAxis])
        {
            scaleWall();
        }
    }

}
