/*
 * Drives the orthographic plan camera held in mousePointer.newGlobalCam: zoom from a tk2d
 * scrollbar, pan from on-screen buttons, and a print-preview camera that mirrors it. Start caches
 * that camera and two baseline sizes derived from its starting orthographic size. Each zoom
 * divides the current size by those baselines to rescale dimension lines, room labels, annotation
 * bubbles and gizmos. Each pan step moves the camera, clamps it in 2D modes and copies its
 * position to the targets of the Camera2D, Camera2DTop and Camera3D2 controllers. Zoom and pan
 * both end by refreshing annotation positions and calling ReadjustScreenShotCamera, which, while
 * the print camera is active, sizes the preview for paper size and orientation and then calls
 * ResizeCameraForPrint to set both cameras to the size for the chosen print scale.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
/// <summary>
/// Its inspector references (scrollbar, buttons, annotation controller, gizmo, note info, print
/// camera and UI parts) must all be assigned, since the methods dereference them directly.
/// </summary>
public class cameraZoom : MonoBehaviour {

    public GameObject goParent_Dimensions;
    /// <summary>
    /// Baseline for dimension, measuring-line and room-label scaling; Start overwrites any
    /// inspector value with the starting orthographic size minus 3.
    /// </summary>
    public float cameraSize_Dim;
    public GameObject realDimenPrefab;
    
    /// <summary>
    /// Pan speed in units per second; each pan step moves 3 × moveSpeed × Time.deltaTime, which is
    /// 30 units per second, or about 0.5 units in one frame at 60 fps.
    /// </summary>
    private float moveSpeed = 10.0f;
    private float dragPanSpeeed = 20f;



    /// <summary>
    /// The camera that all zoom and pan code acts on; it is assigned in Start, so it is null until
    /// Start has run and no zoom or pan call can work before then.
    /// </summary>
    private Camera thiscamera;

    /// <summary>
    /// zoomCamera maps values above 0.01 linearly to an orthographic size of Value × 90;
    /// resetCamera sets it to 0.7.
    /// </summary>
    public tk2dUIScrollbar camraZoomScroll;
    public tk2dUIItem zoomin;
    public tk2dUIItem zoomout;
    public tk2dUIItem panUp;
    public tk2dUIItem panDown;
    public tk2dUIItem panLeft;
    public tk2dUIItem panRight;

    public tk2dUIItem joyStick;

    float h, v ;
    /// <summary>
    /// Static, so the flag is shared by all instances; Update sets it true while the right mouse
    /// button is down.
    /// </summary>
    public static bool iscameraPanning = false;

    public GameObject _rotateGizmo;
    /// <summary>
    /// Baseline for gizmo, note-info and bubble scaling: the starting orthographic size minus 4,
    /// set in Start.
    /// </summary>
    float cameraSize;
    public EasyJoystick _easyjoyStick;

    // Use this for initialization
    void Start()
    {
        thiscamera = mousePointer.newGlobalCam;
        // zoomCamera maps this value to an orthographic size of 0.45 × 90 = 40.5.
        camraZoomScroll.Value = 0.45f;

        // Example: a starting size of 20 gives cameraSize 16 and cameraSize_Dim 17. A later size
        // of 34 then gives ratios of 2.125 and 2.0, both outside the open range (0.2, 2), so
        // neither scaling block in zoomCamera runs.
        cameraSize = thiscamera.orthographicSize - 4f;
        cameraSize_Dim = thiscamera.orthographicSize - 3f;
        // Start runs after Awake, so the value Awake read from this object's own Camera is
        // replaced here by the global camera's size.
        defaultOrthoSize = thiscamera.orthographicSize;
    }
    void Awake()
    {
        // Captures this object's position and its own Camera size for resetCamera to restore.
        camdefaultPos = transform.position;
        defaultOrthoSize = GetComponent<Camera>().orthographicSize;
    }

    		  private Vector3 camdefaultPos;
       private float defaultOrthoSize;
       /// <summary>
       /// Public static, so the last computed scale vectors are shared across instances. They keep
       /// their previous values whenever a range check in zoomCamera or CalculateScaleFactors skips
       /// an update.
       /// </summary>
       public static Vector3 scaleDimensionFactor, scaleLabelFactor, scaleInfoFactor;
       public Transform noteInfo;
       public AnnotationsController annotControllerScript;
      public static Vector3 scaleProductNumberFactor;

      public Camera ScreenShotCamera;
    public Sprite ScreenshotSprite;
       public Image ScreenSHotDisplayImage;

       /// <summary>
       /// Records the orientation used by the most recent ReadjustScreenShotCamera call.
       /// </summary>
       string lastOrientation;
       public GameObject sliderObject;

       /// <summary>
       /// Render texture loaded from Resources for the current paper size and orientation; it is
       /// released before each reload in ReadjustScreenShotCamera.
       /// </summary>
       private RenderTexture renderTextureToDisplay;
       public RawImage screenShotRawImage;
       public RectTransform printFieldContainer;
       public Canvas screenPrintCanvas;
       private Rect rect;
       private RenderTexture renderTexture;
       private Texture2D screenShot;
       public SpriteRenderer renderer;
       private Sprite sprite;
       /// <summary>
       /// Capture size in pixels; ReadjustScreenShotCamera overwrites it for each paper size and
       /// orientation before building its texture and rect.
       /// </summary>
       private int captureWidth = 1742;
       private int captureHeight = 980;

       /// <summary>
       /// Runs three independent checks each frame: mouse-wheel movement, right-button drag, and
       /// held on-screen zoom and pan buttons. Only the button branch moves or zooms the camera;
       /// the wheel and drag branches just refresh annotation positions.
       /// </summary>
       void Update()
    {
        // Wheel input is ignored while the pointer is over GUI or the camera is disabled; either
        // wheel direction triggers the same annotation refresh.
        if (mousePointer.touchingGuiBool == false && thiscamera.enabled)
        {
            if (Input.GetAxis("Mouse ScrollWheel") < 0)
            {
                annotControllerScript.UpdateAnnotationPosOnCamDrg();
            }

            if (Input.GetAxis("Mouse ScrollWheel") > 0)
            {
                annotControllerScript.UpdateAnnotationPosOnCamDrg();
            }
        }

        // For a right-button drag, annotations refresh only while the camera is inside the bound
        // for that direction. Moving the mouse right (Mouse X > 0) refreshes only while z < -32.5,
        // and moving it left only while z > -155.8.
        if (Input.GetMouseButton(1))
        {
            iscameraPanning = true;
            if (Input.GetAxis("Mouse X") > 0)
            {
                if (thiscamera.transform.position.z < -32.5f)
                {
                    annotControllerScript.UpdateAnnotationPosOnCamDrg();
                }
            }
            else if (Input.GetAxis("Mouse X") < 0)
            {
                if (thiscamera.transform.position.z > -155.8f)
                {
                    annotControllerScript.UpdateAnnotationPosOnCamDrg();
                }
            }

            // Vertical mouse movement is checked against x instead: moving up refreshes while x >
            // 94, and moving down while x < 204.
            if (Input.GetAxis("Mouse Y") > 0)
            {
                if (thiscamera.transform.position.x > 94f)
                {
                    annotControllerScript.UpdateAnnotationPosOnCamDrg();
                }
            }
            else if (Input.GetAxis("Mouse Y") < 0)
            {
                if (thiscamera.transform.position.x < 204f)
                {
                    annotControllerScript.UpdateAnnotationPosOnCamDrg();
                }
            }

        }

        // Unity's implicit bool on a UnityEngine.Object is false when the reference is unassigned
        // or destroyed, so the button block runs only while panDown is set.
        if (panDown)
        {
            if (thiscamera.transform.position.y > -38.4629f)
            {
            }

            // Buttons act only while the left mouse button is held. Zoom and pan are separate
            // if-chains, so one zoom and one pan can both apply in the same frame. Within each
            // chain the first pressed button wins: zoom in over zoom out, and pan in the order
            // down, up, left, right.
            if (Input.GetMouseButton(0))
            {
                if (zoomin.IsPressed == true)
                {
                    // The zoom buttons go through the Camera2D component on the global camera, not
                    // through the scrollbar path in zoomCamera.
                    mousePointer.newGlobalCam.GetComponent<Camera2D>().ZoomIn();

                    // Update pos on cam drg/zoom
                    annotControllerScript.UpdateAnnotationPosOnCamDrg();
                }
                else if (zoomout.IsPressed == true)
                {
                    mousePointer.newGlobalCam.GetComponent<Camera2D>().ZoomOut();
                    annotControllerScript.UpdateAnnotationPosOnCamDrg();
                }

                if (panDown.IsPressed == true)
                {
                    panCameraDown();
                    // Update pos on cam drg/zoom
                    annotControllerScript.UpdateAnnotationPosOnCamDrg();
                }
                else if (panUp.IsPressed == true)
                {
                    panCameraUp();
                    // Update pos on cam drg/zoom
                    annotControllerScript.UpdateAnnotationPosOnCamDrg();
                }
                else if (panLeft.IsPressed == true)
                {
                    panCameraLeft();
                    // Update pos on cam drg/zoom
                    annotControllerScript.UpdateAnnotationPosOnCamDrg();
                }
                else if (panRight.IsPressed == true)
                {
                    panCameraRight();
                    // Update pos on cam drg/zoom
                    annotControllerScript.UpdateAnnotationPosOnCamDrg();
                }

              

            }
        }
        
    }

    /// <summary>
    /// Maps the scrollbar value to an orthographic size, then rescales overlay objects against the
    /// two baselines set in Start; it must therefore run after Start.
    /// </summary>
    public void zoomCamera()
    {
        print("zoom cam check");
        if (camraZoomScroll.Value< 0.03)
        {
        }
        
        // The size changes only while it is above 0.8 and the scroll value is above 0.01; for
        // example, Value 0.3 gives size 27. Once the size is 0.8 or below, this guard keeps any
        // later scroll from resizing it.
        if (thiscamera.orthographicSize > 0.8f && camraZoomScroll.Value > 0.01f)
        {
            thiscamera.orthographicSize = camraZoomScroll.Value * 90;
        }

      
            // Dimensions are rescaled only while size / cameraSize_Dim lies strictly between 0.2
            // and 2. Example: cameraSize_Dim 17 and size 27 give a ratio of about 1.59, so
            // dimensions and measuring lines scale to about 0.35 and room labels to about 0.56.
            if (thiscamera.orthographicSize / cameraSize_Dim < 2 && thiscamera.orthographicSize / cameraSize_Dim > 0.2f)
            {
                float scaleFactor = (thiscamera.orthographicSize / cameraSize_Dim);
                scaleDimensionFactor = Vector3.one * scaleFactor * 0.22f;
                scaleLabelFactor = Vector3.one * scaleFactor * 0.35f;
                CreateWallPillar.ScaleAllDimensions(scaleDimensionFactor);
                MeasuringTool.ScaleAllMeasuringLines(scaleDimensionFactor);
                CreateWallPillar.ScaleAllRoomLabels(scaleLabelFactor);

                // Bubbles scale against cameraSize, not cameraSize_Dim, even though this loop sits
                // inside the cameraSize_Dim range check.
                for (int i = 0; i < annotControllerScript.createdBubbleList.Count; i++)
                {
                    // The bubbles use the gizmo ratio for the current zoom. They are drawn 0.1
                    // smaller than the gizmos.
                    annotControllerScript.createdBubbleList[i].transform.localScale = Vector3.one * (thiscamera.orthographicSize / cameraSize) - new Vector3(0.1f, 0.1f, 0.1f);
                }
            }
            

        //camraZoomsroll(0 to 0.5)*100 = 0 to 50 
        // min orthografic = 0+cameraSize ,max ortho = 50+cameraSize
        if (thiscamera.orthographicSize / cameraSize < 2 && thiscamera.orthographicSize / cameraSize > 0.2f)
        {
            // The gizmo, the rotate tool on the GUI camera's BackScanPannel and the note info
            // share one uniform factor, size / cameraSize. With cameraSize 16 and size 27 that
            // factor is about 1.69.
            float scaleFactor = (thiscamera.orthographicSize / cameraSize);
            
            _rotateGizmo.transform.localScale = new Vector3(scaleFactor, scaleFactor, scaleFactor);
            scaleInfoFactor = Vector3.one * scaleFactor;
            mousePointer.guiCamera.GetComponent<BackScanPannel>().rotateTool.transform.localScale = scaleInfoFactor;
            noteInfo.transform.localScale = scaleInfoFactor;
        }
        // Annotation positions and the print preview are refreshed even when both range checks
        // skipped rescaling.
        annotControllerScript.UpdateAnnotationPosOnCamDrg();

        ReadjustScreenShotCamera();
    }


    /// <summary>
    /// Zoom used for snapshots. With value 0 it steps the size by 10, down when zooming in and up
    /// when zooming out; any other value is used as the absolute size, so 0 itself can never be
    /// requested as a size.
    /// </summary>
    public void zoomCameraForSnapShot(bool isZoomIn, float value =0)
    {
     
        print("zoom on scanp shot");
        

        if (value == 0)
        {
            if (isZoomIn)
            {
                thiscamera.orthographicSize = thiscamera.orthographicSize - 10;
            }
            else
            {
                thiscamera.orthographicSize = thiscamera.orthographicSize + 10;
            }
          
        }
        else
        {
            thiscamera.orthographicSize = value;
        }
        // Render draws the camera once right away at the new size. The rescale that follows has no
        // range check, unlike zoomCamera, so the factors follow the size at any zoom. Bubbles,
        // note info, annotation positions and the print preview are not updated here.
        thiscamera.Render();
                            float scaleFactor = (thiscamera.orthographicSize / cameraSize_Dim);
                            scaleDimensionFactor = Vector3.one * scaleFactor * 0.22f;
                            scaleLabelFactor = Vector3.one * scaleFactor * 0.35f;
                            CreateWallPillar.ScaleAllDimensions(scaleDimensionFactor);
                            MeasuringTool.ScaleAllMeasuringLines(scaleDimensionFactor);
                            CreateWallPillar.ScaleAllRoomLabels(scaleLabelFactor);
                        
                            // Example: size 30 with cameraSize 16 sets the gizmo scale to 1.875 on
                            // every axis.
                            float scaleFactor1 = (thiscamera.orthographicSize / cameraSize);
                            _rotateGizmo.transform.localScale = new Vector3(scaleFactor1, scaleFactor1, scaleFactor1);
                           scaleInfoFactor = Vector3.one * scaleFactor1;
    }
    /// <summary>
    /// When started as a coroutine, it waits one second and then reapplies the dimension scaling,
    /// so the rescale happens after that delay rather than in the frame it starts.
    /// </summary>
    IEnumerator zoomOnStart()
    {
        yield return new WaitForSeconds(1f);

        resetMEasureSizes();
            
    }

        /// <summary>
        /// Applies the same guarded dimension and label scaling as zoomCamera, but through local
        /// vectors, so the static scaleDimensionFactor and scaleLabelFactor keep their earlier
        /// values.
        /// </summary>
        private void resetMEasureSizes()
        {
        if (thiscamera.orthographicSize / cameraSize_Dim < 2 && thiscamera.orthographicSize / cameraSize_Dim > 0.2f)
        {
            float scaleFactor = (thiscamera.orthographicSize / cameraSize_Dim);
            Vector3 dimensionScale = Vector3.one * scaleFactor * 0.22f;
            Vector3 labelScale = Vector3.one * scaleFactor * 0.35f;
            CreateWallPillar.ScaleAllDimensions(dimensionScale);
            MeasuringTool.ScaleAllMeasuringLines(dimensionScale);
            CreateWallPillar.ScaleAllRoomLabels(labelScale);
        }
    }

    void FindChildofDimensions_Clone(Transform trans, float _scaleFactor)
    {

    }








    




    /// <summary>
    /// Restores this object's Awake position and the stored default size, and colours the object
    /// found by name black; that lookup throws if no object with that exact name and a
    /// tk2dClippedSprite exists. For the build, 2D and 3D modes it then places the global camera at
    /// one fixed position, sets the scrollbar to 0.7 and asks Camera2DTop to apply it.
    /// </summary>
    private void resetCamera()
    {
        transform.position = camdefaultPos;
        thiscamera.orthographicSize = defaultOrthoSize;
        (GameObject.Find("center_camera (1)").GetComponent<tk2dClippedSprite>()).color = Color.black;
        // Mode strings are compared exactly; only 3D also sets a fixed rotation, and any other
        // mode string leaves the global camera where it is.
        if (DrawLine76.currentCameraMode == "build")
        {
            mousePointer.newGlobalCam.transform.position = new Vector3(135.3f, 134.151f, -87.2f);
            camraZoomScroll.Value = 0.7f; mousePointer.newGlobalCam.GetComponent<Camera2DTop>().ZoomScroll();
        }
        else if (DrawLine76.currentCameraMode == "2D")
        {
            mousePointer.newGlobalCam.transform.position = new Vector3(135.3f, 134.151f, -87.2f);
            camraZoomScroll.Value = 0.7f; mousePointer.newGlobalCam.GetComponent<Camera2DTop>().ZoomScroll();
        }
        else if (DrawLine76.currentCameraMode == "3D")
        {
            mousePointer.newGlobalCam.transform.position = new Vector3(135.3f, 134.151f, -87.2f);
            mousePointer.newGlobalCam.transform.eulerAngles = new Vector3(80, 90, 0.001f);
            camraZoomScroll.Value = 0.7f; mousePointer.newGlobalCam.GetComponent<Camera2DTop>().ZoomScroll();

        }
        if (DrawLine76.currentCameraMode == "walkthrough")
        {
        }

    }

    void OnEnable()
    {

    }
    void zoomInCamera()
    {
    }


    void zoomOutCamera()
    {
    }

    /// <summary>
    /// Moves the global camera along its local up axis by 3 × moveSpeed × Time.deltaTime. When
    /// Camera2D or Camera2DTop is enabled, it then clamps world x to [34.7, 212.1]; in other modes
    /// x stays unclamped.
    /// </summary>
    public void panCameraUp()
    {
        if (mousePointer.guiCamera.GetComponent<clicker>().ScreenShotCamera.gameObject.activeSelf && mousePointer.guiCamera.GetComponent<clicker>().GetCurrentPrintSettings().paperScale != "Fit to Page")
        {
        }
        thiscamera.transform.Translate(Vector3.up * 3f * moveSpeed * Time.deltaTime);
        // Despite its name, _z holds the clamped x value here.
        float _z;
        if (thiscamera.GetComponent<Camera2D>().enabled || thiscamera.GetComponent<Camera2DTop>().enabled)
        {
            _z = Mathf.Clamp(thiscamera.transform.position.x, 34.7f, 212.1f);
        }
        else
        {
            _z = thiscamera.transform.position.x;
        }


        thiscamera.transform.position = new Vector3(_z, thiscamera.transform.position.y, thiscamera.transform.position.z);


        // Copies the final position to the Camera2D target. Camera2D must be on the camera,
        // because its target and enabled flag are read without null checks.
        thiscamera.GetComponent<Camera2D>().target.transform.position = thiscamera.transform.position;
        if (thiscamera.GetComponent<Camera2DTop>())
        {
            // A missing Camera2DTop target is created with SetTarget first, so the next line
            // always has a target to move.
            if (thiscamera.GetComponent<Camera2DTop>().target == null)
            {
                thiscamera.GetComponent<Camera2DTop>().SetTarget();
            }
            thiscamera.GetComponent<Camera2DTop>().target.transform.position = thiscamera.transform.position;
            if (thiscamera.GetComponent<Camera3D2>().enabled)
            {

                // The Camera3D2 target takes the camera's x and z but keeps its own y. Camera3D2
                // is read without a null check, so it must be present whenever Camera2DTop is.
                thiscamera.GetComponent<Camera3D2>().target.transform.position = new Vector3(thiscamera.transform.position.x, thiscamera.GetComponent<Camera3D2>().target.transform.position.y, thiscamera.transform.position.z);
            }
        }

        // Update pos on cam drg/zoom updateA
        annotControllerScript.UpdateAnnotationPosOnCamDrg();
        // Keeps the print preview aligned after every pan step; the call does nothing while the
        // print camera is inactive.
        ReadjustScreenShotCamera();
    }

    /// <summary>
    /// Same as panCameraUp in the opposite direction, with the same x clamp. Annotation positions
    /// are refreshed here before the controller targets are synced rather than after.
    /// </summary>
    public void panCameraDown()
    {
        if (mousePointer.guiCamera.GetComponent<clicker>().ScreenShotCamera.gameObject.activeSelf && mousePointer.guiCamera.GetComponent<clicker>().GetCurrentPrintSettings().paperScale != "Fit to Page")
        {
        }
        thiscamera.transform.Translate(Vector3.up * (-3f) * moveSpeed * Time.deltaTime);
        float _z;

        if (thiscamera.GetComponent<Camera2D>().enabled || thiscamera.GetComponent<Camera2DTop>().enabled)
        {
            _z = Mathf.Clamp(thiscamera.transform.position.x, 34.7f, 212.1f);
        }
        else
        {
            _z = thiscamera.transform.position.x;
        }


        thiscamera.transform.position = new Vector3(_z, thiscamera.transform.position.y, thiscamera.transform.position.z);
        annotControllerScript.UpdateAnnotationPosOnCamDrg();

        thiscamera.GetComponent<Camera2D>().target.transform.position = thiscamera.transform.position;
        if (thiscamera.GetComponent<Camera2DTop>())
        {
            if (thiscamera.GetComponent<Camera2DTop>().target == null)
            {
                thiscamera.GetComponent<Camera2DTop>().SetTarget();
            }
            thiscamera.GetComponent<Camera2DTop>().target.transform.position = thiscamera.transform.position;
            if (thiscamera.GetComponent<Camera3D2>().enabled)
            {
                thiscamera.GetComponent<Camera3D2>().target.transform.position = new Vector3(thiscamera.transform.position.x, thiscamera.GetComponent<Camera3D2>().target.transform.position.y, thiscamera.transform.position.z);
            }
        }
        ReadjustScreenShotCamera();
    }
    /// <summary>
    /// Moves along the local right axis and, in 2D modes, clamps world z to [-145, -37]. Example:
    /// if the move would take z to -36.8, the clamp sets it to -37.
    /// </summary>
    public void panCameraRight()
    {
        if (mousePointer.guiCamera.GetComponent<clicker>().ScreenShotCamera.gameObject.activeSelf && mousePointer.guiCamera.GetComponent<clicker>().GetCurrentPrintSettings().paperScale != "Fit to Page")
        {
        }
        thiscamera.transform.Translate(Vector3.right * 3f * moveSpeed * Time.deltaTime);
        annotControllerScript.UpdateAnnotationPosOnCamDrg();
        float _z;
        if (thiscamera.GetComponent<Camera2D>().enabled || thiscamera.GetComponent<Camera2DTop>().enabled)
        {
            _z = Mathf.Clamp(thiscamera.transform.position.z, -145, -37);
        }
        else
        {
            _z = thiscamera.transform.position.z;
        }
        thiscamera.transform.position = new Vector3(thiscamera.transform.position.x, thiscamera.transform.position.y, _z);
        thiscamera.GetComponent<Camera2D>().target.transform.position = thiscamera.transform.position;
        // Unlike the other pans, this one syncs the Camera3D2 target whether or not Camera2DTop is
        // present, and does so before the Camera2DTop target.
        if (thiscamera.GetComponent<Camera3D2>().enabled)
        {
            thiscamera.GetComponent<Camera3D2>().target.transform.position = new Vector3(thiscamera.transform.position.x, thiscamera.GetComponent<Camera3D2>().target.transform.position.y, thiscamera.transform.position.z);
        }
        if (thiscamera.GetComponent<Camera2DTop>())
        {
            if (thiscamera.GetComponent<Camera2DTop>().target == null)
            {
                thiscamera.GetComponent<Camera2DTop>().SetTarget();
            }
            thiscamera.GetComponent<Camera2DTop>().target.transform.position = thiscamera.transform.position;
        }
        ReadjustScreenShotCamera();
    }

    /// <summary>
    /// The z clamp here is [-145.3, -37], so its lower bound sits 0.3 below panCameraRight's.
    /// </summary>
    public void panCameraLeft()
    {
        if (mousePointer.guiCamera.GetComponent<clicker>().ScreenShotCamera.gameObject.activeSelf && mousePointer.guiCamera.GetComponent<clicker>().GetCurrentPrintSettings().paperScale != "Fit to Page")
        {
        }
        thiscamera.transform.Translate(Vector3.right * (-3f) * moveSpeed * Time.deltaTime);
        float _z;

        if (thiscamera.GetComponent<Camera2D>().enabled || thiscamera.GetComponent<Camera2DTop>().enabled)
        {
            _z = Mathf.Clamp(thiscamera.transform.position.z, -145.3f, -37);
        }
        else
        {
            _z = thiscamera.transform.position.z;
        }
        thiscamera.transform.position = new Vector3(thiscamera.transform.position.x, thiscamera.transform.position.y, _z);
        annotControllerScript.UpdateAnnotationPosOnCamDrg();
        thiscamera.GetComponent<Camera2D>().target.transform.position = thiscamera.transform.position;
        if (thiscamera.GetComponent<Camera2DTop>())
        {
            if(thiscamera.GetComponent<Camera2DTop>().target == null)
            {
                thiscamera.GetComponent<Camera2DTop>().SetTarget();
            }
            thiscamera.GetComponent<Camera2DTop>().target.transform.position = thiscamera.transform.position;
            if (thiscamera.GetComponent<Camera3D2>().enabled)
            {
                thiscamera.GetComponent<Camera3D2>().target.transform.position = new Vector3(thiscamera.transform.position.x, thiscamera.GetComponent<Camera3D2>().target.transform.position.y, thiscamera.transform.position.z);
            }
        }
        ReadjustScreenShotCamera();
    }
    void Disable()
    {
    }

    void boolingTrue(bool trueThis)
    {
        trueThis = true;
    }
    void boolingFalse(bool trueThis)
    {
        trueThis = false;
    }

    void ZoomOrthoCamera(Vector3 zoomTowards, float amount)
    {
        
        if (thiscamera.orthographicSize > (1.84f) && thiscamera.orthographicSize < 90f)
        {
            float multiplier = (2.2f / thiscamera.orthographicSize * amount);
            if (thiscamera.orthographicSize > 2.1f)
            {
            }
        }
    }

    /// <summary>
    /// Recomputes the static factors with the same range checks as zoomCamera but rescales no
    /// object; outside a range, the previous factor stays.
    /// </summary>
    void CalculateScaleFactors()
    {
        if (thiscamera.orthographicSize / cameraSize_Dim < 2 && thiscamera.orthographicSize / cameraSize_Dim > 0.2f)
        {
            float scaleFactor = (thiscamera.orthographicSize / cameraSize_Dim);
            scaleDimensionFactor = Vector3.one * scaleFactor * 0.22f;
            scaleLabelFactor = Vector3.one * scaleFactor * 0.35f;
        }

        //camraZoomsroll(0 to 0.5)*100 = 0 to 50 
        // min orthografic = 0+cameraSize ,max ortho = 50+cameraSize
        if (thiscamera.orthographicSize / cameraSize < 2 && thiscamera.orthographicSize / cameraSize > 0.2f)
        {
            scaleInfoFactor = Vector3.one * (thiscamera.orthographicSize / (cameraSize));
        }
    }



    /// <summary>
    /// Mirrors the main camera into the print camera and sets up the preview for the current paper
    /// settings, doing nothing while ScreenShotCamera is inactive. Any paper size other than "A4"
    /// takes the A3 branch, and any orientation other than "Landscape" takes the portrait branch.
    /// </summary>
    public void ReadjustScreenShotCamera()
    {

        if (ScreenShotCamera.gameObject.activeSelf)
        {
                var _printSettings = mousePointer.guiCamera.GetComponent<clicker>().GetCurrentPrintSettings();
            string _tempPaperScale = _printSettings.paperScale;
            string _paperSize = _printSettings.paperSize;


            // The print camera copies its size and position from the main camera and gets fixed x
            // and y rotation with its z rotation kept. ResizeCameraForPrint may replace this size
            // later with a fixed print scale.
            ScreenShotCamera.orthographicSize = mousePointer.newGlobalCam.orthographicSize;
            ScreenShotCamera.transform.position = thiscamera.transform.position;
            ScreenShotCamera.transform.eulerAngles = new Vector3(90, 90, ScreenShotCamera.transform.eulerAngles.z);


            string _tempOrient = _printSettings.paperOrientation;
            
            // The previous render texture is released before the one for the current paper case is
            // loaded from Resources by name.
            if (renderTextureToDisplay != null)
            {
                renderTextureToDisplay.Release();
            }
            if (_tempOrient == "Landscape")
            {
               

                ScreenSHotDisplayImage.rectTransform.localPosition = new Vector3(18f, 6f, 0f);

                // Capture size, render texture asset and container scale come as one set per case.
                // A4 landscape uses 1700×800 at scale 0.8 and A3 landscape 2400×1250 at 1.0. A4
                // portrait uses 1180×1400 at 1.0, and A3 portrait 1610×2000 at 1.5 in x and y.
                if (_paperSize == "A4")
                {
                    captureWidth = 1700;
                    captureHeight = 800;
                    renderTextureToDisplay = (RenderTexture)Resources.Load("ScreenRenderTextureA4Landscape");
                    printFieldContainer.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                }
                else
                {
                    captureWidth = 2400;
                    captureHeight = 1250;
                    renderTextureToDisplay = (RenderTexture)Resources.Load("ScreenRenderTextureA3Landscape");
                    printFieldContainer.localScale = new Vector3(1f, 1f, 1f);
                }
                ScreenSHotDisplayImage.canvas.GetComponent<CanvasScaler>().referenceResolution = new Vector2(1920f, 1080f);

            }
            else
            {
                ScreenSHotDisplayImage.rectTransform.localPosition = new Vector3(1829.3f, 1019f, 0f);

                if (_paperSize == "A4")
                {
                    captureWidth = 1180;
                    captureHeight = 1400;
                    renderTextureToDisplay = (RenderTexture)Resources.Load("ScreenRenderTextureA4Potrait");
                    printFieldContainer.localScale = new Vector3(1f, 1f, 1f);
                }
                else
                {
                    captureWidth = 1610;
                    captureHeight = 2000;
                    renderTextureToDisplay = (RenderTexture)Resources.Load("ScreenRenderTextureA3Potrait");
                    printFieldContainer.localScale = new Vector3(1.5f, 1.5f, 1f);
                }
                // Only the portrait path activates the print canvas.
                screenPrintCanvas.gameObject.SetActive(true);
                ScreenSHotDisplayImage.canvas.GetComponent<CanvasScaler>().referenceResolution = new Vector2(1816, 1515f);


            }





            // Asks Unity to unload assets no longer referenced after the texture swap above; Unity
            // runs this operation asynchronously.
            Resources.UnloadUnusedAssets();


            // rect and screenShot both use the capture size chosen above.
            rect = new Rect(0, 0, captureWidth, captureHeight);

            lastOrientation = _tempOrient;


            // A new RGB24 texture without mipmaps is created on every call.
            screenShot = new Texture2D(captureWidth, captureHeight, TextureFormat.RGB24, false);

            Camera cam = ScreenShotCamera;

            // Render runs before targetTexture is assigned, so this render goes to whatever target
            // the camera already had. The raw image then shows renderTextureToDisplay, which later
            // renders of this camera fill.
            cam.Render();

            cam.targetTexture = renderTextureToDisplay;
            screenShotRawImage.texture = renderTextureToDisplay;
            screenShot.Apply();
            // Both images are sized one pixel smaller than the capture on each axis, so 1700×800
            // becomes 1699×799.
            screenShotRawImage.GetComponent<RectTransform>().sizeDelta = new Vector2((captureWidth - 1) * 1.0f, (captureHeight - 1) * 1.0f);
            ScreenSHotDisplayImage.GetComponent<RectTransform>().sizeDelta = new Vector2((captureWidth - 1) * 1.0f, (captureHeight - 1) * 1.0f);

            // Sprite.Create takes its pivot from the renderer's world x and y, and the same sprite
            // is shown on both the UI image and the sprite renderer.
            sprite = Sprite.Create(screenShot, rect, new Vector2(renderer.transform.position.x, renderer.transform.position.y));
            ScreenSHotDisplayImage.sprite = sprite;
            renderer.sprite = sprite;


            // A second pass per paper case sets the final image position and CanvasScaler
            // reference resolution and stores new capture sizes. Those sizes do not change rect or
            // screenShot, which were already built above.
            if (mousePointer.guiCamera.GetComponent<clicker>().GetCurrentPrintSettings().paperOrientation == "Landscape")
            {
                if (_paperSize == "A4")
                {
                    ScreenSHotDisplayImage.rectTransform.localPosition = new Vector3(7f, 6f, 0f);
                    captureWidth = 1742;
                    captureHeight = 980;
                    ScreenSHotDisplayImage.canvas.GetComponent<CanvasScaler>().referenceResolution = new Vector2(1985f, 974f);

                }
                else
                {
                    ScreenSHotDisplayImage.rectTransform.localPosition = new Vector3(7f, 6f, 0f);
                    captureWidth = 1742;
                    captureHeight = 980;
                    ScreenSHotDisplayImage.canvas.GetComponent<CanvasScaler>().referenceResolution = new Vector2(1985f, 1378f);
                }
            }
            else
            {
                if (_paperSize == "A4")
                {
                    
                    ScreenSHotDisplayImage.rectTransform.localPosition = new Vector3(175.2f, 47f, 0f);
                    captureWidth = 980;
                    captureHeight = 1742;
                    ScreenSHotDisplayImage.canvas.GetComponent<CanvasScaler>().referenceResolution = new Vector2(1816f, 1515f);
                }
                else
                {
                    ScreenSHotDisplayImage.rectTransform.localPosition = new Vector3(175.2f, 6f, 0f);
                    captureWidth = 1536;
                    captureHeight = 1999;
                    ScreenSHotDisplayImage.canvas.GetComponent<CanvasScaler>().referenceResolution = new Vector2(1816f, 2084f);
                }
            }
            // The raw image is moved so it sits at the same local position as the display image.
            screenShotRawImage.transform.localPosition = ScreenSHotDisplayImage.transform.localPosition;


            // The fixed print scale is applied last, after all positions and sizes are set.
            ResizeCameraForPrint();

        }



    }

    /// <summary>
    /// Looks up an orthographic size for the current unit, paper size, orientation and scale.
    /// Unless the scale is "Fit to Page", it applies that size to both the print camera and the
    /// main camera; if no case matches, the size stays 10.
    /// </summary>
    public void ResizeCameraForPrint()
    {
        float _printScale = 10f;
        var _printSettings = mousePointer.guiCamera.GetComponent<clicker>().GetCurrentPrintSettings();
            if (_printSettings.paperScale.Equals("Fit to Page"))
            {
            }
            // The metric table applies when measurementUnit is "mt", and any other unit uses the
            // imperial table. In the metric branch the paper sizes are tested with two separate
            // ifs, so a size other than A4 or A3 matches neither and keeps 10. Any orientation
            // other than "Portrait" uses the landscape values.
            if (productInfopannel.measurementUnit == "mt")
            {
                if (_printSettings.paperSize == "A4")
                {
                    if (_printSettings.paperOrientation == "Portrait")
                    {
                        switch (_printSettings.paperScale)
                        {
                            // Within each table the size grows with the scale denominator: taking
                            // 1:20 as the base, 1:50 is ×2.5, 1:100 is ×5 and 1:200 is ×10. For A4
                            // portrait that gives 8.58, 21.45, 42.9 and 85.8.
                            case "1:20":
                                _printScale = 8.58f;
                                break;
                            case "1:50":
                                _printScale = 21.45f;
                                break;
                            case "1:100":
                                _printScale = 42.9f;
                                break;
                            case "1:200":
                                _printScale = 85.8f;
                                break;
                        }
                    }
                    else
                    {
                        print(" Landscape  ");
                        switch (_printSettings.paperScale)
                        {
                            case "1:20":
                                _printScale = 5.014f;
                                break;
                            case "1:50":
                                _printScale = 12.535f;
                                break;
                            case "1:100":
                                _printScale = 25.07f;
                                break;
                            case "1:200":
                                _printScale = 50.14f;
                                break;
                        }
                    }
                }
                if (_printSettings.paperSize == "A3")
                {
                    if (_printSettings.paperOrientation == "Portrait")
                    {
                        switch (_printSettings.paperScale)
                        {
                            case "1:20":
                                _printScale = 13.05f;
                                break;
                            case "1:50":
                                _printScale = 32.625f;
                                break;
                            case "1:100":
                                _printScale = 65.25f;
                                break;
                            case "1:200":
                                _printScale = 130.5f;
                                break;
                        }
                    }
                    else
                    {
                        switch (_printSettings.paperScale)
                        {
                            case "1:20":
                                _printScale = 8.106f;
                                break;
                            case "1:50":
                                _printScale = 20.265f;
                                break;
                            case "1:100":
                                _printScale = 40.53f;
                                break;
                            case "1:200":
                                _printScale = 81.06f;
                                break;
                        }
                    }
                }
            }
            else
            {
                // In the imperial branch, any paper size other than A4 falls to the second table.
                // Each halving of the inches per foot doubles the size; for A4 portrait that gives
                // 10.29, 20.58, 41.16 and 82.32.
                if (_printSettings.paperSize == "A4")
                {
                    print(" A4  ");
                    if (_printSettings.paperOrientation == "Portrait")
                    {
                        switch (_printSettings.paperScale)
                        {
                            case "1/2\" = 1'":
                                _printScale = 10.29f;
                                break;
                            case "1/4\" = 1'":
                                _printScale = 20.58f;
                                break;
                            case "1/8\" = 1'":
                                _printScale = 41.16f;
                                break;
                            case "1/16\" = 1'":
                                _printScale = 82.32f;
                                break;
                        }
                    }
                    else
                    {
                        switch (_printSettings.paperScale)
                        {
                            case "1/2\" = 1'":
                                _printScale = 6.029f;
                                break;
                            case "1/4\" = 1'":
                                _printScale = 12.058f;
                                break;
                            case "1/8\" = 1'":
                                _printScale = 24.116f;
                                break;
                            case "1/16\" = 1'":
                                _printScale = 48.232f;
                                break;
                        }
                    }
                }
                else
                {
                    if (_printSettings.paperOrientation == "Portrait")
                    {
                        switch (_printSettings.paperScale)
                        {
                            case "1/2\" = 1'":
                                _printScale =15.9f;
                                break;
                            case "1/4\" = 1'":
                                _printScale = 31.8f;
                                break;
                            case "1/8\" = 1'":
                                _printScale = 63.6f;
                                break;
                            case "1/16\" = 1'":
                                _printScale = 127.2f;
                                break;
                        }
                    }
                    else
                    {
                        switch (_printSettings.paperScale)
                        {
                            case "1/2\" = 1'":
                                _printScale = 9.75f;
                                break;
                            case "1/4\" = 1'":
                                _printScale = 19.5f;
                                break;
                            case "1/8\" = 1'":
                                _printScale = 39f;
                                break;
                            case "1/16\" = 1'":
                                _printScale = 78f;
                                break;
                        }
                    }
                }
            }


            // Fit to Page leaves both cameras at the size copied from the main camera. Any other
            // string sets both to _printScale, which is still 10 for a string no case matched.
            if (_printSettings.paperScale != "Fit to Page")
            {
                ScreenShotCamera.orthographicSize = _printScale;
                // The main camera is changed too, so after this call both cameras share the print
                // size.
                mousePointer.newGlobalCam.orthographicSize = _printScale;
            }
    }

   


}
