/*
 * Lets a scanned backdrop on the floor plan be used in two ways through Unity mouse events on its
 * collider. While BackScanPannel.isScanOn is set, pressing and dragging over it draws a single
 * measuring line whose front end follows the pointer. Releasing then ends scan mode and opens the
 * scale popup. Otherwise, when the drag-backdrop tool in ActivateTools is active, pressing records
 * the grab offset and dragging moves the backdrop under the pointer unless the panel has it
 * locked.
 */
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public class BackScan : MonoBehaviour
{
    public BackScanPannel backScanPannelScript;

    private Vector3 mouseWorldPos;
    void Start()
    {
        transform.eulerAngles = new Vector3(0, 180, 0);
    }

    private void Update()
    {
        // Caches the pointer's world position each frame; both mouse handlers overwrite it before
        // they use it.
        mouseWorldPos = mousePointer.newGlobalCam.ScreenToWorldPoint(Input.mousePosition);
    }
    Vector3 diffrencePos, mouseoffsetPos;
    private void OnMouseDown()
    {
        if (BackScanPannel.isScanOn)
        {
            // The measuring line is created once from the grid camera's measuring tool and reused
            // on later scans.
            if (backScanPannelScript.scanLine == null)
            {
                backScanPannelScript.scanLine = ((UnityEngine.Component)mousePointer.gridCam).GetComponent<ShowMeasurements>().mtool.createLine();
            }
            backScanPannelScript.scanLine.ShowLine(true);
            offset = mousePointer.newGlobalCam.ScreenToWorldPoint(Input.mousePosition);
            // Both line ends start at the press point at the same fixed height used while
            // dragging, so the line begins with zero length.
            offset.y = 7.935256f;
            backScanPannelScript.scanLine.back.position = offset;
            backScanPannelScript.scanLine.front.position = offset;
            backScanPannelScript.scanLine.rotateWallFinal();
            backScanPannelScript.scanLine.rotateEnds();
        }
        else if (((UnityEngine.Component)mousePointer.gridCam).GetComponent<ActivateTools>().isDragBackScanon)
        {
            mouseOrignalPos = Input.mousePosition;

            mouseWorldPos = mousePointer.newGlobalCam.ScreenToWorldPoint(mouseOrignalPos);
            RaycastHit hit;
            Ray raycast = mousePointer.newGlobalCam.ScreenPointToRay(Input.mousePosition);
            bool bHit = Physics.Raycast(raycast, out hit, 1000.0f);
            // This backdrop is selected and the panel's info button moved on every press, even
            // when the backdrop is locked.
            backScanPannelScript.selectedBackScan = this;
            backScanPannelScript.SetRoomInfoButtonPosition();
            print ("Hitting Backscan");
            // Stores the signed x and z offset from the backdrop centre to the grab point. A
            // coordinate that equals the centre keeps its previous value. Example: pointer x 3,
            // backdrop x 5 gives diffrencePos.x -2.
            if (mouseWorldPos.x > this.transform.position.x)
            {
                diffrencePos.x = mouseWorldPos.x - this.transform.position.x;
            }
            else if (mouseWorldPos.x < this.transform.position.x)
            {
                diffrencePos.x = mouseWorldPos.x - this.transform.position.x;
            }

            if (mouseWorldPos.z > this.transform.position.z)
            {
                diffrencePos.z = mouseWorldPos.z - this.transform.position.z;
            }
            else if (mouseWorldPos.z < this.transform.position.z)
            {
                diffrencePos.z = mouseWorldPos.z - this.transform.position.z;
            }
        }

    }
    private void OnMouseDrag()
    {
        if (BackScanPannel.isScanOn)
        {
            offset = mousePointer.newGlobalCam.ScreenToWorldPoint(Input.mousePosition);
            offset.y = 7.935256f;
            // Only the front end follows the pointer; the back end stays at the press point.
            backScanPannelScript.scanLine.front.position = offset;
            backScanPannelScript.scanLine.rotateWallFinal();
            backScanPannelScript.scanLine.rotateEnds();
            backScanPannelScript.scanLine.mainLine.transform.localPosition = Vector3.zero;

        }
        else if (((UnityEngine.Component)mousePointer.gridCam).GetComponent<ActivateTools>().isDragBackScanon)
        {
            if (!backScanPannelScript.backScanLocked)
            {
                mouseOrignalPos = Input.mousePosition;
                mouseWorldPos = mousePointer.newGlobalCam.ScreenToWorldPoint(mouseOrignalPos);


                RaycastHit hit;
                Ray raycast = mousePointer.newGlobalCam.ScreenPointToRay(Input.mousePosition);
                bool bHit = Physics.Raycast(raycast, out hit, 1000.0f);
                // A frame with no raycast hit within 1000 units leaves the backdrop where it is.
                // With a hit, the hit point replaces the ScreenToWorldPoint position.
                if (!bHit)
                {
                    return;
                }
                mouseWorldPos = hit.point;

                // The stored signed offset is subtracted from the pointer position.
                // Example: pointer x 7, backdrop x 5, offset 2 gives new x 5.
                if (mouseWorldPos.x > this.transform.position.x)
                {
                    mouseoffsetPos.x = mouseWorldPos.x - diffrencePos.x;
                }
                else if (mouseWorldPos.x < this.transform.position.x)
                {
                    mouseoffsetPos.x = mouseWorldPos.x - diffrencePos.x;
                }

                if (mouseWorldPos.z > this.transform.position.z)
                {
                    mouseoffsetPos.z = mouseWorldPos.z - diffrencePos.z;
                }
                else if (mouseWorldPos.z < this.transform.position.z)
                {
                    mouseoffsetPos.z = mouseWorldPos.z - diffrencePos.z;
                }
                // The move is skipped whenever either new coordinate is exactly zero. The height
                // is kept from the current position.
                if (mouseoffsetPos.x != 0 && mouseoffsetPos.z != 0)
                {
                    mouseoffsetPos.y = transform.position.y;
                    this.transform.position = mouseoffsetPos;
                    backScanPannelScript.SetRoomInfoButtonPosition();
                }
            }
        }
    }

    public float width;
    public float height;
    public float height_inch;
    public float width_inch;
    public string file;
    public string measureUnit;
    Vector3 offset;
    Vector3 mouseOrignalPos;
    private void OnMouseUp()
    {
        // Releasing ends scan mode, so each activation measures one line. The GUI camera is shown
        // again and the scale popup opened.
        if (BackScanPannel.isScanOn)
        {
            ((UnityEngine.Component)mousePointer.guiCamera).gameObject.SetActive (true);
            BackScanPannel.isScanOn = false;
            backScanPannelScript.setScanScalePopup.SetActive(true);
            backScanPannelScript.scanLine.mainLine.transform.localPosition = Vector3.zero;
        }

    }

    /// <summary>
    /// Enables or disables this collider and the panel's bubble collider together. OnMouseDown,
    /// OnMouseDrag and OnMouseUp fire only while this collider is enabled.
    /// </summary>
    public void SetColliderOnOff(bool isOn)
    {
        GetComponent<Collider>().enabled = isOn;
        mousePointer.guiCamera.GetComponent<BackScanPannel>().backscanBubble.GetComponent<Collider>().enabled = isOn;
    }



}
