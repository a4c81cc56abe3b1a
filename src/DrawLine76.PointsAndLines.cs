/*
 * Rebuilds and edits a floor plan of walls kept as point pairs on the XZ plane, where each wall's
 * two endpoints sit next to each other in linePointContainer and updateLineList turns those pairs
 * into the segments of lineList. draw2DHouse and drawNew2DHouse first pass every wall's Wall_New
 * to SaveScene.StoreWallsNew, then destroy the wall cubes, point spheres, floors, roofs and
 * labels. They rebuild the walls from setCubePoint2 and copy the stored settings back onto the new
 * Wall_New components. addNewPoint splits one lineList segment at a point into two new wall cubes,
 * and getNearChuiZu/getNearChuiZu2 find the closest perpendicular foot on any segment. cubeList,
 * dianList, dianObjectList and textPointList are shared by all of these methods, and the delete
 * helpers reset them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using weltaNor;
using System.Linq;

public partial class DrawLine76 : MonoBehaviour
{
    private void draw2DHouse(List<Vector3> linePointContainer)
    {
        print("draw 2D house ");

        // Fewer than two points cannot form a wall, so the method returns before anything in the
        // scene is destroyed.
        if (linePointContainer.Count <= 1)
        {
            return;
        }

        // a gathers the current walls for the snapshot; b holds the points in reverse order, so
        // wall e reads its endpoints from b[2e] and b[2e+1].
        List<Wall_New> a = new List<Wall_New>();
        List<Vector3> b = new List<Vector3>();

        //reverse the points

        for (int k = linePointContainer.Count - 1; k > -1; k--)
        {
            b.Add(linePointContainer[k]);
        }

        for (int k = 0; k < cubeList.Count; k++)
        {
            GameObject j = (GameObject)cubeList[k];
            a.Add(j.GetComponent<Wall_New>());
        }
        // The snapshot must be taken before delAllCube destroys the cube objects, because after
        // that only the stored copies in savedList remain.
        savedList = mousePointer.guiCamera.GetComponent<SaveScene>().StoreWallsNew(a);
        delAllCube();
        delAllSphereButDianList();
        delAllFloor();
        delAllRoof();
        makeNewDianList(linePointContainer);
        delAllText();
        // Each entry of d is a list of points for one wall; k[0] to k[3] are passed to makeText4
        // and setCubeWidth in the order 1, 2, 0, 3.
        Hashtable d = setCubePoint2(linePointContainer, lineList);
        List<Vector3> c = new List<Vector3>();
        // e counts the walls built so far and indexes both the endpoint pairs in b and cubeList.
        int e = 0;
        foreach (DictionaryEntry j in d)
        {
            List<Vector3> k = (List<Vector3>)j.Value;
            c.Clear();
            foreach (Vector3 l in k)
            {
                c.Add(l);
            }
            makeText4(k[1], k[2], k[0], k[3]);
            MakeDynamicCube4(k);

            bool f = false;



            List<Vector3> m = new List<Vector3>();

            // currentObject is read right after MakeDynamicCube4; when it has no Wall_New, m stays
            // empty, and no snapshot entry can match because f is only set inside the comparison
            // loop.
            if (currentObject.GetComponent<Wall_New>() != null) //fill the Wall_New component with current data
            {
                currentObject.GetComponent<Wall_New>().wallPillarPointList.Clear();
                currentObject.GetComponent<Wall_New>().wallPillarPointList.Add(b[e + e]); //add End points of each wall to the wall component for save only, end points in "wallPointList" are extra points for building the wall.
                currentObject.GetComponent<Wall_New>().wallPillarPointList.Add(b[e + (e + 1)]);
                m.Add(b[e + e]);
                m.Add(b[e + (e + 1)]);//list for compare
            }
            // This is a linear search of the snapshot for a wall with the same endpoints; the
            // first match wins and the break below stops later entries from overwriting it.
            for (int ij = 0; ij < savedList.Count; ij++)
            {
                SaveXML.SaveWallNewLocal q = (SaveXML.SaveWallNewLocal)savedList[ij];
                f = false;

                GameObject r = (GameObject)cubeList[e];
                Wall_New s = r.GetComponent<Wall_New>();
                // cubeList[e]'s wallPointList is refilled from c on every pass of the search, so
                // it ends up holding this wall's points whether or not a match is found.
                s.wallPointList.Clear();
                for (int n = 0; n < c.Count; n++)
                {
                    s.wallPointList.Add(c[n]);
                }
                // A match needs the same count and equal endpoints in the same order, using
                // Unity's approximate Vector3 ==, so a wall whose endpoints come in swapped order
                // does not match.
                if (q.wallPillarPointList.Count == m.Count)
                {
                    for (int t = 0; t < q.wallPillarPointList.Count; t++)
                    {
                        f = true;
                        if (!(q.wallPillarPointList[t] == m[t])) //compare the End points of each wall(from savedata) with new wall.
                        {
                            f = false;
                            break;
                        }
                    }
                }
                int u = ij;
                if (!f)
                {
                    continue;
                }

                s.thickness = savedList[u].thickness;
                s.wallMeasureVal = savedList[u].wallMeasureVal;
                s.isHidden = savedList[u].isHidden;
                s.WallName = savedList[u].wall_name;
                // The renderer follows the restored hidden flag, so a hidden wall stays invisible
                // after the rebuild.
                s.GetComponent<MeshRenderer>().enabled = !s.isHidden;
                s.allCreatedProductsOnThisWall.Clear();
                s.ifTopTextureDefault = savedList[u].isDefaultTopTexture;

                s.textureItem0s = savedList[u].wallTexture0S;
                s.textureItem1s = savedList[u].wallTexture1S;
                s.textureItem2s = savedList[u].wallTexture2S;
                s.textureItem3s = savedList[u].wallTexture3S;
                s.textureItem4s = savedList[u].wallTexture4S;
                s.textureItem5s = savedList[u].wallTexture5S;

                // Each saved product is linked back to the new wall s through its WallSnapping, so
                // products keep snapping to the rebuilt wall rather than the destroyed one.
                if (savedList[u].allProductsOnWall != null)
                {
                    for (int v = 0; v < savedList[u].allProductsOnWall.Count; v++)
                    {
                        s.allCreatedProductsOnThisWall.Add(savedList[u].allProductsOnWall[v].GetComponent<dragSceneItems>());
                        savedList[u].allProductsOnWall[v].GetComponent<WallSnapping>().onTheWall = s;
                    }
                }

                // The texture, material and color lists are only replaced when the snapshot holds
                // more than one entry; with zero or one entry the new wall keeps its current
                // lists.
                if (savedList[u].saveAllWallTextures.Count > 1)
                {
                    s.allWallTextures.Clear();
                    foreach (Texture ad in savedList[u].saveAllWallTextures)
                    {
                        s.allWallTextures.Add(ad);
                    }
                }

                if (savedList[u].saveAllWallMaterials.Count > 1)
                {
                    s.allWallMaterials.Clear();
                    foreach (Material ae in savedList[u].saveAllWallMaterials)
                    {
                        s.allWallMaterials.Add(ae);
                    }
                }

                if (savedList[u].saveAllWallMaterialsColors.Count > 1)
                {
                    s.allWallMaterialColor.Clear();
                    foreach (Color af in savedList[u].saveAllWallMaterialsColors)
                    {
                        s.allWallMaterialColor.Add(af);
                    }
                }

                s.cartProductsList.Clear();
                foreach (KeyValuePair<Product, List<GameObject>> ag in savedList[u].wallCartProducts)
                {
                    s.cartProductsList.Add(ag.Key, ag.Value);
                }
                break;
            }
            // setCubeWidth looks the wall up by name, "cube" plus the last index of cubeList; for
            // example, when cubeList holds one cube the name is "cube0".
            e++;
            setCubeWidth("cube" + (cubeList.Count - 1), k[1], k[2], k[0], k[3]);
        }

        lastPosition = Vector3.zero;


        // Room labels are not rebuilt here; only their renderer and first child are switched to
        // match SettingsMenu.roomsLabelOn.
        if (roomNewList.Count > 0)
        {
            //update room label
            foreach (Room_New rnl in roomNewList)
            {
                if (rnl.labelTextMesh != null)
                {
                    rnl.labelTextMesh.GetComponent<Renderer>().enabled = SettingsMenu.roomsLabelOn;
                    rnl.labelTextMesh.transform.transform.GetChild(0).transform.gameObject.SetActive(SettingsMenu.roomsLabelOn);
                }
            }
        }

        ForceDrawDesignHouse();
    }

    /// <summary>
    /// Unlike draw2DHouse, this restores stored settings by position in cubeList instead of by
    /// matching endpoints, and only when savedScene is not null.
    /// </summary>
    public void drawNew2DHouse(List<Vector3> linePointContainer, SaveXML.Save savedScene = null)
    {
        print(linePointContainer.Count);

        if (linePointContainer.Count <= 1)
        {
            return;
        }

        List<Wall_New> a = new List<Wall_New>();

        for (int k = 0; k < cubeList.Count; k++)
        {
            GameObject j = (GameObject)cubeList[k];
            a.Add(j.GetComponent<Wall_New>());
        }

        var backUp = mousePointer.guiCamera.GetComponent<SaveScene>().StoreWallsNew(a);
        delAllCube();
        delAllSphereButDianList(); //use old del for 2d to 3D
        delAllFloor();
        delAllRoof();
        makeNewDianList(linePointContainer);
        delAllText();
        // lineList is rebuilt from the new points before setCubePoint2 reads it, so the segments
        // match linePointContainer.
        updateLineList(linePointContainer);

        // Reversed as in draw2DHouse: the walls come out of the Hashtable last line first.
        List<Vector3> c = new List<Vector3>();
        for (int k = linePointContainer.Count - 1; k > -1; k--)
        {
            c.Add(linePointContainer[k]);
        }
        Hashtable d2 = setCubePoint2(linePointContainer, lineList);
        int e = 0;
        foreach (DictionaryEntry j in d2)
        {
            List<Vector3> k = (List<Vector3>)j.Value;
            // Measurement labels are only made when the wall has at least four points, since
            // makeText4 reads k[0] to k[3].
            if (k != null && k.Count > 3)
            {
                makeText4(k[1], k[2], k[0], k[3]); //make wall measurements in 2D top view.
            }


            MakeDynamicCube4(k);

            List<Vector3> m = new List<Vector3>();

            // Same pillar bookkeeping as in draw2DHouse: wall e takes its endpoints from c[2e] and
            // c[2e+1].
            if (currentObject.GetComponent<Wall_New>() != null) //fill the Wall_New component with current data
            {
                currentObject.GetComponent<Wall_New>().wallPillarPointList.Clear();
                currentObject.GetComponent<Wall_New>().wallPillarPointList.Add(c[e + e]); //add End points of each wall to the wall component for save only, end points in "wallPointList" are extra points for building the wall.
                currentObject.GetComponent<Wall_New>().wallPillarPointList.Add(c[e + (e + 1)]);
                m.Add(c[e + e]);
                m.Add(c[e + (e + 1)]);//list for compare
            }

            // This loop runs once for every wall built and walks all of cubeList so far, so cube i
            // is given backUp[i] again on each pass. For example, after the third wall, cubes 0 to
            // 2 all receive backUp[0] to backUp[2].
            if (backUp.Count > 0 && savedScene != null)
            {
                for (int ij = 0; ij < cubeList.Count; ij++)
                {
                    GameObject r = (GameObject)cubeList[ij];
                    if (r == null)
                    {
                        continue;
                    }
                    Wall_New s = r.GetComponent<Wall_New>();
                    if (s == null)
                    {
                        continue;
                    }
                    // When the snapshot has fewer entries than cubeList, the extra walls keep
                    // their default settings.
                    if (backUp.Count <= ij) { break; }//jump out, old data not contains enough datat for current data.
                    s.thickness = backUp[ij].thickness;
                    s.wallMeasureVal = backUp[ij].wallMeasureVal;
                    // Only the hidden flag is copied here; the MeshRenderer is not switched as it
                    // is in draw2DHouse.
                    s.isHidden = backUp[ij].isHidden;
                    s.WallName = backUp[ij].wall_name;
                    s.allCreatedProductsOnThisWall.Clear();
                    s.ifTopTextureDefault = backUp[ij].isDefaultTopTexture;

                    if (backUp[ij].allProductsOnWall != null)
                    {
                        for (int v = 0; v < backUp[ij].allProductsOnWall.Count; v++)
                        {
                            s.allCreatedProductsOnThisWall.Add(backUp[ij].allProductsOnWall[v].GetComponent<dragSceneItems>());
                            backUp[ij].allProductsOnWall[v].GetComponent<WallSnapping>().onTheWall = s;
                        }
                    }

                    if (backUp[ij].saveAllWallTextures.Count > 1)
                    {
                        s.allWallTextures.Clear();
                        foreach (Texture ad in backUp[ij].saveAllWallTextures)
                        {
                            s.allWallTextures.Add(ad);
                        }
                    }

                    if (backUp[ij].saveAllWallMaterials.Count > 1)
                    {
                        s.allWallMaterials.Clear();
                        foreach (Material ae in backUp[ij].saveAllWallMaterials)
                        {
                            s.allWallMaterials.Add(ae);
                        }
                    }

                    if (backUp[ij].saveAllWallMaterialsColors.Count > 1)
                    {
                        s.allWallMaterialColor.Clear();
                        foreach (Color af in backUp[ij].saveAllWallMaterialsColors)
                        {
                            s.allWallMaterialColor.Add(af);
                        }
                    }
                }
            }
            setCubeWidth("cube" + (cubeList.Count - 1), k[1], k[2], k[0], k[3]);
            e++;
        }

        lastPosition = Vector3.zero;




    }


    /// <summary>
    /// Clears the whole scene: walls are stored first, then wall, point, floor, roof, label and
    /// plane objects are destroyed, along with the texture tables, furniture, lights and saved
    /// floor, room and ceiling lists.
    /// </summary>
    private void delAllData()
    {
        print("Del all data ");
        linePointContainer.Clear();
        lineList.Clear();

        List<Wall_New> a = new List<Wall_New>();

        for (int k = 0; k < cubeList.Count; k++)
        {
            GameObject j = (GameObject)cubeList[k];
            a.Add(j.GetComponent<Wall_New>());
        }
        List<SaveXML.SaveWallNewLocal> storedWalls = mousePointer.guiCamera.GetComponent<SaveScene>().StoreWallsNew(a);

        delAllCube();
        delAllSphere();
        delAllFloor();
        delAllRoof();
        delAllText();
        delAllCenterPlaneList();

        texturesTable.Clear();
        texturesNameTable.Clear();
        cubeWidthTable.Clear();
        fixedFloorTexture = null;
        fixedQiangBiTexture = null;
        floorTextureTable.Clear();
        cubeTextureSizeTable.Clear();
        floorTextureSizeTable.Clear();
        // The camera target object is found by name and destroyed only when it exists.
        GameObject m = GameObject.Find("CamTarget3D");
        if ((bool)m)
        {
            UnityEngine.Object.Destroy(m);
        }
        clearUserJiaJuList();
        if ((bool)currentFxHxObj)
        {
            UnityEngine.Object.Destroy(currentFxHxObj);
        }
        clearChildrenTieTulist();
        clearQiangXianList();
        deleteAllLight();
        carList.Clear();
        listPic.Clear();
        buyListPic.Clear();
        savedFloorList.Clear();
        saveRoomList.Clear();
        savedCeilingList.Clear();
        // releaseResource starts last, after every list and table it could find references in has
        // been cleared.
        StartCoroutine(releaseResource());
    }

    /// <summary>
    /// A narrower reset than delAllData: texturesNameTable, the fixed textures, the camera target,
    /// lights and the saved floor, room and ceiling lists are all left in place.
    /// </summary>
    private void delAllData2()
    {
        linePointContainer.Clear();
        lineList.Clear();
        List<Wall_New> a = new List<Wall_New>();
        for (int k = 0; k < cubeList.Count; k++)
        {
            GameObject j = (GameObject)cubeList[k];
            a.Add(j.GetComponent<Wall_New>());
        }
        List<SaveXML.SaveWallNewLocal> storedWalls = mousePointer.guiCamera.GetComponent<SaveScene>().StoreWallsNew(a);


        delAllCube();
        delAllSphere();
        delAllFloor();
        delAllRoof();
        delAllText();
        delAllCenterPlaneList();
        texturesTable.Clear();
        cubeWidthTable.Clear();
        floorTextureTable.Clear();
        cubeTextureSizeTable.Clear();
        floorTextureSizeTable.Clear();
        clearUserJiaJuList();
        carList.Clear();
        listPic.Clear();
        buyListPic.Clear();

        StartCoroutine(releaseResource());

    }

    /// <summary>
    /// Object.Destroy removes the objects at the end of the frame, but the list is cleared at once,
    /// so cubeList is empty straight away for the code that runs next.
    /// </summary>
    private void delAllCube()
    {
        for (int k = 0; k < cubeList.Count; k++)
        {
            GameObject j = (GameObject)cubeList[k];
            UnityEngine.Object.Destroy(j);
        }
        cubeList.Clear();
    }

    /// <summary>
    /// Consecutive points are paired into two-element ArrayLists; with an odd count the last point
    /// is left out. For example, 5 points give the lines (0,1) and (2,3).
    /// </summary>
    private void updateLineList(List<Vector3> pointList)
    {
        lineList.Clear();
        if (pointList.Count == 0)
        {
            return;
        }

        for (int k = 0; (k + 1) < pointList.Count; k = k + 2)
        {
            ArrayList item = new ArrayList();
            item.Add(pointList[k]);
            item.Add(pointList[k + 1]);
            lineList.Add(item);
        }
    }
    /// <summary>
    /// Returns 0 when p is not found, which is the same result as a match at index 0, so callers
    /// cannot tell the two cases apart.
    /// </summary>
    private int findIndexFromDianList(Vector3 p)
    {
        int i = 0;
        for (int k = 0; k < dianList.Count; k++)
        {
            Vector3 dianP = (Vector3)dianList[k];
            if (p == dianP)
            {
                i = k;
                break;
            }
        }
        return i;
    }
    /// <summary>
    /// Works only on x and z, ignoring y. The point must first lie inside the bounding box of A and
    /// B, and then the slope from A to the point must be within 0.1 of the slope from A to B.
    /// </summary>
    private bool isInSegment(Vector3 point, Vector3 pointA, Vector3 pointB)
    {

        double PX = point.x;
        double PY = point.z;
        double AX = pointA.x;
        double AY = pointA.z;
        double BX = pointB.x;
        double BY = pointB.z;
        // Is the Vector3 (x, y) inside of the rectangle defined by A=(ax, ay) and B=(bx, by)?
        if (((PX >= AX) && (PX <= BX)) || ((PX <= AX) && (PX >= BX)))
        {
            if (((PY >= AY) && (PY <= BY)) || ((PY <= AY) && (PY >= BY)))
            {
                // For an axis-aligned segment, any point inside the bounding box is accepted with
                // no slope test.
                if ((AX == BX) || (AY == BY))
                { //这里针对纵坐标和横坐标一样的情况，直接判断在线段上了。
                    return true;
                }
                // For example, with A(0,0), B(4,2) and P(2,1), k1=0.5 and k2=0.5, so P is
                // accepted; P(2,1.3) gives k2=0.65 and is rejected. When P has A's x, k2 stays 0,
                // so P=A on A(0,0), B(2,4) gives k=2 and is rejected.
                double k1 = 0;
                if (BX - AX != 0)
                {
                    k1 = (BY - AY) / (BX - AX);
                }
                double k2 = 0;
                if (PX - AX != 0)
                {
                    k2 = (PY - AY) / (PX - AX);
                }
                double k = (k1 - k2);
                if (System.Math.Abs(k) < 0.1)
                {
                    return true;
                    //做这个判断是因为可能求出的垂点相差是0.01之类的，需要加以一个固定的小数。
                }

            }
        }
        return false;
    }

    /// <summary>
    /// An odd trailing point is dropped first, so that linePointContainer stays in pairs before
    /// segment k is replaced.
    /// </summary>
    private void addNewPoint(Vector3 p, int k)
    {

        if ((linePointContainer.Count % 2) == 1)
        {
            linePointContainer.RemoveAt(linePointContainer.Count - 1);
            Debug.Log("linePointContainer 奇数处理");
        }


        ArrayList olddata = (ArrayList)lineList[k];
        Vector3 startP = (Vector3)olddata[0];
        Vector3 endP = (Vector3)olddata[1];

        Vector3 firstPoint = startP;
        Vector3 middlePoint = p;
        Vector3 secondPoint = p;
        Vector3 backPoint = endP;

        // The pair matching segment k is removed in either orientation; removing at i twice takes
        // out both of its points.
        for (int i = 0; (i + 1) < linePointContainer.Count; i++)
        {
            Vector3 oldc222 = linePointContainer[i];
            Vector3 oldc333 = linePointContainer[i + 1];
            if (((oldc222 == startP && oldc333 == endP) || (oldc333 == startP && oldc222 == endP)))
            {

                linePointContainer.RemoveAt(i);
                linePointContainer.RemoveAt(i);
                break;
            }
        }

        // The split segment is added back as two walls, start to p and p to end, so p appears
        // twice in the container.
        linePointContainer.Add(firstPoint);
        linePointContainer.Add(middlePoint);
        linePointContainer.Add(secondPoint);
        linePointContainer.Add(backPoint);

        // This assumes cubeList index k is the cube for lineList segment k; the old cube is
        // destroyed only when that index exists.
        if (k < cubeList.Count)
        {
            GameObject j = (GameObject)cubeList[k];
            UnityEngine.Object.Destroy(j);
            cubeList.RemoveAt(k);
        }
        GameObject currentCube_Clone_Clone = GameObject.CreatePrimitive(PrimitiveType.Cube);
        UnityEngine.Object.Destroy(currentCube_Clone_Clone.GetComponent("BoxCollider"));
        currentCube_Clone_Clone.AddComponent<MeshCollider>();
        // The cube starts at zero scale and is set to unit scale only after DrawLine3D, just
        // before MakeDynamicCube builds its mesh.
        currentCube_Clone_Clone.transform.localScale = new Vector3(0, 0, 0);
        currentCube_Clone_Clone.transform.Rotate(new Vector3(0, 0, 0));
        currentCube_Clone_Clone.GetComponent<Renderer>().material.mainTexture = Resources.Load("lvse") as Texture2D;
        // currentObject is switched to each new cube before MakeDynamicCube runs for it.
        currentObject = currentCube_Clone_Clone;
        cubeList.Add(currentCube_Clone_Clone);
        currentCube_Clone_Clone.name = "cube" + (cubeList.Count - 1);
        currentCube_Clone_Clone.tag = "Wall";
        currentCube_Clone_Clone.GetComponent<MeshRenderer>().material = wallBlackMat;

        //new wall comp
        Wall_New newWallComponentCurrent = currentCube_Clone_Clone.AddComponent<Wall_New>();
        newWallComponentCurrent.WallName = currentCube_Clone_Clone.name;
        newWallComponentCurrent.wallSize = wallHeight.ToString();
        createdLastWall = newWallComponentCurrent;
        newWallComponentCurrent.PillarA = lastCreatedSphere;
        List<Vector3> lD = DrawLine3D(firstPoint, middlePoint);
        print("first  " + 1 + " " + firstPoint + "   second  " + 1 + "   " + middlePoint);
        currentObject.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        MakeDynamicCube(lD);
        GameObject currentCube_Clone_Clone2 = GameObject.CreatePrimitive(PrimitiveType.Cube);
        UnityEngine.Object.Destroy(currentCube_Clone_Clone2.GetComponent("BoxCollider"));
        currentCube_Clone_Clone2.AddComponent<MeshCollider>();
        currentCube_Clone_Clone2.transform.localScale = new Vector3(0, 0, 0);
        currentCube_Clone_Clone2.transform.Rotate(new Vector3(0, 0, 0));
        currentCube_Clone_Clone2.GetComponent<Renderer>().material.mainTexture = Resources.Load("lvse") as Texture2D;
        currentObject = currentCube_Clone_Clone2;
        cubeList.Add(currentCube_Clone_Clone2);
        currentCube_Clone_Clone2.name = "cube" + (cubeList.Count - 1);
        currentCube_Clone_Clone2.tag = "Wall";
        currentCube_Clone_Clone2.GetComponent<MeshRenderer>().material = wallBlackMat;

        //new wall comp
        Wall_New wnew2 = currentCube_Clone_Clone2.AddComponent<Wall_New>();
        wnew2.WallName = currentCube_Clone_Clone2.name;
        wnew2.wallSize = wallHeight.ToString();
        createdLastWall = wnew2;
        wnew2.PillarA = lastCreatedSphere;
        List<Vector3> lD2 = DrawLine3D(secondPoint, backPoint);
        currentObject.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        MakeDynamicCube(lD2);

        // p is added as a point object before moveHousePoint2 reads the updated container.
        addPointObject(p);
        moveHousePoint2(linePointContainer);
    }

    /// <summary>
    /// Projects p onto the line through p1 and p2 in the XZ plane; kk is the position along the
    /// line, where 0 is p1 and 1 is p2. For example, p(2,5), p1(0,0), p2(4,0) gives kk=8/16=0.5 and
    /// the result (2,0,0). When p1 equals p2, kk is 0/0, which is NaN.
    /// </summary>
    private Vector3 getChuiZu(Vector3 p, Vector3 p1, Vector3 p2)
    {
        float kk = ((p.x - p1.x) * (p2.x - p1.x) + (p.z - p1.z) * (p2.z - p1.z)) / ((p2.x - p1.x) * (p2.x - p1.x) + (p2.z - p1.z) * (p2.z - p1.z));

        float addx = p1.x + kk * (p2.x - p1.x);

        float addy = p1.z + kk * (p2.z - p1.z);

        // The y value is always set to 0, so the result lies on the ground plane whatever height
        // the inputs have.
        Vector3 p3 = new Vector3(addx, 0, addy);
        return p3;
    }
    /// <summary>
    /// Returns [segment index, foot point] for the segment whose perpendicular foot is closest to
    /// p. lineList must not be empty, because disArray[0] is read.
    /// </summary>
    private ArrayList getNearChuiZu(Vector3 p)
    {
        Vector3[] pArray = new Vector3[lineList.Count];
        for (int i = 0; i < lineList.Count; i++)
        {
            ArrayList lineP = (ArrayList)lineList[i];
            pArray[i] = getChuiZu(p, (Vector3)lineP[0], (Vector3)lineP[1]);
        }
        float[] disArray = new float[lineList.Count];
        for (int j = 0; j < pArray.Length; j++)
        {
            ArrayList lineP = (ArrayList)lineList[j];
            Vector3 p1 = (Vector3)lineP[0];
            Vector3 p2 = (Vector3)lineP[1];
            if (isInSegment(pArray[j], p1, p2))
            {
                disArray[j] = Vector3.Distance(p, pArray[j]);
            }
            else
            {
                // Feet that fall outside their segment get 100000, so they only win when no foot
                // lies inside any segment; the index of the first such segment is then returned.
                disArray[j] = 100000;
            }
        }
        float minDis = disArray[0];
        int minIndex = 0;
        for (int k = 0; k < disArray.Length; k++)
        {
            // The strict comparison keeps the earliest segment when two distances are equal.
            if (minDis > disArray[k])
            {
                minDis = disArray[k];
                minIndex = k;
            }
        }
        ArrayList changdupoint = new ArrayList();
        changdupoint.Add(minIndex);
        changdupoint.Add(pArray[minIndex]);
        return changdupoint;

    }

    /// <summary>
    /// Same search as getNearChuiZu, but an empty lineList gives an empty ArrayList, so callers
    /// must check its Count before reading it.
    /// </summary>
    private ArrayList getNearChuiZu2(Vector3 p)
    {
        if (lineList.Count == 0)
        {
            return new ArrayList();
        }
        Vector3[] pArray = new Vector3[lineList.Count];
        for (int i = 0; i < lineList.Count; i++)
        {
            ArrayList lineP = (ArrayList)lineList[i];
            pArray[i] = getChuiZu(p, (Vector3)lineP[0], (Vector3)lineP[1]);
        }
        float[] disArray = new float[lineList.Count];
        for (int j = 0; j < pArray.Length; j++)
        {
            ArrayList lineP = (ArrayList)lineList[j];
            Vector3 p1 = (Vector3)lineP[0];
            Vector3 p2 = (Vector3)lineP[1];
            // Endpoints are accepted before isInSegment is called, because isInSegment can reject
            // a foot at A when the slope is steep (k2 stays 0).
            if (pArray[j] == p1 || pArray[j] == p2)
            {
                disArray[j] = Vector3.Distance(p, pArray[j]);
            }
            else if (isInSegment(pArray[j], p1, p2))
            {
                disArray[j] = Vector3.Distance(p, pArray[j]);
            }
            else
            {
                disArray[j] = 100000;
            }
        }
        float minDis = disArray[0];
        int minIndex = 0;
        for (int k = 0; k < disArray.Length; k++)
        {
            if (minDis > disArray[k])
            {
                minDis = disArray[k];
                minIndex = k;
            }
        }
        ArrayList changdupoint = new ArrayList();
        changdupoint.Add(minIndex);
        changdupoint.Add(pArray[minIndex]);
        return changdupoint;

    }

    /// <summary>
    /// Every adjacent pair is checked, stepping by one, and only the first pair that matches in
    /// either orientation is removed.
    /// </summary>
    private void removeFromLineContainer(Vector3 firstPoint, Vector3 backPoint)
    {
        for (int i = 0; (i + 1) < linePointContainer.Count; i++)
        {
            Vector3 omg1 = linePointContainer[i];
            Vector3 omg2 = linePointContainer[i + 1];
            if ((omg1 == firstPoint && omg2 == backPoint) || (omg2 == firstPoint && omg1 == backPoint))
            {
                linePointContainer.RemoveAt(i);
                linePointContainer.RemoveAt(i);
                break;
            }
        }
    }

    private void delAllSphere()
    {
        for (int k = 0; k < dianObjectList.Count; k++)
        {
            GameObject j = (GameObject)dianObjectList[k];
            UnityEngine.Object.Destroy(j);
        }
        dianList.Clear();
        dianObjectList.Clear();
    }

    /// <summary>
    /// Destroys the sphere objects but leaves the position list dianList untouched.
    /// </summary>
    private void delAllSphereButDianList()
    {
        for (int k = 0; k < dianObjectList.Count; k++)
        {
            GameObject j = (GameObject)dianObjectList[k];
            UnityEngine.Object.Destroy(j);
        }
        dianObjectList.Clear();
    }

    /// <summary>
    /// Duplicates are removed by exact Vector3 equality; after each removal, j is set to i and the
    /// loop's j++ restarts the inner scan at i+1. For example, [A,B,A,C,B] becomes [A,B,C], and one
    /// point object is added for each unique position.
    /// </summary>
    private void makeNewDianList(List<Vector3> pointList)
    {
        dianList.Clear();
        ArrayList omg = new ArrayList(pointList);
        for (int i = 0; i < omg.Count; i++)
        {
            Vector3 addp = (Vector3)omg[i];
            for (int j = i + 1; j < omg.Count; j++)
            {
                Vector3 cxp = (Vector3)omg[j];
                if (addp == cxp)
                {
                    omg.RemoveAt(j);
                    j = i;
                }
            }
        }
        for (int i = 0; i < omg.Count; i++)
        {
            Vector3 addp = (Vector3)omg[i];
            addPointObject(addp);
        }
    }

    /// <summary>
    /// Returns a flat list of the endpoints of every segment that touches p; a point shared by two
    /// walls gives four entries.
    /// </summary>
    private ArrayList getPointLine(Vector3 p)
    {
        ArrayList result = new ArrayList();
        for (int i = 0; i < lineList.Count; i++)
        {
            ArrayList omg = (ArrayList)lineList[i];
            Vector3 p1 = (Vector3)omg[0];
            Vector3 p2 = (Vector3)omg[1];
            if (p == p1 || p == p2)
            {
                result.Add(p1);
                result.Add(p2);
            }
        }
        return result;
    }

    private void delAllText()
    {
        for (int k = 0; k < textPointList.Count; k++)
        {
            GameObject j = (GameObject)textPointList[k];
            // The bool conversion skips entries that have already been destroyed.
            if ((bool)j)
            {
                UnityEngine.Object.Destroy(j);
            }
        }
        textPointList.Clear();
    }

    /// <summary>
    /// Returns two points on either side of the segment's midpoint, offset by sin(angle) in x and
    /// 0.6·cos(angle) in z. For example, p0(0,0,0) and p1(4,0,0) give (2,0,-0.6) and (2,0,0.6).
    /// With equal x values, the float division gives ±Infinity and atan gives ±π/2, so the offset
    /// becomes ±1 in x.
    /// </summary>
    private Vector3[] getTwoPoint(Vector3 p0, Vector3 p1)
    {
        Vector3[] abc = new Vector3[2];
        Vector3 lookP = new Vector3((p0.x + p1.x) / 2, 0, (p0.z + p1.z) / 2);

        float textX = lookP.x + 1 * Mathf.Sin(Mathf.Atan((p1.z - lookP.z) / (p1.x - lookP.x)));
        float textZ = lookP.z - 0.6f * Mathf.Cos(Mathf.Atan((p1.z - lookP.z) / (p1.x - lookP.x)));
        Vector3 addp = new Vector3(textX, 0, textZ);
        abc[0] = addp;
        float textX2 = lookP.x - 1 * Mathf.Sin(Mathf.Atan((p1.z - lookP.z) / (p1.x - lookP.x)));
        float textZ2 = lookP.z + 0.6f * Mathf.Cos(Mathf.Atan((p1.z - lookP.z) / (p1.x - lookP.x)));
        Vector3 addp2 = new Vector3(textX2, 0, textZ2);
        abc[1] = addp2;
        return abc;
    }

    /// <summary>
    /// Gives the same point as the first entry of getTwoPoint.
    /// </summary>
    private Vector3 getWallMiddlePoint(Vector3 p0, Vector3 p1)
    {
        Vector3 lookP = new Vector3((p0.x + p1.x) / 2, 0, (p0.z + p1.z) / 2);

        float textX = lookP.x + 1 * Mathf.Sin(Mathf.Atan((p1.z - lookP.z) / (p1.x - lookP.x)));
        float textZ = lookP.z - 0.6f * Mathf.Cos(Mathf.Atan((p1.z - lookP.z) / (p1.x - lookP.x)));
        Vector3 addp = new Vector3(textX, 0, textZ);
        return addp;
    }
}
