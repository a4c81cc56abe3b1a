/*
 * Static helpers for a Unity scene that works mostly on the XZ ground plane: angle and
 * side-of-vector math, name and tag searches over transform hierarchies, scale helpers that
 * multiply by 1.0, point-in-loop and point-on-segment tests, and builders that spawn thin cubes or
 * a loaded prefab along the sides of four-corner outlines. The builders close each point loop by
 * repeating its first point and test each side's midpoint with isInHuiLu2. They then size each
 * object by the side's length and turn it using angle_360 and AngleDir. getFloorPoint instead
 * offsets each edge midpoint with getTwoPointForWeb and picks the long axis with cubeDirection,
 * which in turn relies on Angle.
 */
using System;
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// All members are static, so callers use the type directly; deriving from MonoBehaviour gives
/// makeShiGaoXian the inherited Instantiate.
/// </summary>
public class ToolsDraw :MonoBehaviour {

    public static Shader standardSpecShader;
    //服务器ip地址
    static string serverUrl = "http://127.0.0.1:8080/synemex/";

    //加密使用的Key
    static string key5 = "YOUR_ENCRYPTION_KEY";

    //分辨率缩放标准值
    private static float standardWidth = 929.0f;
    private static float standardHeight = 697.0f;


    //记录数据库名称
    private static string dbKEY = string.Empty;

    

    //用作判断是否可以移动相机
    public static bool canMove = true;


    #region 数学和角度方面的工具
    /// <summary> 
    ///  判断是不是数字
    /// </summary> 
    /// <param name="str">输入字符串</param> 
    /// <returns></returns> 
    public static bool IsNumeric(string str) {
        // Accepts an optional leading minus, at least one digit, an optional dot, then more
        // digits: "-12.5", "7" and "3." match, while ".5", "+3", "1e5" and an empty string do not.
        // A null str makes IsMatch throw ArgumentNullException.
        System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex("^[-]?\\d+[.]?\\d*$");
        return regex.IsMatch(str);
    }


    public static void releaseResource()
    {
        // Unity assets with no remaining references are unloaded first, then a full managed
        // collection runs, so call this after dropping references to scene objects.
        Resources.UnloadUnusedAssets();
        GC.Collect();
    }


    /// <summary>
    /// 判断鼠标左键点下的点是否处于无UI区域
    /// </summary>
    /// <returns><c>true</c>, if in area was ised, <c>false</c> otherwise.</returns>
    /// <param name="p">P.</param>
    public static bool isInArea(Vector3 p)
    {
        // The answer comes only from the static flag mousePointer.touchingGuiBool, so every p
        // gives the same result; true means the pointer is not over the GUI.
        if (mousePointer.touchingGuiBool == false) {
            return true;
        }
        return false;
    }

    public static bool isInRightArea(Vector3 p)
    {
        // Exact inverse of isInArea: true while mousePointer.touchingGuiBool is true.
        if (mousePointer.touchingGuiBool == true) {
            return true;
        }
        return false;
    }

    //分类那个交互界面 1:右1:3:29
    public static bool isInRightAreaFenLei(Vector3 p)
    {
        // Tests against a fixed band: x above 759 and y strictly between 30 and 609, each passed
        // through the 1.0 scale helpers and so unchanged. For example (800, 300) is inside, while
        // (800, 620) and (700, 300) are not; z is ignored.
        if (p.x > getRealWidth(759) && p.y < getRealHeight(609) && p.y > getRealHeight(30)) {
            return true;
        }
        return false;
    }
    
    //返回这两个方向的夹角
    public static float AngleDir(Vector3 fwd, Vector3 targetDir, Vector3 up){
        // The sign of (fwd × targetDir)·up tells which side of fwd targetDir lies on, so the
        // result is only 1 or -1. Example: fwd (1,0,0), targetDir (0,0,1), up (0,1,0) gives cross
        // (0,-1,0), dot -1, result -1. Parallel or opposite vectors give dot 0 and return 1.
        Vector3 perp = Vector3.Cross(fwd, targetDir);
        float dir = Vector3.Dot(perp, up);

        if (dir > 0.0f) {
            return 1.0f;
        } else if (dir < 0.0f) {
            return -1.0f;
        } else {
            return 1.0f;
        }
    }

    public static float angle_360(Vector3 from_, Vector3 to_){
        // Turns Vector3.Angle's 0–180 result into 0–360 using only the z of the cross product.
        // When z is zero or negative it returns 360 minus the angle, so identical directions give
        // 360, not 0. Two vectors in the XZ plane always have cross z 0 and always get 360 minus
        // their unsigned angle.
        Vector3 v3 = Vector3.Cross(from_, to_);
        if(v3.z > 0)
            return Vector3.Angle(from_, to_);
        else
            return 360 - Vector3.Angle(from_, to_);
    }

    /**
     * 判断墙体方向是沿着 左右 还是 前后 方向     
     * 沿着左右方向 返回true 否则 返回 false
     */
    /// <summary>
    ///  判断两点在左右方向还是前后方向 左右方向返回true 前后方向返回 false
    /// </summary>
    /// <returns><c>true</c>, if direction was cubed, <c>false</c> otherwise.</returns>
    /// <param name="p1">P1.</param>
    /// <param name="p2">P2.</param>
    public static bool cubeDirection(Vector3 p1, Vector3 p2){
        // p3 lies 10 units along +x from p1, so Angle returns the bearing of p1→p2 from the +x
        // axis in the XZ plane, 0 to 360.
        Vector3 p3 = new Vector3(p1.x + 10, p1.y, p1.z);
        double angle = Angle(p1.x, p1.z, p3.x, p3.z, p2.x, p2.z);
        double angle2 = 0;
        // Folds the bearing into 0–180 so only the line matters, not its sense: 300 becomes 60.
        if (angle > 180) {
            angle2 = Math.Abs(360 - angle);
        } else {
            angle2 = angle;
        }

        // True when p1→p2 runs nearer the z axis than the x axis. Example: p1 (0,0,0), p2 (1,0,5)
        // gives about 78.7 degrees, true; p2 (5,0,1) gives about 11.3, false. Coincident points
        // give angle 0, false.
        if (angle2 >= 45 && angle2 <= 135) {
            return true;
        } else {
            return false;
        }
    }

    /// <summary>
    /// 计算三点的角度 返回起始点可以获得最大角度值的角度
    /// </summary>
    /// <returns><c>true</c>, if smallest angle was maxed, <c>false</c> otherwise.</returns>
    /// <param name="p1">P1.</param>
    /// <param name="p2">P2.</param>
    /// <param name="p3">P3.</param>
    public static double Angle(float x1, float y1, float x2, float y2, float x3, float y3) {
        double x, y, angle;
        // Vectors from the first point to the other two; c is their dot product and d2 the product
        // of their lengths, so c/d2 is the cosine of the angle at the first point.
        double dx1 = x2 - x1; 
        double dy1 = y2 - y1; 
        double dx2 = x3 - x1; 
        double dy2 = y3 - y1; 
        double c = (dx1 * dx2 + dy1 * dy2); 
        double d2 = Math.Sqrt((dx1 * dx1 + dy1 * dy1) * (dx2 * dx2 + dy2 * dy2));

        // A zero-length vector makes d2 zero; returning 0 avoids the division.
        if(d2 == 0)
        {
            angle = 0;
        }else
        {
            x = c / d2; 
            y = Math.Acos(x); 
            // Acos covers only 0–180, so the sign of the second vector's y picks the other
            // half-circle. This is a full bearing only when the first vector points along the
            // positive first axis, as in cubeDirection: first (10,0), second (0,-3) gives acos 90,
            // then 270.
            if (dy2 >= 0)
            {
                angle = 180 * (y / 3.141592653589793);
            }
            else
            {
                angle = 360 - 180 * (y / 3.141592653589793);
            }
        }
        return angle;
    }
    #endregion
    #region  获取需要被查询的部件
    /// <summary>
    /// 根据名称查询Transfom下 特定的子项
    /// </summary>
    /// <param name="parent"></param>
    /// <param name="name"></param>
    /// <returns></returns>
    public static Transform FindTransform(Transform parent, string name)
    {
        // GetComponentsInChildren also returns the parent itself, so this check only skips
        // building the array when the root already matches.
        if (parent.name == name)
        {
            return parent;
        }
        // Passing true includes inactive objects; the first match in the returned order wins, so
        // with duplicate names only one is found, and null comes back when none match.
        Transform[] trans = parent.transform.GetComponentsInChildren<Transform>(true);
        foreach (Transform item in trans)
        {
            if (item.name == name)
            {
                return item;
            }
        }
        return null;
    }


    public static ArrayList FindChangeTransform(Transform parent, string name)
    {
        // Collects every Transform, the parent and inactive ones included, whose name contains
        // name as a case-sensitive substring; an empty name matches all of them. No match gives an
        // empty list, not null.
        ArrayList items = new ArrayList();
        Transform[] trans = parent.transform.GetComponentsInChildren<Transform>(true);
        foreach (Transform item in trans)
        {
            if (item.name.Contains(name))
            {
                items.Add(item);
            }
        }
        return items;
    }


    /// <summary>
    /// 根据tag,查询子节点中有此tag的节点名字组成的集合
    /// </summary>
    /// <param name="parent"></param>
    /// <param name="target_tag"></param>
    /// <returns></returns>
    public static ArrayList FindChildrenNameByTag(Transform parent, string target_tag)
    {
        // Names are stored, so two matching children with the same name appear twice and can't be
        // told apart. The parent is tested too, and the tag comparison is case-sensitive.
        ArrayList arr_models = new ArrayList();
        Transform[] trans = parent.transform.GetComponentsInChildren<Transform>(true);
        foreach(Transform item in trans)
        {
            if(item.tag.Equals(target_tag))
            {
                arr_models.Add(item.name);
            }
        }
        return arr_models;
    }

    /**
     * 根据tag,查询子节点中有此tag的节点存到集合里返回
     */ 
    public static ArrayList FindChildrenModelByTag(Transform parent, string target_tag)
    {
        // Same walk as FindChildrenNameByTag, but it keeps the GameObjects, so each match stays
        // reachable even when names repeat.
        ArrayList arr_models = new ArrayList();
        Transform[] trans = parent.transform.GetComponentsInChildren<Transform>(true);
        foreach (Transform item in trans)
        {
            if (item.tag.Equals(target_tag))
            {
                arr_models.Add(item.gameObject);
            }
        }
        return arr_models;
    }
    #endregion

    #region  分辨率调整适配
    /// <summary>
    /// 缩放 这里默认根据宽来 计算
    /// </summary>
    /// <returns>The real width.</returns>
    /// <param name="width">Width.</param>
    public static int getRealWidth(int num)
    {
        // The factor is fixed at 1.0, so the cast gives num back: 759 stays 759. The int→float→int
        // round trip is exact for magnitudes up to 16,777,216; the other int helpers below behave
        // the same.
        float scaleWidth = 1.0f;
        int temp = (int)(num * scaleWidth);
        return temp;
    }

    public static int getRealFont(int num)
    {
        float scaleWidth = 1.0f;
        int temp = (int)(num * scaleWidth);
        return temp;
    }

    /// <summary>
    /// 缩放 这里默认根据宽来 计算
    /// </summary>
    /// <returns>The real width.</returns>
    /// <param name="width">Width.</param>
    public static int getRealWidthForImg(int num)
    {
        float scaleWidth = 1.0f;
        int temp = (int)(num * scaleWidth);
        return temp;
    }

    /// <summary>
    /// Float variant: num comes back as a float with no truncation.
    /// </summary>
    public static float getRealWidthFloat(int num){
        float scaleWidth = 1.0f;
        float temp = num * scaleWidth;
        return temp;
    }

    /// <summary>
    /// 缩放 这里默认根据高来 计算
    /// </summary>
    /// <returns>The real width.</returns>
    /// <param name="width">Width.</param>
    public static int getRealHeight(int num)
    {
        float scaleWidth = 1.0f;
        int temp = (int)(num * scaleWidth);
        return temp;
    }

    /// <summary>
    /// 缩放 这里默认根据高来 计算
    /// </summary>
    /// <returns>The real width.</returns>
    /// <param name="width">Width.</param>
    public static int getRealHeightForImg(int num)
    {
        float scaleWidth = 1.0f;
        int temp = (int)(num * scaleWidth);
        return temp;
    }

    public static float getRealHeightFloat(int num){
        float scaleWidth = 1.0f;
        float temp = num * scaleWidth;
        return temp;
    }

    /// <summary>
    /// 当前缩放系数下 取得图片的适当大小
    /// </summary>
    /// <returns>The real rect offset.</returns>
    /// <param name="picName">Picture name.</param>
    public static string getRealPicName(string picName)
    {
        // picName is returned as is; no size-specific name is chosen.
        string temp = picName;
        return temp;
    }


    /**
     *   根据rect 转成实际运行界面分辨率(只适应于nguiView因为nguiView的界面是等比例分配的)  */
    public static Rect getRealRect(Rect rect)
    {
        // Rect is a struct, so the caller gets a copy with the same values.
        return rect;
    }

    public static Rect getRealRectWebGL(Rect rect)
    {
        return rect;
    }

    /// <summary>
    /// 比getRealRec多做一层判断 用于区别web平台与win平台
    /// </summary>
    /// <returns>The real rect offset.</returns>
    /// <param name="rect">Rect.</param>
    public static RectOffset getRealRectOffset(RectOffset rect)
    {
        // RectOffset is a class, so this hands back the very same object; changes through the
        // result also change the argument.
        return rect;
    }

    #endregion

    /// <summary>
    /// 射线是否碰到线段
    /// </summary>
    /// <returns><c>true</c>, if in segment was ised, <c>false</c> otherwise.</returns>
    /// <param name="point">Point.</param>
    /// <param name="pointA">Point a.</param>
    /// <param name="pointB">Point b.</param>
    public static bool isInSegment(Vector3 point, Vector3 pointA,Vector3 pointB){
        // Only x and z are read: the test works on the ground-plane projection and ignores height.
        double x = point.x;
        double y = point.z;

        double x1 = pointA.x;
        double y1 = pointA.z;

        double x2 = pointB.x;
        double y2 = pointB.z;

        // First a bounding-box test: the point must lie between A and B on both axes, with the
        // bounds inclusive.
        if((x <= x1 && x >= x2) || (x <= x2 && x >= x1)){
            if((y <= y1 && y >= y2) || (y <= y2 && y >= y1)){
                // A segment parallel to an axis has a box that is the segment itself, so passing
                // the box test is enough.
                if(x1 == x2 || y1 == y2 ){
                    return true;
                }
                // Otherwise the slopes of AB and A→point are compared, with a tolerance on slope
                // rather than distance. Example: A (0,0,0), B (4,0,2) gives k1 0.5; point
                // (2,0,1.1) gives k2 0.55 and passes, while (2,0,1.3) gives 0.65 and fails. A
                // point with A's x gets k2 0, so it passes only when |k1| < 0.1.
                double k1 = 0;
                if(x2 - x1 != 0){
                    k1 = (y2 - y1) / (x2 - x1);
                }
                double k2 = 0;
                if(x - x1 != 0){
                    k2 = (y - y1)/(x - x1);
                }
                double k = k1 - k2;
                return Math.Abs(k) < 0.1;
            }
        }
        return false;
    }

    public static void getFloorPoint(Vector3[] poly){
        // Fewer than three points give no area, so nothing is built; null is handled the same way.
        if( poly == null || poly.Length < 3){
            return;
        }

        // Projects to (x, z) for Triangulator; the 3D points rebuilt below all sit at height 0.
        Vector2[] arr = new Vector2[poly.Length];
        for (int i = 0; i < poly.Length; i++) {
            Vector3 temp = poly[i];
            arr[i] = new Vector2(temp.x, temp.z);
        }

        Triangulator tr = new Triangulator(arr);
        int[] indices = tr.Triangulate();
        // One extra slot repeats vertex 0, so the loop below also covers the closing edge: 4 input
        // points give 5 entries and edges 0-1, 1-2, 2-3, 3-0.
        Vector3[] vertices = new Vector3[arr.Length + 1];

        for (int i = 0; i < vertices.Length-1; i++) {
            vertices [i] = new Vector3 (arr [i].x, 0, arr [i].y);
        }
        vertices[vertices.Length - 1] = vertices[0];

        ArrayList arraylist = new ArrayList();
        ArrayList arr_realPoly = new ArrayList();
        Vector3 newPoint = Vector3.zero;
        // The midpoint of vertices 0 and 2 is the reference for choosing a side of each edge; for
        // a rectangle listed in order it is the centre.
        Vector3 center = new Vector3((vertices [2].x + vertices [0].x) / 2, (vertices [2].y + vertices [0].y) / 2, (vertices [2].z + vertices [0].z) / 2);

        for(int i = 0; i < vertices.Length-1;i++){
            //两点中点
            Vector3 temp = new Vector3((vertices[i+1].x + vertices[i].x)/2, (vertices[i+1].y + vertices[i].y)/2, (vertices[i+1].z + vertices[i].z)/2);

            //得到两点外的 上下 两点 判断哪个点与 中心点近 则为正确的 新点
            Vector3[] arr_points = getTwoPointForWeb(vertices[i],vertices[i+1], 0.15f);
            // Of the two points 0.15 off the edge midpoint, the one nearer center is kept.
            // Example: rectangle (0,0),(4,0),(4,2),(0,2) in (x,z) has center (2,0,1); edge 0-1
            // yields (2,0,-0.15) and (2,0,0.15), and the second is kept.
            float distance1 = UnityEngine.Vector3.Distance(arr_points[0], center);
            float distance2 = UnityEngine.Vector3.Distance(arr_points[1], center);
            if(distance1 < distance2){
                newPoint = arr_points[0];
            }else{
                newPoint = arr_points[1];           
            }

            // Setting material.color gives each cube its own material instance; the cubes are
            // neither returned nor parented.
            GameObject floor = GameObject.CreatePrimitive(PrimitiveType.Cube);
            floor.GetComponent<Renderer>().material.color = Color.blue;

            float distance = Vector3.Distance(vertices[i + 1], vertices[i]);
            //判断物体的放置方向
            if(cubeDirection(vertices[i+1],vertices[i])){
                floor.transform.localScale = new Vector3(0.02f, 0.1f, distance);
            } else {
                floor.transform.localScale = new Vector3(distance, 0.1f, 0.02f);
            }
            // The vertices sit at height 0, so every cube is centred at y 0.15.
            floor.transform.position = new Vector3(newPoint.x, newPoint.y + 0.15f, newPoint.z);

        }
    }


    /// <summary>
    /// θ = atan(dz/dx) of the half edge from the midpoint to p1, and (sin θ, −cos θ) is a unit
    /// vector at right angles to it, so the results are the midpoint ± dis along that
    /// perpendicular, at height 0. A vertical edge makes the float division infinite and atan gives
    /// ±π/2: p0 (0,0,0), p1 (0,0,2), dis 0.15 give (0.15,0,1) and (-0.15,0,1). Coincident points
    /// give 0/0 and NaN coordinates.
    /// </summary>
    private static Vector3[] getTwoPointForWeb(Vector3 p0, Vector3 p1, float dis){
        Vector3[] arr = new Vector3[2];

        //求中点
        Vector3 p = new Vector3((p0.x+p1.x)/2, 0, (p0.z+p1.z)/2);

        //上方点
        float x1 = p.x + dis * Mathf.Sin(Mathf.Atan((p1.z - p.z)/(p1.x - p.x)));
        float y1 = p.z - dis * Mathf.Cos(Mathf.Atan((p1.z - p.z)/(p1.x - p.x)));
        Vector3 p2 = new Vector3(x1, 0, y1);
        arr [0] = p2;

        //下方点
        float x2 = p.x - dis * Mathf.Sin(Mathf.Atan((p1.z - p.z)/(p1.x - p.x)));
        float y2 = p.z + dis * Mathf.Cos(Mathf.Atan((p1.z - p.z)/(p1.x - p.x)));
        Vector3 p3 = new Vector3(x2, 0, y2);
        arr [1] = p3;

        return arr;
    }

    /// <summary>
    /// Same construction as getTwoPointForWeb, but the midpoint and both results keep the average
    /// height of p0 and p1 instead of 0.
    /// </summary>
    private static Vector3[] getTwoPointForWeb3(Vector3 p0, Vector3 p1, float dis){
        Vector3[] arr = new Vector3[2];

        //求中点
        Vector3 p = new Vector3((p0.x+p1.x)/2, (p0.y + p1.y)/2, (p0.z+p1.z)/2);

        //上方点
        float x1 = p.x + dis * Mathf.Sin(Mathf.Atan((p1.z - p.z)/(p1.x - p.x)));
        float y1 = p.z - dis * Mathf.Cos(Mathf.Atan((p1.z - p.z)/(p1.x - p.x)));
        Vector3 p2 = new Vector3(x1, (p0.y+p1.y)/2, y1);
        arr [0] = p2;

        //下方点
        float x2 = p.x - dis * Mathf.Sin(Mathf.Atan((p1.z - p.z)/(p1.x - p.x)));
        float y2 = p.z + dis * Mathf.Cos(Mathf.Atan((p1.z - p.z)/(p1.x - p.x)));
        Vector3 p3 = new Vector3(x2, (p0.y+p1.y)/2, y2);
        arr [1] = p3;

        return arr;
    }

    /// <summary>
    /// Offsets are taken around p0 rather than the midpoint; the slope comes from the whole edge
    /// p0→p1, which has the same angle, and the results sit at height 0.
    /// </summary>
    private static Vector3[] getTwoPointForWeb2(Vector3 p0, Vector3 p1, float dis){
        Vector3[] arr = new Vector3[2];

        //求中点
        Vector3 p = p0;

        //上方点
        float x1 = p.x + dis * Mathf.Sin(Mathf.Atan((p1.z - p.z)/(p1.x - p.x)));
        float y1 = p.z - dis * Mathf.Cos(Mathf.Atan((p1.z - p.z)/(p1.x - p.x)));
        Vector3 p2 = new Vector3(x1, 0, y1);
        arr [0] = p2;

        //下方点
        float x2 = p.x - dis * Mathf.Sin(Mathf.Atan((p1.z - p.z)/(p1.x - p.x)));
        float y2 = p.z + dis * Mathf.Cos(Mathf.Atan((p1.z - p.z)/(p1.x - p.x)));
        Vector3 p3 = new Vector3(x2, 0, y2);
        arr [1] = p3;

        return arr;
    }

    /// <summary>
    /// 墙体 组成的回路是否在墙体 生成的点内
    /// </summary>
    /// <param name="p">P.</param>
    /// <param name="poly">Poly.</param>
    public static bool isInHuiLu2(Vector3 p, Vector3[] poly){
        // Even-odd ray casting in the XZ plane: a ray from p toward +x is checked against each
        // edge, and an odd crossing count means inside. Only consecutive pairs are read, so poly
        // must already end with its first point, as both builders below arrange.
        int n = 0;
        for (int i = 0; i+1 < poly.Length; i++) {
            Vector3 p1 = poly[i];
            Vector3 p2 = poly[i+1];
            // An edge counts only when p.z is in [lower z, upper z), so a ray through a shared
            // vertex is counted once; edges with equal z at both ends fall to the last else and
            // are skipped.
            if(p1.z < p2.z){
                if(p1.z == p2.z){
                    continue;
                }
                if(p.z < p1.z){
                    continue;
                }
                if(p.z >= p2.z){
                    continue;
                }
                // x is where the edge meets the line z = p.z; only crossings strictly right of p
                // count. Example: square (0,0),(2,0),(2,2),(0,2),(0,0) in (x,z), p (1,1): the edge
                // at x 2 counts and the one at x 0 does not, so n is 1 and p is inside; p (3,1)
                // gives n 0.
                double x = (double)(p.z - p1.z) * (double)(p2.x - p1.x) / (double)(p2.z - p1.z) + p1.x;
                if(x > p.x){
                    //射线穿过线段
                    n++;
                }else {
                    continue;
                }
            }else if(p2.z < p1.z){
                if(p2.z == p1.z){
                    continue;
                }
                if(p.z < p2.z){
                    continue;
                }
                if(p.z >= p1.z){
                    continue;
                }
                double x = (double)(p.z - p1.z)*(double)(p2.x - p1.x)/(double)(p2.z - p1.z) + p1.x;
                if(x > p.x){
                    //射线穿过线段
                    n++;
                }else{
                    continue;
                }
            }else{
                continue;
            }
        }
        // An empty or single-point poly never enters the loop, leaving n at 0 and the result
        // false.
        return (n%2 == 1 ?  true : false);
    }

    /// <summary>
    /// pointList holds Vector3[] loops, newCubePoint maps keys to List&lt;Vector3&gt; with at least
    /// four corners, and geDuanLineList holds int keys into newCubePoint. Every cube created goes
    /// into qiangXianList, which the caller owns.
    /// </summary>
    public static void makeQiangXian2(ArrayList pointList, Hashtable newCubePoint, ArrayList qiangXianList, ArrayList geDuanLineList){


        // Loaded once and shared by every cube; if the resource is missing Resources.Load gives
        // null and the cubes get no texture.
        Texture2D imgQiangXingLine = Resources.Load("qiangxian") as Texture2D;

        for (int i = 0; i < pointList.Count; i++) {
            Vector3[] arr1 = (Vector3[])pointList [i];
            // The copy repeats the first point at the end because isInHuiLu2 walks consecutive
            // pairs: A, B, C becomes A, B, C, A. An empty array makes arr1[0] throw
            // IndexOutOfRangeException.
            Vector3[] arr2 = new Vector3[arr1.Length+1];
            for (int j = 0; j < arr1.Length; j++) {
                arr2[j] = arr1[j];
            }
            arr2 [arr2.Length - 1] = arr1 [0];
            for (int f = 0; f < arr2.Length; f++) {
            }

            // Every entry is tested against every loop, so a side whose midpoint lies inside two
            // loops gets two cubes. Hashtable enumeration order is not defined, so cubes join the
            // list in no fixed order.
            foreach (DictionaryEntry entry in newCubePoint)
            {
                List<Vector3> arrTemp = (List<Vector3>)entry.Value;

                // center1 is the midpoint of corners 1 and 2, center2 that of corners 0 and 3;
                // each side is tested on its own, so an entry yields zero, one or two cubes here.
                Vector3 center1 = new Vector3((arrTemp[1].x +arrTemp[2].x)/2, (arrTemp[1].y + arrTemp[2].y)/2, (arrTemp[1].z +arrTemp[2].z)/2);
                Vector3 center2 = new Vector3((arrTemp[0].x +arrTemp[3].x)/2, (arrTemp[0].y + arrTemp[3].y)/2, (arrTemp[0].z +arrTemp[3].z)/2);

                if(isInHuiLu2(center1, arr2)){
                    GameObject qiangXian = GameObject.CreatePrimitive(PrimitiveType.Cube);
                    qiangXian.GetComponent<Renderer>().material.color = new Color32 (216, 216, 216, 255);
                    qiangXian.GetComponent<Renderer>().material.mainTexture = imgQiangXingLine;

                    qiangXian.layer = 17;

                    // Standard-shader settings for cutout rendering: blend One/Zero, depth writes
                    // on, alpha test keyword on, blended and premultiplied keywords off. The
                    // keywords are needed as well as the floats because the shader variant is
                    // picked by keyword; 2450 is Unity's AlphaTest queue value.
                    qiangXian.GetComponent<Renderer>().material.SetFloat("_Glossiness", 0.6f);
                    qiangXian.GetComponent<Renderer>().material.SetInt("_SrcBlend", 1);
                    qiangXian.GetComponent<Renderer>().material.SetInt("_DstBlend", 0);
                    qiangXian.GetComponent<Renderer>().material.SetInt("_ZWrite", 1);
                    qiangXian.GetComponent<Renderer>().material.EnableKeyword("_ALPHATEST_ON");
                    qiangXian.GetComponent<Renderer>().material.DisableKeyword("_ALPHABLEND_ON");
                    qiangXian.GetComponent<Renderer>().material.DisableKeyword("_ALPHAPREMULTIPLY_ON");
                    qiangXian.GetComponent<Renderer>().material.renderQueue = 2450;


                    // The cube is the side's length plus 0.04, 0.2 high and 0.04 deep, centred on
                    // the side, so each end reaches 0.02 past its corner.
                    float distance = Vector3.Distance(arrTemp[1], arrTemp[2]);
                    qiangXian.transform.localScale = new Vector3(distance + 0.04f, 0.2f, 0.04f);
                    qiangXian.transform.position = center1;

                    // A fresh primitive faces +z, so vector2 is (0,0,−1); with corners at equal
                    // height angle_360 returns 360 minus the unsigned angle and AngleDir gives the
                    // sign. Example: a side along +x gives 270 and 1, yaw 180; along +z gives 180
                    // and 1, yaw 90; along −x gives 270 and −1, yaw −360. Each time the cube's
                    // local x lies along the side.
                    Vector3 vector1 = (arrTemp[2] - arrTemp[1]).normalized;
                    Vector3 vector2 = - qiangXian.transform.forward;
                    float angle1 = angle_360(vector2, vector1);
                    float direction = AngleDir(vector1, vector2, UnityEngine.Vector3.up);
                    qiangXian.transform.rotation = Quaternion.Euler(qiangXian.transform.eulerAngles.x, angle1 * direction - 90, qiangXian.transform.eulerAngles.z);

                    qiangXianList.Add(qiangXian);
                }

                // Same build on corners 0 and 3; only the colour differs from the center1 branch.
                if(isInHuiLu2(center2, arr2)){
                    GameObject qiangXian = GameObject.CreatePrimitive(PrimitiveType.Cube);
                    qiangXian.GetComponent<Renderer>().material.color = new Color32 (186, 186, 186, 255);
                    qiangXian.GetComponent<Renderer>().material.mainTexture = imgQiangXingLine;

                    qiangXian.GetComponent<Renderer>().material.SetFloat("_Glossiness", 0.6f);
                    qiangXian.GetComponent<Renderer>().material.SetInt("_SrcBlend", 1);
                    qiangXian.GetComponent<Renderer>().material.SetInt("_DstBlend", 0);
                    qiangXian.GetComponent<Renderer>().material.SetInt("_ZWrite", 1);
                    qiangXian.GetComponent<Renderer>().material.EnableKeyword("_ALPHATEST_ON");
                    qiangXian.GetComponent<Renderer>().material.DisableKeyword("_ALPHABLEND_ON");
                    qiangXian.GetComponent<Renderer>().material.DisableKeyword("_ALPHAPREMULTIPLY_ON");
                    qiangXian.GetComponent<Renderer>().material.renderQueue = 2450;


                    qiangXian.layer = 17;

                    float distance = Vector3.Distance(arrTemp[0], arrTemp[3]);
                    qiangXian.transform.localScale = new Vector3(distance + 0.04f, 0.2f, 0.04f);
                    qiangXian.transform.position = center2;

                    Vector3 vector1 = (arrTemp[3] - arrTemp[0]).normalized;
                    Vector3 vector2 = - qiangXian.transform.forward;
                    float angle1 = angle_360(vector2, vector1);
                    float direction = AngleDir(vector1, vector2, UnityEngine.Vector3.up);
                    qiangXian.transform.rotation = Quaternion.Euler(qiangXian.transform.eulerAngles.x, angle1 * direction - 90, qiangXian.transform.eulerAngles.z);
                    qiangXianList.Add(qiangXian);
                }
            }
        }
        // Keys in geDuanLineList get cubes on sides 0→1 and 2→3 with no inside test. The key is
        // unboxed as int, so a boxed long or string throws InvalidCastException; a key missing
        // from newCubePoint gives null, and arrTemp[0] then throws NullReferenceException.
        for (int i = 0; i < geDuanLineList.Count; i++) {
            int key = (int)geDuanLineList [i];
            List<Vector3> arrTemp = (List<Vector3>)newCubePoint [key];
            float distance2 = 0f;
            distance2 = Vector3.Distance (arrTemp [0], arrTemp [1]);
            Vector3 centerpoint = new Vector3 ((arrTemp [0].x + arrTemp [1].x) / 2, (arrTemp [0].y + arrTemp [1].y) / 2, (arrTemp [0].z + arrTemp [1].z) / 2);
            GameObject qiangXian = GameObject.CreatePrimitive(PrimitiveType.Cube);
            qiangXian.GetComponent<Renderer>().material.color = new Color32 (186, 186, 186, 255);
            qiangXian.GetComponent<Renderer>().material.mainTexture = imgQiangXingLine;

            qiangXian.GetComponent<Renderer>().material.SetFloat("_Glossiness", 0.6f);
            qiangXian.GetComponent<Renderer>().material.SetInt("_SrcBlend", 1);
            qiangXian.GetComponent<Renderer>().material.SetInt("_DstBlend", 0);
            qiangXian.GetComponent<Renderer>().material.SetInt("_ZWrite", 1);
            qiangXian.GetComponent<Renderer>().material.EnableKeyword("_ALPHATEST_ON");
            qiangXian.GetComponent<Renderer>().material.DisableKeyword("_ALPHABLEND_ON");
            qiangXian.GetComponent<Renderer>().material.DisableKeyword("_ALPHAPREMULTIPLY_ON");
            qiangXian.GetComponent<Renderer>().material.renderQueue = 2450;


            qiangXian.layer = 17;
            qiangXian.transform.localScale = new Vector3(distance2 + 0.04f, 0.2f, 0.04f);
            qiangXian.transform.position = centerpoint;

            Vector3 vector3 = (arrTemp [1] - arrTemp [0]).normalized;
            Vector3 vector4 = - qiangXian.transform.forward;
            float angle2 = angle_360(vector4, vector3);
            float direction2 = AngleDir(vector3, vector4, UnityEngine.Vector3.up);
            qiangXian.transform.rotation = Quaternion.Euler(qiangXian.transform.eulerAngles.x, angle2 * direction2 - 90, qiangXian.transform.eulerAngles.z);
            qiangXianList.Add (qiangXian);


            // The second cube covers side 2→3 with the same sizing, placement and yaw steps as the
            // first.
            distance2 = Vector3.Distance(arrTemp[2], arrTemp[3]);
            Vector3 center3 = new Vector3((arrTemp[2].x +arrTemp[3].x)/2, (arrTemp[2].y + arrTemp[3].y)/2, (arrTemp[2].z +arrTemp[3].z)/2);
            GameObject qiangXian2 = GameObject.CreatePrimitive(PrimitiveType.Cube);
            qiangXian2.GetComponent<Renderer>().material.color = new Color32 (186, 186, 186, 255);
            qiangXian2.GetComponent<Renderer>().material.mainTexture = imgQiangXingLine;

            qiangXian2.GetComponent<Renderer>().material.SetFloat("_Glossiness", 0.6f);
            qiangXian2.GetComponent<Renderer>().material.SetInt("_SrcBlend", 1);
            qiangXian2.GetComponent<Renderer>().material.SetInt("_DstBlend", 0);
            qiangXian2.GetComponent<Renderer>().material.SetInt("_ZWrite", 1);
            qiangXian2.GetComponent<Renderer>().material.EnableKeyword("_ALPHATEST_ON");
            qiangXian2.GetComponent<Renderer>().material.DisableKeyword("_ALPHABLEND_ON");
            qiangXian2.GetComponent<Renderer>().material.DisableKeyword("_ALPHAPREMULTIPLY_ON");
            qiangXian2.GetComponent<Renderer>().material.renderQueue = 2450;


            qiangXian2.layer = 17;
            qiangXian2.transform.localScale = new Vector3(distance2 + 0.04f, 0.2f, 0.04f);
            qiangXian2.transform.position = center3;

            Vector3 vector5 = (arrTemp [3] - arrTemp [2]).normalized;
            Vector3 vector6 = -qiangXian2.transform.forward;
            float angle3 = angle_360(vector6,vector5);
            float anglemin2 = AngleDir(vector5,vector6, UnityEngine.Vector3.up);
            qiangXian2.transform.rotation = Quaternion.Euler(qiangXian2.transform.eulerAngles.x, angle3*anglemin2 - 90, qiangXian2.transform.eulerAngles.z);
            qiangXianList.Add(qiangXian2);

        }
    }


    /// <summary>
    /// Same loop closing and midpoint tests as makeQiangXian2, but each side whose midpoint lies
    /// inside a loop gets an instance of the "shigaoxian" prefab instead of a primitive cube.
    /// </summary>
    public static void makeShiGaoXian(ArrayList pointList, Hashtable newCubePoint, ArrayList qiangXianList, ArrayList geDuanLineList){


        Texture2D imgQiangXingLine = Resources.Load("diban_zong") as Texture2D;

        for (int i = 0; i < pointList.Count; i++) {
            Vector3[] arr1 = (Vector3[])pointList [i];
            Vector3[] arr2 = new Vector3[arr1.Length+1];
            for (int j = 0; j < arr1.Length; j++) {
                arr2[j] = arr1[j];
            }
            arr2 [arr2.Length - 1] = arr1 [0];
            for (int f = 0; f < arr2.Length; f++) {
            }

            foreach (DictionaryEntry entry in newCubePoint)
            {
                List<Vector3> arrTemp = (List<Vector3>)entry.Value;
                Vector3 center1 = new Vector3((arrTemp[1].x +arrTemp[2].x)/2, (arrTemp[1].y + arrTemp[2].y)/2, (arrTemp[1].z +arrTemp[2].z)/2);
                Vector3 center2 = new Vector3((arrTemp[0].x +arrTemp[3].x)/2, (arrTemp[0].y + arrTemp[3].y)/2, (arrTemp[0].z +arrTemp[3].z)/2);

                if(isInHuiLu2(center1, arr2)){
                    // The prefab is loaded again for each instance; if it is missing, Instantiate
                    // receives null and throws ArgumentException.
                    GameObject qiangXian = (GameObject)Instantiate(Resources.Load("shigaoxian", typeof(GameObject)));
                    float distance = Vector3.Distance(arrTemp[1], arrTemp[2]);
                    // Only x grows with the side, multiplied into the prefab's own x scale; y and
                    // z are forced to 0.2. A 3-unit side on a prefab with x scale 1 becomes 3.2
                    // long, and the centre moves to y 3.1 whatever the corners' height.
                    qiangXian.transform.localScale = new Vector3(qiangXian.transform.localScale.x * (distance + 0.2f), 0.2f, 0.2f);
                    qiangXian.transform.position = new Vector3(center1.x, 3.1f, center1.z);

                    Vector3 vector1 = (arrTemp[2] - arrTemp[1]).normalized;
                    Vector3 vector2 = - qiangXian.transform.forward;
                    float angle1 = angle_360(vector2, vector1);
                    float direction = AngleDir(vector1, vector2, UnityEngine.Vector3.up);
                    // The yaw uses the same steps as makeQiangXian2, but -forward comes from the
                    // prefab's saved rotation, so a prefab stored with a yaw changes the result.
                    qiangXian.transform.rotation = Quaternion.Euler(qiangXian.transform.eulerAngles.x, angle1 * direction - 90, qiangXian.transform.eulerAngles.z);
                }

                if(isInHuiLu2(center2, arr2)){
                    GameObject qiangXian = (GameObject)Instantiate(Resources.Load("shigaoxian", typeof(GameObject)));
                    float distance = Vector3.Distance(arrTemp[0], arrTemp[3]);
                    qiangXian.transform.localScale = new Vector3(qiangXian.transform.localScale.x * (distance + 0.2f), 0.2f, 0.2f);
                    qiangXian.transform.position = new Vector3(center2.x, 3.1f, center2.z);

                    Vector3 vector1 = (arrTemp[3] - arrTemp[0]).normalized;
                    Vector3 vector2 = - qiangXian.transform.forward;
                    float angle1 = angle_360(vector2, vector1);
                    float direction = AngleDir(vector1, vector2, UnityEngine.Vector3.up);
                    qiangXian.transform.rotation = Quaternion.Euler(qiangXian.transform.eulerAngles.x, angle1 * direction - 90, qiangXian.transform.eulerAngles.z);
                }
            }
        }
    }
        
    // string 转 byte[]
    public static byte[] GetBytes(string str)
    {
        // Copies raw UTF-16 code units, two bytes per char in the platform's byte order, with no
        // encoding step: "AB" gives 4 bytes, 0x41 0x00 0x42 0x00 on a little-endian machine. A
        // null str throws NullReferenceException.
        byte[] bytes = new byte[str.Length * sizeof(char)];
        System.Buffer.BlockCopy(str.ToCharArray(), 0, bytes, 0, bytes.Length);
        return bytes;
    }

    // byte[] 转 string
    public static string GetString(byte[] bytes)
    {
        // Reverses GetBytes, turning each byte pair back into one char. An odd length leaves one
        // byte more than the char buffer holds, so BlockCopy throws ArgumentException; an empty
        // array gives an empty string.
        char[] chars = new char[bytes.Length / sizeof(char)];
        System.Buffer.BlockCopy(bytes, 0, chars, 0, bytes.Length);
        return new string(chars);
    }



}
