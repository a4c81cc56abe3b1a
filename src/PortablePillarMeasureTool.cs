/*
 * Measures and shows the distance between two end-point transforms, left and right, drawing the
 * segment with both a LineRenderer and a Line2D renderer and labelling it on a TextMesh.
 * UpdateToolMeasurements does the work: it takes the world distance, formats it through
 * WallResetMeasurement according to productInfopannel.measurementUnit, places the label and the
 * panel's measure group, then moves this object to the centre of the drawn line. OnMouseDrag calls
 * it on every drag event unless isLocked is set. Distances are divided by 4 before unit
 * conversion, so four world units read as one metre.
 */
using UnityEngine;

public class PortablePillarMeasureTool : MonoBehaviour {

    private Vector3 mouseoffsetPos;
    private Vector3 diffrencePos;
    /// <summary>
    /// Both are set in OnMouseDown: the tool's world position and its projection through
    /// mousePointer.newGlobalCam.
    /// </summary>
    private Vector3 scanPos;
    private Vector3 screenPoint;
    private Vector3 diffPos;
    private Vector3 offsetMousePos;


    public Transform  left, right;
    public LineRenderer leftLine;
    public Line2D.Line2DRenderer line2DRender;
	public TextMesh LineMeasurementDisplay;
	/// <summary>
	/// Index 0 is the left end and index 1 the right; they are only refreshed when both ends are
	/// off the origin, but later label placement reads them either way.
	/// </summary>
	private Vector3[] LeftPoints = new Vector3[2];

    private float LeftActualDistance, rightActualDistance, TotalActualDistance;

	/// <summary>
	/// Holds the last formatted distance text that was shown.
	/// </summary>
	public string measureStr =string.Empty;
    private  Floor floorBelow;
    public GameObject sideLineParent;
    /// <summary>
    /// Raw world distance between the ends, before the division by 4.
    /// </summary>
    public float currentFloatDistance;
    /// <summary>
    /// While true, OnMouseDrag neither looks up the floor nor refreshes the measurements.
    /// </summary>
    public bool isLocked;
    
    public LayerMask layerToTest;

    /// <summary>
    /// Fetched on first need from the label's children, then kept for later calls.
    /// </summary>
    private SpriteRenderer childBgRenderer;
    public GameObject createdDragCube;


    void Start()
    {
    }


	public void UpdateToolMeasurements()
	{
        Ray[] currentRays = new Ray[2];
        Vector3 LeftPosition = Vector3.zero;
        Vector3 RightPosition = Vector3.zero;



        currentRays[0] = new Ray(transform.position,left.transform.position);
        currentRays[1] = new Ray(transform.position,right.transform.position);

        LeftPosition = left.position ;
        RightPosition = right.position ;

        // World units between the two ends; in metre mode 4.0 here becomes "1000mm".
        float dis = Vector3.Distance(left.position, right.position);
        currentFloatDistance = dis;
        string tooltstr = WallResetMeasurement(dis);

        string dis2Display = tooltstr;
        
        // A zero vector counts as unset: if either end sits exactly at the origin both lines are
        // hidden and the label keeps its previous text.
        if (LeftPosition != Vector3.zero && RightPosition != Vector3.zero)
        {
            leftLine.enabled = true;
            line2DRender.enabled = true;

            LeftPoints[0] = left.position;
            LeftPoints[1] = right.position;
            leftLine.SetPositions(LeftPoints);
            leftLine.SetColors(Color.red, Color.red);
            // Cleared first so the 2D line holds exactly the two current end points.
            line2DRender.points.Clear();
            Line2D.Line2DPoint firstpoint = new Line2D.Line2DPoint(left.position,  0.05f, Color.black);
            Line2D.Line2DPoint secondspoint = new Line2D.Line2DPoint(right.position, 0.05f, Color.black);
            line2DRender.points.Add(firstpoint);
            line2DRender.points.Add(secondspoint);
            LineMeasurementDisplay.text = dis2Display;
			measureStr = dis2Display;
        }
        else
        {
            leftLine.enabled = false;
            line2DRender.enabled = false;
        }

        Transform textTrans = mousePointer.guiCamera.GetComponent<selectedMeasurePannel>().measureGroup.transform;
        // A locked label is pinned 0.37 to the left of whichever end has the smaller x, at height
        // 10, with z from the centre of the line's bounds.
        if(LineMeasurementDisplay.GetComponent<WallMeasuretoolText>().ifLocked)
        {
            if (LeftPoints[0].x > LeftPoints[1].x)
            {

                LineMeasurementDisplay.transform.position = new Vector3(LeftPoints[1].x - 0.37f, 10, leftLine.bounds.center.z);
            }
            else
            {

                LineMeasurementDisplay.transform.position = new Vector3(LeftPoints[0].x - 0.37f, 10, leftLine.bounds.center.z);

            }
        }
        // The measure group sits 0.6 further left of that same anchor; when both ends share an x,
        // either end gives the same position.
        if (LeftPoints[0].x > LeftPoints[1].x)
        {

            textTrans.position = new Vector3(LeftPoints[1].x - 0.37f, 10, leftLine.bounds.center.z) - new Vector3(0.6f, 0, 0);
        }
        else if (LeftPoints[1].x > LeftPoints[0].x)
        {

            textTrans.position = new Vector3(LeftPoints[0].x - 0.37f, 10, leftLine.bounds.center.z) - new Vector3(0.6f, 0, 0);
        }
        else
        {
            textTrans.position = new Vector3(LeftPoints[0].x - 0.37f, 10, leftLine.bounds.center.z) - new Vector3(0.6f, 0, 0);

        }

        // Moves the tool to the centre of the 2D line mesh's bounds, which is the origin later
        // used for the downward floor raycasts.
        transform.position= new Vector3(line2DRender.meshRenderer.bounds.center.x, line2DRender.meshRenderer.bounds.center.y,
			line2DRender.meshRenderer.bounds.center.z);
        
        if(childBgRenderer == null)
        {
            childBgRenderer = LineMeasurementDisplay.GetComponentInChildren<SpriteRenderer>();
        }

        // In metre mode the label background widens by 0.06 per character, so "1000mm" (6
        // characters) gives an x scale of 0.36; in inch mode the width is left as it is.
        if (productInfopannel.measurementUnit == "mt")
        {
            childBgRenderer.transform.localScale = new Vector3(0.06f * LineMeasurementDisplay.text.Length, childBgRenderer.transform.localScale.y, childBgRenderer.transform.localScale.z);
            

        }



	}


    /// <summary>
    /// Casts an unlimited ray straight down from the tool; floorBelow becomes the hit's Floor
    /// component when the collider is tagged "Floor", and null in every other case.
    /// </summary>
    public  void FindFloor()
    {
        RaycastHit hit;
        // The bool result is ignored; when nothing is hit the RaycastHit keeps a null collider,
        // which is what the check below relies on.
        Physics.Raycast(transform.position, Vector3.down, out hit);
        if (hit.collider != null)
        {
            if (hit.collider.tag == "Floor")
            {
                Floor newFloor = hit.collider.gameObject.GetComponent<Floor>();

                floorBelow = newFloor;
            }
            else
            {
                if (floorBelow != null)
                {
                    floorBelow = null;
                }
            }
        }
        else
        {
            if (floorBelow != null)
            {
                floorBelow = null;
                }
        }

    }

  
    /// <summary>
    /// Repeats the FindFloor lookup inline and then refreshes the measurements.
    /// </summary>
    void OnMouseDrag()
    {
        if (!isLocked)
        {
            RaycastHit hit;
            Physics.Raycast(transform.position, Vector3.down, out hit);
            if (hit.collider != null)
            {
                if (hit.collider.tag == "Floor")
                {
                    Floor newFloor = hit.collider.gameObject.GetComponent<Floor>();

                    floorBelow = newFloor;
                }
                else
                {
                    if (floorBelow != null)
                    {
                        floorBelow = null;
                    }
                }
            }
            else
            {
                if (floorBelow != null)
                {
                    floorBelow = null;
                }
            }



            UpdateToolMeasurements();
        }
    }

    void OnMouseDown()
    {

        scanPos = transform.position;
        screenPoint = mousePointer.newGlobalCam.WorldToScreenPoint(scanPos); //target is the object you want

        if (childBgRenderer == null)
        {
            childBgRenderer = LineMeasurementDisplay.GetComponentInChildren<SpriteRenderer>();
        }
    }

    /// <summary>
    /// Inch mode divides by 4 and then by 0.0254, so 4 units give 1 metre, about 39.37; any other
    /// unit returns metres.
    /// </summary>
    private float UnitDistances(float incomingDis)
    {
        float disPlayistance = 0;

        if (productInfopannel.measurementUnit == "in")
        {
            disPlayistance = incomingDis / 0.0254f / 4;
        
        }
        else
            disPlayistance = incomingDis / 4;

        return disPlayistance;
     }

    public void LockPortableMeasureTool(bool status)
    {
        isLocked = status;
    }

   
/// <summary>
/// Returns "" for any unit other than "mt" or "in".
/// </summary>
public string WallResetMeasurement(float distance)
    {
        string Finalmeasure = string.Empty;
        

        float holdDist = distance / 4;
        string holdStr = System.Math.Round(holdDist, 3, System.MidpointRounding.AwayFromZero).ToString();
        
        string[] NewStr = holdStr.Split('.');

        float i = 1f;
        if (productInfopannel.measurementUnit == "mt")
        {
            
            // In metre mode the returned text depends only on holdDist: both branches below build
            // Mathf.Round(holdDist*1000)+"mm", so distance 5 gives holdDist 1.25 and the result
            // "1250mm".
            string numbers = "000";
            if (NewStr.Length > 1)
            {
                numbers = NewStr[1];
                numbers = numbers.Substring(0, numbers.Length > 3 ? 3 : numbers.Length);
                i = numbers.Length;
            }

            float parsedNum = 0;
            float.TryParse(numbers, out parsedNum);

            float a = parsedNum;
            float b = parsedNum;
            if(a > 0.00000001f)
            {
                float divideNumber = parsedNum / Mathf.Pow(10, i);
                if(divideNumber != 0.005f)
                {
                    a = divideNumber;
                    b = (float)System.Math.Round(a, 3, System.MidpointRounding.AwayFromZero);

                }
            }

           numbers = b.ToString();
            string orgHold = numbers.PadRight(3, '0');

            string[] AnchorNum = orgHold.Split('.');
            if (AnchorNum.Length > 1)
            {

                Finalmeasure = Mathf.Round(holdDist * 1000) + "mm";
            }
            else
            {
                Finalmeasure = Mathf.Round(holdDist * 1000) + "mm";

            }


        }
        else if (productInfopannel.measurementUnit == "in")
        {

            // Converts metres to feet; the next line leaves the value unchanged, so it is still in
            // feet despite its name.
            float ConvertedFeet = holdDist * 3.28084f;

            float ConvertedInches = ((ConvertedFeet * 100) / 100);

            // Uses the invariant culture so the split on '.' separates whole feet from the
            // fraction.
            string[] FinalNumbers = ConvertedInches.ToString(System.Globalization.CultureInfo.InvariantCulture).Split('.');
            int newNumber = 0;
            if (FinalNumbers.Length > 1)
            {

                // The fractional foot times 12 gives inches; for example distance 10 gives 2.5 m,
                // then 8.2021 ft, then 0.2021*12 = 2.425, which is floored to 2 and shown as 8'2".
                float floatAnchor = ((ConvertedInches % 1) * 12);
                float newFloat = floatAnchor % 1;

                // A fraction of exactly 0.5 rounds down.
                if (newFloat <= 0.5f)
                {
                    newNumber = Mathf.FloorToInt(floatAnchor);

                }
                else
                {
                    newNumber = Mathf.CeilToInt(floatAnchor);
                }
                // Rounding up to 12 inches carries into the feet: 2.99 ft gives 11.88, which
                // rounds to 12 and is shown as 3'0".
                if (newNumber == 12)
                {
                    FinalNumbers[0] = (int.Parse(FinalNumbers[0]) + 1).ToString();
                    newNumber = 0;
                }

            }
            // A whole number of feet has no '.', so inches stay 0, for example 3'0".
            Finalmeasure = FinalNumbers[0] + "'" + newNumber.ToString() + "\"";

        }


        return Finalmeasure;
    }
    /// <summary>
    /// Toggles the label's ifLocked flag; locking pins the label and turns the panel button orange,
    /// while unlocking leaves the label where it is and turns the button green.
    /// </summary>
    public void LockMeasureTextDrag()
    {
        
        if (!LineMeasurementDisplay.GetComponent<WallMeasuretoolText>().ifLocked)
        {
            LineMeasurementDisplay.GetComponent<WallMeasuretoolText>().ifLocked = true;
            // The +1 margin means the right end is used unless the left end lies at least 1 unit
            // further left: with x values 0 and 0.5 the label goes to 0.13 here, while
            // UpdateToolMeasurements would place it at -0.37.
            if (LeftPoints[0].x+1 > LeftPoints[1].x)
            {

                LineMeasurementDisplay.transform.position = new Vector3(LeftPoints[1].x - 0.37f, 10, leftLine.bounds.center.z);
            }
            else
            {

                LineMeasurementDisplay.transform.position = new Vector3(LeftPoints[0].x - 0.37f, 10, leftLine.bounds.center.z);

            }
            mousePointer.guiCamera.GetComponent<selectedMeasurePannel>().lockMeasureTxtLockedButton.color = mousePointer.guiCamera.GetComponent<selectedMeasurePannel>().orangeColor;

        }
        else
        {
            LineMeasurementDisplay.GetComponent<WallMeasuretoolText>().ifLocked = false;

            mousePointer.guiCamera.GetComponent<selectedMeasurePannel>().lockMeasureTxtLockedButton.color = mousePointer.guiCamera.GetComponent<selectedMeasurePannel>().greenColor;
        }


    }
    /// <summary>
    /// Unity's Destroy takes effect only at the end of the frame, so the old collider is still
    /// present when the new one is added; the new BoxCollider fits the current renderer bounds and
    /// is then grown by 0.5 on each axis.
    /// </summary>
    public void ResetBoxCollider()
    {
        BoxCollider bxc = LineMeasurementDisplay.GetComponent<BoxCollider>();
        Destroy(bxc);
        bxc = LineMeasurementDisplay.gameObject.AddComponent<BoxCollider>();
        bxc.size += new Vector3(0.5f, 0.5f, 0.5f);

    }
}
