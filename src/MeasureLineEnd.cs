/*
 * Marks one end of a measuring line that the user can drag across the grid. Each end registers
 * itself in MeasuringTool.measuringLineEnds once and tracks the mouse's world point every frame.
 * On drag it moves there in x and z, snaps both ends of its line when snapping is on, and asks the
 * line to rebuild.
 */
using UnityEngine;

public class MeasureLineEnd : MonoBehaviour {
    public MeasureLine myLine;
    public string endName;
    public static bool isDragging;
    public static bool isMouseOver = false;
    private Vector3 offsetMousePos;
    private Vector3 offset;
    private Vector3 lastPos;

    void Awake()
    {       
        if (!MeasuringTool.measuringLineEnds.Contains(this))
        {
            MeasuringTool.measuringLineEnds.Add(this);
            ScaleSprite(MeasuringTool.ScaleLineEndFactor);
        }
    }

    public void setObjectPosition(Vector3 pos)
    {
        this.transform.position  = new Vector3(pos.x, 7.935256f, pos.z);
    }

    /// <summary>
    /// Order matters: rotateWallFinal sets frontScale's yaw, which rotateEnds then copies to both
    /// ends.
    /// </summary>
    public void rotate()
    {
        this.myLine.rotateWallFinal();
        this.myLine.rotateEnds();
    }

    void Start()
    {

    }

    void Update()
    {
        offsetMousePos          = Input.mousePosition;
        offset                  = CreateWallPillar.gridcam.ScreenToWorldPoint(offsetMousePos);
    }

    void OnMouseDown()
    {
        isDragging              = true;
    }

    void OnMouseDrag()
    {
        MoveOnMouseDrag();
    }

    /// <summary>
    /// Acts only while ActivateTools.basicPointerBool is set; the rebuild is skipped when the
    /// snapped position equals the one before this drag step.
    /// </summary>
    public void MoveOnMouseDrag()
    {
        isDragging = true;
        if (ActivateTools.basicPointerBool)
        {
            lastPos             = this.transform.position;
            gameObject.transform.position = new Vector3(offset.x, gameObject.transform.position.y, offset.z);

            if (MeasuringTool.snapOnOff)
            {
                MeasuringTool.SetSnap(this.myLine.LineEnd(0).transform, false);
                MeasuringTool.SetSnap(this.myLine.LineEnd(2).transform, false);
            }

            if (lastPos != this.transform.position)
            {
                this.rotate();
            }
        }

    }

    void OnMouseUp()
    {
        isDragging = false;
    }

    void OnMouseOver()
    {
        isMouseOver             = true;
    }

    void OnMouseExit()
    {
        isMouseOver             = false;
    }
    public void ScaleSprite(Vector3 scaleFactor)
    {
    }
}
