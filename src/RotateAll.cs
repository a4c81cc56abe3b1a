/*
 * Lets the user drag a handle across the ground plane and keeps two linked pieces, frontScale and
 * backScale, aimed and stretched between two wall transforms. setForwardAxis runs first: a short
 * raycast picks forward, FwdAxis and RightAxis, and every axis helper reads that shared state.
 * rotateWallFinal then takes the triangle of the previous handle position, wallBack and wallFront.
 * It turns frontScale about y by the angle at wallBack and stretches it along forward to the
 * wallBack–wallFront distance. It runs at start and on each drag step that moves the handle along
 * FwdAxis, after OnMouseDown has stored the grab depth and offset.
 */
using UnityEngine;

// rotate all round
public class RotateAll : MonoBehaviour
{
    public Transform backScale;
    public Transform frontScale;
    public Transform wallFront;
    public Transform wallBack;
    /// <summary>
    /// Axis along which pieces are stretched; it stays zero until setForwardAxis runs, and
    /// setForwardPos, calcForwardDistance, setForward and setLocalPosition pick components from it.
    /// </summary>
    Vector3 forward = Vector3.zero;
    /// <summary>
    /// Vertex a of the triangle in rotateWallFinal; Start seeds it from lastPosWall's world
    /// position, and each drag step replaces it with the handle's local position.
    /// </summary>
    public Vector3 lastPos;
    /// <summary>
    /// Screen position of the handle at grab time; its z is the camera depth reused to turn mouse
    /// positions back into world points.
    /// </summary>
    Vector3 screenPoint;
    /// <summary>
    /// Handle position minus the world point under the cursor at grab time, added to each drag
    /// point so the handle keeps its grab offset instead of snapping to the cursor.
    /// </summary>
    Vector3 offset;
    Vector3 frontScalePos;
    /// <summary>
    /// Filled by setForwardAxis with wallBack's right, forward and up directions, in that order.
    /// </summary>
    Vector3[] fwd = new Vector3[3];
    /// <summary>
    /// Index of the forward component for the Vector3 indexer, 0 for x or 2 for z; findQuad and
    /// OnMouseDrag read it.
    /// </summary>
    int FwdAxis;
    const float PI = 3.142f;
    /// <summary>
    /// Index of the sideways component; setForwardAxis always sets it to whichever of x and z is
    /// not FwdAxis.
    /// </summary>
    int RightAxis = 2;
    public Transform lastPosWall;
    Vector3 offsetMousePos;
    public RaycastHit hit;
    string posLR = "left";
    void Start()
    {
        // lastPos must be set before rotateWallFinal, which uses it as a triangle vertex, and
        // setForwardAxis must come first because FwdAxis feeds findQuad.
        lastPos = lastPosWall.position;
        setForwardAxis();
        rotateWallFinal();
    }
    void rotateAllWall()
    {
        Vector3 current = wallFront.position;
        Vector3 previous = wallBack.position;
        float distance = Mathf.Sqrt(Mathf.Pow((current.x - previous.x), 2.0f) + Mathf.Pow((current.y - previous.y), 2.0f) + Mathf.Pow((current.z - previous.z), 2.0f));
        // Only the forward component of the scale changes; e.g. forward (0,0,1), scale (1,2,3) and
        // distance 5 give (1,2,5).
        frontScale.localScale = setForwardPos(frontScale.localScale, distance * Vector3.one);
        rotateWall(this.transform, frontScale);
    }
    void setForwardAxis()
    {
        fwd[0] = wallBack.right;
        fwd[1] = wallBack.forward;
        fwd[2] = wallBack.up;
        // A collider within 0.1 units along wallBack's right selects backScale's right as forward
        // with index 0; anything else selects backScale's forward with index 2.
        if (Physics.Raycast(backScale.position, fwd[0], 0.1f))
        {
            forward = backScale.right;
            FwdAxis = 0;
            RightAxis = 2;
        }
        else
        {
            forward = backScale.forward;
            FwdAxis = 2;
            RightAxis = 0;
        }

        // posLR names the diagonal of wallBack relative to wallFront; if either x or z is equal,
        // no branch matches and the earlier value, initially left, stays.
        if (wallBack.position.x > wallFront.position.x)
            if (wallBack.position.z > wallFront.position.z)
            {
                posLR = "right";
                return;
            }
        if (wallBack.position.x > wallFront.position.x)
            if (wallBack.position.z < wallFront.position.z)
            {
                posLR = "left";
                return;
            }

        if (wallBack.position.x < wallFront.position.x)
            if (wallBack.position.z < wallFront.position.z)
            {
                posLR = "back";
                return;
            }
        if (wallBack.position.x < wallFront.position.x)
            if (wallBack.position.z > wallFront.position.z)
            {
                posLR = "front";
                return;
            }
    }
    /// <summary>
    /// Takes the forward component from newFwdAxis and the rest from old, e.g. forward (1,0,0), old
    /// (2,3,4) and new (9,9,9) give (9,3,4); this clean split holds only while forward is exactly a
    /// world axis, otherwise components blend.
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
    /// The axis is chosen by exact zero tests on forward, so any forward not exactly on z or x
    /// falls to y. Result is a minus b minus half the scale passed as half, plus scaleFwd; e.g. on
    /// z with a 5, b 1, half 2 and scaleFwd 4 it gives 5 - 1 - 1 + 4 = 7.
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

    /// <summary>
    /// Overwrites the wallFront field with this handle, moves frontScale onto it along forward,
    /// then sets frontScale's forward scale from backScale's distance past wallBack.
    /// </summary>
    void scaleWall()
    {
        wallFront = this.transform;
        frontScale.position = setForwardPos(frontScale.position, wallFront.position);
        float scaleDis = calcForwardDistance(backScale.position, wallBack.position, wallBack.localScale, frontScale.localScale);
        frontScale.localScale = setForwardPos(frontScale.localScale, scaleDis * Vector3.one);
    }
    /// <summary>
    /// scaleWall with the roles swapped: backScale moves to wallBack along forward and is sized
    /// from frontScale's distance past wallFront.
    /// </summary>
    void scaleWall2()
    {
        backScale.position = setForwardPos(backScale.position, wallBack.position);
        float scaleDis = calcForwardDistance(frontScale.position, wallFront.position, wallFront.localScale, backScale.localScale);
        backScale.localScale = setForwardPos(backScale.localScale, scaleDis * Vector3.one);
    }

    void rotateWallFinal()
    {
        Vector3 a = lastPos;
        Vector3 b = wallBack.position;
        Vector3 c = wallFront.position;
        float AB = calcSideLength(a, b);
        float BC = calcSideLength(b, c);
        float AC = calcSideLength(a, c);
        float[] angles = new float[3];
        // Arguments go out of parameter order so the law of cosines yields the angle at b
        // (wallBack) between sides BA and BC, in radians from 0 to π; e.g. a (1,0,0), b at the
        // origin and c (0,0,1) give AB 1, BC 1, AC √2 and 90 degrees.
        angles[1] = getMaxSideAngle(AC, AB, BC);
        angles[1] = angles[1] * 180 / Mathf.PI;
        // The cosine law alone can't tell which side of wallBack each point lies on, so the
        // quadrants of lastPos and wallFront around wallBack decide below how the unsigned 0–180
        // angle is signed or shifted.
        int AQuad = findQuad(a, b, FwdAxis);
        int CQuad = findQuad(c, b, FwdAxis);

        // Same quadrant: the angle is negated only for quadrant 1 when forward is x, and for every
        // quadrant except 1 when forward is z.
        if (AQuad == CQuad)
        {
            if (FwdAxis == 0)
                switch (CQuad)
                {
                    case 1:
                        angles[1] = -angles[1];
                        break;
                    case 2:
                        angles[1] = angles[1];
                        break;
                    case 3:
                        angles[1] = angles[1];
                        break;
                    case 4:
                        angles[1] = angles[1];
                        break;

                }
            else
                switch (CQuad)
                {
                    case 1:
                        angles[1] = angles[1];
                        break;
                    case 2:
                        angles[1] = -angles[1];
                        break;
                    case 3:
                        angles[1] = -angles[1];
                        break;
                    case 4:
                        angles[1] = -angles[1];
                        break;

                }
        }
        else
        {
            // Different quadrants: each pair maps the angle θ to θ, −θ, 180−θ, θ−180 or 360−θ;
            // e.g. forward x, lastPos in quadrant 3, wallFront in quadrant 4 and θ 30 give 150.
            if (FwdAxis == 0)
            {
                if (AQuad == 1)
                    switch (CQuad)
                    {
                        case 2:
                            angles[1] = 360 - angles[1];
                            break;
                        case 3:
                            angles[1] = angles[1];
                            break;
                        case 4:
                            angles[1] = angles[1];
                            break;

                    }
                if (AQuad == 2)
                    switch (CQuad)
                    {
                        case 3:
                            angles[1] = 360 - angles[1];
                            break;
                        case 4:
                            angles[1] = -angles[1];
                            break;
                        case 1:
                            angles[1] = angles[1];
                            break;
                    }
                if (AQuad == 3)
                    switch (CQuad)
                    {
                        case 4:
                            angles[1] = 180 - angles[1];
                            break;
                        case 1:
                            angles[1] = angles[1] - 180;
                            break;
                        case 2:
                            angles[1] = 360 - angles[1];
                            break;

                    }
                if (AQuad == 4)
                    switch (CQuad)
                    {
                        case 1:
                            angles[1] = 180 - angles[1];
                            break;
                        case 2:
                            angles[1] = angles[1] - 180;
                            break;
                        case 3:
                            angles[1] = 360 - angles[1];
                            break;
                    }
            }
            else if (FwdAxis == 2)
            {
                // For forward z, pairs starting from quadrants 3 and 4 use the same mapping as for
                // forward x; pairs from 1 and 2 differ.
                if (AQuad == 1)
                    switch (CQuad)
                    {
                        case 2:
                            angles[1] = angles[1];
                            break;
                        case 3:
                            angles[1] = 180 - angles[1];
                            break;
                        case 4:
                            angles[1] = 360 - angles[1];
                            break;

                    }
                if (AQuad == 2)
                    switch (CQuad)
                    {
                        case 3:
                            angles[1] = angles[1];
                            break;
                        case 4:
                            angles[1] = angles[1];
                            break;
                        case 1:
                            angles[1] = 360 - angles[1];
                            break;
                    }
                if (AQuad == 3)
                    switch (CQuad)
                    {
                        case 4:
                            angles[1] = 180 - angles[1];
                            break;
                        case 1:
                            angles[1] = angles[1] - 180;
                            break;
                        case 2:
                            angles[1] = 360 - angles[1];
                            break;

                    }
                if (AQuad == 4)
                    switch (CQuad)
                    {
                        case 1:
                            angles[1] = 180 - angles[1];
                            break;
                        case 2:
                            angles[1] = angles[1] - 180;
                            break;
                        case 3:
                            angles[1] = 360 - angles[1];
                            break;
                    }
            }
        }
        // Only yaw is set, so any local x or z rotation on frontScale is cleared.
        frontScale.localEulerAngles = new Vector3(0, angles[1], 0);
        // Forward scale becomes BC, the wallBack–wallFront distance; the other scale components
        // are kept.
        frontScale.localScale = setForwardPos(frontScale.localScale, BC * Vector3.one);
        // Both pieces take their wall's x and z but keep their own height.
        frontScale.position = new Vector3(wallFront.position.x, frontScale.position.y, wallFront.position.z);
        backScale.position = new Vector3(wallBack.position.x, backScale.position.y, wallBack.position.z);
    }
    /// <summary>
    /// Numbers the x–z quadrant of pos around origin from 1 to 4; tests run in order and later ones
    /// win on boundaries, so pos equal to origin gives 4. Quadrants 2 and 4 swap between the two
    /// axes: x above and z below origin is 4 for Axis 0 but 2 for Axis 2. Any other Axis returns 0.
    /// </summary>
    int findQuad(Vector3 pos, Vector3 origin, int Axis)
    {
        int quad = 0;
        if (Axis == 0)
        {
            if (pos.x >= origin.x && pos.z >= origin.z) quad = 1;
            if (pos.x <= origin.x && pos.z >= origin.z) quad = 2;
            if (pos.x <= origin.x && pos.z <= origin.z) quad = 3;
            if (pos.x >= origin.x && pos.z <= origin.z) quad = 4;
        }
        if (Axis == 2)
        {
            if (pos.z >= origin.z && pos.x >= origin.x) quad = 1;
            if (pos.z <= origin.z && pos.x >= origin.x) quad = 2;
            if (pos.z <= origin.z && pos.x <= origin.x) quad = 3;
            if (pos.z >= origin.z && pos.x <= origin.x) quad = 4;
        }
        return quad;
    }

    /// <summary>
    /// Same triangle measure as rotateWallFinal without the quadrant step, so the yaw applied stays
    /// between 0 and 180 degrees.
    /// </summary>
    void rotateWallTriangle()
    {
        Vector3 a = lastPos;
        Vector3 b = wallBack.position;
        Vector3 c = wallFront.position;
        float AB = calcSideLength(a, b);
        float BC = calcSideLength(b, c);
        float AC = calcSideLength(a, c);
        float[] angles = new float[3];
        angles[1] = getMaxSideAngle(AC, AB, BC);
        angles[1] = angles[1] * 180 / Mathf.PI;

        frontScale.localEulerAngles = new Vector3(0, angles[1], 0);
        frontScale.localScale = setForwardPos(frontScale.localScale, BC * Vector3.one);
        frontScale.position = new Vector3(wallFront.position.x, frontScale.position.y, wallFront.position.z);
        backScale.position = new Vector3(wallBack.position.x, backScale.position.y, wallBack.position.z);
    }
    /// <summary>
    /// Law of cosines: returns, in radians, the angle opposite the first argument; a zero second or
    /// third argument makes the denominator zero and the result NaN.
    /// </summary>
    float getMaxSideAngle(float AB, float BC, float AC)
    {
        float angleA = Mathf.Acos((sqr(BC) + sqr(AC) - sqr(AB)) / (2 * BC * AC));
        return angleA;
    }
    float sqr(float a)
    {
        return Mathf.Pow(a, 2);
    }
    float calcSideLength(Vector3 posA, Vector3 posB)
    {
        float result = Mathf.Sqrt(Mathf.Pow(posA.x - posB.x, 2.0f) + Mathf.Pow(posA.y - posB.y, 2.0f) + Mathf.Pow(posA.z - posB.z, 2.0f));
        return result;
    }
    /// <summary>
    /// Cross magnitude over the product of lengths is the sine of the angle between the two local
    /// positions, so asin yields only 0 to 90 degrees, and the sign of the cross product's y picks
    /// the direction. Mathf.Sign returns 1 for zero, so a zero y takes the first branch. The offset
    /// is applied to the y component of pointB's local rotation quaternion, not to an Euler angle.
    /// </summary>
    void rotateWall(Transform pointA, Transform pointB)
    {
        Vector3 cross = Vector3.Cross(pointB.localPosition, pointA.localPosition);
        float sign = Mathf.Sign(cross.y);

        float lengthProduct = pointB.localPosition.magnitude * pointA.localPosition.magnitude;
        float angle = Mathf.Asin(cross.magnitude / lengthProduct) * 180 / PI;

        if (sign > 0)            
        {
            angle = pointB.localRotation.y - angle;
        }            
        else if (sign < 0)
        {
            angle = pointB.localRotation.y + angle;
        }
        pointB.localEulerAngles = new Vector3(0, angle, 0);
        backScale.position = new Vector3(wallBack.position.x, backScale.position.y, wallBack.position.z);
    }
    /// <summary>
    /// Mouse position with the forward and sideways components replaced by screenPoint's; with
    /// forward on x or z, screenPoint (100,200,8) and mouse (300,50,0) give (100,50,8).
    /// </summary>
    void setForward()
    {
        offsetMousePos = Input.mousePosition;
        if (forward.x == 0 && forward.y == 0) offsetMousePos.z = screenPoint.z;
        else if (forward.y == 0 && forward.z == 0) offsetMousePos.x = screenPoint.x;
            else offsetMousePos.y = screenPoint.y;
        offsetMousePos[RightAxis] = screenPoint[RightAxis];
    }
    /// <summary>
    /// Returns the handle's local position with only the forward and sideways components taken from
    /// curPosition.
    /// </summary>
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
        // The mouse point is given the screen depth of the grabbed handle.
        offsetMousePos = Input.mousePosition;
        offsetMousePos.z = screenPoint.z;
    }
    void OnMouseDown()
    {
        Vector3 EjectPos = transform.localPosition;
        screenPoint = Camera.main.WorldToScreenPoint(EjectPos);
        setForward();
        // setForward must run before this line so offsetMousePos already carries the grab depth.
        offset = EjectPos - Camera.main.ScreenToWorldPoint(offsetMousePos);
    }

    void OnMouseDrag()
    {
        lastPos = transform.localPosition;
        // Height is kept; x and z come from the point under the mouse plus offset.
        Vector3 curPosition = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z)) + offset;
        transform.position = new Vector3(curPosition.x, transform.position.y, curPosition.z);
        // Rebuild only when the forward component moved, compared by exact float equality; a
        // purely sideways drag skips the update.
        if (lastPos[FwdAxis] != transform.localPosition[FwdAxis])
        {
            rotateWallFinal();
        }
    }
}
