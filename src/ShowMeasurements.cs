/*
 * Draws up to four measurement lines from a placed product to nearby walls. The MeasureLine
 * objects in mlines are kept and reused across calls. ShowLines casts rays outward from the faces
 * of the product's collider bounds, along the forward and right axes of the measurement-direction
 * transform held by ActivateTools, and ends each line at the first wall hit. WallProductLines
 * handles a product on a wall: GetHitPoint finds where rays from the wall's wallBack and wallFront
 * pillars meet the product, and GetAllRays turns those points into four ray origins beside the
 * wall. Each of those rays then ends at a neighbouring wall or at a length measured to one of the
 * wall's pillars. HideLines hides every line created so far.
 */
using System.Linq;
using UnityEngine;

public class ShowMeasurements : MonoBehaviour
{
    private Vector3 nearestpoint;
    /// <summary>
    /// Slot j holds the line for ray j. Entries stay null until first needed, are then created
    /// through mtool, and afterwards are only shown or hidden.
    /// </summary>
    public MeasureLine[] mlines = new MeasureLine[4];
    public MeasuringTool mtool;

    private void Start()
    {
    }

    /// <summary>
    /// The product must have a Collider; its bounds extents are half sizes, so adding one to the
    /// center reaches a face of the box.
    /// </summary>
    public void ShowLines(GameObject product)
    {
        RaycastHit[] hitinfo = new RaycastHit[4];
        Ray[] rayall = new Ray[4];
        Transform direction = mousePointer.gridCam.GetComponent<ActivateTools>().objMeasurementDirection.transform;
        Vector3 thisSize = product.GetComponent<Collider>().bounds.extents;
        Vector3[] rpos = new Vector3[4];
        ConfigStatics.PrintIt(product.GetComponent<Collider>().bounds.center);
        // All four origins start at the bounds center, and the branch below pushes each one out by
        // a half-extent to the face its ray leaves through. Example: center (0,0,0), extents
        // (1,0.5,2) and forward (0,0,1) give origins (0,0,2), (0,0,-2), (1,0,0) and (-1,0,0).
        rpos[0] =
            rpos[1] =
            rpos[2] =
            rpos[3] = product.GetComponent<Collider>().bounds.center;
        // Components are compared exactly with 1 and -1, so only a direction turned to one of the
        // four world axes is matched. Any other direction leaves every origin at the center.
        if (direction.forward.z == 1)
        {
            rpos[0].z += thisSize.z;
            rpos[1].z -= thisSize.z;
            rpos[2].x += thisSize.x;
            rpos[3].x -= thisSize.x;
            ConfigStatics.PrintIt("z");
        }
        else if (direction.forward.x == 1)
        {
            rpos[2].z -= thisSize.z;
            rpos[3].z += thisSize.z;
            rpos[0].x += thisSize.x;
            rpos[1].x -= thisSize.x;
            ConfigStatics.PrintIt("x");
        }
        else if (direction.forward.z == -1)
        {
            rpos[0].z -= thisSize.z;
            rpos[1].z += thisSize.z;
            rpos[2].x -= thisSize.x;
            rpos[3].x += thisSize.x;
            ConfigStatics.PrintIt("-z");
        }
        else if (direction.forward.x == -1)
        {
            rpos[2].z += thisSize.z;
            rpos[3].z -= thisSize.z;
            rpos[0].x -= thisSize.x;
            rpos[1].x += thisSize.x;
            ConfigStatics.PrintIt("-x");
        }

        // Rays 0 and 1 run along and against forward, and rays 2 and 3 along and against right, in
        // the same order as the origins above.
        rayall[0] = new Ray(rpos[0], direction.forward);
        rayall[1] = new Ray(rpos[1], -direction.forward);
        rayall[2] = new Ray(rpos[2], direction.right);
        rayall[3] = new Ray(rpos[3], -direction.right);
        for (int j = 0; j < hitinfo.Length; j++)
        {
            // RaycastAll returns hits in no set order, so they are sorted nearest first and the
            // loop sees the closest wall before any other.
            RaycastHit[] hits = Physics.RaycastAll(rayall[j], Mathf.Infinity).OrderBy(h => h.distance).ToArray();
            foreach (var hit in hits)
            {
                // Only the nearest wall-tagged hit counts, because the break ends the search
                // whether or not it was accepted. A wall whose MainWall bounds overlap the product
                // is rejected, which leaves the slot empty and hides the line.
                if (hit.collider.tag == "WallInnerCube" || hit.collider.tag == "WallOuterCube")
                {
                    if (!product.GetComponent<Collider>().bounds.Intersects(hit.collider.transform.root.GetComponent<Wall>().MainWall.GetComponent<Collider>().bounds))
                    {
                        hitinfo[j] = hit;   //wall
                    }
                    break;
                }
            }
            // The fresh array holds default structs whose collider is null, so this test tells
            // whether a wall was recorded for ray j.
            if (hitinfo[j].collider != null)
            {
                if (mlines[j] == null)
                {
                    mlines[j] = mtool.createLine();
                }
                mlines[j].SetColliderOn(false);
                mlines[j].ShowLine(true);
                ConfigStatics.PrintIt("allposobj [ " + j + "] = " + rpos[j]);
                // The line runs from the face of the bounds to the wall hit point.
                mlines[j].back.position = rpos[j];
                mlines[j].front.position = hitinfo[j].point;
                mlines[j].dimensionPlacementDistance = 1;
                mlines[j].back.GetComponent<MeasureLineEnd>().rotate();
            }
            else
            {
                if (mlines[j] != null)
                {
                    mlines[j].ShowLine(false);
                }
            }
        }
    }

    /// <summary>
    /// Does nothing when the product is not on a wall; otherwise it hands over to WallProductLines.
    /// </summary>
    public void ShowWallProductLines(GameObject product, Wall placedOnWall)
    {
        if (placedOnWall == null)
        {
            return;
        }
        WallProductLines(product, placedOnWall);
    }
    public void WallProductLines(GameObject product, Wall placedOnWall)
    {
        RaycastHit[] hitinfo = new RaycastHit[4];
        Ray[] rayall = new Ray[4];
        Vector3[] allPosObj = new Vector3[4];
        Vector3[] rpos = new Vector3[4];
        // FrontScale's forward and right axes set the direction of every ray and the sideways
        // offset of the origins.
        Transform direction = placedOnWall.FrontScale;
        Vector3 thisSize = Vector3.zero;
        Collider placeOnWallObj = null;

        // Index 0 is the point on the product seen from the wallBack pillar, and index 1 the point
        // seen from the wallFront pillar. Either is Vector3.zero when no ray reached the product.
        allPosObj[0] = GetHitPoint(product, placedOnWall.wallBack);
        allPosObj[1] = GetHitPoint(product, placedOnWall.wallFront);



        ConfigStatics.PrintIt("product render size : " + product.GetComponent<Renderer>().bounds);
        // GetAllRays writes the four origins into rpos as well as returning the rays, so rpos is
        // filled from here on.
        rayall = GetAllRays(allPosObj, direction, thisSize, rpos, placedOnWall, product);

        for (int j = 0; j < hitinfo.Length; j++)
        {
            // Reset for each ray so that a pillar chosen for an earlier ray cannot carry over into
            // this one.
            placeOnWallObj = null;
            Vector3 placeOnWallObjPos = Vector3.zero;

            RaycastHit[] hits = Physics.RaycastAll(rayall[j], Mathf.Infinity).OrderBy(h => h.distance).ToArray();

            string results = string.Empty;
            foreach (var hit in hits)
            {
                results += hit.collider.name + ", my parent : " + hit.collider.transform.root.name + "\n\r";
                if (hit.collider.tag == "WallInnerCube" || hit.collider.tag == "WallOuterCube")
                {
                    // The wall the product sits on is skipped, so the search carries on to the
                    // next hit beyond it.
                    if (hit.collider.transform.root.GetComponent<Wall>() == placedOnWall)
                    {
                        continue;
                    }
                    else if (!placedOnWall.wallBack.GetComponent<Pillar>().
                        wallObj.Contains(hit.collider.transform.root.GetComponent<Wall>()) &&
                        !placedOnWall.wallFront.GetComponent<Pillar>().
                        wallObj.Contains(hit.collider.transform.root.GetComponent<Wall>()))
                    {
                        // A wall joined to neither pillar is not kept as a hit. Instead the pillar
                        // nearer to that wall is chosen, and the line is later given that pillar's
                        // distance.
                        if (Vector3.Distance(placedOnWall.wallBack.position, hit.collider.transform.position)
                            < Vector3.Distance(placedOnWall.wallFront.position, hit.collider.transform.position))
                        {
                            placeOnWallObj = placedOnWall.wallBack.GetComponent<Collider>();
                            placeOnWallObjPos = placedOnWall.wallBack.position;
                        }
                        else
                        {
                            placeOnWallObj = placedOnWall.wallFront.GetComponent<Collider>();
                            placeOnWallObjPos = placedOnWall.wallFront.position;
                        }

                    }
                    else if (placedOnWall.wallBack.GetComponent<Pillar>().
                        wallObj.Contains(hit.collider.transform.root.GetComponent<Wall>()))
                    {
                        // For a wall joined to the back pillar, the hit is kept only when the
                        // wall's transform is at least as close to the product as the pillar is.
                        // Otherwise the pillar becomes the end.
                        if (Vector3.Distance(placedOnWall.wallBack.position, product.transform.position)
                            < Vector3.Distance(hit.collider.transform.position, product.transform.position))
                        {
                            placeOnWallObj = placedOnWall.wallBack.GetComponent<Collider>();
                            placeOnWallObjPos = placedOnWall.wallBack.position;
                        }
                        else
                        {
                            hitinfo[j] = hit;

                        }
                    }
                    else if (placedOnWall.wallFront.GetComponent<Pillar>().
                        wallObj.Contains(hit.collider.transform.root.GetComponent<Wall>()))
                    {
                        // Same test as above, for a wall joined to the front pillar.
                        if (Vector3.Distance(placedOnWall.wallFront.position, product.transform.position)
                            < Vector3.Distance(hit.collider.transform.position, product.transform.position))
                        {
                            placeOnWallObj = placedOnWall.wallFront.GetComponent<Collider>();
                            placeOnWallObjPos = placedOnWall.wallFront.position;
                        }
                        else
                        {
                            hitinfo[j] = hit;
                        }
                    }
                    // Whichever branch ran, the first wall other than placedOnWall ends the search
                    // for this ray.
                    break;
                }
            }
            if (hitinfo[j].collider != null)
            {
                ConfigStatics.PrintIt("i : " + j + ", " + hitinfo[j].collider.name + "," + rpos[j]);

                if (mlines[j] == null)
                {
                    mlines[j] = mtool.createLine();
                }
                mlines[j].SetColliderOn(false);
                mlines[j].ShowLine(true);

                mlines[j].back.position = rpos[j];
                mlines[j].front.position = hitinfo[j].point;
                // Only rays 2 and 3 get -2. Rays 0 and 1 keep whatever value the line already had,
                // such as the 1 set by ShowLines.
                if (j > 1)
                {
                    mlines[j].dimensionPlacementDistance = -2;
                }
                
                mlines[j].back.GetComponent<MeasureLineEnd>().rotate();
            }
            else if (placeOnWallObj != null)
            {
                if (mlines[j] == null)
                {
                    mlines[j] = mtool.createLine();
                }
                mlines[j].SetColliderOn(false);
                mlines[j].ShowLine(true);

                // Reached when no wall hit was kept but a pillar was chosen. If that pillar has no
                // Collider, placeOnWallObj stays null and the line is hidden instead.
                mlines[j].back.position = rpos[j];
                placeOnWallObjPos.y = rpos[j].y;
                Vector3 tempDis = placedOnWall.NearestPoint(rpos[j]);
                tempDis.y = placeOnWallObjPos.y;
                // The length is the horizontal distance from the point on placedOnWall nearest the
                // origin to the chosen pillar, both taken at the origin's height. Example: nearest
                // point (3,-10,0) and pillar (5,-10,0) give 2, so with ray direction (1,0,0) the
                // end lands at the origin plus (2,0,0).
                float tempSizeToUse = Vector3.Distance(tempDis, placeOnWallObjPos);
                ConfigStatics.PrintIt("distance between rpos and colpnt : " + tempSizeToUse + ", rpos : "+ rpos[j] + ", colpnt: "+ placeOnWallObjPos);
                mlines[j].front.position = rayall[j].direction.normalized * tempSizeToUse + rpos[j];
                if (j > 1)
                {
                    mlines[j].dimensionPlacementDistance = -2;
                }
                
                mlines[j].back.GetComponent<MeasureLineEnd>().rotate();
            }
            else
            {
                if (mlines[j] != null)
                {
                    mlines[j].ShowLine(false);
                }
            }
        }
    }

    /// <summary>
    /// Casts from the pillar, raised to the height of the product's bounds center, toward the
    /// product's pivot. It returns the first point where that ray meets the product's collider,
    /// tries the opposite direction if there is none, and returns Vector3.zero if both fail.
    /// </summary>
    private Vector3 GetHitPoint(GameObject product, Transform wallPillar)
    {
        Vector3 tmp = wallPillar.position;
        tmp.y = product.GetComponent<Collider>().bounds.center.y;
        Vector3 direction = (product.transform.position - tmp).normalized;

        Ray rayToWalls = new Ray(tmp, direction);

        RaycastHit[] hits = Physics.RaycastAll(rayToWalls).OrderBy(h => h.distance).ToArray();

        Vector3 allPosObj = RaycastHitPoint(hits, product);

        // Vector3.zero also means "not found", so a real hit exactly at the world origin triggers
        // the reverse cast as well.
        if (allPosObj == Vector3.zero)
        {
            rayToWalls = new Ray(tmp, direction * -1f);
            hits = Physics.RaycastAll(rayToWalls).OrderBy(h => h.distance).ToArray();
            allPosObj = RaycastHitPoint(hits, product);
        }
        return allPosObj;
    }

    /// <summary>
    /// Returns the point of the first hit, in the given order, that lands on the product's own
    /// collider, or Vector3.zero when the product was not hit.
    /// </summary>
    private Vector3 RaycastHitPoint(RaycastHit[] hitinfo, GameObject product)
    {
        Vector3 tmp = Vector3.zero;
        foreach (var hit in hitinfo)
        {
            if (hit.collider == product.GetComponent<Collider>())
            {
                tmp = hit.point;
                break;
            }
        }
        return tmp;
    }

    /// <summary>
    /// Each hit point is snapped to its nearest point on placedOnWall and shifted by a half-width
    /// along right. Origins 0 and 1 end up on the +right side and origins 2 and 3 on the -right
    /// side. Rays 0 and 2 point along -forward, and rays 1 and 3 along forward.
    /// </summary>
    private Ray[] GetAllRays(Vector3[] allPosObj, Transform direction,
        Vector3 thisSize, Vector3[] rpos, Wall placedOnWall, GameObject product)
    {
        Ray[] rayall = new Ray[4];
        // The offset uses the x half-extent of the collider on this component's own object, not
        // the product's.
        float thisSizeExtent = this.GetComponent<Collider>().bounds.extents.x;
        rpos[0] = direction.right.normalized * thisSizeExtent + placedOnWall.NearestPoint(allPosObj[0]);
        rpos[1] = direction.right.normalized * thisSizeExtent + placedOnWall.NearestPoint(allPosObj[1]);
        rpos[2] = placedOnWall.NearestPoint(allPosObj[0]) - direction.right.normalized * thisSizeExtent;
        rpos[3] = placedOnWall.NearestPoint(allPosObj[1]) - direction.right.normalized * thisSizeExtent;
        for (int i = 0; i < rpos.Length; i++)
        {
            // Every origin is placed at a height of -10, whatever the product's height.
            rpos[i].y = -10f;
        }



        rayall[0] = new Ray(rpos[0], -direction.forward);
        rayall[1] = new Ray(rpos[1], direction.forward);
        rayall[2] = new Ray(rpos[2], -direction.forward);
        rayall[3] = new Ray(rpos[3], direction.forward);
        // Hands the four rays to ConfigStatics.DrawRay, each with its own colour, so they can be
        // told apart.
        ConfigStatics.DrawRay(rayall, new Color[] {Color.black, Color.blue, Color.green, Color.red}, 1000);
        return rayall;
    }

    /// <summary>
    /// Lines are only hidden, never destroyed, so later calls reuse the same objects.
    /// </summary>
    public void HideLines()
    {
        for (int i = 0; i < mlines.Length; i ++)
        {
            if (mlines[i] != null)
            {
                mlines[i].ShowLine(false);
            }
        }
    }
}
