/*
 * Creates measuring lines with the mouse and keeps static registries of every line and end. Each
 * frame, Update converts the mouse to a world point. While the tool is active, a click on empty
 * grid builds a line at that point, and until the button is released the front end follows the
 * mouse, is snapped and the line is rebuilt. On release, a line whose length reads zero is
 * destroyed. The lists are filled here and by MeasureLineEnd.Awake, and emptied by
 * MeasureLine.DestroyLine.
 */
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using GridFramework.Extensions.Align;
using GridFramework.Grids;

public class MeasuringTool : MonoBehaviour
{
    public static bool snapOnOff = true;
    public static int lineCnt = 0;
    public static int lineEndCnt = 0;
    public static bool CreateLineOnOff = false;
    public static bool measureLineTool = false;
    public static List<MeasureLine>   measuringLines    = new List<MeasureLine>();
    public static List<MeasureLineEnd> measuringLineEnds = new List<MeasureLineEnd>();
    private static float posY;
    private Vector3 offset;
    private Vector3 lastPos;
    private Vector3 offsetMousePos;
    private MeasureLine newLine;
    private MeasureLine currentLine;
    private MeasureLineEnd lineEnd;
    public  static Vector3 ScaleLineEndFactor;

    void Awake()
    {
    }

    void Start()
    {        
        
    }
    
    void Update()
    {
        // offset is refreshed before the GUI check, so a click handled this frame uses the current
        // pointer position.
        offsetMousePos  = Input.mousePosition;
        offset = CreateWallPillar.gridcam.ScreenToWorldPoint(offsetMousePos);

        if (mousePointer.touchingGuiBool)
        {
            return;
        }

        if (measureLineTool)
            PerformMeasureTool();
    }

    private void PerformMeasureTool()
    {
        // A click starts a line only when no end or line is being dragged or hovered and the grid
        // camera is on; otherwise, while a line is open, its front end follows the pointer.
        if (Input.GetMouseButtonDown(0) && !MeasureLineEnd.isDragging && !MeasureLine.isDragging && !MeasureLine.isMouseOver && !MeasureLineEnd.isMouseOver && mousePointer.gridCam.enabled)
        {
            CreateNewLine();
        }else if (CreateLineOnOff)
        {
            SetLineEndPosition();
            SetSnap();
            MoveLineEnd();
            MouseOperations();
        }
    }

    private void CreateNewLine()
    {
        CreateLineOnOff = true;
        currentLine     = createLine();
        measuringLines.Add(currentLine);
    }

    /// <summary>
    /// Works like CreateNewLine but starts from offsetPos; the next Update overwrites offset with
    /// the pointer again.
    /// </summary>
    public MeasureLine CreateGetNewLine(Vector3 offsetPos)
    {
        CreateLineOnOff = true;
        offset          = offsetPos;
        currentLine     = createLine();
        measuringLines.Add(currentLine);
        return currentLine;
    }

    /// <summary>
    /// Moves the front end to the pointer in x and z, keeping its height, and records where it was.
    /// </summary>
    private void SetLineEndPosition()
    {
        lineEnd                 = currentLine.LineEnd(0);
        lastPos                 = lineEnd.transform.position;
        lineEnd.transform.position = new Vector3(offset.x, lastPos.y, offset.z);
    }

    private void MoveLineEnd()
    {
        if (lastPos != this.transform.position)
        {
            lineEnd.rotate();
        }
    }

    private void SetSnap()
    {
        if (snapOnOff)
        {
            SetSnap(lineEnd.transform);
            SetSnap(currentLine.LineEnd(2).transform);
        }
    }

    private void MouseOperations()
    {
        if (Input.GetMouseButtonUp(0) && CreateLineOnOff)
        {
            LineEnded();
        }
    }
    
    /// <summary>
    /// A line whose lineSize parses to 0 is destroyed, so no zero-length line stays registered.
    /// </summary>
    public void LineEnded()
    {
        CreateLineOnOff     = false;
        Pillar.isMouseOver  = false;

        if (float.Parse(currentLine.lineSize, CultureInfo.InvariantCulture) == 0)
            currentLine.DestroyLine();

        currentLine         = null;
    }
    public MeasureLine createLine()
    {
        MeasureLine mLine;

        GameObject backObj = Instantiate(Resources.Load("PillarMeasuringTool", typeof(GameObject))) as GameObject;
        backObj.name                = "DimensionEnd : " + lineEndCnt;
        backObj.AddComponent<MeasureLineEnd>();
        MeasureLineEnd backEnd      = backObj.GetComponent<MeasureLineEnd>();
        backEnd.setObjectPosition(offset);
        backEnd.endName             = "DimensionEnd : " + lineEndCnt++;
        SetSnap(backEnd.transform);


        GameObject lineObj          = Instantiate(Resources.Load("DimensionMeasuringLine", typeof(GameObject))) as GameObject;
        lineObj.AddComponent<MeasureLine>();
        mLine                       = lineObj.GetComponent<MeasureLine>();
        mLine.setObjectPosition(offset, false);
        lineObj.name                = "DimensionLine " + lineCnt;
        mLine.back                  = backEnd.transform;


        GameObject frontEndObj      = Instantiate(Resources.Load("PillarMeasuringTool", typeof(GameObject)))as GameObject;
        frontEndObj.name            = "DimensionEnd : " + lineEndCnt ;
        frontEndObj.AddComponent<MeasureLineEnd>();
        MeasureLineEnd frontEnd     = frontEndObj.GetComponent<MeasureLineEnd>();
        frontEnd.setObjectPosition(mLine.frontScale.position);
        SetSnap(frontEnd.transform);
        frontEnd.endName            = "DimensionEnd: " + lineEndCnt++;
        
        mLine.front                 = frontEnd.transform;
        mLine.setObjectPosition(mLine.front.position, true);
        mLine.lineName              = "DimensionLine: " + lineCnt++;
        backEnd.myLine              = mLine;
        frontEnd.myLine             = mLine;
        mLine.setForwardAxis();

        return mLine;
    }

    public static void ShowAllLines(bool b)
    {
    }

    /// <summary>
    /// Rewrites every line's label and lineSize in the current measurement unit.
    /// </summary>
    public static void ResetAllLines()
    {
        foreach (MeasureLine line in measuringLines)
        {
            line.resetMeasurement();
        }
    }
    /// <summary>
    /// Returns pos aligned to CreateWallPillar.grid under either snap setting.
    /// </summary>
    public static Vector3 SetSnap(Vector3 pos)
    {
        if (SettingsMenu.measureLineSnapOn)
        {
            pos = CreateWallPillar.grid.AlignVector3(pos);
        }
        else
        {
            pos = CreateWallPillar.grid.AlignVector3(pos);
        }

        return pos;
    }

    /// <summary>
    /// Aligns t to the grid in place under either setting.
    /// </summary>
    public static void SetSnap(Transform t, bool rotate = true)
    {
        if (SettingsMenu.measureLineSnapOn)
        {
            CreateWallPillar.grid.AlignTransform(t);
        }
        else
        {
            CreateWallPillar.grid.AlignTransform(t);
        }
    }
    public static void ScaleAllMeasuringLines(Vector3 scaleFactor)
    {
        foreach (MeasureLine line in measuringLines)
        {
            line.ScaleDimensions(scaleFactor);
        }
    }
    public static void ScaleAllMeasuringLineEnds(Vector3 scaleFactor)
    {
        foreach (MeasureLineEnd lineEnd in measuringLineEnds)
        {
            lineEnd.ScaleSprite(scaleFactor);
        }
    }
}
