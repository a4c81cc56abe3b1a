/*
 * Drives a top-down orthographic main camera whose zoom is held as an orthographic size between
 * minDistance and maxDistance. Init resets the camera and seeds the zoom state from this object's
 * transform and a target point. Zoom comes from three sources that share desiredDistance and
 * currentDistance: the mouse wheel in LateUpdate, the ZoomIn and ZoomOut buttons, and a zoom
 * slider. ZoomScroll maps the slider's value onto the size, while ZoomIn, ZoomOut and
 * SetScrollValue write the size back to the slider. Every zoom path is blocked while the print
 * preview camera is active, unless the paper scale is "Fit to Page".
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using DigitalRubyShared;


public class Camera2D : MonoBehaviour
{
    public Transform target;
    /// <summary>
    /// Only used to place a newly created target; Init then overwrites it with the measured
    /// distance to the target.
    /// </summary>
    private float distance = 12.2f;
    /// <summary>
    /// maxDistance and minDistance bound every orthographic size set here, and maxDistance is also
    /// the divisor that maps a size to the slider's 0..1 value.
    /// </summary>
    public float maxDistance = 20;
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
    /// <summary>
    /// Multiplied by Time.deltaTime to form a Lerp factor, which Mathf.Lerp clamps to 1. At frame
    /// times above about 0.024 s (1/42.1), currentDistance therefore jumps straight to
    /// desiredDistance.
    /// </summary>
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
    /// Filled one second after Start by LateStart, or earlier on demand by ZoomScroll and
    /// ZoomScrollFromOtherScript.
    /// </summary>
    private clicker clickerScript;
    public cameraZoom OldCamerZoomScript;
    public Vector3 initRotation = new Vector3(90.00001f, 0f, 0f);
    private Vector3 initPos = new Vector3(135.3f, 134.151f, -87.2f);

    void Start()
    {
        // On first activation Unity calls OnEnable before Start, so Init runs twice. The second
        // pass finds the target already set and only re-reads the distances and rotations.
        Init();
        StartCoroutine(LateStart());
    }

    private void OnEnable()
    {
        Init();
    }

    /// <summary>
    /// Puts the main camera back to a fixed orthographic view, then seeds the zoom state from this
    /// object's transform. When no target is assigned, one is created straight ahead of this object
    /// at the current distance.
    /// </summary>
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

        // Both are unsigned angles between a world axis and the matching local axis, from 0 to
        // 180.
        xDeg = Vector3.Angle(Vector3.right, transform.right);
        yDeg = Vector3.Angle(Vector3.up, transform.up);
    }
    IEnumerator LateStart()
    {
        // The wait lets the GUI camera's clicker be in place before it is looked up.
        yield return new WaitForSeconds(1);
        clickerScript = mousePointer.guiCamera.GetComponent<clicker>();
    }
    void LateUpdate()
    {
        // Input is ignored when the pointer touches the GUI inside the right 200 px or top 60 px
        // band that isInArea excludes.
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

        if (Input.mouseScrollDelta != Vector2.zero)
        {
            // While the print preview camera is active, wheel zoom is locked unless the paper
            // scale is Fit to Page.
            if (clickerScript.ScreenShotCamera.gameObject.activeSelf && !clickerScript.GetCurrentPrintSettings().paperScale.Equals("Fit to Page"))
            {
                return;
            }
            if (!ToolsDraw.isInRightArea(Input.mousePosition))
            {
                // The step scales with the current distance, so zoom is proportional. At distance
                // 10, wheel 0.1, deltaTime 0.02 and zoomRate 10.03 it gives 10 - 0.2006 ≈ 9.80.
                desiredDistance -= Input.GetAxis("Mouse ScrollWheel") * Time.deltaTime * zoomRate * Mathf.Abs(desiredDistance);
                desiredDistance = Mathf.Clamp(desiredDistance, minDistance, maxDistance);
                currentDistance = Mathf.Lerp(currentDistance, desiredDistance, Time.deltaTime * zoomDampening);
            }
           // Runs for every wheel event that passes the print lock, including when the pointer is
           // in the right area.
           mousePointer.gridCam.GetComponent<cameraZoom>().ReadjustScreenShotCamera();
        }

        // The point lies currentDistance units back from the target along rotation's forward,
        // shifted by targetOffset.
        position = target.position - (rotation * Vector3.forward * currentDistance + targetOffset);
        if (Input.GetMouseButton(2))
        {

        }
        if(position.y <1)
        {
            position.y = 1;
        }
         if (Input.GetMouseButton(2))
         {
            
         }
         // While the slider thumb is held, the slider value drives the orthographic size every
         // frame.
         if (Camera.main.orthographic && OldCamerZoomScript.camraZoomScroll.thumbBtn.IsPressed)
         {
            print("is pressed  Build");
            ZoomScroll();
         }
        
    }
    /// <summary>
    /// Starts from the camera's actual size. With size 10 and deltaTime 0.02, the desired value
    /// becomes 10 - 2.006 ≈ 7.99 after clamping to 1.36..20. The Lerp factor 0.842 then gives a new
    /// size of about 8.31.
    /// </summary>
    public void ZoomIn()
    {
        if (Camera.main.orthographic)
        {
            desiredDistance = Camera.main.orthographicSize;
            currentDistance = desiredDistance;
            desiredDistance -= 1f * Time.deltaTime * zoomRate * Mathf.Abs(desiredDistance);
            desiredDistance = Mathf.Clamp(desiredDistance, minDistance, maxDistance);
            print("Clamped  desired distance  in " + desiredDistance);
            currentDistance = Mathf.Lerp(currentDistance, desiredDistance, Time.deltaTime * zoomDampening);
            Camera.main.orthographicSize = currentDistance;
            GetComponent<FingersPanOrbitComponentScript>().desiredDistance = currentDistance;
            print("Scroll val in  " + Camera.main.orthographicSize / maxDistance);

            // Stores the size as a fraction of maxDistance, for example 8.31 / 20 ≈ 0.42.
            OldCamerZoomScript.camraZoomScroll.Value = Camera.main.orthographicSize / maxDistance;
            mousePointer.gridCam.GetComponent<cameraZoom>().ReadjustScreenShotCamera();
        }
        else
        {
         
        }
    }

    /// <summary>
    /// Mirrors ZoomIn with the sign flipped, so the size grows by the same proportional step. It
    /// also moves this object's height to where the target and rotation place it at the new
    /// distance, keeping x and z.
    /// </summary>
    public void ZoomOut()
    {
        if (Camera.main.orthographic)
        {
            desiredDistance = Camera.main.orthographicSize;
            currentDistance = desiredDistance;
            desiredDistance -= -1f * Time.deltaTime * zoomRate * Mathf.Abs(desiredDistance);
            desiredDistance = Mathf.Clamp(desiredDistance, minDistance, maxDistance);
            currentDistance = Mathf.Lerp(currentDistance, desiredDistance, Time.deltaTime * zoomDampening);
            position = transform.position;
            Vector3 tempPosition = target.position - (rotation * Vector3.forward * currentDistance + targetOffset);
            position.y = tempPosition.y;
            transform.position = position;
            Camera.main.orthographicSize = currentDistance;
            GetComponent<FingersPanOrbitComponentScript>().desiredDistance = currentDistance;
            print("Clamped  desired distance out " + currentDistance);
            print("Scroll val out  " + Camera.main.orthographicSize / maxDistance);

            OldCamerZoomScript.camraZoomScroll.Value = Camera.main.orthographicSize / maxDistance;
            mousePointer.gridCam.GetComponent<cameraZoom>().ReadjustScreenShotCamera();
        }
        else
        {
           
        }
    }
    /// <summary>
    /// Maps the slider linearly onto the size. With maxDistance 20, a value of 0.5 gives 10, and
    /// values below 0.068 clamp to minDistance 1.36.
    /// </summary>
    public void ZoomScroll()
    {
        if (Input.GetMouseButton(0))
        {
        }
        // The lookup happens here when LateStart has not yet run.
        if(clickerScript==null)
        {
            clickerScript = mousePointer.guiCamera.GetComponent<clicker>();
        }
        if (clickerScript.ScreenShotCamera.gameObject.activeSelf && clickerScript.GetCurrentPrintSettings().paperScale != "Fit to Page")
        {
            return;
        }
        if (Camera.main.orthographic)
        {
            float scrollVal = OldCamerZoomScript.camraZoomScroll.Value;

            float tempDesDist = scrollVal * maxDistance;
            desiredDistance = tempDesDist;
            desiredDistance = Mathf.Clamp(desiredDistance, minDistance, maxDistance);
            GetComponent<FingersPanOrbitComponentScript>().desiredDistance = desiredDistance;
            Camera.main.orthographicSize = desiredDistance;
            mousePointer.gridCam.GetComponent<cameraZoom>().ReadjustScreenShotCamera();
        }
    }
    /// <summary>
    /// Applies the same lock, lookup and slider-to-size mapping as ZoomScroll.
    /// </summary>
    public void ZoomScrollFromOtherScript()
    {
       
        if (clickerScript == null)
        {
            clickerScript = mousePointer.guiCamera.GetComponent<clicker>();
        }
        if (clickerScript.ScreenShotCamera.gameObject.activeSelf && clickerScript.GetCurrentPrintSettings().paperScale != "Fit to Page")
        {
            return;
        }
        if (Camera.main.orthographic)
        {
            float scrollVal = OldCamerZoomScript.camraZoomScroll.Value;

            float tempDesDist = scrollVal * maxDistance;
            desiredDistance = tempDesDist;
            desiredDistance = Mathf.Clamp(desiredDistance, minDistance, maxDistance);
            GetComponent<FingersPanOrbitComponentScript>().desiredDistance = desiredDistance ;
            Camera.main.orthographicSize = desiredDistance;
            mousePointer.gridCam.GetComponent<cameraZoom>().ReadjustScreenShotCamera();
        }
    }
    /// <summary>
    /// Wraps by 360 at most once, then clamps. With limits -80..80, -400 becomes -40 and stays -40,
    /// while 500 becomes 140 and clamps to 80.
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
    /// Input.mousePosition counts from the bottom-left. On a 1920x1080 screen the area is x &lt;
    /// 1720 and y &lt; 1020, which leaves out a right strip and a top strip.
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
    /// Looks both lights up by name on every call. A missing light object makes GetComponent throw.
    /// </summary>
    public void reset2DLight()
    {


        GameObject firstLight = GameObject.Find("FirstLight");
        firstLight.GetComponent<Light>().intensity = 0.5f;

        GameObject secondLight = GameObject.Find("SecondLight");
        secondLight.GetComponent<Light>().enabled = false;

    }

    /// <summary>
    /// After 1.5 seconds, ToolsDraw.canMove is set back to true.
    /// </summary>
    IEnumerator waitForTime()
    {
        yield return new WaitForSeconds(1.5f);
        ToolsDraw.canMove = true;
    }

    /// <summary>
    /// Inverse of ZoomScroll's mapping: a value of 10 with maxDistance 20 sets the slider to 0.5.
    /// Only the slider changes, not the camera.
    /// </summary>
    public void SetScrollValue(float value )
    {
        OldCamerZoomScript.camraZoomScroll.Value = value / maxDistance;
    }
}
