/*
 * Holds inspector references for measuring a wall: the attached wall, plus left and right line
 * renderers, arrow transforms and target transforms.
 */
using UnityEngine;
using UnityEngine.UI;

public class WallCenterMeasureTool : MonoBehaviour
{


    public Wall attachedWall;

    public LineRenderer LeftlineRenderer;
    public LineRenderer RightlineRenderer;

    public Transform Right_Arrorw;
    public Transform Left_Arrorw;

    public Transform LEftTarget;
    public Transform RightTarget;




    void Start()
    {

    }

    public void UpdateCenterMeasurement()
    {


    }



}
