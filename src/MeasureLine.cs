/*
 * Draws a measuring line between two end markers on a grid and labels it with its length. After
 * MeasuringTool assigns back and front, setForwardAxis fixes the axis fields, rotateWallFinal
 * turns and stretches the frontScale child to span the ends, and SetDimensionTextMeshes places the
 * label at the midpoint and writes the length in metres or feet and inches. The static isDragging
 * and isMouseOver flags are read by MeasuringTool before it starts a new line.
 */
using System;
using System.Globalization;
using GridFramework.Extensions.Align;
using GridFramework.Grids;
using UnityEngine;
using UnityEngine.UI;

public class MeasureLine : MonoBehaviour
{
    public Transform back;
    public Transform           front;
    public Transform backScale, frontScale;
    public static bool isDragging;
    public bool islocked = false;
    public string lineSize = String.Empty;
    /// <summary>
    /// Scene units per displayed metre: the scale is divided by it for the readout, and sizes are
    /// multiplied by it in ChangeLineSize.
    /// </summary>
    private const float GRID_SPACING = 4.015748f;
    private Transform left, right, topScale;
    public Transform mainLine;
    /// <summary>
    /// Shared by all lines; the sentinel value means unset until the first setWallComponents call
    /// stores a height.
    /// </summary>
    public static float posY = -9999999f;
    public float dimensionPlacementDistance = 0.35f;
    public string lineName;
    private RaycastHit hit;
    private Vector3 forward;
    private Vector3 screenPoint;
    private Vector3 frontScalePos;
    public static bool isMouseOver;
    private Vector3    offset, offsetMousePos;
    private int fwdAxis;
    private int rightAxis;
    private string posLR;
    private const float PI = 3.142f;
    public GameObject DimensionsLeft;
    /// <summary>
    /// posLR "left" matches no case in rotateWallFinal, so quadrants are not remapped until setAxis
    /// runs.
    /// </summary>
    private void Initialize()
    {
        fwdAxis      = 0;
        rightAxis    = 2;
        posLR        = "left";
        forward      = Vector3.zero;
    }
    /// <summary>
    /// Keeps the line object's own height; frontS picks frontScale over backScale.
    /// </summary>
    public void setObjectPosition(Vector3 pos, bool frontS)
    {
        if (frontS)
        {
            this.frontScale.position = new Vector3(pos.x, this.transform.position.y, pos.z);
        }
        else
        {
            this.backScale.position  = new Vector3(pos.x, this.transform.position.y, pos.z);
        }
    }
    /// <summary>
    /// True selects X (forward = back.right, fwdAxis 0), false selects Z (fwdAxis 2); posLR records
    /// which side of back the front end lies on along that axis, with a tie counting as right.
    /// </summary>
    public void setAxis(bool foundfwd0)
    {
        if (foundfwd0)
        {
            forward       = this.back.right;
            fwdAxis       = 0;
            rightAxis     = 2;
            if(front.position.x < back.position.x)
                posLR     = "leftX";
            else
                posLR     = "rightX";
        }
        else
        {
            forward       = this.back.forward;
            fwdAxis       = 2;
            rightAxis     = 0;
            if(front.position.z < back.position.z)
                posLR     = "leftZ";
            else
                posLR     = "rightZ";
        }
    }
    public static bool isJustWallSplitted;
    /// <summary>
    /// Rays go both ways from origin, and a hit counts when its collider's name equals mainLine's
    /// name.
    /// </summary>
    bool collidesAt(Vector3 origin, Vector3 direction)
    {
        RaycastHit[] hits       = Physics.RaycastAll(origin, direction);
        bool collidesAt         = false;

        for (int i = 0; i < hits.Length; i++)
        {
            if (hits[i].collider.name == mainLine.name)
            {
                collidesAt = true;
                break;
            }
        }
        if(!collidesAt)
        {
            hits        = Physics.RaycastAll(origin, -direction);
            for (int i = 0; i < hits.Length; i++)
            {
                if (hits[i].collider.name == mainLine.name)
                {
                    collidesAt = true;
                    break;
                }
            }
        }
        return collidesAt;
    }
    /// <summary>
    /// Chooses X when a ray along back.right from the back end meets the main line, and Z
    /// otherwise.
    /// </summary>
    public void setForwardAxis()
    {
        Vector3[] wDirs         = new Vector3[] { Vector3.zero, Vector3.zero, Vector3.zero };
        wDirs[0]                = back.right;      //X axis
        wDirs[1]                = back.forward;    //Z axis
        wDirs[2]                = back.up;         //Y axis
        bool collide            = collidesAt(back.position, wDirs[0]) ;

        setAxis(collide);
    }
    ///Euclidean distance
    private float calcSideLength(Vector3 posA, Vector3 posB)
    {
        float length = Mathf.Sqrt(Mathf.Pow(posA.x - posB.x, 2) + Mathf.Pow(posA.y - posB.y, 2) + Mathf.Pow(posA.z - posB.z, 2));
        return length;
    }
    private float sqr(float a)
    {
        return Mathf.Pow(a, 2);
    }
    /// <summary>
    /// The corner takes back's rightAxis coordinate and front's other coordinates, so AC is the run
    /// along the forward axis and acos(AC/AB) is the angle at back. Quadrant handling then turns
    /// that angle into a full heading. Example: back (0,0,0), front (3,0,4) and fwdAxis 2 give AC
    /// 4, AB 5, 36.87 degrees and quad 1, so yaw 36.87 and length 5.
    /// </summary>
    public void rotateWallFinal()
    {
        Vector3 cornerPos;

        if (fwdAxis == 2)
            cornerPos                 = new Vector3(back.position.x, front.position.y, front.position.z);
        else
            cornerPos                 = new Vector3(front.position.x, front.position.y, back.position.z);

        Vector3 A                     = back.position;
        Vector3 B                     = front.position;

        int quad                      = findQuad(B, A, fwdAxis); // which quadrant are we in ? (returns 1,2,3,4)
        float AC                      = calcSideLength(cornerPos, A);
        float AB                      = calcSideLength(A, B);
        float BC                      = calcSideLength(cornerPos, B);
        float[] angles                = new float[3];

        // The angle lies between 0 and 90 degrees; an AB of zero yields NaN, which the all-zero
        // check below replaces with 0.
        angles[1]                     = Mathf.Acos(AC / AB);
        angles[1]                     = angles[1] * 180 / Mathf.PI; // to Degrees
        if ((int)Mathf.Sign(angles[1]) < -1)
            angles[1]                 = 360 - Mathf.Abs(angles[1]);

        // On Z, rightZ and leftZ swap quadrants 2 and 3; rightX keeps them; leftX swaps 1 with 3
        // and 2 with 4.
        if (posLR == "rightZ")
            switch (quad) //North East Facing wall Conditions.
            {
                case 1:
                    quad = 1;
                    break;
                case 2:
                    quad = 3;
                    break;
                case 3:
                    quad = 2;
                    break;
                case 4:
                    quad = 4;
                    break;
            }

        if(posLR == "rightX")
            switch (quad) //North West Facing wall.
            {
                case 1:
                    quad = 1;
                    break;

                case 2:
                    quad = 2;
                    break;

                case 3:
                    quad = 3;
                    break;

                case 4:
                    quad = 4;
                    break;
            }

        if (posLR == "leftZ")
            switch (quad) // South West Facing wall
            {
                case 1:
                    quad = 1;
                    break;
                case 2:
                    quad = 3;
                    break;
                case 3:
                    quad = 2;
                    break;
                case 4:
                    quad = 4;
                    break;
            }
        if (posLR == "leftX")
            switch (quad) // South East Facing wall
            {
                case 1:
                    quad = 3;
                    break;
                case 2:
                    quad = 4;
                    break;
                case 3:
                    quad = 1;
                    break;
                case 4:
                    quad = 2;
                    break;
            }

        // Quadrant 1 keeps the angle a, 2 gives 180 − a, 3 gives a − 180 and 4 gives 360 − a.
        switch (quad)
        {
            case 1:
                angles[1] = angles[1];
                break;
            case 2:
                angles[1] = 180 - angles[1];
                break;
            case 3:
                angles[1] =   angles[1] - 180;
                break;
            case 4:
                angles[1] = 360 - angles[1];
                break;
        }

        if (fwdAxis == 0)
            angles[1]                 = -angles[1];

        // this is the secret to getting the depth axis rotation correct
        if (quad == 2 || quad == 3) //nw, se
        {
            if(fwdAxis == 2)
                angles[1] = - angles[1];
        }

        if (AC == 0 && BC == 0 && AB == 0)
            angles[1] = 0; //important - initilizes all wallPillar conditions

        frontScale.localEulerAngles   = new Vector3(0, angles[1], 0);  //y-axis rot
        // Sets the scale along forward to the end-to-end distance and keeps the other components.
        frontScale.localScale         = setForwardPos(frontScale.localScale, AB * Vector3.one, this.forward);

        // Re-pins both pivots to the ends in x and z, keeping their heights.
        frontScale.position           = new Vector3(this.front.position.x, frontScale.position.y, front.position.z);
        backScale.position            = new Vector3(this.back.position.x, backScale.position.y, back.position.z);
        this.SetDimensionTextMeshes();
    }
    /// <summary>
    /// Later tests override earlier ones, so boundary points take the last match and a pos equal to
    /// origin gives 4. Axis 2 numbers quadrants 2 and 4 the other way round from axis 0; any other
    /// Axis returns 0.
    /// </summary>
    private int findQuad(Vector3 pos, Vector3 origin, int Axis)
    {
        int quad = 0;
        if (Axis == 0)
        {
            if (pos.x >= origin.x && pos.z >= origin.z)
                quad = 1;
            if (pos.x <= origin.x && pos.z >= origin.z)
                quad = 2;
            if (pos.x <= origin.x && pos.z <= origin.z)
                quad = 3;
            if (pos.x >= origin.x && pos.z <= origin.z)
                quad = 4;
        }

        if (Axis == 2)
        {
            if (pos.z >= origin.z && pos.x >= origin.x)
                quad = 1;
            if (pos.z <= origin.z && pos.x >= origin.x)
                quad = 2;
            if (pos.z <= origin.z && pos.x <= origin.x)
                quad = 3;
            if (pos.z >= origin.z && pos.x <= origin.x)
                quad = 4;
        }

        return quad;

    }
    //mainLine scaling -- valuecorrection.
    public Vector3 setForwardPos(Vector3 old, Vector3 newfwdAxis, Vector3 forward)
    {
        Vector3 first                 = Vector3.Scale(newfwdAxis, forward);
        Vector3 second                = Vector3.one - forward;
        Vector3 third                 = Vector3.Scale(old, second);
        Vector3 finalscale            = first + third;
        return finalscale;
    }
    /// <summary>
    /// Follows a fixed child chain, so a missing name throws here. MainDimensionLine on the Line
    /// child gets a reference back to this line.
    /// </summary>
    public void setWallComponents()
    {
        frontScale                    = this.transform.Find("front_scale").transform;
        backScale                     = frontScale.Find("back_scale").transform;
        topScale                      = backScale.Find("top_scale").transform;
        left                          = topScale.Find("left").transform;
        right                         = left.Find("right").transform;
        mainLine                      = right.Find("Line").transform;
        mainLine.gameObject.AddComponent<MainDimensionLine>();
        mainLine.GetComponent<MainDimensionLine>().myParentLine = this;
        if (posY == -9999999)
            posY                      = topScale.position.y - 1.49186f;
        SetDimensionTextMeshes(1);

    }
    /// <summary>
    /// The length is in metres, rounded to three decimals. For "mt", 2.5 becomes "2.500m" with
    /// lineSize "2.500", and extra decimals are cut; units other than "mt" and "in" change nothing.
    /// </summary>
    public void resetMeasurement()
    {
        float toMilimeter = Mathf.Round(frontScale.localScale[fwdAxis] / GRID_SPACING * 1000f) / 1000f;
        string[] splitstr = toMilimeter.ToString(CultureInfo.InvariantCulture).Split('.');
        if (productInfopannel.measurementUnit == "mt")
        {
            var mmStr                 = "000";
            if (splitstr.Length        > 1)
            {
                mmStr = splitstr[1];
                mmStr = mmStr.Substring(0,mmStr.Length > 3 ? 3:mmStr.Length);
            }
            DimensionsLeft.GetComponent<TextMesh>().text  = splitstr[0] + "." + mmStr.PadRight(3,'0') + "m";
            lineSize = splitstr[0] + "." + mmStr.PadRight(3, '0');
        }
        else if (productInfopannel.measurementUnit == "in")
        {

            // Feet are rounded to hundredths and the fraction times 12 gives inches, rounding half
            // down: 1 m → 3.28 ft → 3.36 → 3'3". An inch result of 12, as from 3.96 ft, carries to
            // 4'0".
            float toInches            = toMilimeter * 3.28084f;
            float inchesParsed        = Mathf.Round(toInches * 100f) / 100f; // keep to 2 decimal places
            string[] splitInches      = inchesParsed.ToString(CultureInfo.InvariantCulture).Split('.');
            int finalInches           = 0;

            if (splitInches.Length    > 1)
            {
                float highPrecission  = inchesParsed % 1 * 12f;
                float decimals        = highPrecission % 1;

                if(decimals           <= 0.5f)
                    finalInches       = Mathf.FloorToInt(highPrecission);
                else
                    finalInches       = Mathf.CeilToInt(highPrecission);

                if (finalInches == 12)
                {
                    splitInches[0]    = (Int32.Parse(splitInches[0]) + 1).ToString();
                    finalInches       = 0;
                }
                    
            }
            DimensionsLeft.GetComponent<TextMesh>().text = splitInches[0] + "'" + finalInches.ToString() + "\"";
            // Feet and whole inches are joined by a dot, so 3'3" is stored as 3.3.
            lineSize = splitInches[0] + "." + finalInches.ToString();
        }
    }

    /// <summary>
    /// 1 always creates a new label, as setWallComponents does once per line; otherwise the
    /// existing label, or a new one if missing, is placed and its text refreshed.
    /// </summary>
    public void SetDimensionTextMeshes(int i = 0)
    {
        if (i == 1)
        {
            DimensionsLeft              = Instantiate(Resources.Load("Dimensions", typeof(GameObject))) as GameObject;
        }
        SetDimensionTextMeshPosition();
        resetMeasurement();

    }
    public void SetDimensionTextMeshPosition()
    {
        if (DimensionsLeft == null)
        {
            DimensionsLeft            = Instantiate(Resources.Load("Dimensions", typeof(GameObject))) as GameObject;
        }
        SetDimensionText();

    }

    /// <summary>
    /// The hidden DepthMask is stretched to the text's rendered width plus 0.5.
    /// </summary>
    private void SetDimensionText()
    {
        Transform depth_mask_left = DimensionsLeft.transform.Find("DepthMask");
        depth_mask_left.localScale  = new Vector3(depth_mask_left.localScale.x, DimensionsLeft.GetComponent<TextMesh>().GetComponent<Renderer>().bounds.size.x + 0.5f, depth_mask_left.localScale.z);
        depth_mask_left.GetComponent<Renderer>().enabled = false;
        Vector3 mi = this.Midpoint();
        // NaN arises when the ends coincide, since NearestPoint divides by a zero length.
        if (float.IsNaN(mi.x) || float.IsNaN(mi.z))
            mi = Vector3.zero;
        DimensionsLeft.transform.position   = new Vector3(mi.x, 0, mi.z);
        // Uses the label's up vector from the rotation set by the previous call, because the
        // rotation is applied below.
        DimensionsLeft.transform.position   = DimensionsLeft.transform.up.normalized * dimensionPlacementDistance + DimensionsLeft.transform.position;

        // Line yaw plus 90, folded into 0–180: yaw 300 gives 390, then |120 − 90| = 30; yaw 120
        // gives 210 − 180 = 30.
        float dimensionLineRotationY        = frontScale.transform.localEulerAngles.y + 90;
        if (frontScale.transform.localEulerAngles.y > 270) // correct dimensionText up/down
        {
            dimensionLineRotationY          = Mathf.Abs(Mathf.Abs(270 - dimensionLineRotationY) - 90);
        }
        else if (dimensionLineRotationY     > 180) // correct dimensionText right/left
        {
            dimensionLineRotationY          = dimensionLineRotationY - 180;
        }
        DimensionsLeft.transform.localEulerAngles = new Vector3(90, dimensionLineRotationY, 0);
    }

    /// <summary>
    /// Clears all static drag and hover flags so the tool's next click is not blocked by a removed
    /// line.
    /// </summary>
    public void DestroyLine()
    {
        if(selectedMeasurePannel.selectedDimension == this)
        {
            mousePointer.guiCamera.GetComponent<selectedMeasurePannel>().info.SetActive(false);
        }
        MeasuringTool.measuringLines.Remove(this);
        MeasureLineEnd.isDragging   = false;
        MeasureLine.isDragging      = false;
        MeasureLine.isMouseOver     = false;
        MeasureLineEnd.isMouseOver  = false;
        MeasuringTool.measuringLineEnds.Remove(this.front.GetComponent<MeasureLineEnd>());
        MeasuringTool.measuringLineEnds.Remove(this.back.GetComponent<MeasureLineEnd>());
        // Destroy is deferred to the frame's end, so back and front can still be read in the
        // following lines.
        Destroy(this.gameObject);
        Destroy(DimensionsLeft);
        Destroy(back.gameObject);
        Destroy(front.gameObject);
    }

    /// <summary>
    /// Shifts the whole line so the snapped point on it nearest pos lands on pos, keeping its x–z
    /// extent and each end's height. Example: back (0,0,0), front (4,0,0) and pos (2,0,1) give
    /// nearest (2,0,0), back (0,0,1) and front (4,0,1). The back end's rotate then rebuilds scale,
    /// label and end rotations.
    /// </summary>
    public void MoveWall(Vector3 pos)
    {
        pos                         = MeasuringTool.SetSnap(pos);
        Vector3 nearestPoint        = NearestPoint(pos);
        nearestPoint                = MeasuringTool.SetSnap(nearestPoint);
        Vector3 A                   = back.position;
        Vector3 B                   = front.position;
        Vector3 AB                  = nearestPoint - A;
        Vector3 BC                  = B - nearestPoint;
        Vector3 newA                = pos - AB;
        Vector3 newD                = pos + BC;
        back.position               = new Vector3(newA.x, back.position.y, newA.z);
        front.position              = new Vector3(newD.x, front.position.y, newD.z);
        setObjectPosition(this.front.position, true);
        this.back.GetComponent<MeasureLineEnd>().rotate();
    }

    /// <summary>
    /// Projects pnt onto the segment with t = (AB·AC)/|AB|², clamped to 0–1. Example: back (0,0,0),
    /// front (4,0,0) and pnt (6,0,2) give t 1.5 → 1, so (4,0,0).
    /// </summary>
    public Vector3 NearestPoint(Vector3 pnt)
    {
        Vector3 A = back.position;
        Vector3 B = front.position;
        Vector3 AB = B - A;
        Vector3 AC = pnt - A;

        var length              = Vector3.Magnitude(AB);

        var normalizedLineVector    = AB / length;
        var normalised              = AC * (1 / length);

        float t                     = Vector3.Dot(normalizedLineVector, normalised);

        if (t < 0)
            t = 0;
        else if (t > 1)
            t = 1;

        Vector3 P = AB * t;
        P = P + A;
        return P;

    }
    private Vector3 Vector(Vector3 startPos, Vector3 endPos)
    {
        return new Vector3(endPos.x - startPos.x, endPos.y - startPos.y, endPos.z - startPos.z);
    }

    private void Awake()
    {
        this.transform.position     = new Vector3(0, 13, 0);
        this.Initialize();
        this.setWallComponents();
    }

    private void Start()
    {
        
    }

    void Update()
    {
    }
    /// <summary>
    /// Returns zero while either end is unset or destroyed, as when Awake builds the label before
    /// MeasuringTool assigns the ends.
    /// </summary>
    public Vector3 Midpoint()
    {
        if (!back || !front)
            return Vector3.zero;
        Vector3 midP = new Vector3();
        midP = (back.position + front.position);
        midP *= 0.5f;
        midP = NearestPoint(midP);
        return midP;
    }
    /// <summary>
    /// x is tested first, so when both match, or the ends coincide, horizontal is true.
    /// </summary>
    public bool IsWallSizeAccepted(out bool horizontal)
    {
        horizontal = false;
        float precision = 0.01f;
        if (back.position.x == front.position.x || Mathf.Abs(back.position.x - front.position.x) <= precision)
        {
            horizontal = true;
            return true;
        }
        if (back.position.z == front.position.z || Mathf.Abs(back.position.z - front.position.z) <= precision)
        {
            horizontal = false;
            return true;
        }
        return false;

    }
    /// <summary>
    /// 0 gives the front end; any other value, such as the 2 that callers pass, gives the back end.
    /// </summary>
    public MeasureLineEnd LineEnd(int i = 0)
    {
        if (i == 0)
        {
            return front.GetComponent<MeasureLineEnd>();
        }
        else
        {
            return back.GetComponent<MeasureLineEnd>(); ;
        }
    }


    public void rotateEnds() // execute after rotateWallFinal().
    {
        back.localEulerAngles = this.frontScale.localEulerAngles - new Vector3(0, 90, 0);
        front.localEulerAngles = this.frontScale.localEulerAngles - new Vector3(0, 90, 0);
    }
    /// <summary>
    /// size is in metres, or in feet converted with 0.3048 when the unit is "in". The front end is
    /// set size × GRID_SPACING from back along their current direction, and then rotate rebuilds
    /// the line.
    /// </summary>
    public void ChangeLineSize(float size)
    {
        MeasureLineEnd i = front.GetComponent<MeasureLineEnd>();
        float toMilimeter = Mathf.Round(frontScale.localScale[fwdAxis] / GRID_SPACING * 1000f) / 1000f;
        if(productInfopannel.measurementUnit == "in")
        {
            size        = size * 0.3048f;
        }
        float delta     = size - toMilimeter; //new pos -old pos = delta

        delta           = delta * GRID_SPACING; // determine in game units whole distance between the 2 points.
        i.transform.position = (i.transform.position - back.position).normalized * size * GRID_SPACING + back.position;
        i.rotate();
    }
    public void ShowLine(bool b)
    {
        back.gameObject.SetActive(b);
        front.gameObject.SetActive(b);
        this.gameObject.SetActive(b);
        DimensionsLeft.SetActive(b);
    }

    public void SetColliderOn(bool b)
    {
        back.GetComponent<Collider>().enabled = b;
        front.GetComponent<Collider>().enabled = b;
        mainLine.GetComponent<Collider>().enabled = b;
    }
    public void LockLine(bool b)
    {
        islocked    = b;
    }
    public void ScaleDimensions(Vector3 scaleFactor)
    {
        DimensionsLeft.transform.localScale = scaleFactor;
    }
}
