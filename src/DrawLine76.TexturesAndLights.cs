/*
 * Tiles a single texture into larger wall and floor textures, keeps lookup tables of per-wall
 * widths and per-floor or per-target texture ids, tilings and sizes, and shows, hides or deletes
 * the light marker objects held in allLightList. Wall cubes are keyed by the integer after the
 * first four characters of their name: setCubeWidth records a width under that key, and
 * joinTexture2 later reads it to decide how many tiles to lay. joinFloorTexture uses flipTexture
 * to get mirrored copies of the tile, so neighbouring tiles meet along matching edges. The
 * remaining methods switch camera components and mode strings between the 2D and 3D views, fall
 * back to 2D after an error, and feed point lists into linePointContainer before the house is
 * redrawn; CreateRoomTemplates writes each wall there as a pair of endpoints.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic; //引用系统内置类库
using System;
using UnityEngine.UI;
using SimpleJSON;
using System.Linq;
using UnityEngine.SceneManagement;

//画线类
public partial class DrawLine76 : MonoBehaviour
{
    /*无缝拼接图片*/
    //cube name yang in width yang in length
    //return one picture
    Texture2D joinTexture2(string cubeName, Texture2D singleTexture, float realWidth, float realHeight)
    {
        if (singleTexture == null)
        {
            return null;
        }
        // The key is the integer after the first four characters of the name, and setCubeWidth
        // must already have stored a width under it, or the indexer fails.
        int xx = int.Parse(cubeName.Substring(4));
        float lineWidth = (float)cubeWidthTable[xx];
        float lineHeigth = 0.1f;
        // a and b are how many tiles cover the wall's width and a fixed height of 0.1; they are
        // rounded to two decimals through a string before use.
        float a = lineWidth / realWidth;
        float b = lineHeigth / realHeight;
        string astr = a.ToString("0.00");
        string bstr = b.ToString("0.00");
        a = float.Parse(astr);
        b = float.Parse(bstr);
        // A wall that is not an exact multiple of the tile size gets one extra tile; for example
        // width 2.5 with realWidth 1 gives a = 2.5, a remainder of 0.5, so x = 3, while height 0.1
        // with realHeight 0.5 gives y = 1.
        int x = (int)(lineWidth % realWidth == 0 ? a : (int)a + 1);
        int y = (int)(lineHeigth % realHeight == 0 ? b : (int)b + 1);
        int singleTextureWidth = singleTexture.width;
        int singleTextureHeigth = singleTexture.height;
        // The result is x by y copies of the source in pixels, so its size grows with the tile
        // count and not with the wall's real size.
        Texture2D join = new Texture2D(singleTextureWidth * x, singleTextureHeigth * y);
        Color[] colorSingleTexture = singleTexture.GetPixels();
        for (int i = 0; i < y; i++)
        {
            for (int j = 0; j < x; j++)
            {
                // Tiles are copied unchanged, column by column and row by row from the bottom-left
                // corner; the source's full pixel array must match one tile.
                join.SetPixels(j * singleTextureWidth, i * singleTextureHeigth, singleTextureWidth, singleTextureHeigth, colorSingleTexture);
            }
        }

        // Apply uploads the pixel changes to the GPU; without it the new texture would not show
        // the tiles.
        join.Apply();

        return join;

    }

    Texture2D joinTexture3(Texture2D singleTexture)
    {
        if (singleTexture == null)
        {
            return null;
        }
        // SetPixels with no size copies a whole 256 by 256 block, so the source must hold exactly
        // 256 * 256 pixels for the array to fit.
        Texture2D texture = new Texture2D(256, 256, TextureFormat.ARGB32, false);
        
       Color[] colorArray = singleTexture.GetPixels();
        
        texture.SetPixels(colorArray);
        texture.Apply();
        
        return texture;
    }

    //地砖无缝拼接图片
    Texture2D joinFloorTexture(float floor_width, float floor_height, Texture2D singleTexture, float realWidth, float realHeight)
    {
        if (singleTexture == null)
        {
            return null;
        }
        // Same tile count as joinTexture2, but computed from a floor area supplied by the caller.
        float a = floor_width / realWidth;
        float b = floor_height / realHeight;

        string astr = a.ToString("0.00");
        string bstr = b.ToString("0.00");
        a = float.Parse(astr);
        b = float.Parse(bstr);

        int x = 0;
        int y = 0;
        string astr2 = a.ToString();
        string bstr2 = b.ToString();
        // After rounding, a whole number such as 3.00 prints as "3" with no decimal point and
        // keeps 3 tiles, while 3.2 prints as "3.2" and is raised to 4.
        if (astr2.Contains("."))
        {
            x = (int)a + 1;
        }
        else
        {
            x = (int)a;
        }
        if (bstr2.Contains("."))
        {
            y = (int)b + 1;
        }
        else
        {
            y = (int)b;
        }

        int singleTextureWidth = singleTexture.width;
        int singleTextureHeigth = singleTexture.height;
        // The texture is set to Repeat wrapping and bilinear, anisotropic filtering, so it can
        // tile again on the floor surface.
        Texture2D join = new Texture2D(singleTextureWidth * x, singleTextureHeigth * y, TextureFormat.ARGB32, false);
        join.filterMode = FilterMode.Bilinear;
        join.wrapMode = TextureWrapMode.Repeat;
        join.anisoLevel = 9;
        Color[] colorSingleTexture = singleTexture.GetPixels();
        // Index 0 is the horizontal mirror, 1 the vertical flip and 2 both flips, which is the
        // same as a 180 degree rotation.
        Texture2D[] flipTextures = flipTexture(singleTexture);
        Color[] colorSingleTexturePlus1 = flipTextures[0].GetPixels();
        Color[] colorSingleTexturePlus2 = flipTextures[1].GetPixels();
        Color[] colorSingleTexturePlus3 = flipTextures[2].GetPixels();
        // Tiles alternate in a checkerboard of mirrors: even row and even column use the original,
        // even row and odd column the horizontal mirror, odd row and even column the vertical
        // flip, and odd row and odd column the double flip, so every shared edge joins two
        // mirrored copies of the same pixels.
        for (int i = 0; i < y; i++)
        {
            if (i % 2 == 0)
            {
                for (int j = 0; j < x; j++)
                {
                    if (j % 2 == 0)
                    {
                        join.SetPixels(j * singleTextureWidth, i * singleTextureHeigth, singleTextureWidth, singleTextureHeigth, colorSingleTexture);
                    }
                    else
                    {
                        join.SetPixels(j * singleTextureWidth, i * singleTextureHeigth, singleTextureWidth, singleTextureHeigth, colorSingleTexturePlus1);
                    }
                }
            }
            else
            {
                for (int j = 0; j < x; j++)
                {
                    if (j % 2 == 0)
                    {
                        join.SetPixels(j * singleTextureWidth, i * singleTextureHeigth, singleTextureWidth, singleTextureHeigth, colorSingleTexturePlus2);
                    }
                    else
                    {
                        join.SetPixels(j * singleTextureWidth, i * singleTextureHeigth, singleTextureWidth, singleTextureHeigth, colorSingleTexturePlus3);
                    }
                }
            }

        }

        join.Apply();

        return join;

    }

    //设置每个板宽度
    void setCubeWidth(string cubeName, Vector3 p1, Vector3 p2, Vector3 p3, Vector3 p4)
    {
        // The wall width is the shorter of the two edge lengths p1 to p2 and p3 to p4.
        float width = 0;
        float m = Vector3.Distance(p1, p2);
        float n = Vector3.Distance(p3, p4);
        if (m > n)
        {
            width = n;
        }
        else
        {
            width = m;
        }
        // Key parsing matches joinTexture2; a name whose text after the first four characters is
        // "12" is stored under 12, and a repeat call overwrites it.
        int xx = int.Parse(cubeName.Substring(4));
        if (cubeWidthTable.ContainsKey(xx))
        {
            cubeWidthTable[xx] = width;
        }
        else
        {
            cubeWidthTable.Add(xx, width);
        }
    }

    //每个地板区域对应一块贴图
    void saveFloorTexture(string floorName, Texture2D texture)
    {
        // Each of the save methods below upserts: a new key is added and an existing key is
        // overwritten, so the latest call wins.
        if (!floorTextureTable.ContainsKey(floorName))
        {
            floorTextureTable.Add(floorName, texture);
        }
        else
        {
            floorTextureTable[floorName] = texture;
        }
    }

    void saveFloorIDTexture(string floorName, int texture_id)
    {
        if (!floorTextureIDTable.ContainsKey(floorName))
        {
            floorTextureIDTable.Add(floorName, texture_id);
        }
        else
        {
            floorTextureIDTable[floorName] = texture_id;
        }

    }

    void saveQbDbTextureIDTable(string targetName, int texture_id)
    {
        if (!QbDbTextureIDTable.ContainsKey(targetName))
        {
            QbDbTextureIDTable.Add(targetName, texture_id);
        }
        else
        {
            QbDbTextureIDTable[targetName] = texture_id;
        }
    }

    void saveQbDbTillingTable(string targetName, float[] a)
    {
        if (!QbDbTillingTable.ContainsKey(targetName))
        {
            QbDbTillingTable.Add(targetName, a);
        }
        else
        {
            QbDbTillingTable[targetName] = a;
        }
    }
    void saveFloorTextureSize(string floorName, float length, float width)
    {
        // Stored as [length, width], both boxed floats.
        ArrayList list = new ArrayList();
        list.Add(length);
        list.Add(width);

        if (!floorTextureSizeTable.ContainsKey(floorName))
        {
            floorTextureSizeTable.Add(floorName, list);
        }
        else
        {
            floorTextureSizeTable[floorName] = list;
        }
    }
    /// <summary>
    /// The three size pairs are stored in the order L2, L3, L1; saveTextureToDataBase reads index 0
    /// as L2 and index 1 as L3, so that order must not change.
    /// </summary>
    void saveCubeTextureSize(string cubeName, float length2, float width2, float length3, float width3, float length1, float width1)
    {
        ArrayList L2 = new ArrayList();
        L2.Add(length2);
        L2.Add(width2);
        ArrayList L3 = new ArrayList();
        L3.Add(length3);
        L3.Add(width3);
        ArrayList L1 = new ArrayList();
        L1.Add(length1);
        L1.Add(width1);
        ArrayList list = new ArrayList();
        list.Add(L2);
        list.Add(L3);
        list.Add(L1);

        if (!cubeTextureSizeTable.ContainsKey(cubeName))
        {
            cubeTextureSizeTable.Add(cubeName, list);
        }
        else
        {
            cubeTextureSizeTable[cubeName] = list;
        }
    }


    void delAllCenterPlaneList()
    {
        for (int i = 0; i < centerPlaneList.Count; i++)
        {
            GameObject obj = (GameObject)centerPlaneList[i];
            Destroy(obj);
        }
        centerPlaneList.Clear();

    }

    IEnumerator releaseResource()
    {
        // Yielding any plain value waits one frame, so the unload and collection run on the next
        // frame, not during the caller's.
        yield return 1;
        Resources.UnloadUnusedAssets();
        GC.Collect();
    }

    //物体绕Y中心自动旋转
    void xuanZhuanJJ(GameObject obj, int direct)
    {
        if (obj == null)
        {
            return;
        }
        // angleY is a shared field; the step scales with frame time and is rounded to the nearest
        // tenth of a degree, so xSpeed 50 at 0.016 s gives 1.6, while steps of about 0.05 or less
        // round to 0 and the object does not turn.
        angleY = xSpeed * 2 * Time.deltaTime;
        angleY = Mathf.Round(angleY * 10) / 10;
        // direct sets the sign of the turn, so 1 and -1 spin in opposite directions about the
        // object's own Y axis.
        obj.transform.Rotate(0, angleY * direct, 0, Space.Self);
    }

    void xuanZhuanJJ2(GameObject obj, int direct)
    {
        if (obj == null)
        {
            return;
        }
        // Unlike xuanZhuanJJ, each call turns by a fixed 10 degrees times direct, whatever the
        // frame time, rebuilt from the current Euler angles.
        obj.transform.rotation = Quaternion.Euler(obj.transform.eulerAngles.x, obj.transform.eulerAngles.y + (10 * direct), obj.transform.eulerAngles.z);

    }

    void manageAllCube(bool b)
    {
        for (int i = 0; i < cubeList.Count; i++)
        {
            GameObject cube = (GameObject)cubeList[i];
            // Each cube is expected to carry a MeshCollider; toggling it enables or disables ray
            // hits and picking on all walls at once.
            cube.GetComponent<MeshCollider>().enabled = b;
        }
    }

    //所有的正方形隐藏
    void hiddenLightSquere()
    {
        // Besides hiding the markers this resets three UI flags; the Light components themselves
        // stay on.
        showJiaJuList = true;
        showDengGuang = false;
        showJiaJuShuXing = false;
        if (allLightList != null)
        {
            for (int j = 0; j < allLightList.Count; j++)
            {
                GameObject floor = (GameObject)allLightList[j];
                if (floor.GetComponent<MeshRenderer>())
                {
                    floor.GetComponent<MeshRenderer>().enabled = false;
                }
                if (floor.GetComponent<SphereCollider>())
                {
                    floor.GetComponent<SphereCollider>().enabled = false;
                }
            }
        }

    }

    //所有的正方形和灯光隐藏
    void hiddenLightSquereAndLight()
    {
        // Unlike hiddenLightSquere this has no null check on allLightList and also switches off
        // every Light.
        for (int j = 0; j < allLightList.Count; j++)
        {
            GameObject floor = (GameObject)allLightList[j];
            if (floor.GetComponent<MeshRenderer>())
            {
                floor.GetComponent<MeshRenderer>().enabled = false;
            }
            if (floor.GetComponent<SphereCollider>())
            {
                floor.GetComponent<SphereCollider>().enabled = false;
            }
            if (floor.GetComponent<Light>())
            {
                floor.GetComponent<Light>().enabled = false;
            }
        }
    }

    //删除默认的灯光
    void deleteDefaultLight()
    {

        for (int i = 0; i < allLightList.Count; i++)
        {
            GameObject obj = (GameObject)allLightList[i];
            // Only objects whose first seven characters read "default" are removed.
            if (obj.name.Substring(0, 7).Equals("default"))
            {
                // Destroy takes effect at the end of the frame, so the object can still be removed
                // from the list right after.
                Destroy(obj);
                allLightList.Remove(obj);
                // Stepping back keeps the element that slid into slot i after the removal from
                // being skipped.
                i--;
            }
        }
    }

    //从大列表里把自己的删除
    void deleteAllLight()
    {

        // The i-- and i++ cancel out, so i stays 0: each pass destroys and removes the first
        // element, and the loop ends once the list is empty.
        for (int i = 0; i < allLightList.Count; i--, i++)
        {
            GameObject obj = (GameObject)allLightList[i];
            Destroy(obj);
            allLightList.Remove(obj);
        }
    }

    //显示正方形
    void showLightSquere()
    {
        // Re-enables the marker renderers and sphere colliders that hiddenLightSquere turned off;
        // Light components are not touched here.
        for (int j = 0; j < allLightList.Count; j++)
        {
            GameObject floor = (GameObject)allLightList[j];
            if (floor.GetComponent<MeshRenderer>())
            {
                floor.GetComponent<MeshRenderer>().enabled = true;
            }
            if (floor.GetComponent<SphereCollider>())
            {
                floor.GetComponent<SphereCollider>().enabled = true;
            }
        }
    }

    //显示正方形和灯光框
    void showLightSquereAndLight()
    {
        // Only Light components are re-enabled; marker renderers and colliders keep their state,
        // so it pairs with showLightSquere to undo hiddenLightSquereAndLight.
        for (int j = 0; j < allLightList.Count; j++)
        {
            GameObject floor = (GameObject)allLightList[j];
            if (floor.GetComponent<Light>())
            {
                floor.GetComponent<Light>().enabled = true;
            }

        }
    }


    public void clearChildrenTieTulist()
    {
        for (int i = 0; i < selectChildrenTieTulistPic.Count; i++)
        {
            Texture2D pic = (Texture2D)selectChildrenTieTulistPic[i];
            // The textures are destroyed before the list is cleared, freeing their memory instead
            // of leaving them for a later unload.
            Destroy(pic);
        }
        selectChildrenTieTulistPic.Clear();
    }


    void WindowContain(int windowID)
    {
        // IMGUI window callback: rectangles are given in a 240-wide layout and passed through
        // ToolsDraw.getRealRect before drawing.
        GUI.Label(ToolsDraw.getRealRect(new Rect(0, 30, 240, 20)), msg, centerStyle);
        if (GUI.Button(ToolsDraw.getRealRect(new Rect(70, 70, 100, 40)), "关 闭", centerStyle))
        {
            // Closing also empties msg, so the next window does not show a stale message.
            WindowSwitch = false;
            msg = string.Empty;
        }
    }

    //异常窗口
    void alertExceptionInfo(int windowID)
    {
        GUI.Label(ToolsDraw.getRealRect(new Rect(0, 30, 240, 20)), msg, centerStyle);
        if (GUI.Button(ToolsDraw.getRealRect(new Rect(70, 70, 100, 40)), "关 闭", centerStyle))
        {
            // Only the switch is reset here; msg keeps its text until dealExceptionNow or
            // WindowContain clears it.
            exceptionWindowSwitch = false;
        }
    }

    //添加地址窗口
    void doAddressWindow(int windowID)
    {
    }

    //等待窗口
    void doWaitWindow(int windowID)
    {
    }

    void doWaitUpdateWindow(int windowID)
    {
        GUI.Label(ToolsDraw.getRealRect(new Rect(0, 40, 240, 20)), "加载中，请稍后......", centerStyle);
    }

    /*此方法是将字符串str解析成点线图集合*/
    private List<Vector3> makeList(string str)
    {
        List<Vector3> list = new List<Vector3>();
        // Points are separated by '|' and coordinates by ','; the last segment is skipped, so
        // input must end with '|', as in "1,0,2|3,0,4|", which yields two points.
        string[] pointArray = str.Split('|');


        for (int i = 0; i < pointArray.Length - 1; i++)
        {
            string[] point = pointArray[i].Split(',');
            // Each segment needs at least three parts; a coordinate that fails to parse becomes 0
            // through StrToFloat.
            Vector3 p1 = new Vector3(StrToFloat(point[0]), StrToFloat(point[1]), StrToFloat(point[2]));
            list.Add(p1);
        }
        return list;
    }

    void makeNew3D()
    {
        print("New 3D ");
        menuType = "customer";
        Cursor.visible = true;
        currentCurrsor = null;
        defaultTexture = defaultTexture3D;
        //如果按了新3D的时候由2D转为3D
        Camera.main.GetComponent<Camera2D>().enabled = false;
        Camera.main.GetComponent<Camera3D2>().enabled = true;
        Camera.main.GetComponent<Camera3D2>().Init();
        operateMode = string.Empty;
        operationMode = operateMode;
        LineWidth = 0.2f;
        // StartCoroutine runs draw3DHouse up to its first yield before showModel and cameraMode
        // are set to "3D" below.
        StartCoroutine(draw3DHouse(linePointContainer));
        showModel = "3D";
        cameraMode = showModel;
    }

    //按了新2D按钮
    public void makeNew2D()
    {
        Cursor.visible = true;
        currentCurrsor = null;
        showModel = "2D";
        operateMode = string.Empty;
        cameraMode = showModel;
        operationMode = operateMode;
        defaultTexture = defaultTexture2D;
        Camera.main.GetComponent<Camera2D>().enabled = true;
        Camera.main.GetComponent<Camera3D2>().enabled = false;
        // The 2D view draws walls with a height of 0.1 before redrawing from linePointContainer.
        wallHeight = 0.1f;
        drawNew2DHouse(linePointContainer, null);
        Switch2D();
    }

    /// <summary>
    /// Returns 0 for null or for any value whose text float.Parse rejects, so "abc" gives 0 and
    /// "2.5" gives 2.5; parsing follows the current culture.
    /// </summary>
    public float StrToFloat(object FloatString)
    {
        if (FloatString == null)
            return 0;
        try
        {
            float result = float.Parse(FloatString.ToString());
            return result;
        }
        catch
        {
            return 0;
        }
    }


    //清理用户的家居列表
    void clearUserJiaJuList()
    {
    }
    IEnumerator Wait(float seconds)
    {
        yield return new WaitForSeconds(seconds);

    }

    void hideShowModel(bool flag)
    {
    }

    //把贴图保存至服务器
    void saveTextureToDataBase(int yangbanjian_id)
    {
        // Every key in texturesTable must also be in cubeTextureSizeTable, or sizelist is null and
        // the casts below fail.
        foreach (DictionaryEntry entry in texturesTable)
        {
            string cubeName = (string)entry.Key;
            ArrayList sizelist = (ArrayList)cubeTextureSizeTable[cubeName];
            ArrayList L2 = (ArrayList)sizelist[0];
            // The unboxing casts work because saveCubeTextureSize stores the sizes as floats.
            float length2 = (float)L2[0];
            float width2 = (float)L2[1];
            ArrayList L3 = (ArrayList)sizelist[1];
            float length3 = (float)L3[0];
            float width3 = (float)L3[1];

            Texture2D[] ts = (Texture2D[])entry.Value;

            for (int i = 0; i < ts.Length; i++)
            {
            }
        }
    }

    //根据相交的线找到交点
    int checkInLine(Vector3 p, int k)
    {
        int result = 0;
        // Returns 1 when p equals either endpoint of line k and 0 otherwise; Vector3 == in Unity
        // compares approximately, so nearly equal points also count.
        ArrayList next_point_plus = (ArrayList)lineList[k];
        Vector3 next_point_p1 = (Vector3)next_point_plus[0];
        Vector3 next_point_p2 = (Vector3)next_point_plus[1];
        if (p == next_point_p1 || p == next_point_p2)
        {
            result = 1;
        }
        return result;
    }

    void showWaiting()
    {
        showWaitWindow = true;
    }

    void hideWaiting()
    {
        showWaitWindow = false;
    }

    //点清空按钮开始画图
    void beginNew2d()
    {
        showModel = "2D";
        currentFocusObject = string.Empty;
        defaultTexture = defaultTexture2D;
        Camera.main.GetComponent<Camera2D>().enabled = true;
        Camera.main.GetComponent<Camera3D2>().enabled = false;
        wallHeight = 0.1f;
        // Unlike makeNew2D this does not redraw from the existing points; it resets focus and the
        // camera, then delAllData removes the drawing data.
        delAllData();
    }


    public static Texture2D[] flipTexture(Texture2D texture)
    {
        // The source is read pixel by pixel with GetPixel, so it must be readable; each output is
        // a new texture the caller owns.
        Texture2D[] flipTextures = new Texture2D[3];
        int textureHeight = texture.height;
        int textureWidth = texture.width;
        Texture2D flippedTexture1 = new Texture2D(textureWidth, textureHeight);
        for (int h = 0; h < textureHeight; h++)
        {
            for (int w = 0; w < textureWidth; w++)
            {
                Color newColor = texture.GetPixel(w, h);
                flippedTexture1.SetPixel((textureWidth - w - 1), h, newColor);
            }
        }
        flippedTexture1.Apply();
        flipTextures[0] = flippedTexture1;
        Texture2D flippedTexture2 = new Texture2D(textureWidth, textureHeight);
        for (int h = 0; h < textureHeight; h++)
        {
            for (int w = 0; w < textureWidth; w++)
            {
                Color newColor = texture.GetPixel(w, h);
                flippedTexture2.SetPixel(w, (textureHeight - h - 1), newColor);
            }
        }
        flippedTexture2.Apply();
        flipTextures[1] = flippedTexture2;
        Texture2D flippedTexture3 = new Texture2D(textureWidth, textureHeight);
        for (int h = 0; h < textureHeight; h++)
        {
            for (int w = 0; w < textureWidth; w++)
            {
                // The third copy mirrors the vertically flipped copy horizontally, which gives
                // both flips at once.
                Color newColor = flippedTexture2.GetPixel(w, h);
                flippedTexture3.SetPixel((textureWidth - w - 1), h, newColor);
            }
        }
        flippedTexture3.Apply();
        flipTextures[2] = flippedTexture3;
        return flipTextures;
    }

    public static Texture2D[] flipTexture2()
    {
        Texture2D[] flipTextures = new Texture2D[3];
        // Loads the "test" texture from a Resources folder and builds the same three flips as
        // flipTexture.
        Texture2D texture = Resources.Load("test") as Texture2D;
        int textureHeight = texture.height;
        int textureWidth = texture.width;
        Texture2D flippedTexture1 = new Texture2D(textureWidth, textureHeight);
        for (int h = 0; h < textureHeight; h++)
        {
            for (int w = 0; w < textureWidth; w++)
            {
                Color newColor = texture.GetPixel(w, h);
                flippedTexture1.SetPixel((textureWidth - w - 1), h, newColor);
            }
        }
        flippedTexture1.Apply();
        flipTextures[0] = flippedTexture1;

        Texture2D flippedTexture2 = new Texture2D(textureWidth, textureHeight);
        for (int h = 0; h < textureHeight; h++)
        {
            for (int w = 0; w < textureWidth; w++)
            {
                Color newColor = texture.GetPixel(w, h);
                flippedTexture2.SetPixel(w, (textureHeight - h - 1), newColor);
            }
        }
        flippedTexture2.Apply();
        flipTextures[1] = flippedTexture2;

        Texture2D flippedTexture3 = new Texture2D(textureWidth, textureHeight);
        for (int h = 0; h < textureHeight; h++)
        {
            for (int w = 0; w < textureWidth; w++)
            {
                Color newColor = flippedTexture2.GetPixel(w, h);
                flippedTexture3.SetPixel((textureWidth - w - 1), h, newColor);
            }
        }
        flippedTexture3.Apply();
        flipTextures[2] = flippedTexture3;
        // GUI.DrawTexture draws only during an OnGUI pass, so this method must be called from one
        // to show the source beside its horizontal mirror.
        GUI.DrawTexture(new Rect(10, 100, 256, 256), texture);
        GUI.DrawTexture(new Rect(10 + 256, 100, 256, 256), flipTextures[0]);
        return flipTextures;

    }

    public void resetCamera3DFixed()
    {
        Vector3 position = new Vector3(25.904f, 8.78f, 15.223f);
        Camera.main.transform.rotation=Quaternion.Euler(48.009f, 0.6895f, 0);
        Camera.main.transform.position = position;
    }

    public void clearQiangXianList()
    {
        for (int i = 0; i < qiangXianList.Count; i++)
        {
            GameObject obj = (GameObject)qiangXianList[i];
            Destroy(obj);
        }
        qiangXianList.Clear();
    }

    public void addToLightColorTable(string name, Color c)
    {
        // Hashtable upsert by light name: a new name is added, an existing one is overwritten.
        if (lightColorTable.Contains(name))
        {
            lightColorTable[name] = c;
        }
        else
        {
            lightColorTable.Add(name, c);
        }
    }

    public Color getFromLightColorTable(string name)
    {
        if (lightColorTable.Contains(name))
        {
            return (Color)lightColorTable[name];
        }
        else
        {
            // Lights with no stored color fall back to white.
            return Color.white;
        }
    }

    public void addDuanLineList(int num)
    {
        int flag = 0;
        // Linear scan so that geDuanLineList holds each number at most once; adding a number
        // already present does nothing.
        for (int i = 0; i < geDuanLineList.Count; i++)
        {
            int index = (int)geDuanLineList[i];
            if (index == num)
            {
                flag = 1;
                break;
            }
        }
        if (flag == 0)
        {
            geDuanLineList.Add(num);
        }
    }

    public void dealException()
    {
        currentFocusObject = string.Empty;
        // dealExceptionNow clears exceptionWindowSwitch and msg, so they must be set again after
        // it for the alert window to show this message.
        dealExceptionNow();
        Cursor.visible = true;
        currentCurrsor = null;
        exceptionWindowSwitch = true;
        msg = "an error occurred, please try again";
    }

    public void dealExceptionNow()
    {
        // Only a 3D view is switched back to 2D; in 2D this only closes the alert and clears the
        // message.
        if (showModel.Equals("3D"))
        {
            showWaitUpdateWindow = false;
            showModel = "2D";
            cameraMode = showModel;
            currentFocusObject = string.Empty;
            wallHeight = 0.1f;
            defaultTexture = defaultTexture2D;
            Camera.main.GetComponent<Camera2D>().enabled = true;
            Camera.main.GetComponent<Camera3D2>().enabled = false;
        }
        exceptionWindowSwitch = false;
        msg = string.Empty;
    }

    public void clearAlreadyDownLoadPic()
    {
        for (int i = 0; i < alreadyDownLoadPic.Count; i++)
        {
            Texture2D pic = (Texture2D)alreadyDownLoadPic[i];
            Destroy(pic);
        }
        alreadyDownLoadPic.Clear();
    }

    public void ShowDeleteAllWallsPopup()
    {
        // The overload with no argument always shows the popup; the bool overload can also hide
        // it.
        clearAllWallsPopup.SetActive(true);
    }

    public void ShowDeleteAllWallsPopup(bool state)
    {
        clearAllWallsPopup.SetActive(state);
        print("state ");
    }

    public List<Vector3> SavePoints()
    {
        // savedPointList is a shared field cleared and refilled on each call, and the same
        // instance is returned, so a list from an earlier call changes when this is called again.
        savedPointList.Clear();
        foreach (Vector3 point in linePointContainer)
        {
            savedPointList.Add(point);
        }

        return savedPointList;
    }

    public void LoadPoints(List<Vector3> list)
    {
        print("loading  " + savedPointList.Count);
        // Points are appended to linePointContainer, not replacing it, and the 2D house is redrawn
        // only when the list is not empty.
        if (list.Count > 0)
        {
            foreach (Vector3 point in list)
            {
                linePointContainer.Add(point);
            }
            drawNew2DHouse(linePointContainer, null);
        }
    }

    public void LoadOldPillarPositions(List<Vector3> list)
    {
        // The list is cleared, then one pillarPosPrefab instance is created and recorded per
        // point.
        AllCreatedOldPillars.Clear();
        if (list.Count > 0)
        {
            foreach (Vector3 point in list)
            {
                GameObject objectRef = (GameObject)Instantiate(pillarPosPrefab, point, Quaternion.identity);
                AllCreatedOldPillars.Add(objectRef);
            }
        }
    }

    public void CreateRoomTemplates(Vector3 incomingMousePos)
    {
        // Half the wall thickness, multiplied by 1000 to match the predefined room sizes; with
        // LineWidth 0.2 it is 100.
        var tw = LineWidth / 2 * 1000;
        print("thick " + tw);
        var width = mousePointer.guiCamera.GetComponent<selectedRoomPannel>().predifinedLengthInmm;
        var breadth = mousePointer.guiCamera.GetComponent<selectedRoomPannel>().predifinedWidthInmm;

        var defaultVector = incomingMousePos;


        // Sizes are scaled by 0.004 into world units, so width 3000 with tw 100 gives an x offset
        // of (3000 + 100) * 0.004 = 12.4, and breadth 2000 gives a z offset of 8.4.
        var secondPoint = new Vector3(defaultVector.x + ((width + tw) * 0.004f), defaultVector.y, defaultVector.z);
        var thirdPoint = new Vector3(secondPoint.x, secondPoint.y, secondPoint.z + ((breadth + tw) * 0.004f));
        var fourthPoint = new Vector3(thirdPoint.x - ((width + tw) * 0.004f), thirdPoint.y, thirdPoint.z);

        List<Vector3> pointsContainer = new List<Vector3>();

        print("defaultVector " + defaultVector);
        print("secondPoint " + secondPoint);
        print("thirdPoint " + thirdPoint);
        print("fourthpoint " + fourthPoint);

        // The rectangle goes +x, +z, then -x, and each wall is added as a pair of endpoints, so
        // eight entries give four walls with the last one closing back on the start.
        pointsContainer.Add(defaultVector);
        pointsContainer.Add(secondPoint);
        pointsContainer.Add(secondPoint);
        pointsContainer.Add(thirdPoint);
        pointsContainer.Add(thirdPoint);
        pointsContainer.Add(fourthPoint);
        pointsContainer.Add(fourthPoint);
        pointsContainer.Add(defaultVector);




        LoadPoints(pointsContainer);
        // Runs after LoadPoints has drawn the walls, so cubeList holds the new cubes before the
        // endpoint refresh.
        RefreshWallsforPillars();

    }

    private void RefreshWallsforPillars()
    {
        // With no wall cubes there is nothing to refresh.
        if (cubeList.Count < 1)
        {
            return;
        }
        foreach (GameObject obj in cubeList)
        {
            currentCubeObj = obj;
            oldPosition = currentCubeObj.transform.position;
            ScreenSpace = Camera.main.WorldToScreenPoint(oldPosition);
            // offset is the position minus itself, so it is zero and curPosition below equals
            // oldPosition.
            offset = currentCubeObj.transform.position - currentCubeObj.transform.position;

            // The cube's name gives its index into lineList, as in setCubeWidth, and lineList
            // holds that wall's two endpoints.
            int num = int.Parse(obj.name.Substring(4));
            ArrayList list = (ArrayList)lineList[num];
            sphere_p1 = (Vector3)list[0];
            sphere_p2 = (Vector3)list[1];

            num1 = findIndexFromDianList(sphere_p1);
            num2 = findIndexFromDianList(sphere_p2);
            sphere1 = (GameObject)dianObjectList[num1];
            sphere2 = (GameObject)dianObjectList[num2];

            last_sphere_p1 = Vector3.zero;
            last_sphere_p2 = Vector3.zero;


            Vector3 curScreenSpace = new Vector3(Input.mousePosition.x, Input.mousePosition.y, ScreenSpace.z);
            Vector3 curPosition = currentCubeObj.transform.position + offset;

            // Because offset is zero, dx and dz are 0, so the endpoint spheres are placed at the
            // wall ends raised by 0.1 and the stored points keep their x and z.
            float dx = curPosition.x - oldPosition.x;

            float dz = curPosition.z - oldPosition.z;

            Vector3 disSphere1p1 = new Vector3(sphere_p1.x + dx, sphere_p1.y + 0.1f, sphere_p1.z + dz);

            Vector3 disSphere1p2 = new Vector3(sphere_p2.x + dx, sphere_p2.y + 0.1f, sphere_p2.z + dz);

            sphere1.transform.position = disSphere1p1;
            sphere2.transform.position = disSphere1p2;

            disSphere1p1.y = 0;
            disSphere1p2.y = 0;

            // last_sphere_p1 and last_sphere_p2 were set to zero above, so the first branch always
            // runs here and the stored endpoint is replaced by its copy with y set to 0.
            if (last_sphere_p1 == Vector3.zero)
            {
                changeDianList(sphere_p1, disSphere1p1);
                changeLinePointContainer(sphere_p1, disSphere1p1);
            }
            else
            {
                changeDianList(last_sphere_p1, disSphere1p1);
                changeLinePointContainer(last_sphere_p1, disSphere1p1);
            }

            if (last_sphere_p2 == Vector3.zero)
            {
                changeDianList(sphere_p2, disSphere1p2);
                changeLinePointContainer(sphere_p2, disSphere1p2);
            }
            else
            {
                changeDianList(last_sphere_p2, disSphere1p2);
                changeLinePointContainer(last_sphere_p2, disSphere1p2);
            }

            last_sphere_p1 = disSphere1p1;
            last_sphere_p2 = disSphere1p2;

            // moveHousePoint is called once per cube, after that cube's endpoints have been
            // updated in linePointContainer.
            moveHousePoint(linePointContainer);
        }
    }
}
