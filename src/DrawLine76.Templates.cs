/*
 * Turns a pair of points into one templated wall: it creates a hidden cube with a Wall_New
 * component, snaps the start and end to existing line points or the grid, builds the wall geometry
 * and labels, records both endpoints in linePointContainer and redraws the design through
 * drawDesignHouse. TemplateMouseUP finishes a segment from a single release point, relying on
 * newCurrentPoint and addFlag as last set by AddPointToTemplateList. Both paths destroy the new
 * cube, and remove a start point they added, when the end snaps onto the start. All state lives in
 * fields of the partial class shared with the other drawing code.
 */
using System;
using System.Xml.Serialization;
using UnityEngine;
using System.Collections.Generic;  
using GridFramework.Extensions.Align;
using GridFramework.Grids;

public partial class DrawLine76 : MonoBehaviour
{
    /// <summary>
    /// These three are static, so one value is shared by every DrawLine76 instance.
    /// </summary>
    public static string operationMode = "moveMode";
    public static string cameraMode = "2D";
    public static string currentCameraMode = "build"; 

    public void AddPointToTemplateList(Vector3 firstPoint,Vector3 secondPoint)
    {
        currentTextObject = null;
        currentPoint = firstPoint;
    
        // The cube's BoxCollider is swapped for a MeshCollider, and zero scale keeps it invisible
        // until the wall geometry is built and the scale is set back to one.
        GameObject cube = GameObject.CreatePrimitive(PrimitiveType.Cube);
        GameObject.Destroy(cube.GetComponent("BoxCollider"));
        cube.AddComponent<MeshCollider>();
        cube.transform.localScale = new Vector3(0, 0, 0);
        cube.transform.Rotate(new Vector3(0, 0, 0));
        cube.GetComponent<Renderer>().material.mainTexture = defaultTexture;
        currentObject = cube;
        cubeList.Add(cube);
        // Names follow the list index, so the third cube in cubeList becomes cube2.
        cube.name = "cube" + (cubeList.Count - 1);
        cube.GetComponent<MeshRenderer>().material = wallBlackMat;
        cube.tag = "Wall"; 
        newCurrentPoint = currentPoint;
        Vector3 temPoint = currentPoint;

        // PillarA takes whatever lastCreatedSphere holds now; PillarB is filled in only after the
        // end point has been added.
        Wall_New currentWallScript = cube.AddComponent<Wall_New>();
        currentWallScript.WallName = cube.name;
        currentWallScript.wallSize = wallHeight.ToString();
        createdLastWall = currentWallScript;
        currentWallScript.PillarA = lastCreatedSphere;

        if (currentSphereObj != null)
        {
            temPoint = currentPoint;
        }

        newCurrentPoint = new Vector3(temPoint.x, temPoint.y, temPoint.z);
	    
        // A result of Vector3.zero from findLinePoint counts as no match; the start point is then
        // new, so it is appended and given a marker, and startAdded lets the undo below remove
        // exactly that.
        Vector3 tempSnapPoint = findLinePoint(newCurrentPoint);
        bool startAdded = false;
        if (tempSnapPoint != Vector3.zero)
        {
            newCurrentPoint = tempSnapPoint;
        }
        else
        {
            startAdded = true;
            linePointContainer.Add(newCurrentPoint);
            addFlag = addPointObject(newCurrentPoint);
        }

        movingPosition = secondPoint;

        // newMovingPoint comes from state held before this call and passes through these lines
        // with its values as they were; secondPoint only reaches movingPosition here.
        lastPosition = newMovingPoint;
        temPoint = lastPosition;
        newMovingPoint = new Vector3(temPoint.x,newMovingPoint.y, temPoint.z);
        
		if (CreateWallPillar.StraightVertexTool)
		{
            newMovingPoint = SetStraightPillarPosition(newCurrentPoint,movingPosition,newMovingPoint);
		}
	 
        // A zero-length wall returns before any geometry is built, with the cube left at zero
        // scale.
        if (newMovingPoint == newCurrentPoint)
        {
            return;
        }

        try
        {
            // The four points from DrawLine3D feed the labels, the midpoint and the mesh; if fewer
            // than four come back, the index error is swallowed below and the cube stays at zero
            // scale.
            List<Vector3> re = DrawLine3D(newCurrentPoint, newMovingPoint);

            makeEveryText4(re[1], re[2], re[0], re[3], newCurrentPoint, newMovingPoint);

            findWallMidPoint(re[1], re[2], re[0], re[3],currentObject.GetComponent<Wall_New>());
             
            currentObject.transform.localScale = new Vector3(1, 1, 1);

            MakeDynamicCube(re);

            print("##modd point list ");
            currentWallScript.wallPointList = re;

        }
        catch (Exception)
        {
        }

        // The end point is snapped like the start, but grid alignment by the sphere's lossyScale
        // happens only when currentSphereObj exists; the y always comes from findLinePoint.
        lastPosition = secondPoint;

        tempSnapPoint = findLinePoint(lastPosition);

        temPoint = lastPosition;
        if (currentSphereObj != null)
        {
            temPoint = GridFramework.Extensions.Align.Rectangular.AlignVector3(CreateWallPillar.grid, lastPosition, currentSphereObj.transform.lossyScale);

        }
        
        tempSnapPoint = new Vector3(temPoint.x, tempSnapPoint.y, temPoint.z);
		if (CreateWallPillar.StraightVertexTool)
		{
			tempSnapPoint = SetStraightPillarPosition(newCurrentPoint,lastPosition,tempSnapPoint);
		}

        try
        {
            if (tempSnapPoint != Vector3.zero)
            {
                lastPosition = tempSnapPoint;
            }

            // Snapping the end onto the start collapses the wall, so the new cube is destroyed;
            // the last marker goes only when this call added the start and addPointObject returned
            // -1, and the start point only when startAdded is set.
            if (lastPosition != Vector3.zero && newCurrentPoint == lastPosition && cubeList.Count > 0)
            {
                GameObject cube1 = (GameObject)cubeList[cubeList.Count - 1];
                GameObject.Destroy(cube1);
                cubeList.RemoveAt(cubeList.Count - 1);
                if (startAdded && addFlag == -1 && dianObjectList.Count > 0)
                {
                    GameObject dianObject = (GameObject)dianObjectList[dianObjectList.Count - 1];
                    GameObject.Destroy(dianObject);
                    dianObjectList.RemoveAt(dianObjectList.Count - 1);
                    dianList.RemoveAt(dianList.Count - 1);
                }
                if (startAdded)
                {
                    linePointContainer.RemoveAt(linePointContainer.Count - 1);
                }
                return;
            }

            linePointContainer.Add(lastPosition);
            addPointObject(lastPosition);
            // PillarB takes lastCreatedSphere as it stands after addPointObject has run for the
            // end point.
            if (createdLastWall != null)
            {
                createdLastWall.PillarB = lastCreatedSphere;
            }
        }
        catch (Exception)
        {
        }
       
        flag = false;

        // The redraw uses the whole linePointContainer, which now ends with this wall's start, if
        // it was new, and its end.
        drawDesignHouse(linePointContainer, false);
    }

    public void TemplateMouseUP(Vector3 incomgVector)
    {
        // The release point is forced to height 5 and always grid-aligned, and unlike
        // AddPointToTemplateList the straight-pillar adjustment runs whether or not
        // StraightVertexTool is set.
        lastPosition = new Vector3(incomgVector.x,5f,incomgVector.z);

        Vector3 tempSnapPoint = findLinePoint(lastPosition);
        Vector3 temPoint = GridFramework.Extensions.Align.Rectangular.AlignVector3(CreateWallPillar.grid, lastPosition); 
        if (currentSphereObj != null)
        {
            temPoint = GridFramework.Extensions.Align.Rectangular.AlignVector3(CreateWallPillar.grid, lastPosition, currentSphereObj.transform.lossyScale);
        }

        tempSnapPoint = new Vector3(temPoint.x, tempSnapPoint.y, temPoint.z);
        tempSnapPoint = SetStraightPillarPosition(newCurrentPoint, lastPosition, tempSnapPoint);

        try
        {
            if (tempSnapPoint != Vector3.zero)
            {
                lastPosition = tempSnapPoint;
            }

            // On collapse this path removes the last container point without any startAdded check,
            // and the last marker whenever addFlag is -1, so both expect the start to have been
            // appended by the earlier call.
            if (lastPosition != Vector3.zero && newCurrentPoint == lastPosition && cubeList.Count > 0)
            {
                GameObject cube1 = (GameObject)cubeList[cubeList.Count - 1];
                GameObject.Destroy(cube1);
                cubeList.RemoveAt(cubeList.Count - 1);
                if (addFlag == -1 && dianObjectList.Count > 0)
                {
                    GameObject dianObject = (GameObject)dianObjectList[dianObjectList.Count - 1];
                    GameObject.Destroy(dianObject);
                    dianObjectList.RemoveAt(dianObjectList.Count - 1);
                    dianList.RemoveAt(dianList.Count - 1);
                }
                linePointContainer.RemoveAt(linePointContainer.Count - 1);
                return;
            }
             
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

        drawDesignHouse(linePointContainer, false);
    } 
}
