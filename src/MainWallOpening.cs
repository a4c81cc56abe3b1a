/*
 * Tracks mouse interaction with a wall opening's main mesh. Hovering sets a shared static flag
 * and, while the grid camera is enabled, turns on its boundingBox component; leaving clears both.
 * Pressing or dragging records this instance in the static currentlySelected, which releasing
 * resets to null.
 */
using UnityEngine;
public class MainWallOpening : MonoBehaviour
{

    public WallOpening myParentwallOpening;
    public static bool isMouseOver = false;
    public static MainWallOpening currentlySelected = null;
    // Use this for initialization
    void Start()
    {

    }

    void OnMouseOver()
    {
        isMouseOver = true;
        if (mousePointer.gridCam.enabled)
        {
            GetComponent<boundingBox>().enabled = true;
        }

    }



    void OnMouseExit()
    {
        isMouseOver = false;
        GetComponent<boundingBox>().enabled = false;
    }

    void OnMouseDown()
    {
        currentlySelected = this;
    }
    void OnMouseDrag()
    {

        currentlySelected = this;
        if (ActivateTools.basicPointerBool || DetectWallCollision.wallopeningtool)
        {
            if ((myParentwallOpening != null) && mousePointer.gridCam.enabled)
            {
            }
        }
    }
    void OnMouseUp()
    {
        currentlySelected = null;
    }
}
