/*
 * Handles left and right mouse input for a floor-plan editor that keeps walls, pillars and their
 * points in shared lists on this MonoBehaviour. Deal2DModel splits each left-button gesture into
 * press, hold and release phases. It branches on operateMode ("moveMode", "drawMode", "delMode")
 * and on the name of the object the main camera's ray hits: "Sphere", "Rectangular Grid", or
 * "cube" plus an index. Press records the focused object and start state, hold drags pillars or
 * walls or stretches a preview wall, and release commits or undoes the wall and splits walls it
 * ends on. Positions are snapped to CreateWallPillar.grid, and changes go through changeDianList,
 * changeLinePointContainer and moveHousePoint or drawDesignHouse. GetNeighbour and
 * GetClosestGridPoint line the moving point up with stored points, and the coroutines gather loops
 * around deletions.
 */
using System;
using System.Linq;
using System.Xml.Serialization;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;



public partial class DrawLine76 : MonoBehaviour
{
    /// <summary>
    /// Input.GetMouseButtonDown and GetMouseButtonUp are true only in the single frame of the
    /// change, so this must run every frame. State written on press (currentFocusObject,
    /// cleanCreate, start positions, the new wall) is read by the hold and release blocks on later
    /// frames.
    /// </summary>
    private void Deal2DModel()
    {
        // A press is only handled when no IMGUI control owns the mouse (hotControl 0) and
        // ToolsDraw.isInArea accepts the cursor position, so clicks on GUI widgets start no wall
        // or drag.
        if (Input.GetMouseButtonDown(0) && GUIUtility.hotControl == 0 && ToolsDraw.isInArea(Input.mousePosition))
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

            RaycastHit hit;

            // Only colliders can be picked. A press on empty space leaves currentFocusObject as
            // the release set it (empty) and cleanCreate as the last gesture left it.
            if (Physics.Raycast(ray, out hit))
            {
                GameObject go = hit.collider.gameObject;
                if (go == null)
                {
                    return;
                }
                // The hit object's name drives every branch here and in the hold and release
                // phases. cleanCreate is set true so those phases run unless the wall-split check
                // below clears it again.
                currentFocusObject = go.name;
                cleanCreate = true;
                //For Pillar mouseDown
                if (operateMode.Equals("moveMode") && currentFocusObject.Equals("Sphere"))
                {
                    // Remembers the pillar and its position at press time. onDownPillarPos and
                    // distanceForPillarSnap later form a dead zone, and ifSnapReleased false keeps
                    // the pillar still until the cursor first leaves that zone.
                    currentSphereObj = go;
                    lastSelectedSphere = go.GetComponent<Pillar_New>();
                    onDownPillarPos = go.transform.position;
                    ifSnapReleased = false;
                }

                //For Wall mouseDown
                if (operateMode.Equals("moveMode") && currentFocusObject.Substring(0, 4).Equals("cube"))
                {
                    // Wall drag setup. A wall's name is "cube" plus an index, and that index is
                    // used directly into lineList to find the wall's endpoints and then their
                    // pillar objects.
                    currentCubeObj = go;
                    oldPosition = currentCubeObj.transform.position;
                    // ScreenSpace keeps the wall's depth from the camera and offset keeps the gap
                    // between wall and cursor at that depth. During the drag, the cursor at the
                    // same depth plus offset gives the wall's would-be position without an initial
                    // jump.
                    ScreenSpace = Camera.main.WorldToScreenPoint(oldPosition);
                    offset = currentCubeObj.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, ScreenSpace.z));
                    // For the name "cube12" this parses 12. A suffix that is not an integer makes
                    // int.Parse throw a FormatException.
                    int index = int.Parse(currentFocusObject.Substring(4));

                    // Each lineList entry is an ArrayList whose items 0 and 1 are the wall's start
                    // and end points.
                    ArrayList arr = (ArrayList)lineList[index];
                    sphere_p1 = (Vector3)arr[0];
                    sphere_p2 = (Vector3)arr[1];

                    // The index found for each endpoint selects the matching GameObject in
                    // dianObjectList, so dianList-style lookups and dianObjectList must stay
                    // index-aligned.
                    num1 = findIndexFromDianList(sphere_p1);
                    num2 = findIndexFromDianList(sphere_p2);

                    sphere1 = (GameObject)dianObjectList[num1];
                    sphere2 = (GameObject)dianObjectList[num2];
                    // Vector3.zero marks that no drag frame has run yet. The hold phase then
                    // updates the containers from the press-time endpoints instead of last frame's
                    // positions.
                    last_sphere_p1 = Vector3.zero;
                    last_sphere_p2 = Vector3.zero;
                }

                if (operateMode.Equals("drawMode"))
                {
                    // Starting a wall from the grid or from a pillar. A zero-scale cube is created
                    // at once as the wall being drawn, and the hold phase stretches it to the
                    // cursor.
                    if (currentFocusObject.Equals("Rectangular Grid") || currentFocusObject.Equals("Sphere"))
                    {
                        currentTextObject = null;
                        currentPoint = hit.point;

                        GameObject wallObject = GameObject.CreatePrimitive(PrimitiveType.Cube);
                        Destroy(wallObject.GetComponent("BoxCollider"));   // include this line to removed existing box collider
                        wallObject.AddComponent<MeshCollider>();           // include this line to add mesh collider
                        // Zero scale keeps the new cube invisible until the first drag frame sets
                        // scale 1 and MakeDynamicCube shapes it.
                        wallObject.transform.localScale = new Vector3(0, 0, 0);
                        wallObject.transform.Rotate(new Vector3(0, 0, 0));


                        wallObject.GetComponent<Renderer>().material.mainTexture = defaultTexture;

                        currentObject = wallObject;
                        cubeList.Add(wallObject);
                        // The first wall is "cube0". The index after "cube" is what the move and
                        // delete branches parse back from the name.
                        wallObject.name = "cube" + (cubeList.Count - 1);
                        wallObject.GetComponent<MeshRenderer>().material = this.wallBlackMat;
                        wallObject.tag = "Wall";
                        newCurrentPoint = currentPoint;

                        // currentPoint is snapped to the grid before use, so a click anywhere
                        // inside a cell starts the wall on an aligned point.
                        Vector3 oblerexTest = GridFramework.Extensions.Align.Rectangular.AlignVector3(CreateWallPillar.grid,
																							currentPoint);

                        // Wall_New holds the name, the wallHeight text and PillarA, taken from
                        // lastCreatedSphere. PillarB is filled on release, and createdLastWall
                        // keeps this component reachable until then.
                        Wall_New wall29 = wallObject.AddComponent<Wall_New>();
                        // Attrb Part Development
                        wall29.WallName = wallObject.name;
                        wall29.wallSize = wallHeight.ToString();
                        createdLastWall = wall29;
                        wall29.PillarA = lastCreatedSphere;


                        // Once any pillar has been selected, alignment is redone with that
                        // pillar's lossyScale passed to AlignVector3.
                        if (currentSphereObj != null)
                        {
                            oblerexTest = GridFramework.Extensions.Align.Rectangular.AlignVector3(CreateWallPillar.grid,
                                                                                                            currentPoint, currentSphereObj.transform.lossyScale);
                        }

                        // Only x and z come from the snapped point. y is taken from
                        // newMovingPoint, the height last used for the moving end.
                        newCurrentPoint = new Vector3(oblerexTest.x, newMovingPoint.y, oblerexTest.z);

                        // findLinePoint signals "no match" with Vector3.zero, so a match lying
                        // exactly at the origin cannot be told apart from no match. Any other
                        // result replaces the start point.
                        Vector3 checkFlag = findLinePoint(newCurrentPoint);

                        if (checkFlag != Vector3.zero) {
                            newCurrentPoint = checkFlag;
                        }

                        // The start point enters linePointContainer before its pillar is made.
                        // addFlag keeps addPointObject's result, and the release checks it for -1
                        // to decide whether the start pillar is removed along with a zero-length
                        // wall.
                        linePointContainer.Add(newCurrentPoint);
                        addFlag = addPointObject(newCurrentPoint);
                    }
                }


                //Last line split calling
                if (operateMode.Equals("drawMode") && currentFocusObject.Substring(0, 4).Equals("cube"))
                {
                    // Starting a wall on an existing wall. The click is snapped, then
                    // getNearChuiZu2 returns a lineList index at [0] and a point at [1], which the
                    // split uses.
                    currentTextObject = null;
                    currentPoint = hit.point;
                    Vector3 oblerexTest = GridFramework.Extensions.Align.Rectangular.AlignVector3(CreateWallPillar.grid,
																	currentPoint);
                    currentPoint = new Vector3(oblerexTest.x, newMovingPoint.y, oblerexTest.z);

                    ArrayList sphereInfoList = getNearChuiZu2(currentPoint);


                    //Fix over crossing line split
                    ArrayList tempSphereInfo = (ArrayList)lineList[(int)sphereInfoList[0]];
                    var movingLineStart = (Vector3)tempSphereInfo[0];
                    var movingVector3 = (Vector3)sphereInfoList[1];
                    var movingLineEnd = (Vector3)tempSphereInfo[1];

                    // If the returned point equals that wall's start or end, there is nothing to
                    // split. cleanCreate false makes the hold and release phases return at once,
                    // so this gesture draws nothing.
                    if (movingLineStart == movingVector3 || movingLineEnd == movingVector3)
                    {
                        cleanCreate = false;
                        return;
                    }
                    cleanCreate = true;
                    //Fix over crossing line split End
                    ArrayList sphereInfoList2 = getNearChuiZu2(currentPoint);
                    splitBeginNum = (int)sphereInfoList2[0];
                    // make a new point
                    addNewPoint((Vector3)sphereInfoList2[1], (int)sphereInfoList2[0]);

                    // From here the new wall is built as in the grid branch. It starts at the
                    // returned point on the wall, not at a snapped grid point, and skips the
                    // findLinePoint step.
                    GameObject wallObject = GameObject.CreatePrimitive(PrimitiveType.Cube);
                    Destroy(wallObject.GetComponent("BoxCollider"));   // include this line to removed existing box collider
                    wallObject.AddComponent<MeshCollider>();           // include this line to add mesh collider
                    wallObject.transform.localScale = new Vector3(0, 0, 0);
                    wallObject.transform.Rotate(new Vector3(0, 0, 0));


                    wallObject.GetComponent<Renderer>().material.mainTexture = defaultTexture;

                    currentObject = wallObject;
                    cubeList.Add(wallObject);
                    wallObject.name = "cube" + (cubeList.Count - 1);
                    wallObject.GetComponent<MeshRenderer>().material = this.wallBlackMat;
                    wallObject.tag = "Wall";
                    newCurrentPoint = (Vector3)sphereInfoList2[1];

                    Wall_New wall29 = wallObject.AddComponent<Wall_New>();
                    // Attrb Part Development
                    wall29.WallName = wallObject.name;
                    wall29.wallSize = wallHeight.ToString();
                    createdLastWall = wall29;
                    wall29.PillarA = lastCreatedSphere;
                    linePointContainer.Add(newCurrentPoint);

                    addFlag = addPointObject(newCurrentPoint);
                }

                if (operateMode.Equals("delMode") && currentFocusObject.Substring(0, 4).Equals("cube"))
                {
                    // Unity runs a started coroutine synchronously up to its first yield.
                    // getPointCountBefore therefore begins reading linePointContainer before the
                    // wall's points are removed below.
                    currentCubeObj = go;
                    StartCoroutine(getPointCountBefore());
                    int index = int.Parse(currentFocusObject.Substring(4));
                    ArrayList arr = (ArrayList)lineList[index];
                    Vector3 p1 = (Vector3)arr[0];
                    Vector3 p2 = (Vector3)arr[1];
                    // Destroy takes effect at the end of the frame, while the line data leaves the
                    // containers immediately. delHouseLine then receives the reduced container.
                    Destroy(currentCubeObj);

                    removeFromLineContainer(p1, p2);
                    //on deleting or when a wall removes, we have to check if that wall is a sub wall or main wall
                    delHouseLine(linePointContainer);
                }

                if (operateMode.Equals("delMode") && currentFocusObject.Equals("Sphere"))
                {
                    currentSphereObj = go;
                    StartCoroutine(getPointCountBefore());
                    // y is cleared because stored points lie on y 0; the move code also zeroes y
                    // before its lookups.
                    Vector3 p1 = currentSphereObj.transform.position;
                    p1.y = 0f;

                    // getPointLine's result is read as endpoint pairs [start0, end0, start1, end1,
                    // ...]. The bound i + 1 < Count ignores a trailing unpaired item, and an empty
                    // list removes nothing.
                    ArrayList wallInfoList = getPointLine(p1);
                    for (int i = 0; i + 1 < wallInfoList.Count; i += 2)
                    {
                        Vector3 delp1 = (Vector3)wallInfoList[i];
                        Vector3 delp2 = (Vector3)wallInfoList[i + 1];

                        removeFromLineContainer(delp1, delp2);

                        print("del   p1  " + delp1);
                        print("del   p2  " + delp2);

                        // getPointCountAfter is started only for the first pair (i == 0), with
                        // that wall's start point, so at most one saved room is dropped per pillar
                        // deletion.
                        if (i < 1)
                        {
                            StartCoroutine(getPointCountAfter(delp1));
                        }
                    }
                    //on deleting or when a wall removes, we have to check if that wall is a sub wall or main wall
                    delHouseLine(linePointContainer);
                }
            }
        }

        // GetMouseButton is also true in the press frame, so hold logic runs right after the press
        // block in that same frame.
        if (Input.GetMouseButton(0))

        {

            // Set false by the press when a wall start landed on an existing endpoint. The whole
            // gesture is then ignored until the next press.
            if (!cleanCreate)
            {
                return;
            }

            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

            RaycastHit hit;

            if (Physics.Raycast(ray, out hit))
            {

                // currentFocusObject is null only before the first press. After a release it is
                // string.Empty, which none of the name tests below match.
                if (currentFocusObject == null)
                {
                    return;
                }
                //For Pillar dragging
                if (operateMode.Equals("moveMode") && currentFocusObject.Equals("Sphere"))
                {
                    // Projects the cursor into world space at the pillar's own camera depth, so u
                    // is the point under the cursor in the pillar's depth plane.
                    Vector3 s = currentSphereObj.transform.position;
                    Vector3 v = Camera.main.WorldToScreenPoint(s);
                    Vector3 w = new Vector3(Input.mousePosition.x, Input.mousePosition.y, v.z);
                    Vector3 u = Camera.main.ScreenToWorldPoint(w);

                    Vector3 oblerexTest = currentSphereObj.transform.position;
                    if (currentSphereObj != null)
                    {
                        oblerexTest = GridFramework.Extensions.Align.Rectangular.AlignVector3(CreateWallPillar.grid,
                                                                                                        u, currentSphereObj.transform.lossyScale);
                    }
                    newCurrentPoint = new Vector3(oblerexTest.x, newMovingPoint.y, oblerexTest.z);
                    // Dead zone around the press position. Example with distanceForPillarSnap 1
                    // and a press at (5,0,5): a snapped point (5.5,0,5) returns while
                    // ifSnapReleased is false, while (6.5,0,5) breaks out. After that
                    // ifSnapReleased stays true and the pillar follows even back inside the zone.
                    if (newCurrentPoint.z > onDownPillarPos.z + distanceForPillarSnap
                            || newCurrentPoint.z < onDownPillarPos.z - distanceForPillarSnap
                            || newCurrentPoint.x > onDownPillarPos.x + distanceForPillarSnap
                            || newCurrentPoint.x < onDownPillarPos.x - distanceForPillarSnap)
                    {

                    }
                    else
                    {
                        if (!ifSnapReleased)
                        {
                            return;
                        }
                    }


                    ifSnapReleased = true;
                    // s was read before the move, so with y cleared it still holds the old
                    // position that changeDianList and changeLinePointContainer search for.
                    // moveHousePoint then gets the updated container.
                    currentSphereObj.transform.position = newCurrentPoint;
                    s.y = 0;

                    //dianList
                    changeDianList(s, newCurrentPoint);
                    //linePointContainer
                    changeLinePointContainer(s, newCurrentPoint);
                    moveHousePoint(linePointContainer);
                }

                //for wall dragging

                if (currentFocusObject != null && (currentFocusObject != string.Empty) && operateMode.Equals("moveMode"))
                {
                    // Wall drag. The wall object itself is not moved; its two pillars are shifted
                    // by the cursor's x and z displacement, and the containers are updated so the
                    // house follows.
                    if (currentFocusObject.Substring(0, 4).Equals("cube"))
                    {
                        Vector3 curScreenSpace = new Vector3(Input.mousePosition.x, Input.mousePosition.y, ScreenSpace.z);
                        Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenSpace) + offset;
                        // Distances are measured from oldPosition at press, so they are totals,
                        // not per-frame steps. For example, a cursor dragged 2 units along x gives
                        // distanceX 2, and both pillars sit at their press x plus 2.
                        float distanceX = curPosition.x - oldPosition.x;
                        float distanceZ = curPosition.z - oldPosition.z;

                        // The extra 0.1 on y only lifts the pillar objects. y is cleared again
                        // before the container updates, which work on ground-plane points.
                        Vector3 pos1 = new Vector3(sphere_p1.x + distanceX, sphere_p1.y + .1f, sphere_p1.z + distanceZ);
                        Vector3 pos2 = new Vector3(sphere_p2.x + distanceX, sphere_p2.y + .1f, sphere_p2.z + distanceZ);

                        sphere1.transform.position = pos1;
                        sphere2.transform.position = pos2;

                        pos1.y = 0;
                        pos2.y = 0;

                        // The search key must match what the containers hold now. That is the
                        // press-time endpoint on the first frame and last frame's position after
                        // that, which is why last_sphere_p1 and p2 are stored below.
                        if (last_sphere_p1 == Vector3.zero)
                        {
                            changeDianList(sphere_p1, pos1);
                            changeLinePointContainer(sphere_p1, pos1);
                        }
                        else
                        {
                            changeDianList(last_sphere_p1, pos1);
                            changeLinePointContainer(last_sphere_p1, pos1);
                        }

                        if (last_sphere_p2 == Vector3.zero)
                        {
                            changeDianList(sphere_p2, pos2);
                            changeLinePointContainer(sphere_p2, pos2);
                        }
                        else
                        {
                            changeDianList(last_sphere_p2, pos2);
                            changeLinePointContainer(last_sphere_p2, pos2);
                        }


                        last_sphere_p1 = pos1;
                        last_sphere_p2 = pos2;
                        moveHousePoint(linePointContainer);
                    }
                }

                if (operateMode.Equals("drawMode"))
                {
                    // Names containing "cube" are included, so a wall started on an existing wall
                    // also stretches.
                    if (currentFocusObject.Equals("Rectangular Grid") || currentFocusObject.Equals("Sphere") || currentFocusObject.Contains("cube"))
                    {
                        // The hit point is flattened to y 0 and then grid-snapped. movingPosition
                        // keeps the unsnapped point for the straight-line tool.
                        movingPosition = new Vector3(hit.point.x, 0F, hit.point.z);
                        newMovingPoint = movingPosition;

                        //Save Line Post
                        lastPosition = newMovingPoint;
                        Vector3 oblerexTest = GridFramework.Extensions.Align.Rectangular.AlignVector3(CreateWallPillar.grid,
														lastPosition);
                        newMovingPoint = new Vector3(oblerexTest.x, newMovingPoint.y, oblerexTest.z);

                        if (CreateWallPillar.StraightVertexTool)
                        {
                            newMovingPoint = SetStraightPillarPosition(newCurrentPoint, movingPosition, newMovingPoint);
                        }

                        // No preview while the end equals the start, so a zero-length wall is
                        // never shaped.
                        if (newMovingPoint == newCurrentPoint)
                        {
                            return;
                        }
                        // GetNeighbour may show alignment guides toward stored points sharing a
                        // grid x or z with the moving end.
                        newMovingPoint = GetNeighbour(newMovingPoint, newCurrentPoint);
                        try
                        {
                            // The DrawLine3D result needs at least four points, since items 1, 2,
                            // 0, 3 are passed in that order to makeEveryText4 and
                            // findWallMidPoint. An index error or any other exception is caught
                            // and ignored, which ends this frame's preview update.
                            List<Vector3> listVector3 = DrawLine3D(newCurrentPoint, newMovingPoint);
                            makeEveryText4(listVector3[1], listVector3[2], listVector3[0], listVector3[3], newMovingPoint,
                                                    newCurrentPoint);
                           
                            // Attrb Part Development
                            findWallMidPoint(listVector3[1], listVector3[2], listVector3[0], listVector3[3],
                                                    currentObject.GetComponent<Wall_New>());

                            // Scale 1 makes the zero-scale cube from the press visible now that
                            // MakeDynamicCube gives it shape.
                            currentObject.transform.localScale = new Vector3(1, 1, 1);
                            MakeDynamicCube(listVector3);
                        }
                        catch (Exception)
                        {
                        }

                    }
                }
            }
        }

        if (Input.GetMouseButtonUp(0))

        {
            // Clears the distances GetNeighbour and GetClosestGridPoint store during the drag.
            lastDistanceX = 0;
            lastDistanceZ = 0;
            if (!cleanCreate)
            {
                return;
            }
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

            RaycastHit hit;

            if (Physics.Raycast(ray, out hit))
            {
                GameObject go = hit.collider.gameObject;
                if (go == null)
                {
                    return;
                }
                // A release over a pillar makes that pillar's exact position the end, replacing
                // the point the last drag frame stored.
                if (go.name == "Sphere")
                {
                    lastPosition = go.transform.position;
                }

            }

            if (currentFocusObject == null)
            {
                return;
            }

            if (operateMode.Equals("drawMode"))
            {
                if (currentFocusObject.Equals("Rectangular Grid") || currentFocusObject.Equals("Sphere"))
                {
                    // The end point is chosen by priority. A non-zero findLinePoint match wins.
                    // Next comes GetClosestGridPoint's result when it differs from lastPosition,
                    // and otherwise the grid-aligned point.
                    Vector3 anVec = findLinePoint(lastPosition);
                    Vector3 oblerexTest = GridFramework.Extensions.Align.Rectangular.AlignVector3(CreateWallPillar.grid,
																lastPosition);
                    if (currentSphereObj != null)
                    {
                        oblerexTest = GridFramework.Extensions.Align.Rectangular.AlignVector3(CreateWallPillar.grid,
                                                                                                                        lastPosition, currentSphereObj.transform.lossyScale);
                    }
                    // y comes from anVec, so when findLinePoint found nothing, the aligned end has
                    // y 0.
                    Vector3 alignedVec = new Vector3(oblerexTest.x, anVec.y, oblerexTest.z);
                    Vector3 closestVec = GetClosestGridPoint(lastPosition, newCurrentPoint, true);

                    // With the straight tool, closestVec is set equal to lastPosition, so the
                    // straightened aligned point always wins the choice below.
                    if (CreateWallPillar.StraightVertexTool)
                    {
                        alignedVec = SetStraightPillarPosition(newCurrentPoint, lastPosition, alignedVec);
                        closestVec = lastPosition;
                    }
                    lastPosition = closestVec != lastPosition ? closestVec : alignedVec;

                    try
                    {
                        if (anVec != Vector3.zero)
                        {
                            lastPosition = anVec;
                        }
                        // An end equal to the start means a click without a real drag. The press
                        // is undone: the preview cube is removed, the last pillar and its dianList
                        // entry go too when addFlag is -1, and the start point is popped. A zero
                        // end point is never treated this way.
                        if (lastPosition != Vector3.zero && newCurrentPoint == lastPosition && cubeList.Count > 0)
                        {
                            print("Check 1");
                            GameObject delGo = (GameObject)cubeList[cubeList.Count - 1];
                            Destroy(delGo);
                            cubeList.RemoveAt(cubeList.Count - 1);

                            if (addFlag == -1 && dianObjectList.Count > 0)
                            {
                                GameObject delPillar = (GameObject)dianObjectList[dianObjectList.Count - 1];
                                Destroy(delPillar);
                                dianObjectList.RemoveAt(dianObjectList.Count - 1);
                                dianList.RemoveAt(dianList.Count - 1);
                            }

                            linePointContainer.RemoveAt(linePointContainer.Count - 1);
                            return;
                        }
                        // Matches the end against stored points by rounding each coordinate up.
                        // For example, 2.3 and 2.9 both give 3 and join, but 3.0 and 3.1 give 3
                        // and 4 and do not. The first match's stored value replaces lastPosition,
                        // so the shared point is reused exactly.
                        for (int i = 0; i < dianList.Count; i++)
                        {
                            Vector3 validDian = (Vector3)dianList[i];
                            if (new Vector3(Mathf.Ceil(lastPosition.x), Mathf.Ceil(lastPosition.y), Mathf.Ceil(lastPosition.z))
                                    == new Vector3(Mathf.Ceil(validDian.x), Mathf.Ceil(validDian.y), Mathf.Ceil(validDian.z)))
                            {
                                lastPosition = validDian;
                                break;
                            }
                        }
                        // Stores the end point and makes its pillar. That pillar, now
                        // lastCreatedSphere, becomes PillarB of the wall created on press.
                        linePointContainer.Add(lastPosition);
                        addPointObject(lastPosition);
                        if (createdLastWall != null)
                        {
                            createdLastWall.PillarB = lastCreatedSphere;
                        }

                    }
                    catch (Exception)
                    {
                    }
                    flag = false;
                    drawDesignHouse(linePointContainer, true);
                }
            }

            //split line
            if (operateMode.Equals("drawMode") && currentFocusObject.Contains("Sphere"))
            {
                // Runs after the block above when the press was on a pillar. getNearChuiZu2 gives
                // a wall index and point for the end, and checkInLine tests that point against
                // that wall.
                currentTextObject = null;

                //Destroy extra point created by mouse down event
                ArrayList sphereBeforeInfoList = getNearChuiZu2(lastPosition);

                int checkInOut = checkInLine((Vector3)sphereBeforeInfoList[1], (int)sphereBeforeInfoList[0]);
                if (checkInOut != 1)
                {
                    // When checkInLine does not return 1, the last entry of dianObjectList,
                    // dianList, linePointContainer and lineList is popped. The point from
                    // getNearChuiZu2 is then stored as the end with its own pillar, and
                    // addNewPoint is called with the wall index as in the press-time split.
                    GameObject delPillar = (GameObject)dianObjectList[dianObjectList.Count - 1];
                    Destroy(delPillar);
                    dianObjectList.RemoveAt(dianObjectList.Count - 1);
                    dianList.RemoveAt(dianList.Count - 1);
                    linePointContainer.RemoveAt(linePointContainer.Count - 1);
                    lineList.RemoveAt(lineList.Count - 1);

                    lastPosition = (Vector3)sphereBeforeInfoList[1];
                    linePointContainer.Add(lastPosition);
                    addPointObject(lastPosition);
                    if (createdLastWall != null)
                    {
                        createdLastWall.PillarB = lastCreatedSphere;
                    }
                    addNewPoint((Vector3)sphereBeforeInfoList[1], (int)sphereBeforeInfoList[0]);

                }

                drawDesignHouse(linePointContainer, false);
            }

            if (operateMode.Equals("drawMode") && currentFocusObject.Contains("cube"))
            {
                // Only x and z are compared, so a height difference alone does not make the wall
                // real.
                if (new Vector3(newCurrentPoint.x, 0f, newCurrentPoint.z) != new Vector3(lastPosition.x, 0f, lastPosition.z))
                {
                    // Commits the end point first, then looks up the wall point for it. Unlike the
                    // pillar branch, lastPosition becomes that point before the checkInLine result
                    // is used.
                    currentTextObject = null;
                    linePointContainer.Add(lastPosition);
                    addPointObject(lastPosition);
                    drawDesignHouse(linePointContainer, false);


                    ArrayList sphereBeforeInfoList = getNearChuiZu2(lastPosition);

                    int checkInOut = checkInLine((Vector3)sphereBeforeInfoList[1], (int)sphereBeforeInfoList[0]);
                    lastPosition = (Vector3)sphereBeforeInfoList[1];
                    if (checkInOut != 1)
                    {

                        GameObject delPillar = (GameObject)dianObjectList[dianObjectList.Count - 1];
                        Destroy(delPillar);
                        dianObjectList.RemoveAt(dianObjectList.Count - 1);
                        dianList.RemoveAt(dianList.Count - 1);
                        linePointContainer.RemoveAt(linePointContainer.Count - 1);
                        lineList.RemoveAt(lineList.Count - 1);
                        linePointContainer.Add(lastPosition);
                        addPointObject(lastPosition);
                        addNewPoint((Vector3)sphereBeforeInfoList[1], (int)sphereBeforeInfoList[0]);
                    }


                }
                else
                {
                    // An end equal to the start on a wall undoes the press: the start point is
                    // popped and the preview cube destroyed.
                    linePointContainer.RemoveAt(linePointContainer.Count - 1);
                    GameObject delGo = (GameObject)cubeList[cubeList.Count - 1];
                    Destroy(delGo);
                    cubeList.RemoveAt(cubeList.Count - 1);
                }
            }
            // Cleared so hold frames after this release match no name-based branch until the next
            // press sets a new focus.
            currentFocusObject = string.Empty;
        }

        if (Input.GetMouseButtonDown(1) && GUIUtility.hotControl == 0)
        {
            // Right press stores the current cursor value. On right release, currentCurrsor is
            // cleared only when that stored value tests false.
            oldCursor = currentCurrsor;
        }
        if (Input.GetMouseButtonUp(1) && GUIUtility.hotControl == 0)
        {
            if (!oldCursor)
            {
                currentCurrsor = null;
            }
        }

        return;
    }

    /// <summary>
    /// Looks for stored points whose grid cell shares an x or z with the moving point's cell. For
    /// each axis with a match, a guide is drawn from the moving point to that stored point with
    /// selectedWallpanelScript.lineRendererList[0] for x and [1] for z.
    /// </summary>
    private Vector3 GetNeighbour(Vector3 currentInPos, Vector3 lastPoint, bool ifUP = false)
    {
        // With fewer than four stored points no guide is drawn, and the input is returned as is.
        if (linePointContainer.Count < 4)
        {
            return currentInPos;
        }
        Vector3 upVector;
        upVector = new Vector3();
        // The input and every stored point are reduced to their nearest cell in the same
        // coordinate system, so the comparisons below are between cells, not raw floats.
        Vector3 alignedVector = GridFramework.Extensions.Nearest.Rectangular.NearestCell(CreateWallPillar.grid,
					currentInPos, (GridFramework.Grids.RectGrid.CoordinateSystem)1);

        float calculatedFloatX = 0;
        float calculatedFloatZ = 0;
        lastDistanceX = 0;
        lastDistanceZ = 0;

        bool ifpause = false;
        bool ifZ = false;

        for (int j = 0; j < linePointContainer.Count; j++)
        {
            Vector3 fliter = GridFramework.Extensions.Nearest.Rectangular.NearestCell(CreateWallPillar.grid,
                                                                                                linePointContainer[j], (GridFramework.Grids.RectGrid.CoordinateSystem)1);
            // A stored point in the same cell is not a guide target. With ifUP it becomes
            // upVector, and the last such point in container order wins.
            if (alignedVector == fliter)
            {
                if (ifUP)
                {
                    upVector = linePointContainer[j];
                }
            }
            else
            {
                // The wall's own start point (lastPoint) is skipped so it never produces a guide
                // to itself.
                if (linePointContainer[j] == lastPoint)
                {
                    continue;

                }
                // Once any point matched on x, ifpause stays true, so later non-matching points no
                // longer hide guide 0. The last matching point sets matchedposX and the drawn
                // line.
                if (alignedVector.x == fliter.x)
                {
                    calculatedFloatX = Vector3.Distance(alignedVector, fliter);
                    Vector3[] linePoses = new Vector3[2];
                    matchedposX = linePointContainer[j];
                    lastDistanceX = calculatedFloatX;
                    linePoses[0] = currentInPos;
                    linePoses[1] = linePointContainer[j];
                    ifpause = true;
                    toPause = true;
                    selectedWallpanelScript.lineRendererList[0].enabled = true;
                    selectedWallpanelScript.lineRendererList[0].SetPositions(linePoses);
                }
                else if (!ifpause)
                {
                    selectedWallpanelScript.lineRendererList[0].enabled = false;
                }

                // Same rule on z with ifZ, matchedposZ and guide 1.
                if (alignedVector.z == fliter.z)
                {
                    calculatedFloatZ = Vector3.Distance(alignedVector, fliter);
                    Vector3[] linePoses = new Vector3[2];
                    matchedposZ = linePointContainer[j];
                    lastDistanceZ = calculatedFloatZ;
                    linePoses[0] = currentInPos;
                    linePoses[1] = linePointContainer[j];
                    ifZ = true;
                    toPause = true;
                    selectedWallpanelScript.lineRendererList[1].enabled = true;
                    selectedWallpanelScript.lineRendererList[1].SetPositions(linePoses);
                }
                else if (!ifZ)
                {
                    selectedWallpanelScript.lineRendererList[1].enabled = false;
                }
            }
        }



        if (ifpause)
        {
            // A match is dropped when the input is more than 2 units from the matched point on
            // that axis. For example, with matched x 10, input x 12.5 clears ifpause while 11.5
            // keeps it. The guide line already drawn stays enabled either way.
            if (currentInPos.x > matchedposX.x + 2f || currentInPos.x < matchedposX.x - 2f)
            {
                ifpause = false;
            }
        }




        if (ifZ)
        {
            if (currentInPos.z > matchedposZ.z + 2f || currentInPos.z < matchedposZ.z - 2f)
            {
                ifZ = false;
            }
        }





        Vector3 toSend;
        toSend = new Vector3();
        // theOtherposX and theOtherpoZ are fields, so without a match they keep values from an
        // earlier call.
        if (ifpause)
        {
            theOtherposX = currentInPos;
            theOtherpoZ = currentInPos;
        }
        if (ifZ)
        {
            theOtherpoZ = currentInPos;
            theOtherposX = currentInPos;
        }


        // A zero value counts as unset and is replaced by the input.
        if (theOtherposX == Vector3.zero || theOtherpoZ == Vector3.zero)
        {
            theOtherposX = currentInPos;
            theOtherpoZ = currentInPos;
        }

        // With a match, both fields were just set to currentInPos, so the result equals the input
        // and only the guides change. With ifUP and no same-cell point, upVector stays (0,0,0) and
        // that is returned.
        if (ifpause || ifZ)
        {
            toSend = new Vector3(theOtherposX.x, currentInPos.y, theOtherpoZ.z);
        }
        else if (ifUP)
        {
            toSend = upVector;
        }
        else
        {
            toSend = currentInPos;
        }
        if (ifUP)
        {
            print(" toSendVector   " + toSend);
        }
        return toSend;
    }

    /// <summary>
    /// With ifUP, returns the stored point whose grid cell equals the input's cell, the last one in
    /// container order. Otherwise, or when nothing matches or fewer than four points are stored,
    /// the input comes back unchanged. The release uses this so an end dropped inside an existing
    /// point's cell takes that exact point.
    /// </summary>
    private Vector3 GetClosestGridPoint(Vector3 currentInPos, Vector3 lastPoint, bool ifUP = false)
    {
        if (linePointContainer.Count < 4)
        {
            return currentInPos;
        }

        // This block sets the update point coordinates always in Grid Align Mode

        Vector3 upVector = currentInPos;
        
            Vector3 alignedVector = GridFramework.Extensions.Nearest.Rectangular.NearestCell(CreateWallPillar.grid,
                        currentInPos, (GridFramework.Grids.RectGrid.CoordinateSystem)1);

            lastDistanceX = 0;
            lastDistanceZ = 0;

            for (int j = 0; j < linePointContainer.Count; j++)
            {
                Vector3 fliter = GridFramework.Extensions.Nearest.Rectangular.NearestCell(CreateWallPillar.grid,
                                                        linePointContainer[j], (GridFramework.Grids.RectGrid.CoordinateSystem)1);
                if (alignedVector == fliter)
                {
                    Debug.Log("matched ");

                    if (ifUP)
                    {
                        upVector = linePointContainer[j];
                        Debug.Log("upVector  Matched  " + upVector);
                    }
                }
            }
        
        return upVector;
    }


    /// <summary>
    /// Casts four rays of length 200 from this object along its forward, back, right and left axes.
    /// For each ray i that hits an object whose name contains "Sphere", line renderer i is enabled
    /// and drawn from this object to that pillar at height 10. Renderers for rays that miss are
    /// left as they were.
    /// </summary>
    private void DetectNearestWallByRayCast()
    {
        RaycastHit[] hits = new RaycastHit[4];
        Ray[] rayCasts = new Ray[4];
        rayCasts[0] = new Ray(transform.position, transform.forward);   // forward by default
        rayCasts[1] = new Ray(transform.position, -transform.forward);   // backward
        rayCasts[2] = new Ray(transform.position, transform.right);      // right dir
        rayCasts[3] = new Ray(transform.position, -transform.right);     // left dir

        Vector3[] hitPoints = new Vector3[2];   // for start and end points

        for (int i = 0; i < rayCasts.Length; i++)  // checking in 4 RayCast
        {
            // On a miss, Raycast leaves hits[i] with a null collider, which the test below skips.
            Physics.Raycast(rayCasts[i], out hits[i], 200f);
            Debug.DrawRay(rayCasts[i].origin, rayCasts[i].direction); // show the RayCast point

            if (hits[i].collider != null && hits[i].collider.gameObject.name.Contains("Sphere"))   // Sphere here is pillar
            {
                // To set LRenderer
                hitPoints[0] = new Vector3(transform.position.x, 10f, transform.position.z);
                hitPoints[1] = new Vector3(hits[i].collider.transform.position.x, 10f, hits[i].collider.transform.position.z);

                selectedWallpanelScript.lineRendererList[i].enabled = true;
                selectedWallpanelScript.lineRendererList[i].SetPositions(hitPoints);
            }
        }
    }

    /// <summary>
    /// Moves a pillar to a given position with the same grid alignment and container updates as the
    /// mouse pillar drag, but without the dead zone. y comes from newMovingPoint, and
    /// newCurrentPoint is overwritten as a side effect.
    /// </summary>
    public void MovePillarByInput(Vector3 toMovePos, Pillar_New inComingPillar)
    {
        Vector3 s = inComingPillar.transform.position;
        Vector3 u = toMovePos;

        Vector3 oblerexTest = inComingPillar.transform.position;
        if (inComingPillar != null)
        {
            oblerexTest = GridFramework.Extensions.Align.Rectangular.AlignVector3(CreateWallPillar.grid,
                                                                                            u, inComingPillar.transform.lossyScale);
        }
        newCurrentPoint = new Vector3(oblerexTest.x, newMovingPoint.y, oblerexTest.z);


        inComingPillar.transform.position = newCurrentPoint;
        s.y = 0;

        //dianList
        changeDianList(s, newCurrentPoint);
        //linePointContainer
        changeLinePointContainer(s, newCurrentPoint);
        moveHousePoint(linePointContainer);
    }



    //for delete
    IEnumerator getPointCountBefore()
    {
        // Waits for getAllHuiLu to fill huilu from linePointContainer, then passes it with
        // lineList to getPointSequence. The result is only yielded, which Unity's coroutine runner
        // treats as a one-frame wait, and is not stored.
        print("cpc  " + linePointContainer.Count);
        ArrayList huilu = new ArrayList();
        yield return StartCoroutine(getAllHuiLu(linePointContainer, huilu));
        ArrayList PointList = getPointSequence(huilu, lineList);

        yield return PointList;
    }

    IEnumerator getPointCountAfter(Vector3 pointA)
    {
        // Gathers loops as getPointCountBefore does and then waits one frame. It then removes the
        // first saved room whose mysavedPoint contains pointA, compared with Vector3 ==, which
        // tolerates tiny float differences.
        print("vec to compare " + pointA);
        ArrayList huilu = new ArrayList();
        yield return StartCoroutine(getAllHuiLu(linePointContainer, huilu));
        ArrayList PointList = getPointSequence(huilu, lineList);
        yield return PointList;
        print("before saved room count  " + saveRoomList.Count);

        if (saveRoomList.Count > 0)
        {
            print(saveRoomList);

            foreach (SaveXML.SaveRoomNewLocal savedRoom in saveRoomList)
            {
                bool searching = false;
                foreach (Vector3 vec in savedRoom.mysavedPoint)
                {

                    print("Chech vec  " + savedRoom.room_name + "  " + vec);
                    if (vec == pointA)
                    {
                        print("#######same del########");
                        // The index is taken before removal so that savedCeilingList, read as
                        // parallel to saveRoomList, loses the same slot. Breaking out of both
                        // loops right after the removal stops the foreach from continuing over a
                        // modified collection, which would throw.
                        int checkIndex = saveRoomList.IndexOf(savedRoom);
                        saveRoomList.Remove(savedRoom);
                        savedCeilingList.RemoveAt(checkIndex);
                        savedFloorList.Remove(savedRoom.floor);
                        searching = true;
                        break;
                    }
                }

                if (searching) { break; }
            }

            print("after saved room count  " + saveRoomList.Count);
        }
    }
}
