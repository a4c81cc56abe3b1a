/*
 * Builds the wall boxes of DrawLine76 from a floor plan of lines. setCubePoint2 turns each entry
 * of lineList into eight corner points, cutting the sides where walls share an end through
 * getWallEndCorners, getMiterPoint and getJiaoPoint. The mesh code lifts corners 4 to 7 by
 * wallHeight and writes a six-faced, 24-vertex box into currentObject. MakeDynamicCube2 and
 * MakeDynamicCube4 create a new cube, add it to cubeList and make it currentObject, while
 * MakeDynamicCube and MakeDynamicCube3 only reshape whatever currentObject already holds.
 * SetWallMats gives each wall six materials tied to the faces of its DynamicTextureTiling and
 * coloured by currentCameraMode ("2D", "3D" or "build"); makeAllCube saves all walls, deletes them
 * and recreates them from the saved state. findPoint and findLinePoint snap a point to a grid
 * point or to a nearby stored line point.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using AutoTiling;
using SaveXML;
using weltaNor;
using UnityEngine;

/// <summary>
/// 画墙类
/// </summary>
public partial class DrawLine76 : MonoBehaviour
{
	/// <summary>
	/// Rebuilds the mesh of currentObject from eight corner points in setCubePoint2's order,
	/// without creating an object or touching materials. pointList must hold at least eight points,
	/// where [4..7] are copies of the base corners that get raised here. An empty list, which
	/// setCubePoint2 gives for a line whose two ends coincide, makes it return at once.
	/// </summary>
	void MakeDynamicCube(List<Vector3> pointList)
	{

        if (pointList != null && pointList.Count == 0)
        {
            return;
        }

        if (currentObject != null)
        {

            MeshFilter filter = currentObject.GetComponent<MeshFilter>();
            Mesh mesh = new Mesh();
            float _x = 1f;
            float _y = 1f;
            float _z = 1f;

            // p0..p7 are fields, so after this and the four lines below they hold the last built
            // wall's corners, with the top four raised.
            p0 = pointList[0];
            p1 = pointList[1];
            p2 = pointList[2];
            p3 = pointList[3];
            p4 = pointList[4];
            p5 = pointList[5];
            p6 = pointList[6];
            p7 = pointList[7];

            // setCubePoint2 puts every corner at y 0.1, so with wallHeight 3 the top corners end
            // at y 3.1.
            p4.y = p4.y + wallHeight;
            p5.y = p5.y + wallHeight;
            p6.y = p6.y + wallHeight;
            p7.y = p7.y + wallHeight;
            // Four vertices per face, so each face can carry its own normal: base (0-3), side
            // through corners 0 and 3 (4-7), end through corners 0 and 1 (8-11), end through 3 and
            // 2 (12-15), side through 1 and 2 (16-19), top (20-23). Corners 0 and 3 lie on the
            // right of the wall's direction, 1 and 2 on its left.
            Vector3[] vertices = {
           p0, p1, p2, p3, p7, p4,
           p0, p3, p4, p5,
           p1, p0, p6, p7,
           p3, p2, p5, p6,
           p2, p1, p7, p6,
           p5, p4
        };

            Vector3 up = Vector3.up;
            Vector3 down = Vector3.down;
            Vector3 forward = Vector3.forward;
            Vector3 back = Vector3.back;
            Vector3 left = Vector3.left;
            Vector3 right = Vector3.right;



            // One fixed axis direction per face, in the vertex order above; they are not derived
            // from the corner positions, and this method does not recalculate them.
            Vector3[] normals = {
           down,down,down,down,left,left,left,left,forward,forward,forward,forward,
           back,back,back,back,right,right,right,right,up,up,up,up

        };
            Vector2 _00 = new Vector2(0f, 0f);
            Vector2 _10 = new Vector2(_x, 0f);
            Vector2 _01 = new Vector2(0f, 1f);
            Vector2 _11 = new Vector2(_x, 1f);

            // Every entry is (0,0), so the mesh carries no texture coordinates of its own.
            Vector2[] uvs = new Vector2[24];

            // The four vertices k..k+3 of each face form two triangles, (k+3,k+1,k) and
            // (k+3,k+2,k+1); with k=4 that gives 7,5,4 and 7,6,5.
            int[] triangles = {
           3,1,0, 3,2,1,
           7,5,4, 7,6,5,
           11, 9,8, 11, 10, 9,
            15,13,12, 15, 14, 13,
           19,17,16, 19,18,17,
           23, 21, 20, 23, 22, 21
        };

            mesh.vertices = vertices;
            mesh.normals = normals;
            mesh.uv = uvs;
            mesh.triangles = triangles;
            mesh.RecalculateBounds();
            filter.mesh = null;
            filter.mesh = mesh;


            // Only a MeshCollider follows the new shape; any other collider on the object keeps
            // its old extent.
            MeshCollider _MeshCollider = currentObject.GetComponent<MeshCollider>();
            if (_MeshCollider != null)
            {
                _MeshCollider.sharedMesh = mesh;
            }
        }
    }


	/// <summary>
	/// Rebuilds currentObject's mesh as MakeDynamicCube does. In build mode it also stores the
	/// points on the object's Wall_New, and afterwards it applies the default texture, layer 9, the
	/// tiling setup and the six materials. Unlike MakeDynamicCube it has no empty-list check, so
	/// pointList must hold eight points.
	/// </summary>
	void MakeDynamicCube3(List<Vector3> pointList)
	{
        if (currentObject != null)
        {
            if (currentCameraMode == "build")
            {
                if (currentObject.GetComponent<Wall_New>() != null)
                {
                    Wall_New _w = currentObject.GetComponent<Wall_New>();
                    _w.wallPointList.Clear();
                    foreach(Vector3 v in pointList)
                        _w.wallPointList.Add(v);
                    // This replaces the list that was just filled with pointList itself, so the
                    // wall shares the caller's list, and later edits to pointList show in
                    // wallPointList.
                    currentObject.GetComponent<Wall_New>().wallPointList = pointList;
                  
                }
            }
            MeshFilter filter = currentObject.GetComponent<MeshFilter>();
            Mesh mesh = new Mesh();
            float _x = 1f;
            float _y = 1f;
            float _z = 1f;

            p0 = pointList[0];
            p1 = pointList[1];
            p2 = pointList[2];
            p3 = pointList[3];
            p4 = pointList[4];
            p5 = pointList[5];
            p6 = pointList[6];
            p7 = pointList[7];

            p4.y = p4.y + wallHeight;
            p5.y = p5.y + wallHeight;
            p6.y = p6.y + wallHeight;
            p7.y = p7.y + wallHeight;
            Vector3[] vertices = {
           p0, p1, p2, p3, p7, p4,
           p0, p3, p4, p5,
           p1, p0, p6, p7,
           p3, p2, p5, p6,
           p2, p1, p7, p6,
           p5, p4
        };

            Vector3 up = Vector3.up;
            Vector3 down = Vector3.down;
            Vector3 forward = Vector3.forward;
            Vector3 back = Vector3.back;
            Vector3 left = Vector3.left;
            Vector3 right = Vector3.right;



            Vector3[] normals = {
           down,down,down,down,left,left,left,left,forward,forward,forward,forward,
           back,back,back,back,right,right,right,right,up,up,up,up

        };

            Vector2[] uvs = new Vector2[24];

            int[] triangles = {
           3,1,0, 3,2,1,
           7,5,4, 7,6,5,
           11, 9,8, 11, 10, 9,
            15,13,12, 15, 14, 13,
           19,17,16, 19,18,17,
           23, 21, 20, 23, 22, 21
        };

            mesh.vertices = vertices;
            mesh.normals = normals;
            mesh.uv = uvs;
            mesh.triangles = triangles;
            mesh.RecalculateBounds();
            filter.mesh = null;
            filter.mesh = mesh;


            MeshCollider _MeshCollider = currentObject.GetComponent<MeshCollider>();
            if (_MeshCollider != null)
            {
                _MeshCollider.sharedMesh = mesh;
            }
        }


        // Runs whether or not the block above did, so currentObject must be set.
        currentObject.GetComponent<Renderer>().material.mainTexture = defaultTexture;
        currentObject.layer = 9;
        // Unlike MakeDynamicCube2 and 4, the unwrap settings below are applied on every call,
        // including to a tiling component that already exists.
        DynamicTextureTiling dynamiCTiling = currentObject.GetComponent<DynamicTextureTiling>();
        if (dynamiCTiling == null)
        {
            dynamiCTiling = currentObject.AddComponent<DynamicTextureTiling>();
        }
        // Only "2D" and "3D" pick an unwrap method; "build" or any other mode leaves the current
        // one.
        if (currentCameraMode == "2D")
        {
            dynamiCTiling.unwrapMethod = UnwrapType.FaceDependent;

        }
        else if (currentCameraMode == "3D")
        {
            dynamiCTiling.unwrapMethod = UnwrapType.CubeProjection;

            Vector2 _cubeProjectionScale = new Vector2(10, 10);
            dynamiCTiling.backScale = _cubeProjectionScale;
            dynamiCTiling.frontScale = _cubeProjectionScale;
            dynamiCTiling.bottomScale = _cubeProjectionScale;
            dynamiCTiling.topScale = _cubeProjectionScale;
            dynamiCTiling.leftScale = _cubeProjectionScale;
            dynamiCTiling.rightScale = _cubeProjectionScale;

        }
        dynamiCTiling.faceUnwrappingNormalTolerance = 0.1f;

        SetWallMats(currentObject, dynamiCTiling);
    }

	/// <summary>
	/// Creates a new wall cube from eight corner points. It registers the cube in cubeList under
	/// the name "cube" plus its index, makes it currentObject and createdLastWall, builds its mesh,
	/// gives it default textures unless its name already has some, then applies the six materials.
	/// Any exception inside, such as from a pointList with fewer than eight points, is printed and
	/// handed to dealException; objects and entries created before the exception stay.
	/// </summary>
	void MakeDynamicCube2(List<Vector3> pointList)
	{
		try
		{
			
			// A fresh primitive carries only Unity's built-in components, so the tiling component
			// is always added and configured here.
			GameObject s = GameObject.CreatePrimitive( PrimitiveType.Cube );

            DynamicTextureTiling dynamiCTiling = s.GetComponent<DynamicTextureTiling>();
            if (dynamiCTiling == null)
            {
                dynamiCTiling = s.AddComponent<DynamicTextureTiling>();


                if (currentCameraMode == "2D")
                {
                    dynamiCTiling.unwrapMethod = UnwrapType.FaceDependent;

                }
                else if (currentCameraMode == "3D")
                {
                    dynamiCTiling.unwrapMethod = UnwrapType.CubeProjection;

                    Vector2 _cubeProjectionScale = new Vector2(10, 10);
                    dynamiCTiling.backScale = _cubeProjectionScale;
                    dynamiCTiling.frontScale = _cubeProjectionScale;
                    dynamiCTiling.bottomScale = _cubeProjectionScale;
                    dynamiCTiling.topScale = _cubeProjectionScale;
                    dynamiCTiling.leftScale = _cubeProjectionScale;
                    dynamiCTiling.rightScale = _cubeProjectionScale;

                }
                dynamiCTiling.faceUnwrappingNormalTolerance = 0.1f;
            }


            // Destroy takes effect at the end of the frame, so for the rest of this frame the cube
            // has both its BoxCollider and the new MeshCollider.
            Destroy(s.GetComponent( "BoxCollider" ));
			s.AddComponent<MeshCollider>();
			
			s.GetComponent<Renderer>().material.color = new Color32( 200, 200, 200, 255 );
			
			// These values are the Standard shader's cutout setup: mode 1, blend One/Zero, depth
			// writes on, the alpha-test keyword and render queue 2450.
			s.GetComponent<Renderer>().material.SetFloat( "_Glossiness", 0 );
			s.GetComponent<Renderer>().material.SetFloat( "_Mode", 1 );
			s.GetComponent<Renderer>().material.SetInt( "_SrcBlend", 1 );
			s.GetComponent<Renderer>().material.SetInt( "_DstBlend", 0 );
			s.GetComponent<Renderer>().material.SetInt( "_ZWrite", 1 );
			s.GetComponent<Renderer>().material.EnableKeyword( "_ALPHATEST_ON" );
			s.GetComponent<Renderer>().material.DisableKeyword( "_ALPHABLEND_ON" );
			s.GetComponent<Renderer>().material.DisableKeyword( "_ALPHAPREMULTIPLY_ON" );
			s.GetComponent<Renderer>().material.renderQueue = 2450;
            s.transform.localScale = new Vector3(1f, 1f, 1f);
            s.transform.Rotate(new Vector3(0f, 0f, 0f));
            currentObject = s;
            cubeList.Add(s);
            // Example: with four walls already listed, this one sits at index 4 and is named
            // "cube4". The name is the key into texturesTable and texturesNameTable below.
            s.name = "cube"+(cubeList.Count - 1);
            s.GetComponent<MeshRenderer>().material = wallBlackMat;
            s.tag = "Wall";
            Wall_New _Wall_New = s.AddComponent<Wall_New>();
            _Wall_New.WallName = s.name;
            _Wall_New.wallSize = wallHeight.ToString();
            createdLastWall = _Wall_New;




            _Wall_New.PillarA = lastCreatedSphere;

            //////////// Update Mesh

            if (currentObject != null)
            {
                MeshFilter filter = currentObject.GetComponent<MeshFilter>();
                Mesh mesh = new Mesh();
                p0 = pointList[0];
                p1 = pointList[1];
                p2 = pointList[2];
                p3 = pointList[3];
                p4 = pointList[4];
                p5 = pointList[5];
                p6 = pointList[6];
                p7 = pointList[7];

                // Only the four base corners go to findWallMidPoint, as the left-side pair (1,2)
                // and the right-side pair (0,3).
                findWallMidPoint(p1, p2, p0, p3,s.GetComponent<Wall_New>());
                p4.y = p4.y + wallHeight;
                p5.y = p5.y + wallHeight;
                p6.y = p6.y + wallHeight;
                p7.y = p7.y + wallHeight;
                Vector3[] vertices = {
               p0, p1, p2, p3, p7, p4,
               p0, p3, p4, p5,
               p1, p0, p6, p7,
               p3, p2, p5, p6,
               p2, p1, p7, p6,
               p5, p4
            };

                Vector3 up = Vector3.up;
                Vector3 down = Vector3.down;
                // RecalculateNormals below replaces the whole normals array from the triangles, so
                // these values only last in MakeDynamicCube4, which skips that call.
                Vector3 left = Vector3.right;
                Vector3 forward = Vector3.right;
                Vector3 back = Vector3.up;
                Vector3 right = Vector3.up;


                Vector3[] normals = {
           down,down,down,down,back,back,back,back,left,left,left,left,
           forward,forward,forward,forward,right,right,right,right,up,up,up,up

        };
                Vector2 _00 = new Vector2(0f, 0f);
                Vector2 _10 = new Vector2(1f, 0f);
                Vector2 _01 = new Vector2(0f, 1f);
                Vector2 _11 = new Vector2(1f, 1f);

                Vector2[] uvs = new Vector2[24];

                int[] triangles = {
               3,1,0, 3,2,1,
               7,5,4, 7,6,5,
               11, 9,8, 11, 10, 9,
                15,13,12, 15, 14, 13,
               19,17,16, 19,18,17,
               23, 21, 20, 23, 22, 21
            };

                mesh.vertices = vertices;
                mesh.normals = normals;
                mesh.uv = uvs;
                mesh.triangles = triangles;
                mesh.RecalculateNormals();
                mesh.RecalculateBounds();
                filter.mesh = null;
                filter.mesh = mesh;


                MeshCollider _MeshCollider = currentObject.GetComponent<MeshCollider>();
                if (_MeshCollider != null)
                {
                    _MeshCollider.sharedMesh = mesh;
                }
            }
            // When ToolsDraw.cubeDirection reports true for the raised corners p4 and p7, the
            // material colour becomes grey 190.
            if (ToolsDraw.cubeDirection(p4, p7) == true)
            {
                Color c = new Color32(190, 190, 190, 255);
                s.GetComponent<Renderer>().material.color = c;
            }

            //////////////add texturesNameTable and textureTable
            if (texturesTable.Contains(s.name))
            {
                // A name already in texturesTable keeps its six stored textures; only a new name
                // gets the defaults and fresh entries in both tables.
                Texture2D[] ts = (Texture2D[])texturesTable[s.name];
                setNewTexture(s, ts);
            }
            else
            {
                // Six textures, one per face slot; the parallel six-entry list below goes into
                // texturesNameTable under the same name.
                Texture2D[] Textures = new Texture2D[]{wall_1, wall_1, wall_In, wall_Out, defaultTopTexture, defaultTopTexture};
                texturesTable.Add(s.name, Textures);

                ArrayList _list = new ArrayList();
                _list.Add(-1);
                _list.Add(-1);
                _list.Add(-1);
                _list.Add(-1);
                _list.Add(0);
                _list.Add(0);
                texturesNameTable.Add(s.name, _list);
                setNewTexture2(s,Textures);
                saveCubeTextureSize(s.name,4,3,4,3,1,1);
            }

            s.layer = 9;

            // dynamiCTiling is the component configured at the top, so the materials follow the
            // unwrap method chosen there.
            SetWallMats(s, dynamiCTiling);
        }

        catch (Exception  e)
              {
            print(e);
        dealException();
              }
    }

	/// <summary>
	/// Creates and registers a new wall cube as MakeDynamicCube2 does, but without a try block,
	/// texture tables, mid-point or colour tint. SetWallMats runs before the mesh is built, and the
	/// normals are kept as set rather than recalculated. An exception, such as from fewer than
	/// eight points, reaches the caller after the cube is already in cubeList.
	/// </summary>
	void MakeDynamicCube4(List<Vector3> pointList)
	{
		GameObject s = GameObject.CreatePrimitive( PrimitiveType.Cube );
		Destroy( s.GetComponent( "BoxCollider" ) );
		s.AddComponent<MeshCollider>();
		s.transform.localScale = new Vector3( 1f, 1f, 1f );
		s.transform.Rotate( new Vector3( 0f, 0f, 0f ) );
        s.GetComponent<Renderer>().material.mainTexture = defaultTexture;
        currentObject = s;
		cubeList.Add(s);
        s.name = "cube"+(cubeList.Count - 1);
        s.tag = "Wall";
        s.GetComponent<MeshRenderer>().material = wallBlackMat;
        Wall_New _Wall_New = s.AddComponent<Wall_New>();
        _Wall_New.WallName = s.name;
        _Wall_New.wallSize = wallHeight.ToString();
        currentObject.layer = 9;
        createdLastWall = _Wall_New;
        _Wall_New.PillarA = lastCreatedSphere;
        // A fresh primitive has no tiling component, so this branch, and the SetWallMats call
        // inside it, always runs.
        DynamicTextureTiling dynamiCTiling = currentObject.GetComponent<DynamicTextureTiling>();
        if (dynamiCTiling == null)
        {
            dynamiCTiling = currentObject.AddComponent<DynamicTextureTiling>();

            if (currentCameraMode == "2D")
            {
                dynamiCTiling.unwrapMethod = UnwrapType.FaceDependent;

            }
            else if (currentCameraMode == "3D")
            {
                dynamiCTiling.unwrapMethod = UnwrapType.CubeProjection;

                Vector2 _cubeProjectionScale = new Vector2(10, 10);
                dynamiCTiling.backScale = _cubeProjectionScale;
                dynamiCTiling.frontScale = _cubeProjectionScale;
                dynamiCTiling.bottomScale = _cubeProjectionScale;
                dynamiCTiling.topScale = _cubeProjectionScale;
                dynamiCTiling.leftScale = _cubeProjectionScale;
                dynamiCTiling.rightScale = _cubeProjectionScale;

            }
            dynamiCTiling.faceUnwrappingNormalTolerance = 0.1f;


            SetWallMats(s, dynamiCTiling);
        }
        if (currentObject != null)
        {                                           
            MeshFilter filter = currentObject.GetComponent<MeshFilter>();
            Mesh mesh = new Mesh();
            float _x = 1f;
            float _y = 1f;
            float _z = 1f;

            p0 = pointList[0];
            p1 = pointList[1];
            p2 = pointList[2];
            p3 = pointList[3];
            p4 = pointList[4];
            p5 = pointList[5];
            p6 = pointList[6];
            p7 = pointList[7];

            p4.y = p4.y + wallHeight;
            p5.y = p5.y + wallHeight;
            p6.y = p6.y + wallHeight;
            p7.y = p7.y + wallHeight;
            Vector3[] vertices = {
           p0, p1, p2, p3, p7, p4,
           p0, p3, p4, p5,
           p1, p0, p6, p7,
           p3, p2, p5, p6,
           p2, p1, p7, p6,
           p5, p4
        };

            Vector3 up = Vector3.up;
            Vector3 down = Vector3.down;
            Vector3 left = Vector3.right;
            Vector3 forward = Vector3.right;
            Vector3 back =Vector3.up;
            Vector3 right = Vector3.up;


            Vector3[] normals = {
           down,down,down,down,back,back,back,back,left,left,left,left,
           forward,forward,forward,forward,right,right,right,right,up,up,up,up

        };
            Vector2 _00 = new Vector2(0f, 0f);
            Vector2 _10 = new Vector2(_x, 0f);
            Vector2 _01 = new Vector2(0f, 1f);
            Vector2 _11 = new Vector2(1f, 1f);

            Vector2[] uvs = new Vector2[24];

            int[] triangles = {
           3,1,0, 3,2,1,
           7,5,4, 7,6,5,
           11, 9,8, 11, 10, 9,
            15,13,12, 15, 14, 13,
           19,17,16, 19,18,17,
           23, 21, 20, 23, 22, 21
        };

            mesh.vertices = vertices;
            mesh.normals = normals;
            mesh.uv = uvs;
            mesh.triangles = triangles;
            mesh.RecalculateBounds();
            filter.mesh = null;
            filter.mesh = mesh;


            MeshCollider _MeshCollider = currentObject.GetComponent<MeshCollider>();
            if (_MeshCollider != null)
            {
                _MeshCollider.sharedMesh = mesh;
            }
        }
	}
    /// <summary>
    /// Gives wallObj six materials, one per face, and maps the tiling faces to them: top 0, bottom
    /// 1, back 2, front 3, right 4, left 5. The first call for a wall instantiates six copies of
    /// MaterialBase and records them with their base colours on Wall_New. Later calls reuse those
    /// records and only recolour them: the saved colour in 3D, black otherwise. wallObj must have a
    /// Wall_New.
    /// </summary>
    public void SetWallMats(GameObject wallObj, DynamicTextureTiling dynamiCTiling)
    {
        Wall_New wall = wallObj.GetComponent<Wall_New>();
        if (wall.allWallMaterials.Count < 1)
        {
            Material[] mats = new Material[6];
            Color[] colors = new Color[6];
            for (int i = 0; i < mats.Length; ++i)
            {
                Material newMaterial = Instantiate<Material>(MaterialBase);
                // Instantiate names the copy with a "(Clone)" suffix, so the six materials get
                // that name followed by 0 to 5.
                newMaterial.name = newMaterial.name + i;
                // The base colour is recorded before any mode-specific change, so a later call in
                // 3D can restore it.
                colors[i] = newMaterial.color;
                if (currentCameraMode == "2D")
                {
                    // faceUnwrapData must then hold at least six entries; each face gets UV scale
                    // (4,4) and its material turns black.
                    if (dynamiCTiling.unwrapMethod == UnwrapType.FaceDependent && dynamiCTiling.faceUnwrapData != null)
                    {
                        dynamiCTiling.faceUnwrapData[i].uvScale = new Vector2(4, 4);
                        newMaterial.color = Color.black;

                    }
                }

                mats[i] = newMaterial;
                if (currentCameraMode == "3D")
                {
                    if (i == 0)
                    {
                        // Material 0 is the top face; it gets its base colour back unless the wall
                        // uses the default top texture.
                        if (!wall.ifTopTextureDefault)
                        {
                            newMaterial.color = colors[i];
                        }
                    }
                    // With face-dependent unwrapping, face i is bound to material i; cube
                    // projection leaves the materials as they are.
                    if (dynamiCTiling.unwrapMethod == UnwrapType.FaceDependent)
                    {
                        dynamiCTiling.ApplyFaceMaterial(i, i);
                    }
                    else
                    {
                        mats[i].color = mats[i].color;
                    }
                }
                // Build mode draws every face black, while the colour list still records the base
                // colour.
                if (currentCameraMode == "build")
                {
                    mats[i].color = Color.black;
                }
                
                wall.allWallMaterials.Add(mats[i]);
                wall.allWallMaterialColor.Add(colors[i]);
            }
            wallObj.GetComponent<MeshRenderer>().sharedMaterials = mats;



        }
        else
        {
            // The stored lists must hold at most six materials and at least as many colours as
            // materials; slots beyond the stored count stay null in the renderer's array.
            Material[] using_mats = new Material[6];
            Color[] using_colors = new Color[6];
            for (int i = 0; i < wall.allWallMaterials.Count; ++i)
            {
                if (currentCameraMode == "3D")
                {
                    wall.allWallMaterials[i].color = wall.allWallMaterialColor[i];
                }
                else
                {
                    wall.allWallMaterials[i].color = Color.black;

                }
                using_mats[i] = wall.allWallMaterials[i];
                using_colors[i] = wall.allWallMaterialColor[i];
                wallObj.GetComponent<MeshRenderer>().materials[i] = wall.allWallMaterials[i];
            }
            wallObj.GetComponent<MeshRenderer>().sharedMaterials = using_mats;
        }

        dynamiCTiling.topMaterialIndex = 0;
        dynamiCTiling.bottomMaterialIndex = 1;
        dynamiCTiling.backMaterialIndex = 2; //Wall
        dynamiCTiling.frontMaterialIndex = 3; // WallFace
        dynamiCTiling.rightMaterialIndex = 4;
        dynamiCTiling.leftMaterialIndex = 5;


        SetRenderQueue _SetRenderQueue = wallObj.GetComponent<SetRenderQueue>();
        if (_SetRenderQueue == null)
        {
            _SetRenderQueue = wallObj.AddComponent<SetRenderQueue>();
           
        }
        // 3004 is above Unity's Transparent queue of 3000, so walls draw after opaque and
        // alpha-tested geometry, including the 2450 queue used in MakeDynamicCube2.
        _SetRenderQueue.queue = 3004;
        _SetRenderQueue.UpdateQue(3004);
    }
	/// <summary>
	/// Rebuilds every wall object from saved state. It snapshots all current walls through
	/// SaveScene.StoreWallsNew into savedList, removes them, then creates one cube per lineList
	/// entry, copies onto it the saved fields of the same index and applies its materials.
	/// </summary>
	void makeAllCube()
    {
        print("Make all cube");
        List<Wall_New> newAllBuidWalls = new List<Wall_New>();
        for(int index =0;index < cubeList.Count;index++)
        {
            // Every entry of cubeList must be a GameObject, or the cast throws.
            GameObject obj = (GameObject)cubeList[index];
            newAllBuidWalls.Add(obj.GetComponent<Wall_New>());
        }
        savedList = mousePointer.guiCamera.GetComponent<SaveScene>().StoreWallsNew(newAllBuidWalls);
        //clear all planning wall Objs 
        delAllCube();
        //create all build walls
        for (int i = 0; i < lineList.Count ; i++)
        {

            GameObject s = GameObject.CreatePrimitive(PrimitiveType.Cube);
            Destroy(s.GetComponent("BoxCollider"));
            s.AddComponent<MeshCollider>();
            // Unit scale, as the other wall makers set it: the mesh set elsewhere gives it its shape.
            s.transform.localScale = new Vector3(1, 1, 1);
            s.transform.Rotate(new Vector3(0f, 0f, 0f));
            // Resources.Load returns null when no asset named "lvse" exists, and the as-cast also
            // gives null for an asset that is not a texture.
            s.GetComponent<Renderer>().material.mainTexture = Resources.Load("lvse") as Texture2D;
            cubeList.Add(s);
            s.name = "cube" + (cubeList.Count - 1);
            s.tag = "Wall";
            Wall_New _Wall_New = s.AddComponent<Wall_New>();
            // A new primitive has no tiling component yet, so one is added for SetWallMats below.
            DynamicTextureTiling dynamiCTiling = s.AddComponent<DynamicTextureTiling>();
            // Each pass restores the state of the cube just made, from the saved entry of the same
            // index. savedList must have at least as many entries as cubeList.
            for (int j = cubeList.Count - 1; j < cubeList.Count; j++)
            {
                // j starts at the new cube's index and stops after it, so the body runs once and
                // reads the saved entry with that index.
                GameObject cube = (GameObject)cubeList[j];
                Wall_New currentWall = cube.GetComponent<Wall_New>();
                currentWall.thickness = savedList[j].thickness;
                currentWall.wallMeasureVal = savedList[j].wallMeasureVal;
                currentWall.isHidden = savedList[j].isHidden;
                currentWall.WallName = savedList[j].wall_name;
                // A hidden wall keeps its object, but its renderer is turned off.
                currentWall.GetComponent<MeshRenderer>().enabled = !currentWall.isHidden;
                currentWall.ifTopTextureDefault = savedList[j].isDefaultTopTexture;
                currentWall.textureItem0s = savedList[j].wallTexture0S;
                 currentWall.textureItem1s = savedList[j].wallTexture1S;
                  currentWall.textureItem2s = savedList[j].wallTexture2S;
                   currentWall.textureItem3s = savedList[j].wallTexture3S;
                    currentWall.textureItem4s = savedList[j].wallTexture4S;
                     currentWall.textureItem5s = savedList[j].wallTexture5S;
                // Saved lists with one entry or none are not copied, and the wall keeps its own
                // list. For example, a saved material list of one leaves allWallMaterials
                // untouched.
                if (savedList[j].saveAllWallTextures.Count > 1)
                {
                    currentWall.allWallTextures.Clear();
                    foreach (Texture txure in savedList[j].saveAllWallTextures)
                    {
                        currentWall.allWallTextures.Add(txure);
                    }
                }

                if (savedList[j].saveAllWallMaterials.Count > 1)
                {
                    currentWall.allWallMaterials.Clear();
                    foreach (Material m in savedList[j].saveAllWallMaterials)
                    {
                        currentWall.allWallMaterials.Add(m);
                    }
                }
                if (savedList[j].saveAllWallMaterialsColors.Count > 1)
                {
                    currentWall.allWallMaterialColor.Clear();
                    foreach (Color c in savedList[j].saveAllWallMaterialsColors)
                    {
                        currentWall.allWallMaterialColor.Add(c);
                    }
                }
                if (savedList[j].allProductsOnWall != null)
                {
                    // Each saved product must carry dragSceneItems and WallSnapping; the product
                    // is listed on the new wall, and its WallSnapping is pointed back at that
                    // wall.
                    for (int q = 0; q < savedList[j].allProductsOnWall.Count; q++)
                    {
                        currentWall.allCreatedProductsOnThisWall.Add(savedList[j].allProductsOnWall[q].GetComponent<dragSceneItems>());
                        savedList[j].allProductsOnWall[q].GetComponent<WallSnapping>().onTheWall = currentWall;
                    }
                }
                if (savedList[j].wallPointList != null)
                {
                    // The points are copied one by one, so the new wall does not share the saved
                    // list.
                    currentWall.wallPointList.Clear();
                    print("##modd point list ");
                    for (int f = 0; f < savedList[j].wallPointList.Count; f++)
                    {
                        currentWall.wallPointList.Add(savedList[j].wallPointList[f]);
                    }
                }
                // wallCartProducts must not be null, and its keys are added as they are after the
                // clear.
                currentWall.cartProductsList.Clear();

                foreach (KeyValuePair<Product, List<GameObject>> kvp in savedList[j].wallCartProducts)
                {
                    currentWall.cartProductsList.Add(kvp.Key, kvp.Value);
                }
            }
            // If saved materials were copied above, SetWallMats reuses and recolours them; if
            // allWallMaterials is still empty, it makes six new ones.
            SetWallMats(s, dynamiCTiling);
        }
    }
    /// <summary>
    /// 求两直线交点
    /// </summary>
    Vector3 getJiaoPoint(Vector3 a,Vector3 b,Vector3 c, Vector3 d){
		// Intersects the infinite lines a-b and c-d in the x-z plane and keeps a.y as the height.
		// ZD is zero when the lines are parallel, and then b is returned unchanged. Example:
		// a=(0,0,0), b=(2,0,2), c=(0,0,2), d=(2,0,0) give ZD=8 and the point (1,0,1).
		float ZD = (b.z - a.z)*(d.x - c.x) - (a.x - b.x)*(c.z - d.z);
		if(ZD==0){
			return b;
		}
		float x = ((b.x-a.x)*(d.x-c.x)*(c.z-a.z) + (b.z-a.z)*(d.x-c.x)*a.x - (d.z-c.z)*(b.x-a.x)*c.x)/ZD ;
		float y = -((b.z-a.z)*(d.z-c.z)*(c.x-a.x) + (b.x-a.x)*(d.z-c.z)*a.z - (d.x-c.x)*(b.z-a.z)*c.z)/ZD;
		return new Vector3 (x, a.y, y);
	}
	/// <summary>
	/// The eight corner points of every wall, keyed by its lineList index, in DrawLine3D's order:
	/// [0],[1] at the wall's first end, [2],[3] at its second end, [4..7] the same again. Where
	/// walls meet, each side is cut where it meets the side of the next wall around the corner.
	/// </summary>
	Hashtable setCubePoint2(List<Vector3> linePointContainer, ArrayList lineList)
	{
		Hashtable cubePoint = new Hashtable();
		for (int i = 0; i < lineList.Count; i++)
		{
			// Each line must be an ArrayList whose [0] and [1] are the Vector3 ends.
			ArrayList line = (ArrayList)lineList[i];
			Vector3 a = (Vector3)line[0];
			Vector3 b = (Vector3)line[1];
			List<Vector3> corners = new List<Vector3>();
			// A line whose ends coincide gets an empty list, and MakeDynamicCube returns at once
			// for that list.
			if (a != b)
			{
				// getWallEndCorners flattens both ends to y 0.1, so every corner comes back at
				// that height, and [4..7] are base copies that the mesh code lifts by wallHeight.
				Vector3[] atA = getWallEndCorners(a, b, i, lineList);
				Vector3[] atB = getWallEndCorners(b, a, i, lineList);
				// At its first end the wall's left side (from a to b) is corner 1, at its second end
				// it is corner 2.
				corners.Add(atA[1]);
				corners.Add(atA[0]);
				corners.Add(atB[1]);
				corners.Add(atB[0]);
				for (int j = 0; j < 4; j++)
				{
					corners.Add(corners[j]);
				}
			}
			cubePoint.Add(i, corners);
		}
		return cubePoint;
	}

	/// <summary>
	/// The two corners of wall `index` at its end p (the other end is q): [0] on the left of the
	/// direction p to q, [1] on its right, each cut by the nearest wall around p on that side.
	/// </summary>
	Vector3[] getWallEndCorners(Vector3 p, Vector3 q, int index, ArrayList lineList)
	{
		// Flattening both ends to y 0.1 makes the end matching below ignore height and puts every
		// corner at that height.
		p.y = 0.1f;
		q.y = 0.1f;
		Vector3 dir = (q - p).normalized;
		// side is dir turned 90° to the left and scaled to LineWidth, so the wall is 2*LineWidth
		// thick. Example: p=(0,0.1,0), q=(4,0.1,0) and LineWidth 0.1 give side (0,0,0.1), left
		// (0,0.1,0.1) and right (0,0.1,-0.1).
		Vector3 side = new Vector3(-dir.z, 0, dir.x) * LineWidth;
		Vector3 left = p + side;
		Vector3 right = p - side;
		// 360 means no neighbour has been found yet; with no neighbour, the corners stay square at
		// left and right.
		float leftAngle = 360f;
		float rightAngle = 360f;
		Vector3 leftCut = left;
		Vector3 rightCut = right;
		for (int i = 0; i < lineList.Count; i++)
		{
			if (i == index)
			{
				continue;
			}
			ArrayList line = (ArrayList)lineList[i];
			Vector3 first = (Vector3)line[0];
			Vector3 second = (Vector3)line[1];
			first.y = 0.1f;
			second.y = 0.1f;
			Vector3 other;
			// Unity's Vector3 == counts points within about 1e-5 as equal, so only walls whose end
			// matches p that closely take part.
			if (first == p)
			{
				other = second;
			}
			else if (second == p)
			{
				other = first;
			}
			else
			{
				continue;
			}
			if (other == p)
			{
				continue;
			}
			Vector3 otherDir = (other - p).normalized;
			Vector3 otherSide = new Vector3(-otherDir.z, 0, otherDir.x) * LineWidth;
			// The angle from this wall to the other one, turning left (counter-clockwise seen from above).
			float angle = Mathf.Atan2(dir.x * otherDir.z - dir.z * otherDir.x, dir.x * otherDir.x + dir.z * otherDir.z) * Mathf.Rad2Deg;
			if (angle < 0)
			{
				angle += 360f;
			}
			// Angles of 0.5° or less, from a neighbour lying along this wall, are ignored. The
			// smallest counter-clockwise angle picks the nearest neighbour on the left, and the
			// smallest clockwise angle (360 - angle) the nearest on the right. A single neighbour
			// serves both sides, and on a tie the earlier line wins.
			if (angle > 0.5f && angle < leftAngle)
			{
				leftAngle = angle;
				// This wall's left side meets the neighbour's right side, the one facing it.
				// Continuing the example with a neighbour going to (0,0.1,4): the angle is 90, and
				// the side z=0.1 meets x=0.1 at (0.1,0.1,0.1).
				leftCut = getMiterPoint(q + side, left, p - otherSide, other - otherSide, left);
			}
			if (angle > 0.5f && 360f - angle < rightAngle)
			{
				rightAngle = 360f - angle;
				// In the same example the clockwise angle is 270, and the right side z=-0.1 meets
				// the neighbour's left side x=-0.1 at (-0.1,0.1,-0.1), pushing the outer corner
				// out.
				rightCut = getMiterPoint(q - side, right, p + otherSide, other + otherSide, right);
			}
		}
		return new Vector3[] { leftCut, rightCut };
	}

	/// <summary>
	/// Where the side a-b meets the side c-d; the plain corner when they are parallel or meet too far away.
	/// </summary>
	Vector3 getMiterPoint(Vector3 a, Vector3 b, Vector3 c, Vector3 d, Vector3 plain)
	{
		// Callers pass the plain corner as b too, so in the parallel case, where getJiaoPoint
		// returns b, plain comes back. With LineWidth 0.1 the cut may lie at most 0.4 from plain;
		// a sharper angle moves it further, and the square corner is kept.
		Vector3 cut = getJiaoPoint(a, b, c, d);
		if (Vector3.Distance(cut, plain) > LineWidth * 4f)
		{
			return plain;
		}
		return cut;
	}

	/// <summary>
	/// Snaps movePoint to the nearest grid point (allPointX[i], 0, allPointZ[i]), and on equal
	/// distances the lower index wins. Both arrays must be the same length and non-empty.
	/// movePoint's y counts in the distance, since every candidate lies at y 0.
	/// </summary>
	Vector3 findPoint(Vector3 movePoint){
		int pos = 0;
        int targetIndex = 0;
        try
        {
            float[] pointDemo = new float[allPointX.Length];

            for (int i = 0; i < allPointX.Length; i++)
            {
			    pointDemo[i] = Vector3.Distance (movePoint, new Vector3 (allPointX [i], 0, allPointZ [i]));
		    }
            // Example: movePoint (1.2,0,0.9) with grid points (1,0,1) and (2,0,1) gives distances
            // of about 0.22 and 0.81, so (1,0,1) is returned.
            float tmp = pointDemo[0];
            while(pos < pointDemo.Length)
            {
                if (tmp > pointDemo[pos])
                {
                    tmp = pointDemo[pos];
                    targetIndex = pos;
                }
                pos++;
            }

		} catch (Exception  e)
              {
            print(e);
        dealException();
              }
                                     
        return new Vector3(allPointX[targetIndex], 0, allPointZ[targetIndex]);
	}
	/// <summary>
	/// 找线上的点
	/// </summary>
	/// <returns>The line point.</returns>
	/// <param name="p">The point.</param>
	Vector3 findLinePoint(Vector3 p){
		// Returns the first point of linePointContainer, in list order, that lies within 0.5 of p,
		// which is not always the nearest one. An empty container gives p back, while a non-empty
		// one with no match gives Vector3.zero. Example: p=(1,0,1) with [(3,0,3),(1.2,0,1.1)]
		// returns (1.2,0,1.1), about 0.22 away.
		int pos = -1;
        try
        {
            if (linePointContainer.Count == 0)
            {
                return p;
            }
            for (int i = 0; i < linePointContainer.Count; i++)
            {
                float as1 = Vector3.Distance(p, linePointContainer[i]);
                if (as1 <= 0.5f)
                {
                    pos = i;
                    break;
                }
            }
        } catch (Exception  e)
              {
            print(e);
        dealException();
              }
                                     
                                    
        if (pos!=-1)
            return linePointContainer [pos];
		return Vector3.zero;
	}
	/// <summary>
	/// Waits five seconds and then ends, changing no state.
	/// </summary>
	IEnumerator setFlag(){
		yield return new WaitForSeconds (5f);
	}
}
