/*
 * Drives a perspective camera around a ground-level target object. Init runs from both Start and
 * OnEnable, so it runs twice on first activation. It resets the main camera pose, finds or creates
 * "CamTarget3D", and seeds the distance and angle state from the current transform. Update moves
 * the camera while the forward or backward flags are set. It also turns right-drag and scroll
 * input into stored rotation and distance values, which ZoomIn, ZoomOut and rotate3DCam apply to
 * the transform. The same target is handed to FingersPanOrbitComponentScript, and CameraClass
 * reads it, so Init must run before either uses it.
 */
using DigitalRubyShared;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Camera3D2 : MonoBehaviour
{
    public Transform target;
    private Vector3 targetOffset;

    public cameraZoom OldCamerZoomScript;

    public bool moveCamOnScroll = true;

    /// <summary>
    /// This starting value is used only to place a newly created target this far ahead; Init then
    /// replaces it with the measured camera-to-target distance.
    /// </summary>
    private float distance = 28.0f;
    /// <summary>
    /// maxDistance and minDistance bound desiredDistance in the scroll, ZoomIn and ZoomOut paths.
    /// </summary>
    public float maxDistance = 20f;
    public float minDistance = .6f;
    private float maxDistanceSmall = 20f;
    private float minDistanceSmall = .6f;

    private float xSpeed = 100.0f;
    private float ySpeed = 100.0f;

    /// <summary>
    /// Left unassigned, so the lowest pitch is 0 degrees.
    /// </summary>
    private int yMinLimit;//前后最大角度
    private int yMaxLimit = 90;
    public int zoomRate = 30;//缩放速度
    private float panSpeed = 0.1f;

    public float zoomDampening = 15.0f;
    public float zoomDampeningTouch = 2.0f;
    public float zoomDampeningRight = 5.0f;

    /// <summary>
    /// xDeg and yDeg are the yaw and pitch in degrees, built up from mouse motion.
    /// </summary>
    private float xDeg = 0.0f;
    private float yDeg = 0.0f;
    /// <summary>
    /// desiredDistance is the zoom goal, and currentDistance eases toward it on each zoom step.
    /// </summary>
    private float currentDistance;
    private float desiredDistance;
    private Quaternion currentRotation;
    private Quaternion desiredRotation;
    /// <summary>
    /// Holds the last smoothed rotation; ZoomOut uses it to build its offset from the target.
    /// </summary>
    private Quaternion rotation;
    private Vector3 position;

    private int zoomRateMax = 30;
    private int zoomRateMin = 1;
    private float moveSpeedMin = 0.03f;
    private float moveSpeedMax = 1.25f;

    private GameObject curObject;
    private float pinchScaleFactor = 0.02f;
    private float newDis;
    private float oldDis;

    /// <summary>
    /// The start position for Init; resetCameraPosition replaces it.
    /// </summary>
    private Vector3 initPos = new Vector3(135.3f, 49.84137f, -87.2f);
    public Vector3 initRotation = new Vector3(90.616f, 53.433f, 0.001f);

    public OutlineSystem outlineSystemObj;

    // Use this for initialization
    private void Start() 
    {
        Init();
    }

    private void OnEnable()
    {
        Init();
    }




    private Vector3 ScreenSpace;
    private bool canDrag;
    public CameraClass camClass;

    public GameObject[] _3DModeObj;

    /// <summary>
    /// Reactivates only the last entry of _3DModeObj. The loop stops early at a null slot before
    /// the last entry, in which case nothing is activated; an empty array does nothing.
    /// </summary>
    private void OnDisable()
    {
        for (int i = 0; i < _3DModeObj.Length; i++)
        {
            if (i == _3DModeObj.Length - 1)
            {
                _3DModeObj[i].SetActive(true);
            }
            else
            {
                if (_3DModeObj[i] == null)
                {
                    break;
                }
            }
        }
    }

    public void Init()
    {
        print("3D in it");
        //自动激活点击物体
        if (mousePointer.gridCam != null)
        {
            // Each level is null-checked, so a missing grid camera, ActivateTools, pointer button
            // or notes button is skipped. Otherwise the pointer tool is reselected and the notes
            // selection is cleared.
            if (mousePointer.gridCam.GetComponent<ActivateTools>() != null)
            {
                if (mousePointer.gridCam.GetComponent<ActivateTools>().pointerButton != null)
                {
                    mousePointer.gridCam.GetComponent<ActivateTools>().ActivateToolFunctions(mousePointer.gridCam.GetComponent<ActivateTools>().pointerButton);
                }

                if (mousePointer.gridCam.GetComponent<ActivateTools>().btnAddNotes != null)
                {
                    mousePointer.gridCam.GetComponent<ActivateTools>().btnAddNotes.ResetSelection();
                }
            }
        }

        // ZoomIn and ZoomOut do nothing while the camera is orthographic, so perspective is forced
        // here with a 50 degree field of view.
        Camera.main.orthographic = false;
        Camera.main.fieldOfView = 50f;


        Camera.main.transform.rotation = Quaternion.Euler(initRotation);
        Camera.main.transform.position = initPos;

        //摄像机的目标位置
        GameObject go = GameObject.Find("CamTarget3D");
        // An existing target is reused, so repeated Init calls do not create duplicates. In both
        // branches the orbit component, if present, is pointed at it.
        if (go == null)
        {
            //创建这个物体
            GameObject obj = new GameObject("CamTarget3D");

            obj.transform.position = this.transform.position + this.transform.forward * distance;
            target = obj.transform;
            //相机脚本的目标位置
            if (GetComponent<FingersPanOrbitComponentScript>() != null)
            {
                GetComponent<FingersPanOrbitComponentScript>().OrbitTarget = target;
            }
            target.transform.position = new Vector3(target.transform.position.x, 1f, target.transform.position.z);

        }
        else
        {
            target = go.transform;
            if (GetComponent<FingersPanOrbitComponentScript>() != null)
            {
                GetComponent<FingersPanOrbitComponentScript>().OrbitTarget = target;
            }
        }
        // Whichever branch ran, the target ends up directly below initPos at height 1, which
        // overrides the placement above.
        target.position = new Vector3(initPos.x, 1, initPos.z);

        camClass.enabled = true;
        //距离
        distance = Vector3.Distance(transform.position, target.position);
        currentDistance = distance;
        desiredDistance = distance;

        position = transform.position;
        rotation = transform.rotation;
        currentRotation = transform.rotation;
        desiredRotation = transform.rotation;

        // Vector3.Angle is unsigned, so both seeds lie in 0..180 and do not tell left from right.
        xDeg = Vector3.Angle(Vector3.right, transform.right);//计算出夹角
        yDeg = Vector3.Angle(Vector3.up, transform.up);

        ScreenSpace = Camera.main.WorldToScreenPoint(transform.position);
		StartCoroutine (ForceRotate());
    }

    /// <summary>
    /// Reapplies initRotation after 0.1 seconds, so the start rotation is restored if anything
    /// changed it in the meantime.
    /// </summary>
    private IEnumerator ForceRotate()
    {
        yield return new WaitForSeconds(0.1f);
        Camera.main.transform.rotation = Quaternion.Euler(initRotation);
    }

    public void ZoomIn()
    {
        if (!Camera.main.orthographic)
        {
            //改变相机距离物体的位置
            desiredDistance -= 1 * Time.deltaTime * zoomRate * Mathf.Abs(desiredDistance);
            desiredDistance = Mathf.Clamp(desiredDistance, minDistance, maxDistance);
            float lastDistance = currentDistance;
            currentDistance = Mathf.Lerp(currentDistance, desiredDistance, Time.deltaTime * zoomDampening);
            // Moves forward by the amount currentDistance shrank. Continuing the example, the lerp
            // factor 0.02 × 15 = 0.3 takes 20 toward 8, giving 16.4, so the camera advances 3.6.
            this.transform.Translate(new Vector3(0, 0, 1) * (lastDistance - currentDistance));
        }
    }

    public void ZoomOut()
    {
        if (!Camera.main.orthographic)
        {
            //改变相机距离物体的位置
            desiredDistance -= -1 * Time.deltaTime * zoomRate * Mathf.Abs(desiredDistance);
            desiredDistance = Mathf.Clamp(desiredDistance, minDistance, maxDistance);
            currentDistance = Mathf.Lerp(currentDistance, desiredDistance, Time.deltaTime * zoomDampening);

            position = transform.position;

            // targetOffset keeps its default zero vector, because nothing in this class assigns
            // it.
            Vector3 offset = rotation * new Vector3(0, 0, currentDistance) + targetOffset;

            Vector3 targetPos = target.position - offset;

            // Only the height changes: y becomes the target height minus the vertical part of
            // offset, while x and z keep their current values.
            position.y = targetPos.y;

            transform.position = position;
        }
    }

    public void ZoomScroll()
    {

    }

    private bool isForwardMove;
    private bool isBackwardMove;
    // Update is called once per frame
    void Update()
    {
        if (target == null)
        {
            return;
        }
        // Moves along the camera's local forward axis at movementSpeed units per second for as
        // long as the flag stays set.
        if (isForwardMove)
        {
            transform.Translate(Vector3.forward * Time.deltaTime * movementSpeed);
            // The target is repositioned only when it sits above height 1. It is then placed under
            // the camera at y 1.
            if (target.transform.position.y > 1)
            {
                target.transform.position = new Vector3(transform.position.x, 1, transform.position.z);
            }
        }
        if (isBackwardMove)
        {
            transform.Translate(Vector3.back * Time.deltaTime * movementSpeed);
            if (target.transform.position.y > 1)
            {
                target.transform.position = new Vector3(transform.position.x, 1, transform.position.z);
            }
        }
        // Mouse orbit and scroll zoom are skipped while the walkthrough controller object is
        // active.
        if (!mousePointer.guiCamera.GetComponent<switchCamera>().walktroughFpscntr.activeSelf)
        {
            // Right-drag updates only the stored angles and rotation here; the transform is not
            // rotated in this branch.
            if (Input.GetMouseButton(1))
            {
                //改变相机左右、上下的角度
                xDeg += Input.GetAxis("Mouse X") * xSpeed * 0.02f;
                yDeg -= Input.GetAxis("Mouse Y") * ySpeed * 0.02f;
                yDeg = ClampAngle(yDeg, yMinLimit, yMaxLimit);
                desiredRotation = Quaternion.Euler(yDeg, xDeg, 0);
                currentRotation = transform.rotation;

                rotation = Quaternion.Lerp(currentRotation, desiredRotation, Time.deltaTime * zoomDampeningRight);
            }
            // Scroll is ignored while the pointer is in the right-hand area. The distance change
            // is proportional to desiredDistance, as in ZoomIn.
            if (Input.mouseScrollDelta != Vector2.zero && !ToolsDraw.isInRightArea(Input.mousePosition))
            {
                desiredDistance -= Input.GetAxis("Mouse ScrollWheel") * Time.deltaTime * zoomRate * Mathf.Abs(desiredDistance);
                desiredDistance = Mathf.Clamp(desiredDistance, minDistance, maxDistance);
                currentDistance = Mathf.Lerp(currentDistance, desiredDistance, Time.deltaTime * zoomDampening);
            }
        }
    }

    public void enableForwardMove()
    {
        isForwardMove = true;
    }
    public void disableForwardMove()
    {
        isForwardMove = false;
    }

    public void enableBackwardMove()
    {
        isBackwardMove = true;
    }
    public void disableBackwardMove()
    {
        isBackwardMove = false;
    }

    //旋转摄像机
    public void rotate3DCam()
    {
        //改变相机左右、上下的角度
        xDeg += Input.GetAxis("Mouse X") * xSpeed * 0.02f;
        yDeg -= Input.GetAxis("Mouse Y") * ySpeed * 0.02f;
        yDeg = ClampAngle(yDeg, yMinLimit, yMaxLimit);
        desiredRotation = Quaternion.Euler(yDeg, xDeg, 0);
        currentRotation = transform.rotation;

        rotation = Quaternion.Lerp(currentRotation, desiredRotation, Time.deltaTime * zoomDampeningRight);
        //更新摄像机的旋转
        transform.rotation = rotation;
    }

    private static float ClampAngle(float angle, float min, float max)
    {
        if (angle < 0)
        {
            angle = angle + 1;
        }
        if (angle > 180)
        {
            angle = angle - 180;
        }
        // The result always lies between min and max. With the defaults 0 and 90, pitch ranges
        // from level to straight down.
        return Mathf.Clamp(angle, min, max);
    }

    /// <summary>
    /// Looks the lights up by name; both objects must exist and carry a Light, or the calls throw.
    /// </summary>
    public void reset3DLight()
    {
        GameObject go = GameObject.Find("FirstLight");
        go.GetComponent<Light>().intensity = 0.3f;

        GameObject go1 = GameObject.Find("SecondLight");
        go1.GetComponent<Light>().enabled = true;
    }

    /// <summary>
    /// Stores the new position, so both this Init and every later OnEnable start from it.
    /// </summary>
    public void resetCameraPosition(Vector3 initPos)
    {
        this.initPos = initPos;
        Init();
    }

    /// <summary>
    /// Sets the multiplier shared by scroll, ZoomIn and ZoomOut.
    /// </summary>
    public void changeScroll(int rate)
    {
        zoomRate = rate;
    }

    public void changeXYSpeed(float speed)
    {
        xSpeed = speed;
        ySpeed = speed;
    }

    public void changeZoomDampeningRight(float speed)
    {
        zoomDampeningRight = speed;
    }

    private IEnumerator waitForTime()
    {
        yield return new WaitForSeconds(1.5f);
        ToolsDraw.canMove = true;

    }
    /// <summary>
    /// Speed in units per second for held forward and backward movement.
    /// </summary>
    public float movementSpeed = 10f;
}
