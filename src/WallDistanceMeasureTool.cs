/*
 * Draggable tool that measures the free span between two walls. From its own position it casts
 * horizontal rays toward the left and right target transforms and keeps the points where they
 * strike colliders tagged "Wall". It then draws a red line, two arrows and a text label between
 * those points. WallResetMeasurement formats the span in millimetres or in feet and inches,
 * according to productInfopannel.measurementUnit. OnMouseDown records the grab offset, and
 * OnMouseDrag then moves the tool in the XZ plane, keeps it listed in exactly one Floor's
 * walldistaceToolList and recomputes. WallMeasuretoolText reads the label lock that
 * LockMeasureTextDrag toggles.
 */
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public class WallDistanceMeasureTool : MonoBehaviour
{

    private Vector3 mouseoffsetPos;
    private Vector3 diffrencePos;


    /// <summary>
    /// Offset from the grab point to the tool's position, set in OnMouseDown. OnMouseDrag subtracts
    /// it so the tool keeps its grab offset instead of jumping to the cursor.
    /// </summary>
    private Vector3 distance;
    private Vector3 scanPos;
    private Vector3 screenPoint;

    private Vector3 diffPos;
    private Vector3 offsetMousePos;

    public Transform left;
    public Transform right;
    public LineRenderer leftLine;
    public TextMesh LineMeasurementDisplay;


    private float LeftActualDistance;
    private float rightActualDistance;
    private float TotalActualDistance;


    /// <summary>
    /// Endpoints of the drawn line at height 10. They persist between calls and are reused for
    /// placing the label and the measure group even when no line is drawn.
    /// </summary>
    Vector3[] LeftPoints = new Vector3[2];

    /// <summary>
    /// The floor whose walldistaceToolList currently contains this tool, or null when none does.
    /// </summary>
    public Floor floorBelow;

    public Transform Right_Arrorw;
    public Transform Left_Arrorw;

    public LayerMask layerToTest;

    public LayerMask floorCastMask;

    /// <summary>
    /// While true, OnMouseDrag does not move the tool.
    /// </summary>
    public bool isLocked;

    private SpriteRenderer childBgRenderer;

    private BoxCollider lineCollider;

    public GameObject createdDragCube;

    public bool createdLinesOnce;

    void Start()
    {
        childBgRenderer = LineMeasurementDisplay.GetComponentInChildren<SpriteRenderer>();
    }

    public void UpdateToolMeasurements()
    {
        // The renderer is fetched here too, in case this method runs before Start has cached it.
        if (childBgRenderer == null)
        {

            childBgRenderer = LineMeasurementDisplay.GetComponentInChildren<SpriteRenderer>();
        }


        Ray[] RayArray = new Ray[2];
        RaycastHit[] hit = new RaycastHit[2];






        RayArray[0] = new Ray(new Vector3(gameObject.transform.position.x, 1, gameObject.transform.position.z), new Vector3(left.transform.position.x,1,left.transform.position.z));
        RayArray[1] = new Ray(new Vector3(gameObject.transform.position.x, 1, gameObject.transform.position.z), new Vector3(right.transform.position.x, 1, right.transform.position.z));



        Vector3 LeftHitPoint = Vector3.zero;
        Vector3 RightHitPoint = Vector3.zero;



        int i = 0;

        // Pass 0 measures toward left and pass 1 toward right. Each ray starts at the tool's XZ
        // position at height 0.1 and points at the target flattened to the same height, reaching
        // up to 1000 units on layerToTest.
        while (i < hit.Length)
        {

            if (i > 0)
            {
                Physics.Raycast(new Vector3(gameObject.transform.position.x, 0.1f, gameObject.transform.position.z), new Vector3(right.transform.position.x, 0.1f, right.transform.position.z) - new Vector3(gameObject.transform.position.x, 0.1f, gameObject.transform.position.z), out hit[i], 1000, layerToTest);
            }

            if (i == 0)
            {
            Physics.Raycast(new Vector3(gameObject.transform.position.x, 0.1f, gameObject.transform.position.z), new Vector3(left.transform.position.x, 0.1f, left.position.z) - new Vector3(gameObject.transform.position.x, 0.1f, gameObject.transform.position.z), out hit[i], 1000, layerToTest);

            }


            // A miss, or a hit on anything not tagged "Wall", leaves the point at Vector3.zero,
            // which later means "no wall found".
            if (hit[i].collider != null)
            {

                if (hit[i].collider.tag == "Wall" || hit[i].collider.tag == "Wall")
                {
                    // The component is used without a null check, so every collider on layerToTest
                    // tagged "Wall" is expected to carry Wall_New.
                    Wall_New thisWall = hit[i].collider.GetComponent<Wall_New>();
                    thisWall.lastWalldistanceTool = this;

                    Vector3 hitWallpoint = hit[i].point;


                    if (i == 0)
                    {
                        LeftHitPoint = hitWallpoint;
                    }
                    else
                    {
                        RightHitPoint = hitWallpoint;
                    }


                }


            }
            else
            {
                if (i == 0)
                {
                    LeftHitPoint = Vector3.zero;
                }
                else
                {
                    RightHitPoint = Vector3.zero;
                }
            }





            i++;
        }



        // The distance is computed even when a side missed, but it is only shown when both points
        // are non-zero.
        float Distance = Vector3.Distance(LeftHitPoint, RightHitPoint);
        string disString = WallResetMeasurement(Distance);
        string res = disString;

        // The drag cube follows the tool at height 13.33 on every update.
        createdDragCube.transform.position = new Vector3(transform.position.x, 13.33f, transform.position.z);

        // Because zero is the "missing" marker, a real wall hit exactly at the world origin is
        // treated as no hit.
        if (LeftHitPoint != Vector3.zero && RightHitPoint != Vector3.zero)
        {
            leftLine.enabled = true;

            // Both endpoints are flattened to height 10, so the line, arrows and label share one
            // plane.
            LeftPoints[0] = new Vector3(LeftHitPoint.x, 10f, LeftHitPoint.z);
            LeftPoints[1] = new Vector3(RightHitPoint.x, 10f, RightHitPoint.z);


            leftLine.SetPositions(LeftPoints);


            leftLine.SetColors(Color.red, Color.red);
            LineMeasurementDisplay.text = res;



            Left_Arrorw.position = new Vector3(LeftHitPoint.x, 10f, LeftHitPoint.z);
            Right_Arrorw.position = new Vector3(RightHitPoint.x, 10f, RightHitPoint.z);


            if (productInfopannel.measurementUnit == "mt")
            {

                // The background width grows by 0.06 per character of the label: "2500mm" has 6
                // characters and gives 0.36.
                childBgRenderer.transform.localScale = new Vector3((0.06f * LineMeasurementDisplay.text.Length), childBgRenderer.transform.localScale.y, childBgRenderer.transform.localScale.z);
            }

            Vector3 temp2 = right.eulerAngles;

            Vector3 direction = new Vector3(LineMeasurementDisplay.transform.position.x, 10f, LineMeasurementDisplay.transform.position.z) - new Vector3(left.position.x, 10f, left.position.z).normalized;
            Quaternion endRotation = Quaternion.LookRotation(direction);
            Left_Arrorw.rotation = Quaternion.RotateTowards(left.rotation, endRotation, 360f);
            // The final arrow rotation comes from this Euler assignment: the target's yaw minus 90
            // degrees, with the roll taken from right.
            Left_Arrorw.eulerAngles = new Vector3(0, left.eulerAngles.y - 90f, temp2.z);

            direction = new Vector3(LineMeasurementDisplay.transform.position.x, 10f, LineMeasurementDisplay.transform.position.z) - new Vector3(right.position.x, 10f, right.position.z).normalized;
            endRotation = Quaternion.LookRotation(direction);
            Right_Arrorw.rotation = Quaternion.RotateTowards(right.rotation, endRotation, 360f);
            Right_Arrorw.eulerAngles = new Vector3(0, right.eulerAngles.y-90f, temp2.z);

            // While the label is locked, it is snapped back into place on every update.
            if (LineMeasurementDisplay.GetComponent<WallMeasuretoolText>().ifLocked)
            {
                // The label sits 0.37 left of the smaller endpoint x, except that the right
                // endpoint is used when the left one is less than 1 unit to its left. Left 2 and
                // right 5 give 1.63. Left 4.5 and right 5 give 4.63.
                if (LeftPoints[0].x + 1f > LeftPoints[1].x)
                {
                    LineMeasurementDisplay.transform.position = new Vector3(LeftPoints[1].x - 0.37f, 10f, leftLine.bounds.center.z);
                }
                else
                {
                    LineMeasurementDisplay.transform.position = new Vector3(LeftPoints[0].x - 0.37f, 10f, leftLine.bounds.center.z);
                }
            }

            // Only on the first update that finds both walls is the cube moved to the line centre
            // at height 35 and hidden.
            if (!createdLinesOnce)
            {
                createdDragCube.transform.position = new Vector3(leftLine.bounds.center.x, 35f, leftLine.bounds.center.z);
                createdLinesOnce = true;
                createdDragCube.SetActive(false);
            }
            }
        else
        {
            leftLine.enabled = false;
        }



        // The measure group is placed on every call, even when the line is hidden, using the last
        // stored endpoints (zero before any success). It sits 0.6 further left than the label.
        Transform tempTransform = mousePointer.guiCamera.GetComponent<selectedMeasurePannel>().measureGroup.transform;
        if (LeftPoints[0].x + 1f > LeftPoints[1].x)
        {
            tempTransform.position = new Vector3(LeftPoints[1].x - 0.37f, 10f, leftLine.bounds.center.z) - new Vector3(0.6f, 0, 0);
        }
        else
        {
            tempTransform.position = new Vector3(LeftPoints[0].x - 0.37f, 10f, leftLine.bounds.center.z) - new Vector3(0.6f, 0, 0);
        }

    }

    public void FindFloor()
    {
        RaycastHit hit1;
        // The downward cast uses floorCastMask with unlimited range. OnMouseDrag's cast uses no
        // mask.
        Physics.Raycast(transform.position, Vector3.down, out hit1, Mathf.Infinity, floorCastMask);
        if (hit1.collider != null)
        {
            if (hit1.collider.tag == "Floor")
            {
                Floor TempFloor = hit1.collider.gameObject.GetComponent<Floor>();
                // On a floor change, the tool leaves the old floor's list before joining the new
                // one, so it is never listed twice.
                if (TempFloor != floorBelow)
                {

                    if (floorBelow != null)
                    {
                        floorBelow.walldistaceToolList.Remove(this);
                    }
                    TempFloor.walldistaceToolList.Add(this);


                }
                floorBelow = TempFloor;
            }
            else
            {

                if (floorBelow != null)
                {
                    floorBelow.walldistaceToolList.Remove(this);
                }
                floorBelow = null;
            }

        }
        else
        {

            if (floorBelow != null)
            {
                floorBelow.walldistaceToolList.Remove(this);
            }

            floorBelow = null;
        }


    }



    void OnMouseDrag()
    {
        print("if ROtating  " + LE_ObjectEditHandleCollider.ifRotating);

        // Dragging is ignored while the tool is locked or while an edit handle is rotating.
        if (!isLocked && !LE_ObjectEditHandleCollider.ifRotating)
        {
            Vector3 position = mousePointer.newGlobalCam.WorldToScreenPoint(transform.position);
            Vector3 curPos = mousePointer.newGlobalCam.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, position.z));

            // Only x and z follow the cursor; the height stays fixed.
            transform.position = new Vector3(curPos.x - distance.x, transform.position.y, curPos.z - distance.z);

            RaycastHit hit;
            Physics.Raycast(transform.position, Vector3.down, out hit);
            if (hit.collider != null)
            {
                if (hit.collider.tag == "Floor")
                {
                    Floor TempFloor = hit.collider.gameObject.GetComponent<Floor>();
                    if (TempFloor != floorBelow)
                    {

                        if (floorBelow != null)
                        {
                            floorBelow.walldistaceToolList.Remove(this);
                        }
                        TempFloor.walldistaceToolList.Add(this);


                    }
                    floorBelow = TempFloor;
                }
                else
                {

                    if (floorBelow != null)
                    {
                        floorBelow.walldistaceToolList.Remove(this);
                    }
                    floorBelow = null;
                }

            }
            else
            {

                if (floorBelow != null)
                {
                    floorBelow.walldistaceToolList.Remove(this);
                }

                floorBelow = null;
            }


            // The line is rebuilt after every move so that it tracks the walls.
            UpdateToolMeasurements();
        }
    }



    void OnMouseDown()
    {
        scanPos = gameObject.transform.position;
        screenPoint = mousePointer.newGlobalCam.WorldToScreenPoint(scanPos);


        // The offset is taken with Camera.main, while the drag itself converts through
        // mousePointer.newGlobalCam.
        distance = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, Camera.main.WorldToScreenPoint(transform.position).z)) - transform.position;
    }

    void OnMouseUp()
    {


    }

    public void ResetBoxCollider()
    {

        // The label's collider is replaced with a new one whose size is then grown by 0.5 on every
        // axis.
        BoxCollider objCollider = LineMeasurementDisplay.GetComponent<BoxCollider>();
        Destroy(objCollider);
        objCollider = LineMeasurementDisplay.gameObject.AddComponent<BoxCollider>();
        objCollider.size = objCollider.size + new Vector3(0.5f, 0.5f, 0.5f); ;
    }



    private float UnitDistances(float incomingDis)
    {
        float localdis;
        if (productInfopannel.measurementUnit == "in")
        {
            // Returns a quarter of the distance, divided first by 0.0254 for "in". An input of
            // 1.016 becomes 40 and then 10.
            localdis = incomingDis / 0.0254f / 4;
        }
        else
        {
            localdis = incomingDis / 4;
        }

        return localdis;

    }

    public string WallResetMeasurement(float distance)
    {
        string reVal=string.Empty;
        // Formatting works on a quarter of the given distance.
        float LocalDistance=distance/4;

        string [] valueSeperation1= LocalDistance.ToString(CultureInfo.InvariantCulture).Split('.');

            if (productInfopannel.measurementUnit=="mt")
        {
            string localFloatingPart="000";
            if (valueSeperation1.Length>1)
            {
                localFloatingPart= valueSeperation1[1];
                localFloatingPart=localFloatingPart.Substring(0,localFloatingPart.Length>3?3:localFloatingPart.Length);
            }
        // Millimetres are rounded to a whole number: a distance of 10.0014 gives 2.50035, then
        // 2500.35, then 2500, and returns "2500mm".
        float test = Mathf.Round(LocalDistance * 1000);

        string temp = test.ToString();


        string[] stringSeperate = temp.Split('.');


        string tempValue = "000";
        if (stringSeperate.Length > 1)
        {
            tempValue = stringSeperate[1];
        }

        reVal = stringSeperate[0] + "mm";

        }
            else if (productInfopannel.measurementUnit == "in")
            {

            // Multiplies by 3.28084, the metres-to-feet factor. The whole part becomes feet and
            // the fraction times 12 becomes inches. A distance of 10 gives 2.5 and then 8.2021,
            // with 0.2021 × 12 = 2.43, which returns 8'2".
            float valueInInch = LocalDistance * 3.28084f;
            float TwoDigitPrecision = valueInInch * 100f;
            float WholeNumber1 = (float)TwoDigitPrecision / 100f;

            string[] seperator = WholeNumber1.ToString(CultureInfo.InvariantCulture).Split('.');
            int intlocal=0;
            // A whole-number result has no '.' and keeps 0 inches, so 8.0 gives 8'0".
            if (seperator.Length>1)
            {
                float localFloatingValue = WholeNumber1 % 1 * 12;
                float localInternalFloatingValue = localFloatingValue % 1;
                // An exact half inch rounds down: 3.5 gives 3.
                if (localInternalFloatingValue<=0.5f)
                {
                    intlocal = Mathf.FloorToInt(localFloatingValue);
                }
                else
                {
                    intlocal = Mathf.CeilToInt(localFloatingValue);
                }

                // Rounding up to 12 inches carries into the feet: 5.99 feet gives 11.88, then 12,
                // which returns 6'0".
                if (intlocal==12)
                {

                 seperator[0] = (int.Parse(seperator[0])+1).ToString();
                 intlocal =0;
                }

            }
            reVal = seperator[0] + "'" + intlocal.ToString()+"\"";


            }

        // Any unit other than "mt" or "in" returns an empty string.
        return reVal;
    }

    public void LockWallMeasureTool(bool status)
    {
        isLocked = status;
        if (status)
        {
            isLocked = true;
        }
        else
        {
            isLocked = false;
        }
    }


    /// <summary>
    /// Toggles whether the label can be dragged. Locking snaps it to the same spot
    /// UpdateToolMeasurements uses and turns the panel button orange; unlocking turns it green.
    /// </summary>
    public void LockMeasureTextDrag()
    {
        if (!LineMeasurementDisplay.GetComponent<WallMeasuretoolText>().ifLocked)
        {
            LineMeasurementDisplay.GetComponent<WallMeasuretoolText>().ifLocked = true;
            if (LeftPoints[0].x + 1f > LeftPoints[1].x)
            {
                LineMeasurementDisplay.transform.position = new Vector3(LeftPoints[1].x - 0.37f, 10f, leftLine.bounds.center.z);
            }
            else
            {
                LineMeasurementDisplay.transform.position = new Vector3(LeftPoints[0].x - 0.37f, 10f, leftLine.bounds.center.z);
            }
            mousePointer.guiCamera.GetComponent<selectedMeasurePannel>().lockMeasureTxtLockedButton.color = mousePointer.guiCamera.GetComponent<selectedMeasurePannel>().orangeColor;
        }
        else
        {
            LineMeasurementDisplay.GetComponent<WallMeasuretoolText>().ifLocked = false;
            mousePointer.guiCamera.GetComponent<selectedMeasurePannel>().lockMeasureTxtLockedButton.color = mousePointer.guiCamera.GetComponent<selectedMeasurePannel>().greenColor;
        }
    }




}
