/*
 * Holds Transform references into a fixed child hierarchy beneath this object, filled in by
 * setWallComponents walking a chain of named children from its own transform.
 */
using UnityEngine;

public class ProductMask : MonoBehaviour
{
    public Transform back, front,
        backScale, frontScale,
        left, right,
        topScale, mainwallOpening,
    BackCubeScale, FrontCubeScale, BackCube, FrontCube;

    public string wallOpeningName;

    // Reference to the wall this mask is applied to
    public Wall myParentWall;

    /// <summary>
    /// Each Find searches only the direct children of the previous result, so the steps must run in
    /// this order; a missing name makes Find return null and the next access fails.
    /// </summary>
    public void setWallComponents()
    {
        frontScale = transform.Find("front_scale").transform;
        backScale = frontScale.Find("back_scale").transform;
        topScale = backScale.Find("top_scale").transform;
        left = topScale.Find("left").transform;
        right = left.Find("right").transform;
        mainwallOpening = right.Find("wallOpening").transform;
        BackCubeScale = mainwallOpening.Find("LeftCube").transform;
        FrontCubeScale = mainwallOpening.Find("RightCube").transform;
        BackCube = BackCubeScale.Find("BackCube").transform;
        FrontCube = FrontCubeScale.Find("FrontCube").transform;
    }
}
