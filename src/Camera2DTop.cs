/*
 * Runs the same orthographic zoom controller as Camera2D and also manages the notes overlay for
 * this view. Enabling it resets the camera, switches to the pointer tool, hides the info button
 * and shows the note objects; disabling it hides the notes again. Init finishes by applying the
 * zoom slider, so the view opens at the slider's size. ZoomIn and ZoomOut continue from the stored
 * desiredDistance, which the mouse wheel and ZoomScroll also update, and then write the result
 * back to the slider.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using DigitalRubyShared;


public class Camera2DTop : MonoBehaviour
{
    public Transform target;
    /// <summary>
    /// Used only to place a newly created target before Init measures the real distance.
    /// </summary>
    private float distance = 12.2f;
    /// <summary>
    /// maxDistance also converts between orthographic size and the slider's 0..1 value.
    /// </summary>
    public float maxDistance = 20f;
    public float minDistance = 1.36f;
    private float zoomRateMax = 10.3f;
    private float zoomRateMin = 0.03f;
    private float maxDistanceSmall = 200;
    private float minDistanceSmall = 6f;
    private float xSpeed = 10.0f;
    private float ySpeed = 10.0f;
    int yMinLimit = -80;
    int yMaxLimit = 80;
    public float zoomRate = 10.03f;
    private float panSpeed = 0.3F;
    private float zoomDampening = 42.1f;
    private float moveSpeedMin = 0.03f;
    private float moveSpeedMax = 1.1F;
    private Vector3 targetOffset;
    private float newDis;
    private float oldDis;
    private float xDeg;
    private float yDeg;
    private float currentDistance;
    private float desiredDistance;
    private Quaternion currentRotation;
    private Quaternion desiredRotation;
    private Quaternion rotation;
    private Vector3 position;
    private GameObject curObject;
    /// <summary>
    /// ZoomScroll reads this slider, while ZoomIn, ZoomOut and SetScrollValue write it.
    /// </summary>
    public cameraZoom OldCamerZoomScript;
    public Vector3 initRotation = new Vector3(90.00001f, 0f, 0f);
    private Vector3 initPos = new Vector3(135.3f, 134.151f, -87.2f);

    void Start()
    {
        Init();
    }

    /// <summary>
    /// Null entries in DataManager.allNotesObjects are skipped here and in OnDisable.
    /// </summary>
    private void OnEnable()
    {
        Init();
        mousePointer.gridCam.GetComponent<ActivateTools>().ActivateToolFunctions(mousePointer.gridCam.GetComponent<ActivateTools>().pointerButton);
        mousePointer.gridCam.GetComponent<ActivateTools>().btnAddNotes.ResetSelection();
        mousePointer.guiCamera.GetComponent<selectedWallPannel>().activateInfoBtn(false);
        if (DataManager.allNotesObjects.Count > 0)
        {
            foreach (GameObject obj in DataManager.allNotesObjects)
            {
                if (obj != null)
                {
                    obj.SetActive(true);
                }
            }
        }
    }
    private void OnDisable()
    {
        if (DataManager.allNotesObjects.Count > 0)
        {
            foreach (GameObject obj in DataManager.allNotesObjects)
            {
                if (obj != null)
                {
                    obj.SetActive(false);
                }
            }
        }
    }
    /// <summary>
    /// Creates only the target, without touching the zoom state, and does nothing if a target is
    /// already assigned.
    /// </summary>
    public void SetTarget()
    {
        if (!target)
        {
            GameObject go = new GameObject("CamTarget2D");
            go.transform.position = transform.position + transform.forward * distance;
            target = go.transform;
        }
    }
    public void Init()
    {
        Camera.main.orthographic = true;
        Camera.main.orthographicSize = 6.268f;


        Vector3 mthingy = new Vector3(135.3f, 134.151f, -87.2f);
        Camera.main.transform.rotation = Quaternion.Euler(initRotation);
        Camera.main.transform.position = mthingy;

        if (!target)
        {
            GameObject go = new GameObject("CamTarget2D");
            go.transform.position = transform.position + transform.forward * distance;
            target = go.transform;
        }

        distance = Vector3.Distance(transform.position, target.position);
        currentDistance = distance;
        desiredDistance = distance;

        position = transform.position;
        rotation = transform.rotation;
        currentRotation = transform.rotation;
        desiredRotation = transform.rotation;

        xDeg = Vector3.Angle(Vector3.right, transform.right);
        yDeg = Vector3.Angle(Vector3.up, transform.up);
        // Replaces the 6.268 size set above with the size the slider shows, unless the print
        // preview lock returns first.
        ZoomScroll();
    }
    
    void LateUpdate()
    {
        // Skips input when the pointer is on the GUI outside isInArea.
        if (!isInArea(Input.mousePosition) && mousePointer.touchingGuiBool)
        {
            return;
        }
        if (Input.GetMouseButton(1))
        {

        }
        else if (Input.GetMouseButton(2))
        {

        }

        if (Input.mouseScrollDelta != Vector2.zero )
        {
            // Unlike Camera2D, the right-area test comes before the print lock. The wheel here
            // only updates desiredDistance and currentDistance and does not readjust the preview
            // camera.
            if(!ToolsDraw.isInRightArea(Input.mousePosition))
            {
                if (mousePointer.guiCamera.GetComponent<clicker>().ScreenShotCamera.gameObject.activeSelf && !mousePointer.guiCamera.GetComponent<clicker>().GetCurrentPrintSettings().paperScale.Equals("Fit to Page"))
                {
                    return;
                }
                desiredDistance -= Input.GetAxis("Mouse ScrollWheel") * Time.deltaTime * zoomRate * Mathf.Abs(desiredDistance);
                desiredDistance = Mathf.Clamp(desiredDistance, minDistance, maxDistance);
                currentDistance = Mathf.Lerp(currentDistance, desiredDistance, Time.deltaTime * zoomDampening);
            }
           
        }
        if (Input.GetMouseButton(2))
        {

        }
        // Keeps the stored position, last set by Init or ZoomOut, at least 1 unit high.
        if (position.y < 1)
        {
            position.y = 1f;
        }
        if (Input.GetMouseButton(2))
        {

        }
        // Holding the slider thumb reapplies the slider value every frame.
        if (Camera.main.orthographic && OldCamerZoomScript.camraZoomScroll.thumbBtn.IsPressed)
        {
            print("is pressed  ");
            ZoomScroll();
        }

    }
    /// <summary>
    /// Works from the stored desiredDistance, not from the camera's size, so earlier wheel or
    /// slider changes carry into it. At 10 with deltaTime 0.02 it becomes about 7.99 before the
    /// Lerp.
    /// </summary>
    public void ZoomIn()
    {
        desiredDistance -= 1f * Time.deltaTime * zoomRate * Mathf.Abs(desiredDistance);
        desiredDistance = Mathf.Clamp(desiredDistance, minDistance, maxDistance);
        print("Clamped  desired distance  in " + desiredDistance);
        currentDistance = Mathf.Lerp(currentDistance, desiredDistance, Time.deltaTime * zoomDampening);
        Camera.main.orthographicSize = currentDistance;
        print("Scroll val in  " + Camera.main.orthographicSize / maxDistance);
        OldCamerZoomScript.camraZoomScroll.Value = Camera.main.orthographicSize / maxDistance;


    }

    /// <summary>
    /// Same proportional growth as ZoomIn with the sign flipped. It then sets this object's height
    /// from the target and rotation at the new distance, keeping x and z.
    /// </summary>
    public void ZoomOut()
    {
        print("Call zoom out");
        desiredDistance -= -1f * Time.deltaTime * zoomRate * Mathf.Abs(desiredDistance);
        desiredDistance = Mathf.Clamp(desiredDistance, minDistance, maxDistance);
        currentDistance = Mathf.Lerp(currentDistance, desiredDistance, Time.deltaTime * zoomDampening);
        position = transform.position;
        Vector3 tempPosition = target.position - (rotation * Vector3.forward * currentDistance + targetOffset);
        position.y = tempPosition.y;
        transform.position = position;
        Camera.main.orthographicSize = currentDistance;
        print("Clamped  desired distance out " + currentDistance);
        print("Scroll val out  " + Camera.main.orthographicSize / maxDistance);

        OldCamerZoomScript.camraZoomScroll.Value = Camera.main.orthographicSize / maxDistance;

    }
    public void ZoomScroll()
    {
        if(mousePointer.guiCamera!=null && mousePointer.guiCamera.GetComponent<clicker>()!=null)
        {
            // Here the lock applies whenever an active preview camera exists, at any scale
            // other than "Fit to Page"; it is skipped entirely when the GUI camera or clicker is
            // missing.
            if (mousePointer.guiCamera.GetComponent<clicker>().ScreenShotCamera != null && mousePointer.guiCamera.GetComponent<clicker>().ScreenShotCamera.gameObject.activeSelf && mousePointer.guiCamera.GetComponent<clicker>().GetCurrentPrintSettings().paperScale != "Fit to Page")
            {
                return;
            }
        }

        
        // Unlike Camera2D, this mapping runs without an orthographic check. For example, a value
        // of 0.25 gives 5 and a value of 1 gives 20.
        float scrollVal = OldCamerZoomScript.camraZoomScroll.Value;

        float tempDesDist = scrollVal * maxDistance;
        desiredDistance = tempDesDist;
        desiredDistance = Mathf.Clamp(desiredDistance, minDistance, maxDistance);
        Camera.main.orthographicSize = desiredDistance;
    
    }
    /// <summary>
    /// Wraps once by 360, then clamps. For example, -400 becomes -40 with limits -80..80.
    /// </summary>
    static float ClampAngle(float angle, float min, float max)
    {
        if (angle < -360)
            angle += 360;
        if (angle > 360)
            angle -= 360;
        return Mathf.Clamp(angle, min, max);
    }

    /// <summary>
    /// The pointer counts as inside when it is left of the right 200 px strip and below the top 60
    /// px strip.
    /// </summary>
    private bool isInArea(Vector3 p)
    {
        if (p.x < Screen.width - 200 && p.y < Screen.height - 60)
        {
            return true;
        }

        return false;
    }
    /// <summary>
    /// Both lights are found by name each call. The first is set to intensity 0.5 and the second is
    /// switched off.
    /// </summary>
    public void reset2DLight()
    {


        GameObject firstLight = GameObject.Find("FirstLight");
        firstLight.GetComponent<Light>().intensity = 0.5f;

        GameObject secondLight = GameObject.Find("SecondLight");
        secondLight.GetComponent<Light>().enabled = false;

    }

    /// <summary>
    /// Sets ToolsDraw.canMove to true after 1.5 seconds.
    /// </summary>
    IEnumerator waitForTime()
    {
        yield return new WaitForSeconds(1.5f);
        ToolsDraw.canMove = true;
    }

    /// <summary>
    /// Reads the size back from the camera, so a slider value that clamping changed is corrected.
    /// For example, 0.05 becomes 1.36 / 20 = 0.068.
    /// </summary>
    public void SetScrollValue()
    {
        OldCamerZoomScript.camraZoomScroll.Value = Camera.main.orthographicSize / maxDistance;
    }
    
}
