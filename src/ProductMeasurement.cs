/*
 * Draws up to four measurement lines from a placed object to the nearest walls, each labelled with
 * its distance. Start builds four LineRenderer and TextMesh pairs whose list index matches the ray
 * index, so Start must run before DetectNearestWalls or HideAllProductMeasureLines.
 * DetectNearestWalls casts one ray out of each side of the object's renderer bounds, in +z, -z, +x
 * and -x. WallResetMeasurement turns each hit distance into millimetres or feet and inches,
 * according to productInfopannel.measurementUnit.
 */
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// MY Products measurements
/// </summary>

public class ProductMeasurement : MonoBehaviour
{

    public UnityEngine.Material lineBlack;
    public Color orangeColor;
    private  List<LineRenderer> lineRenderList = new List<LineRenderer>();
    private  List<TextMesh> textmeshlist = new List<TextMesh>();

    private  RaycastHit[] hit = new RaycastHit[4]; // messure each of 4 walls around product
    private  UnityEngine.Ray[] rays = new Ray[4];
    /// <summary>
    /// Two-point buffer shared by all four lines; it is refilled with the face point and the hit
    /// point before each SetPositions call.
    /// </summary>
    private  Vector3[] LeftPoints = new Vector3[2];

    void Start()
    {
        for (int i = 0; i < 4; i++)
        {
            GameObject newobj = new GameObject();
            newobj.name = "ProductMeasureLine " + i;
            var lineRendr = newobj.AddComponent<LineRenderer>();
            newobj.layer = 24; // displayBelow 
            lineRenderList.Add(lineRendr);
            lineRendr.material = lineBlack;
            lineRendr.startWidth = .1f;
            lineRendr.endWidth = .1f;

            GameObject thtxtobj = new GameObject();
            thtxtobj.name = "ProductMeasureLine " + i;
            var holdmesh = thtxtobj.AddComponent<TextMesh>();
            holdmesh.fontStyle = FontStyle.Bold;
            holdmesh.color = orangeColor;
            thtxtobj.name = "ProductMeasureText";
            thtxtobj.AddComponent<SetRenderQueue>().UpdateQue(4455);
            // place texts 
            thtxtobj.layer = 29; // diaplaybelow product
            thtxtobj.transform.eulerAngles = new Vector3(90, 90, 0);
            holdmesh.fontSize = 17;
            holdmesh.characterSize = .26f;
            textmeshlist.Add(holdmesh);
        }
    }

    void Update()
    {
    }

    public void DetectNearestWalls(Transform toDetectFrom)
    {

        Bounds bounds = toDetectFrom.GetComponent<MeshRenderer>().bounds;

        // Each ray starts at the middle of one bounds face at height 1, so the measured length is
        // the gap from the object's side to the wall, not from its centre.
        rays[0] = new Ray(new Vector3(bounds.center.x, 1, bounds.center.z) + new Vector3(0, 0, bounds.extents.z), Vector3.forward);
        rays[1] = new Ray(new Vector3(bounds.center.x, 1, bounds.center.z) - new Vector3(0, 0, bounds.extents.z), -Vector3.forward);
        rays[2] = new Ray(new Vector3(bounds.center.x, 1, bounds.center.z) + new Vector3(bounds.extents.x, 0, 0), Vector3.right);
        rays[3] = new Ray(new Vector3(bounds.center.x, 1, bounds.center.z) - new Vector3(bounds.extents.x, 0, 0), -Vector3.right);

        for (int i = 0; i < hit.Length; i++)
        {
            Physics.Raycast(rays[i], out hit[i], 2000, mousePointer.gridCam.GetComponent<mousePointer>().wallRaycastMask);
            Debug.DrawRay(rays[i].origin, rays[i].direction, Color.red);
            if (hit[i].collider != null)
            {
                // A hit on a collider not tagged Wall changes nothing, so that index keeps its
                // line and text from the previous call.
                if (hit[i].collider.gameObject.tag == "Wall")
                {
                    if (i == 0)
                    {
                        LeftPoints[0] = new Vector3(bounds.center.x, 1, bounds.center.z) + new Vector3(0, 0, bounds.extents.z);
                    }
                    else if (i == 1)
                    {
                        LeftPoints[0] = new Vector3(bounds.center.x, 1, bounds.center.z) - new Vector3(0, 0, bounds.extents.z);
                    }
                    else if (i == 3)
                    {
                        LeftPoints[0] = new Vector3(bounds.center.x, 1, bounds.center.z) - new Vector3(bounds.extents.x, 0, 0);
                    }
                    else if (i == 2)
                    {
                        LeftPoints[0] = new Vector3(bounds.center.x, 1, bounds.center.z) + new Vector3(bounds.extents.x, 0, 0);
                    }
                    // Example: a face point at (2,1,0) and a wall hit at (2,1,6) give a line of
                    // length 6, which WallResetMeasurement then formats.
                    LeftPoints[1] = hit[i].point;
                    lineRenderList[i].enabled = true;
                    lineRenderList[i].SetPositions(LeftPoints);
                    float dist = Vector3.Distance(LeftPoints[0], LeftPoints[1]);
                    var actDist = WallResetMeasurement(dist);
                    var textToPut = actDist;
                    textmeshlist[i].text = textToPut;
                    textmeshlist[i].transform.position = new Vector3(lineRenderList[i].bounds.center.x + 1.15f, 10, lineRenderList[i].bounds.center.z + 1.15f);
                }
            } else
            {
                // A ray that hits nothing leaves hit[i] without a collider, so the line for that
                // side is hidden and its label cleared.
                lineRenderList[i].enabled = false;
                textmeshlist[i].text = string.Empty;
            }
        }
    }

    public void HideAllProductMeasureLines()
    {
        // Relies on both lists having been filled together in Start, so the line count also
        // indexes textmeshlist.
        for (int i = 0; i < lineRenderList.Count; i++)
        {
            lineRenderList[i].enabled = false;
            textmeshlist[i].text = string.Empty;
        }
    }


    /// <summary>
    /// Returns the empty string when measurementUnit is neither "mt" nor "in".
    /// </summary>
    public string WallResetMeasurement(float distance)
    {
        string inScaleMeasurement = string.Empty;

        // The world distance is divided by 4 before formatting, so a 10-unit line becomes 2.5.
        float actualDist = distance / 4;
        string[] split = actualDist.ToString(CultureInfo.InvariantCulture).Split('.');
        if (productInfopannel.measurementUnit == "mt")
        {
            string decimaldigit = "000";
            if (split.Length > 1)
            {
                decimaldigit = split[1];
                decimaldigit = decimaldigit.Substring(0, decimaldigit.Length > 3 ? 3 : decimaldigit.Length);
            }

            // Only this rounded-up value reaches the result: 2.5 gives 2500 and 1.2504 gives 1251,
            // shown as "2500mm" and "1251mm". The split on '.' keeps just the whole part.
            float thirdA = Mathf.Ceil((actualDist) * 1000f);
            thirdA = thirdA;
            string thirdS = thirdA.ToString();
            string[] splitting = thirdS.Split('.');
            string thirdDecimal = "000";
            if (splitting.Length > 1)
            {
                thirdDecimal = splitting[1];
            }
            inScaleMeasurement = splitting[0] + "mm";
        }
        else if (productInfopannel.measurementUnit == "in")
        {
            // Multiplying by 3.28084 converts metres to feet. The whole feet come from the text
            // before the decimal point, and the fraction is turned into inches below.
            float ansInMeters = actualDist * 3.28084f;
            float ValueInInches = (ansInMeters * 100) / 100;
            string[] splitting = ValueInInches.ToString(CultureInfo.InvariantCulture).Split('.');
            // A value whose text has no '.' keeps 0 inches.
            int finalInches = 0;
            if (splitting.Length > 1)
            {
                // Inches are the fractional feet times 12, rounded down when their own fraction is
                // 0.5 or less and up otherwise. Example: 3.28084 feet gives 0.28084 × 12 = 3.37
                // inches, rounded to 3, so the result is 3'3".
                float secondpart = ((ValueInInches % 1) * 12);
                float decimalPart = (float)((secondpart % 1));
                if (decimalPart <= 0.5)
                {
                    finalInches = Mathf.FloorToInt(((ValueInInches % 1) * 12));
                }
                else
                {
                    finalInches = Mathf.CeilToInt(((ValueInInches % 1) * 12));
                }
                // Rounding up can reach 12 inches, which is carried into the feet: 2.97 feet gives
                // 11.64 inches, raised to 12, so the result is 3'0".
                if (finalInches == 12)
                {
                    splitting[0] = (int.Parse(splitting[0]) + 1).ToString();
                    finalInches = 0;
                }
            }
            inScaleMeasurement = splitting[0] + "'" + finalInches.ToString() + "\"";

        }

        return inScaleMeasurement;
    }

}
