/*
 * Builds the measurement labels for a wall and a handrail segment, formats lengths as millimetres
 * or feet and inches, and retextures cube meshes by tiling sample images into an atlas and
 * rewriting their UVs. makeText4 and makeEveryText4 each create two TextMesh labels, format their
 * strings through WallResetMeasurement, parent both under a new object raised by 1 unit, and
 * record that object in textPointList; makeEveryText4 also destroys the group it made on its
 * previous call through currentTextObject. setNewTexture tiles four entries of the caller's
 * texture array with joinTexture and joinGeQiangTexture, packs the array into an atlas, writes 24
 * UVs and then puts the original textures back. setNewTexture2 packs without tiling, and both
 * share the theMesh and theUVs fields.
 */
using System;
using System.Collections;
using UnityEngine;

public partial class DrawLine76 : MonoBehaviour
{
    /// <summary>
    /// 制作文本
    /// </summary>
    /// <param name="wallPoint1"></param>
    /// <param name="walltPoint2"></param>
    /// <param name="handRailPoint1">handRailPoint1</param>
    /// <param name="handRailPoint2">handRailPoint2</param>
    private void makeText4(Vector3 wallPoint1, Vector3 walltPoint2, Vector3 handRailPoint1, Vector3 handRailPoint2)
    {
        // getTwoPoint yields a two-element array for each segment; only indices 0 and 1 are read
        // below, as the two ends of the wall and of the handrail.
        Vector3[] wall = getTwoPoint(wallPoint1, walltPoint2);                         // 求出四点中距离最近的两点
        float wallDistance = Vector3.Distance(wallPoint1, walltPoint2);           // 求出两点间的距离
        Vector3[] pole = getTwoPoint(handRailPoint1, handRailPoint2);
        float poleDistance = Vector3.Distance(handRailPoint1, handRailPoint2);                  // 求出两点间的距离
        // If the wall[0]–pole[1] pairing is the longer one, the labels go at wall[0] and pole[1];
        // otherwise they go at wall[1] and pole[0]. For example, distances of 5 and 3 take the
        // first branch.
        float distance1 = Vector3.Distance(wall[0], pole[1]);
        float distance2 = Vector3.Distance(wall[1], pole[0]);
        if (distance1 > distance2)
        {
            // 墙
            string wallText = WallResetMeasurement(wallDistance, 1);
            // Each label is a fresh GameObject with a MakeText component. setFont runs before
            // setText, and the TextMesh read back from the same object is centred and anchored in
            // the middle, so the text sits on the placement point.
            GameObject textObject = new GameObject();
            MakeText mesh = textObject.AddComponent<MakeText>();
            mesh.gameObject.layer = 29;
            mesh.setFont();
            mesh.setText(wallText);
            TextMesh text = mesh.GetComponent<TextMesh>();
            text.alignment = TextAlignment.Center;
            text.anchor = TextAnchor.MiddleCenter;
            text.color = Color.white;
            // 设置文字长度背景
            GameObject textBg = Instantiate(textBgPrefab, textObject.transform);
            // The background is widened only in metric mode, to 0.3 units per character: "1500mm"
            // has 6 characters and gives an x scale of 1.8. In inch mode it keeps the prefab's
            // scale.
            if (productInfopannel.measurementUnit == "mt")
            {
                textBg.transform.localScale = new Vector3(0.3f * mesh.getText().Length, textBg.transform.localScale.y, textBg.transform.localScale.z);
            }
            
            textObject.name = "Measurement-A";

            // w1 and w2 copy the chosen ends before wall[0] is shifted, because Vector3 is a
            // struct. The left/right test below therefore uses the unshifted positions.
            Vector3 w1 = wall[0];
            Vector3 w2 = pole[1];
            textObject.transform.position = wall[0];
            // The wall label moves back along z by 0.1 per character, so a 6-character string
            // moves 0.6. It then moves 0.5 along x, away from the handrail end.
            wall[0].z -= 0.1f * mesh.getText().Length;
            if (w1.x > w2.x)
            {
                wall[0].x -= 0.5f;
            }
            else
            {
                wall[0].x += 0.5f;
            }
            textObject.transform.position = wall[0];
            // Height is forced to 1.0 here. After parenting, raising the parent to y = 1 lifts
            // this label to a world height of 2.
            textObject.transform.position = new Vector3(textObject.transform.position.x, 1.0f, textObject.transform.position.z);

            // Every label gets a SetRenderQueue with 4445, set both on the field and through
            // UpdateQue.
            SetRenderQueue sqObj = textObject.AddComponent<SetRenderQueue>();
            sqObj.queue = 4445;
            sqObj.UpdateQue(4445);

            // 横线
            string poleText = WallResetMeasurement(poleDistance, 2);
            GameObject textObject2 = new GameObject();
            
            MakeText mesh2 = textObject2.AddComponent<MakeText>();
            mesh2.gameObject.layer = 29;
            mesh2.setFont();
            mesh2.setText(poleText);
            TextMesh text2 = mesh2.GetComponent<TextMesh>();
            text2.alignment = TextAlignment.Center;
            text2.anchor = TextAnchor.MiddleCenter;
            text2.color = Color.white;

            // 设置文字长度背景
            GameObject textBg2 = Instantiate(textBgPrefab, textObject2.transform);
            if (productInfopannel.measurementUnit == "mt")
            {
                textBg2.transform.localScale = new Vector3(0.3f * mesh2.getText().Length, textBg2.transform.localScale.y, textBg2.transform.localScale.z);
            }
          
            textObject2.name = "Measurement-B";

            // The handrail label moves the opposite way along z, forward by 0.1 per character.
            pole[1].z += 0.1f * mesh2.getText().Length;
            // The x test is mirrored so the two labels step apart. When both x values are equal,
            // each test is false and both labels move +0.5.
            if (w2.x > w1.x)
            {
                pole[1].x -= 0.5f;
            }
            else
            {
                pole[1].x += 0.5f;
            }
            textObject2.transform.position = pole[1];
            SetRenderQueue sqObj2 = textObject2.AddComponent<SetRenderQueue>();
            sqObj2.queue = 4445;
            sqObj2.UpdateQue(4445);

            // A new GameObject starts at the world origin with no rotation, and parenting keeps
            // each label's world position. Both labels then get a local y rotation of 90 degrees,
            // and raising the parent by 1 unit carries them up with it.
            GameObject parentObj = new GameObject();
            textObject.transform.parent = parentObj.transform;
            textObject2.transform.parent = parentObj.transform;
            textObject.transform.localEulerAngles = new Vector3(textObject.transform.localEulerAngles.x, 90, textObject.transform.localEulerAngles.z);
            textObject2.transform.localEulerAngles = new Vector3(textObject2.transform.localEulerAngles.x, 90, textObject2.transform.localEulerAngles.z);
            parentObj.transform.position = new Vector3(parentObj.transform.position.x, 1f, parentObj.transform.position.z);
            // textPointList collects every group this method creates; nothing here removes earlier
            // entries.
            textPointList.Add(parentObj);
        }
        else
        {
            // This branch mirrors the first at the other pair of ends: the wall label moves
            // forward in z, the handrail label moves back, and each takes the same 0.5 x step away
            // from the other.
            string wallText = WallResetMeasurement(wallDistance, 1);
            GameObject textObject = new GameObject();
            MakeText mesh = textObject.AddComponent<MakeText>();
            mesh.gameObject.layer = 29;
            mesh.setFont();
            mesh.setText(wallText);
            TextMesh text = mesh.GetComponent<TextMesh>();
            text.alignment = TextAlignment.Center;
            text.anchor = TextAnchor.MiddleCenter;
            text.color = Color.white;
            // 设置文字长度背景
            GameObject textBg = Instantiate(textBgPrefab, textObject.transform);
            if (productInfopannel.measurementUnit == "mt")
            {
                textBg.transform.localScale = new Vector3(0.3f * mesh.getText().Length, textBg.transform.localScale.y, textBg.transform.localScale.z);
            }
           
            Vector3 w1 = wall[1];
            Vector3 p2 = pole[0];
            textObject.name = "Measurement - C";
            wall[1].z += 0.1f * mesh.getText().Length;
            if (w1.x > p2.x)
            {
                wall[1].x -= 0.5f;
            }
            else
            {
                wall[1].x += 0.5f;
            }
            // Unlike the first branch, no height is forced here, so the label keeps wall[1].y
            // until the parent lift adds 1.
            textObject.transform.position = wall[1];
            
            SetRenderQueue sqObj = textObject.AddComponent<SetRenderQueue>();
            sqObj.queue = 4445;
            sqObj.UpdateQue(4445);

            // 横线
            string poleText = WallResetMeasurement(poleDistance, 2);
            GameObject textObject2 = new GameObject();
            MakeText mesh2 = textObject2.AddComponent<MakeText>();
            mesh2.gameObject.layer = 29;
            mesh2.setFont();
            mesh2.setText(poleText);
            TextMesh text2 = mesh2.GetComponent<TextMesh>();
            text2.alignment = TextAlignment.Center;
            text2.anchor = TextAnchor.MiddleCenter;
            text2.color = Color.white;
            // 设置文字长度背景

            GameObject textBg2 = Instantiate(textBgPrefab, textObject2.transform);
            if (productInfopannel.measurementUnit == "mt")
            {
                textBg2.transform.localScale = new Vector3(0.3f * mesh2.getText().Length, textBg2.transform.localScale.y, textBg2.transform.localScale.z);
            }
          
            textObject2.name = "Measurement - D";
            pole[0].z -= 0.1f * mesh2.getText().Length;
            // With equal x values both conditions are false, so the wall label and the handrail
            // label each move +0.5.
            if (p2.x > w1.x)
            {
                pole[0].x -= 0.5f;
            }
            else
            {
                pole[0].x += 0.5f;
            }
            textObject2.transform.position = pole[0];
            SetRenderQueue sqObj2 = textObject2.AddComponent<SetRenderQueue>();
            sqObj2.queue = 4445;
            sqObj2.UpdateQue(4445);

            GameObject parentObj = new GameObject();
            textObject.transform.parent = parentObj.transform;
            textObject2.transform.parent = parentObj.transform;
            // Here the parent is raised before the rotations. The order does not matter, since the
            // rotations are local and the parent has none.
            parentObj.transform.position = new Vector3(parentObj.transform.position.x, 1f, parentObj.transform.position.z);

            textObject.transform.localEulerAngles = new Vector3(textObject.transform.localEulerAngles.x, 90, textObject.transform.localEulerAngles.z);
            textObject2.transform.localEulerAngles = new Vector3(textObject2.transform.localEulerAngles.x, 90, textObject2.transform.localEulerAngles.z);

            textPointList.Add(parentObj);
        }
    }
    /// <summary>
    /// 找到墙的几点连线的中点
    /// </summary>
    private void findWallMidPoint(Vector3 wallPoint1, Vector3 walltPoint2, Vector3 handRailPoint1, Vector3 handRailPoint2,Wall_New incoMingWall)
    {
        // getWallMiddlePoint receives only the two wall points, and its result is written to the
        // wall object's wallMidPoint field.
        Vector3 b = getWallMiddlePoint(wallPoint1, walltPoint2);

        incoMingWall.wallMidPoint = b;
    }
    /// <summary>
    /// 制作文本
    /// </summary>
    /// <param name="wallPoint1"></param>
    /// <param name="walltPoint2"></param>
    /// <param name="handRailPoint1"></param>
    /// <param name="handRailPoint2"></param>
    /// <param name="OnePoint"></param>
    /// <param name="secondPoint"></param>
    private void makeEveryText4(Vector3 wallPoint1, Vector3 walltPoint2, Vector3 handRailPoint1, Vector3 handRailPoint2, Vector3 OnePoint, Vector3 secondPoint)
    {
        // Destroying the previous group leaves only the newest label pair from this method in the
        // scene; Unity carries out Destroy at the end of the frame.
        if (currentTextObject)
        {
            Destroy(currentTextObject);
        }
        Vector3[] wall = getTwoPoint(wallPoint1, walltPoint2);                         // 求出四点中距离最近的两点
        // The wall label shows the distance between OnePoint and secondPoint rather than between
        // the two wall points. The handrail label still measures the handrail ends.
        float wallDistance = Vector3.Distance(secondPoint, OnePoint);                  // 求出两点间的距离
        Vector3[] pole = getTwoPoint(handRailPoint1, handRailPoint2);
        float poleDistance = Vector3.Distance(handRailPoint1, handRailPoint2);       // 求出两点间的距离
        float distance1 = Vector3.Distance(wall[0], pole[1]);
        float distance2 = Vector3.Distance(wall[1], pole[0]);
        // This uses the same branch rule as makeText4: the longer of the two end pairings decides
        // where the labels go.
        if (distance1 > distance2)
        {
            // 墙
            string wallText = WallResetMeasurement(wallDistance, 1);
            GameObject textObject = new GameObject();
            MakeText mesh = textObject.AddComponent<MakeText>();
            mesh.gameObject.layer = 29;
            mesh.setFont();
            mesh.setText(wallText);
            TextMesh text = mesh.GetComponent<TextMesh>();
            text.alignment = TextAlignment.Center;
            text.anchor = TextAnchor.MiddleCenter;
            text.color = Color.white;
            // 设置文字长度背景
            GameObject textBg = Instantiate(textBgPrefab, textObject.transform);
            if (productInfopannel.measurementUnit == "mt")
            {
                textBg.transform.localScale = new Vector3(0.3f * mesh.getText().Length, textBg.transform.localScale.y, textBg.transform.localScale.z);
            }
            
            textObject.name = "Measurement - E";
            wall[0].z -= 0.10f * mesh.getText().Length;

            Vector3 w1 = wall[0];
            Vector3 p2 = pole[1];
            textObject.transform.position = wall[0];
            wall[0].z -= 0.10f * mesh.getText().Length;
            if (w1.x > p2.x)
            {
                wall[0].x -= 0.5f;
            }
            else
            {
                wall[0].x += 0.5f;
            }
            SetRenderQueue sqObj = textObject.AddComponent<SetRenderQueue>();
            sqObj.queue = 4445;
            sqObj.UpdateQue(4445);

            // 横线
            string poleText = WallResetMeasurement(poleDistance, 2);
            GameObject textObject2 = new GameObject();
            MakeText mesh2 = textObject2.AddComponent<MakeText>();
            mesh2.gameObject.layer = 29;
            mesh2.setFont();
            mesh2.setText(poleText);
            TextMesh text2 = mesh2.GetComponent<TextMesh>();
            text2.alignment = TextAlignment.Center;
            text2.anchor = TextAnchor.MiddleCenter;
            text2.color = Color.white;
            // 设置文字长度背景
            GameObject textBg2 = Instantiate(textBgPrefab, textObject2.transform);
            if (productInfopannel.measurementUnit == "mt")
            {
                textBg2.transform.localScale = new Vector3(0.3f * mesh2.getText().Length, textBg2.transform.localScale.y, textBg2.transform.localScale.z);
            }
            
            textObject2.name = "Measurement-F";
            pole[1].z += 0.10f * mesh2.getText().Length;
            if (p2.x > w1.x)
            {
                pole[1].x -= 0.5f;
            }
            else
            {
                pole[1].x += 0.5f;
            }
            textObject2.transform.position = pole[1];
            SetRenderQueue sqObj2 = textObject2.AddComponent<SetRenderQueue>();
            sqObj2.queue = 4445;
            sqObj2.UpdateQue(4445);

            GameObject parentObj = new GameObject();
            textObject.transform.parent = parentObj.transform;
            textObject2.transform.parent = parentObj.transform;
            textObject.transform.localEulerAngles = new Vector3(textObject.transform.localEulerAngles.x, 90, textObject.transform.localEulerAngles.z);
            textObject2.transform.localEulerAngles = new Vector3(textObject2.transform.localEulerAngles.x, 90, textObject2.transform.localEulerAngles.z);
            parentObj.transform.position = new Vector3(parentObj.transform.position.x, 1f, parentObj.transform.position.z);

            // Storing the group lets the next call destroy it before building a new one.
            currentTextObject = parentObj;
            textPointList.Add(parentObj);
        }
        else
        {
            // 墙
            string wallText = WallResetMeasurement(wallDistance, 0);
            GameObject textObject = new GameObject();
            MakeText mesh = textObject.AddComponent<MakeText>();
            mesh.gameObject.layer = 29;
            mesh.setFont();
            mesh.setText(wallText);
            TextMesh text = mesh.GetComponent<TextMesh>();
            text.alignment = TextAlignment.Center;
            text.anchor = TextAnchor.MiddleCenter;
            text.color = Color.white;
            // 设置文字长度背景
            GameObject textBg = Instantiate(textBgPrefab, textObject.transform);
            if (productInfopannel.measurementUnit == "mt")
            {
                textBg.transform.localScale = new Vector3(0.3f * mesh.getText().Length, textBg.transform.localScale.y, textBg.transform.localScale.z);
            }
          
            textObject.name = "Measurement-G";
            wall[1].z += 0.10f * mesh.getText().Length;

            Vector3 w1 = wall[1];
            Vector3 p2 = pole[0];
            wall[1].z += 0.10f * mesh.getText().Length;
            if (w1.x > p2.x)
            {
                wall[1].x -= 0.5f;
            }
            else
            {
                wall[1].x += 0.5f;
            }
            textObject.transform.position = wall[1];
            SetRenderQueue sqObj = textObject.AddComponent<SetRenderQueue>();
            sqObj.queue = 4445;
            sqObj.UpdateQue(4445);

            // 横线
            string poleText = WallResetMeasurement(poleDistance, 0);
            GameObject textObject2 = new GameObject();
            MakeText mesh2 = textObject2.AddComponent<MakeText>();
            mesh2.gameObject.layer = 29;
            mesh2.setFont();
            mesh2.setText(poleText);
            TextMesh text2 = mesh2.GetComponent<TextMesh>();
            text2.alignment = TextAlignment.Center;
            text2.anchor = TextAnchor.MiddleCenter;
            text2.color = Color.white;
            // 设置文字长度背景
            GameObject textBg2 = Instantiate(textBgPrefab, textObject2.transform);
            if (productInfopannel.measurementUnit == "mt")
            {
                textBg2.transform.localScale = new Vector3(0.3f * mesh2.getText().Length, textBg2.transform.localScale.y, textBg2.transform.localScale.z);
            }
             
            
            textObject2.name = "Measurement-H";
            pole[0].z -= 0.10f * mesh2.getText().Length;
            if (p2.x > w1.x)
            {
                pole[0].x -= 0.5f;
            }
            else
            {
                pole[0].x += 0.5f;
            }
            textObject2.transform.position = pole[0];
            SetRenderQueue sqObj2 = textObject2.AddComponent<SetRenderQueue>();
            sqObj2.queue = 4445;
            sqObj2.UpdateQue(4445);

            GameObject parentObj = new GameObject();
            textObject.transform.parent = parentObj.transform;
            textObject2.transform.parent = parentObj.transform;
            parentObj.transform.position = new Vector3(parentObj.transform.position.x, 1f, parentObj.transform.position.z);
            textObject.transform.localEulerAngles = new Vector3(textObject.transform.localEulerAngles.x, 90, textObject.transform.localEulerAngles.z);
            textObject2.transform.localEulerAngles = new Vector3(textObject2.transform.localEulerAngles.x, 90, textObject2.transform.localEulerAngles.z);

            currentTextObject = parentObj;
            textPointList.Add(parentObj);
        }
    }

    /// <summary>
    /// 计算长度
    /// </summary>
    /// <param name="distance"></param>
    /// <param name="thicknessState"></param>
    /// <returns></returns>
    public string WallResetMeasurement(float distance, int thicknessState = 0)
    {
        // The method returns an empty string when measurementUnit is neither "mt" nor "in".
        string s = string.Empty;
        // 单位是米
        float wallWidth = distance / 4.0f;

        // The distance is divided by 4 before conversion, and metric output is whole millimetres.
        // A distance of 6 gives 1.5, then 1500, then "1500mm".
        if (productInfopannel.measurementUnit == "mt")
        {
            float dic2 = wallWidth * 1000;
            s = Mathf.RoundToInt(dic2).ToString() + "mm";
        }
        else if (productInfopannel.measurementUnit == "in")
        {
            // Multiplying by 3.28084 turns metres into feet, so 1.5 becomes 4.92126 feet.
            float DWVar = wallWidth * 3.28084f; // 英尺
            float inchDWVar = (DWVar * 100) / 100;
            // The invariant-culture string is split on '.', so inchs[0] holds the whole feet, for
            // example "4". A whole number gives one element, and the inch count stays 0.
            string[] inchs = inchDWVar.ToString(System.Globalization.CultureInfo.InvariantCulture).Split('.');
            int R = 0;
            
            // The fractional foot becomes inches: 0.92126 × 12 = 11.055. A remainder up to and
            // including .5 rounds down, so this gives 11 and the result "4'11\"".
            if (inchs.Length > 1)
            {
                // 获取余数英尺，(英尺)
                float FWVar = inchDWVar % 1 * 12;
                // .；判断 FWVar 是否为小数
                float fmodvar = FWVar % 1;
                if (fmodvar <= 0.5f)
                    R = Mathf.FloorToInt(FWVar);
                else
                    R = Mathf.CeilToInt(FWVar);
                // Rounding up can reach 12 inches, for example 0.99 × 12 = 11.88, which becomes
                // 12. That carries into one more foot and resets the inches to 0, so 2.99 feet
                // reads 3'0".
                if (R == 12)
                {
                    inchs[0] = (int.Parse(inchs[0]) + 1).ToString();
                    R = 0;
                }
            }
            s = inchs[0] + "'" + R.ToString() + "\"";
        }
        return s;
    }

    /// <summary>
    /// The caller's array is changed only for the duration of the call. It needs at least six
    /// textures: entries 2 and 3 are tiled with joinTexture, entries 0 and 1 with
    /// joinGeQiangTexture, and the saved originals are written back at the end, so repeated calls
    /// start from the untiled samples.
    /// </summary>
    void setNewTexture(GameObject currentCubeObj, Texture2D[] AllCubeTextures)
    {
        if (currentCubeObj == null) return;
        // MeshFilter.mesh returns the object's own mesh instance, so the UV edits below affect
        // only this cube.
        theMesh = currentCubeObj.GetComponent<MeshFilter>().mesh;
        if (theMesh == null)
        {
            theUVs = new Vector2[theMesh.uv.Length];
        }

        // Mesh.uv returns a copy, so edits take effect only when the array is assigned back.
        // Indices 0 to 23 are written, so the mesh needs at least 24 UVs.
        theUVs = theMesh.uv;

        Texture2D singleTexture_0 = AllCubeTextures[2]; // teshu
        Texture2D singleTexture_1 = AllCubeTextures[3];
        Texture2D singleTexture_2 = AllCubeTextures[0]; // geqiang
        Texture2D singleTexture_3 = AllCubeTextures[1];

        // cubeTextureSizeTable is keyed by the object's name. It holds three [width, height]
        // ArrayLists of boxed floats, used for entry 2, entry 3, and both entries 0 and 1, in that
        // order. A boxed value of another numeric type would fail the (float) unboxing casts.
        ArrayList textureSize = (ArrayList)cubeTextureSizeTable[currentCubeObj.name];
        ArrayList size1 = (ArrayList)textureSize[0];
        float realWidth1 = (float)size1[0];
        float realHeight1 = (float)size1[1];
        ArrayList size2 = (ArrayList)textureSize[1];
        float realWidth2 = (float)size2[0];
        float realHeight2 = (float)size2[1];
        ArrayList size3 = (ArrayList)textureSize[2];
        float realWidth3 = (float)size3[0];
        float realHeight3 = (float)size3[1];

        AllCubeTextures[2] = joinTexture(currentCubeObj.name, AllCubeTextures[2], realWidth1, realHeight1);
        AllCubeTextures[3] = joinTexture(currentCubeObj.name, AllCubeTextures[3], realWidth2, realHeight2);
        AllCubeTextures[0] = joinGeQiangTexture(currentCubeObj.name, AllCubeTextures[0], realWidth3, realHeight3);
        AllCubeTextures[1] = joinGeQiangTexture(currentCubeObj.name, AllCubeTextures[1], realWidth3, realHeight3);
        // 0 geqiang, 1 geqiang, 2和3是顶砖
        Texture2D newTexture2D = new Texture2D(128, 128, TextureFormat.ARGB32, false);// 成为一个图片集 顺序摆放 
        // PackTextures returns one rect per input, in input order and in 0–1 atlas coordinates. It
        // uses no padding, caps the atlas at 2048 pixels, and resizes the 128×128 starting texture
        // to the packed size.
        Rect[] rect = newTexture2D.PackTextures(AllCubeTextures, 0, 2048);  // 把图片照顺序摆放
        currentCubeObj.GetComponent<Renderer>().material.mainTexture = newTexture2D;//创建new texture 并把图片集赋予材质
        // Point filtering samples the nearest texel, so no bilinear blending reaches into
        // neighbouring packed images.
        currentCubeObj.GetComponent<Renderer>().material.mainTexture.filterMode = FilterMode.Point;

        // rect1 to rect6 correspond to array entries 0 to 5. Each face takes four vertex indices:
        // 0–3 use entry 5, 4–7 entry 2, 8–11 entry 0, 12–15 entry 1, 16–19 entry 3, and 20–23
        // entry 4.
        Rect rect1 = rect[0];
        Rect rect2 = rect[1];
        Rect rect3 = rect[2];
        Rect rect4 = rect[3];
        Rect rect5 = rect[4];
        Rect rect6 = rect[5];

        // 右侧墙面
        theUVs[3] = new Vector2((rect6.x + 0.05f), (rect6.y + rect6.height - 0.01f));
        theUVs[2] = new Vector2((rect6.x + rect6.width - 0.05f), (rect6.y + rect6.height - 0.01f));
        theUVs[0] = new Vector2((rect6.x + 0.05f), (rect6.y + 0.01f));
        theUVs[1] = new Vector2((rect6.x + rect6.width - 0.05f), (rect6.y + 0.01f));

        // The corner order differs between groups: in 0–3 index 3 is top-left and 1 is
        // bottom-right, while in 12–15 index 13 is top-left and 15 is bottom-right. Each order has
        // to match the mesh's vertex layout.
        theUVs[13] = new Vector2((rect2.x + 0.01f), (rect2.y + rect2.height - 0.01f));
        theUVs[12] = new Vector2((rect2.x + rect2.width - 0.01f), (rect2.y + rect2.height - 0.01f));
        theUVs[14] = new Vector2((rect2.x + 0.01f), (rect2.y + 0.01f));
        theUVs[15] = new Vector2((rect2.x + rect2.width - 0.01f), (rect2.y + 0.01f));

        theUVs[5] = new Vector2((rect3.x + 0.01f), (rect3.y + rect3.height - 0.01f));
        theUVs[4] = new Vector2((rect3.x + rect3.width - 0.01f), (rect3.y + rect3.height - 0.01f));
        theUVs[6] = new Vector2((rect3.x + 0.01f), (rect3.y + 0.01f));
        theUVs[7] = new Vector2((rect3.x + rect3.width - 0.01f), (rect3.y + 0.01f));

        theUVs[17] = new Vector2((rect4.x + 0.01f), (rect4.y + rect4.height - 0.01f));
        theUVs[16] = new Vector2((rect4.x + rect4.width - 0.01f), (rect4.y + rect4.height - 0.01f));
        theUVs[18] = new Vector2((rect4.x + 0.01f), (rect4.y + 0.01f));
        theUVs[19] = new Vector2((rect4.x + rect4.width - 0.01f), (rect4.y + 0.01f));

        // Entries 4 and 5 (indices 20–23 and 0–3) are inset 0.05 horizontally instead of 0.01. All
        // insets are fractions of the whole atlas, not of the rect, which keeps sampling inside
        // each image.
        theUVs[21] = new Vector2((rect5.x + 0.05f), (rect5.y + rect5.height - 0.01f));
        theUVs[20] = new Vector2((rect5.x + rect5.width - 0.05f), (rect5.y + rect5.height - 0.01f));
        theUVs[22] = new Vector2((rect5.x + 0.05f), (rect5.y + 0.01f));
        theUVs[23] = new Vector2((rect5.x + rect5.width - 0.05f), (rect5.y + 0.01f));

        theUVs[9] = new Vector2((rect1.x + 0.01f), (rect1.y + rect1.height - 0.01f));
        theUVs[8] = new Vector2((rect1.x + rect1.width - 0.01f), (rect1.y + rect1.height - 0.01f));
        theUVs[10] = new Vector2((rect1.x + 0.01f), (rect1.y + 0.01f));
        theUVs[11] = new Vector2((rect1.x + rect1.width - 0.01f), (rect1.y + 0.01f));
        theMesh.uv = theUVs;

        // After this restore, the caller's array holds the untiled samples again; the tiled
        // versions survive only inside the packed atlas.
        AllCubeTextures[2] = singleTexture_0;
        AllCubeTextures[3] = singleTexture_1;
        AllCubeTextures[0] = singleTexture_2;
        AllCubeTextures[1] = singleTexture_3;
        StartCoroutine(releaseResource());
    }

    /// <summary>
    /// 设置UV
    /// </summary>
    /// <param name="currentCubeObj"></param>
    /// <param name="AllCubeTextures"></param>
    void setNewTexture2(GameObject currentCubeObj, Texture2D[] AllCubeTextures)
    {
        // This packs the array as given, with no tiling or restoring, and keeps the atlas in the
        // TextureAtlas field. Its UV layout is the same as setNewTexture's, so it expects the same
        // six-entry order.
        if (currentCubeObj == null) return;
        theMesh = currentCubeObj.GetComponent<MeshFilter>().mesh;
        if (theMesh == null)
        {
            theUVs = new Vector2[theMesh.uv.Length];
        }

        theUVs = theMesh.uv;

        // A new atlas is created on every call and replaces the previous TextureAtlas reference.
        TextureAtlas = new Texture2D(128, 128, TextureFormat.ARGB32, false);// 成为一个图片集 顺序摆放 
        Rect[] rect = TextureAtlas.PackTextures(AllCubeTextures, 0, 2048);  // 把图片照顺序摆放
        currentCubeObj.GetComponent<Renderer>().material.mainTexture = TextureAtlas;//创建new texture 并把图片集赋予材质
        currentCubeObj.GetComponent<Renderer>().material.mainTexture.filterMode = FilterMode.Point;

        Rect rect1 = rect[0];
        Rect rect2 = rect[1];
        Rect rect3 = rect[2];
        Rect rect4 = rect[3];
        Rect rect5 = rect[4];
        Rect rect6 = rect[5];


        theUVs[3] = new Vector2((rect6.x + 0.05f), (rect6.y + rect6.height - 0.01f));
        theUVs[2] = new Vector2((rect6.x + rect6.width - 0.05f), (rect6.y + rect6.height - 0.01f));
        theUVs[0] = new Vector2((rect6.x + 0.05f), (rect6.y + 0.01f));
        theUVs[1] = new Vector2((rect6.x + rect6.width - 0.05f), (rect6.y + 0.01f));

        theUVs[13] = new Vector2((rect2.x + 0.01f), (rect2.y + rect2.height - 0.01f));
        theUVs[12] = new Vector2((rect2.x + rect2.width - 0.01f), (rect2.y + rect2.height - 0.01f));
        theUVs[14] = new Vector2((rect2.x + 0.01f), (rect2.y + 0.01f));
        theUVs[15] = new Vector2((rect2.x + rect2.width - 0.01f), (rect2.y + 0.01f));

        theUVs[5] = new Vector2((rect3.x + 0.01f), (rect3.y + rect3.height - 0.01f));
        theUVs[4] = new Vector2((rect3.x + rect3.width - 0.01f), (rect3.y + rect3.height - 0.01f));
        theUVs[6] = new Vector2((rect3.x + 0.01f), (rect3.y + 0.01f));
        theUVs[7] = new Vector2((rect3.x + rect3.width - 0.01f), (rect3.y + 0.01f));

        theUVs[17] = new Vector2((rect4.x + 0.01f), (rect4.y + rect4.height - 0.01f));
        theUVs[16] = new Vector2((rect4.x + rect4.width - 0.01f), (rect4.y + rect4.height - 0.01f));
        theUVs[18] = new Vector2((rect4.x + 0.01f), (rect4.y + 0.01f));
        theUVs[19] = new Vector2((rect4.x + rect4.width - 0.01f), (rect4.y + 0.01f));

        theUVs[21] = new Vector2((rect5.x + 0.05f), (rect5.y + rect5.height - 0.01f));
        theUVs[20] = new Vector2((rect5.x + rect5.width - 0.05f), (rect5.y + rect5.height - 0.01f));
        theUVs[22] = new Vector2((rect5.x + 0.05f), (rect5.y + 0.01f));
        theUVs[23] = new Vector2((rect5.x + rect5.width - 0.05f), (rect5.y + 0.01f));

        theUVs[9] = new Vector2((rect1.x + 0.01f), (rect1.y + rect1.height - 0.01f));
        theUVs[8] = new Vector2((rect1.x + rect1.width - 0.01f), (rect1.y + rect1.height - 0.01f));
        theUVs[10] = new Vector2((rect1.x + 0.01f), (rect1.y + 0.01f));
        theUVs[11] = new Vector2((rect1.x + rect1.width - 0.01f), (rect1.y + 0.01f));
        theMesh.uv = theUVs;
        StartCoroutine(releaseResource());
    }

    // 修改mesh
    void changeMesh(GameObject currentObj)
    {
        // Only a MeshCollider, when one exists, is updated to match the filter's mesh.
        if (currentObj == null) return;

        MeshFilter meshFilter = currentObj.GetComponent<MeshFilter>();

        MeshCollider meshCollider = currentObj.GetComponent<MeshCollider>();
        if (meshCollider != null)
        {
            // Assigning null first makes the collider take the mesh again even when it is the same
            // reference as before.
            meshCollider.sharedMesh = null;
            meshCollider.sharedMesh = meshFilter.mesh;
        }
    }

    /// <summary>
    /// 贴花
    /// </summary>
    /// <param name="singleTexture"></param>
    /// <returns></returns>
    Texture2D joinTexture(string cubeName, Texture2D singleTexture, float realWidth, float realHeight)
    {
        // Tiles one sample image so that it covers the cube's face at the sample's real scale,
        // then returns the cropped result. A null sample returns null.
        if (singleTexture == null) return null;               // 这里添加墙贴图 teshu
        // The cube name must carry an integer after its first four characters, or int.Parse
        // throws. That integer keys cubeWidthTable, whose value is unboxed as float, while the
        // face height is fixed at 0.5.
        int cubeCollectionID = int.Parse(cubeName.Substring(4));
        float cubeCollectionWidth = (float)cubeWidthTable[cubeCollectionID];
        float cubeCollectionHeight = 0.5f;
        // Each ratio is how many times the sample's real size fits across the face: 2.0 / 0.6 =
        // 3.333 across and 0.5 / 0.2 = 2.5 up.
        float cubeCollectionWidth1 = cubeCollectionWidth / realWidth;
        float cubeCollectionHeight1 = cubeCollectionHeight / realHeight;
        

        // Round-tripping through a "0.00" string keeps two decimals, so 3.333 becomes 3.33.
        string cW = cubeCollectionWidth1.ToString("0.00");
        string cH = cubeCollectionHeight1.ToString("0.00");
        cubeCollectionWidth1 = float.Parse(cW);
        cubeCollectionHeight1 = float.Parse(cH);


        int columns = 0;
        int rows = 0;
        string s11 = cubeCollectionWidth1.ToString();
        string s22 = cubeCollectionHeight1.ToString();
        // Any fractional ratio rounds up to whole tiles: 3.33 gives 4 columns and 2.5 gives 3
        // rows. A ratio that parses back to a whole number, such as 3, gives exactly 3.
        if (s11.Contains(".")) // ~9.45  10
            columns = (int)cubeCollectionWidth1 + 1;
        else
            columns = (int)cubeCollectionWidth1;

        if (s22.Contains(".")) // ~9.4 10
            rows = (int)cubeCollectionHeight1 + 1;
        else
            rows = (int)cubeCollectionHeight1;

        int width = singleTexture.width;
        int height = singleTexture.height;
        // The canvas holds the full grid, so a 256×256 sample in 4×3 tiles makes a 1024×768
        // texture.
        Texture2D joinedTexture = new Texture2D(width * columns, height * rows, TextureFormat.ARGB32, false);

        Color[] texture1Pixels2 = singleTexture.GetPixels();
        Texture2D[] textures = flipTexture(singleTexture);
        Color[] texture1Pixels = textures[0].GetPixels();
        Color[] texture1Pixels1 = textures[1].GetPixels();
        Color[] texture1Pixels3 = textures[2].GetPixels();

        // Despite the variable names, the outer loop walks rows and the inner loop walks columns.
        // Every cell receives an unmodified copy of the sample's pixels.
        for (var col = 0; col < rows; col++)
        {
            for (var row = 0; row < columns; row++)
            {
                joinedTexture.SetPixels(row * width, col * height, width, height, texture1Pixels2); // 墙贴高度取小 100% 
            }
        }
        joinedTexture.Apply(false);
        
        // The crop keeps the lower-left area that matches the exact ratio. 256 × 3.33 = 852.48
        // rounds to 852 and 256 × 2.5 = 640, so an 852×640 texture is returned with the last
        // column and row cut partway.
        float width1 = width * cubeCollectionWidth1;
        float height1 = height * cubeCollectionHeight1;
        string sss11 = width1.ToString("0");
        string sss22 = height1.ToString("0");
        width1 = float.Parse(sss11);
        height1 = float.Parse(sss22);
        Texture2D resizeTexture = new Texture2D((int)width1, (int)height1, TextureFormat.ARGB32, false);
        Color[] colors = joinedTexture.GetPixels(0, 0, (int)width1, (int)height1);
        resizeTexture.SetPixels(colors);
        joinedTexture = null;
        return resizeTexture;
    }

    /// <summary>
    /// 围墙小样图水平拼贴理墙砖
    /// </summary>
    /// <param name="singleTexture"></param>
    /// <returns></returns>
    Texture2D joinGeQiangTexture(string cubeName, Texture2D singleTexture, float realWidth, float realHeight)
    {
        // This does the same tiling and crop as joinTexture but for a fixed 0.3 × 0.1 face, so no
        // name is parsed. With real sizes of 0.1 × 0.05 the ratios become 3.00 and 2.00, giving 3
        // columns and 2 rows, and the crop equals the whole grid.
        if (singleTexture == null) return null;
        float cubeCollectionWidth = 0.3f;
        float cubeCollectionHeight = 0.1f;
        float cubeCollectionWidth1 = cubeCollectionWidth / realWidth;
        float cubeCollectionHeight1 = cubeCollectionHeight / realHeight;

        string cW = cubeCollectionWidth1.ToString("0.00");
        string cH = cubeCollectionHeight1.ToString("0.00");
        cubeCollectionWidth1 = float.Parse(cW);
        cubeCollectionHeight1 = float.Parse(cH);

        int columns = 0;
        int rows = 0;
        string s11 = cubeCollectionWidth1.ToString();
        string s22 = cubeCollectionHeight1.ToString();
        // A ratio below 1, such as 0.3 / 0.6 = 0.5, still prints with a '.', so it yields one
        // tile.
        if (s11.Contains(".")) // ~9.45  10
            columns = (int)cubeCollectionWidth1 + 1;
        else
            columns = (int)cubeCollectionWidth1;

        if (s22.Contains(".")) // ~9.4 10
            rows = (int)cubeCollectionHeight1 + 1;
        else
            rows = (int)cubeCollectionHeight1;

        int width = singleTexture.width;
        int height = singleTexture.height;
        Texture2D joinedTexture = new Texture2D(width * columns, height * rows, TextureFormat.ARGB32, false);

        Color[] texture1Pixels2 = singleTexture.GetPixels();
        Texture2D[] textures = flipTexture(singleTexture);
        Color[] texture1Pixels = textures[0].GetPixels();
        Color[] texture1Pixels1 = textures[1].GetPixels();
        Color[] texture1Pixels3 = textures[2].GetPixels();

        for (var col = 0; col < rows; col++)
        {
            for (var row = 0; row < columns; row++)
            {
                joinedTexture.SetPixels(row * width, col * height, width, height, texture1Pixels2); // 墙贴高度取小 100%  
            }
        }
        joinedTexture.Apply(false);

 
        // For a ratio of 0.5 the crop keeps half of that single tile's width.
        float width1 = width * cubeCollectionWidth1;
        float height1 = height * cubeCollectionHeight1;
        string sss11 = width1.ToString("0");
        string sss22 = height1.ToString("0");
        width1 = float.Parse(sss11);
        height1 = float.Parse(sss22);

        Texture2D resizeTexture = new Texture2D((int)width1, (int)height1, TextureFormat.ARGB32, false);
        Color[] colors = joinedTexture.GetPixels(0, 0, (int)width1, (int)height1);
        resizeTexture.SetPixels(colors);
        joinedTexture = null;
        return resizeTexture;
    }
}
