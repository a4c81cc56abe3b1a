/*
 * Shows a text tooltip at the mouse position and hides it on request. The position is converted to
 * world space each frame through mousePointer.guiCamera.
 */
using UnityEngine;

public class ToolTipScript : MonoBehaviour
{

  public tk2dClippedSprite CurrentSpriteObject;
  Vector3 mousePos;
  Vector3 mouseToWorld;
  tk2dUIHoverItem selectedHoveritem;
  public TextMesh toolTiptext;

void Start ()
{

}

void Update ()
{
    
      mousePos = Input.mousePosition;
    mouseToWorld = mousePointer.guiCamera.ScreenToWorldPoint(mousePos);

}

void OnEnable()
{

}


void OnDisable()
{
    
}





public void ShowToolTip()
{
   
    ConfigStatics.PrintIt("tooltipscript","toolTip On");
    toolTiptext.gameObject.SetActive(true);
    // This uses the point computed in the most recent Update, with z fixed at a constant depth.
    toolTiptext.transform.position = new Vector3(mouseToWorld.x,mouseToWorld.y,-2.384474f);
}

public void HideToolTip()
{
    toolTiptext.gameObject.SetActive(false);
}

}
