/*
 * Orbits the camera around a target named "canzhaowu_fixed3D", which Init finds or creates on
 * Start and OnEnable. LateUpdate applies right-drag as yaw and pitch straight away and turns
 * middle-drag into panning of the target. It also turns the scroll wheel into a proportional
 * distance change, then places the camera behind the target along the stored rotation every frame.
 * resetCamera restores a fixed pose and resets the angle state, so later drags continue from that
 * pose.
 */
using UnityEngine;

public class Camera3DFixed : MonoBehaviour
{
    public Transform target;
    private Vector3 targetOffset;

    /// <summary>
    /// Used only to place a newly created target this far ahead; Init then replaces it with the
    /// measured distance.
    /// </summary>
    private float distance = 5.0f;
    private float maxDistance = 200f;
    private float minDistance = .6f;
    private float maxDistanceSmall = 200f;
    private float minDistanceSmall = 6f;

    private float xSpeed = 200.0f;
    private float ySpeed = 200.0f;

    private int yMinLimit;
    private int yMaxLimit = 90;

    private int zoomRate = 40;

    private float panSpeed = 0.3f;
    private float zoomDampening = 5.0f;
    private float zoomDampeningTouch = 2.0f;

    private float xDeg = 0.0f;
    private float yDeg = 0.0f;
    private float currentDistance;
    private float desiredDistance;
    private Quaternion currentRotation;
    private Quaternion desiredRotation;
    private Quaternion rotation;
    private Vector3 position;

    private int zoomRateMax = 1000;
    private int zoomRateMin = 1;
    private float moveSpeedMin = 0.03f;
    private float moveSpeedMax = 1.25f;

    private GameObject curObject;

    private float newDis;
    private float oldDis;

    // Use this for initialization
    void Start()
    {
        Init();
    }

    private void OnEnable()
    {
        Init();
    }
    private Vector3 ScreenSpace;
    public void Init()
    {
        Vector3 initPos = new Vector3(24.9f, 6.6f, 9.2f);
        Camera.main.transform.rotation = Quaternion.Euler(48.009f, 0.6895f, 0);
        Camera.main.transform.position = initPos;


        //摄像机的目标位置
        GameObject go = GameObject.Find("canzhaowu_fixed3D");
        if (go != null)
        {
            target = go.transform;
        }

        // Unity's bool conversion is false for a null or destroyed object, so a target is created
        // only when none was found or assigned.
        if (target == false)
        {
            //创建这个物体
            GameObject obj = new GameObject("canzhaowu_fixed3D");

            obj.transform.position = this.transform.position + this.transform.forward * distance;
            target = obj.transform;
            target.transform.position = new Vector3(target.transform.position.x, 1, target.transform.position.z);

        }

        // Seeds all distance and rotation state from the current transform, so the first
        // LateUpdate does not jump.
        distance = Vector3.Distance(transform.position, target.position);
        currentDistance = distance;
        desiredDistance = distance;

        position = transform.position;
        rotation = transform.rotation;
        currentRotation = transform.rotation;
        desiredRotation = transform.rotation;

        // Vector3.Angle is unsigned, so both seeds lie in 0..180.
        xDeg = Vector3.Angle(Vector3.right, transform.right);//计算出夹角
        yDeg = Vector3.Angle(Vector3.up, transform.up);
    }

    // Update is called once per frame
    void Update()
    {

    }

    void LateUpdate()
    {
        //判断右键是否感应到了
        if (Input.GetMouseButton(1))
        {
            xDeg += Input.GetAxis("Mouse X") * xSpeed * 0.02f;
            yDeg -= Input.GetAxis("Mouse Y") * ySpeed * 0.02f;
            yDeg = ClampAngle(yDeg, yMinLimit, yMaxLimit);
            desiredRotation = Quaternion.Euler(yDeg, xDeg, 0);
            currentRotation = transform.rotation;

            // With zoomDampening 5 and deltaTime 0.02, each frame covers 10% of the gap to the
            // desired rotation.
            rotation = Quaternion.Lerp(currentRotation, desiredRotation, Time.deltaTime * zoomDampening);
            transform.rotation = rotation;
        }
        else if (Input.GetMouseButton(2))
        {
            // Copying the camera rotation makes the first Translate move along the camera's right
            // axis. The second moves along camera up in world space; both are negated so the view
            // follows the drag.
            target.rotation = transform.rotation;
            target.Translate(Vector3.right * -Input.GetAxis("Mouse X") * panSpeed);
            target.Translate(transform.up * -Input.GetAxis("Mouse Y") * panSpeed, Space.World);

            // Caps the target at height 1 so panning cannot lift it above the ground level used at
            // creation.
            if (target.transform.position.y > 1)
            {
                target.transform.position = new Vector3(target.transform.position.x, 1, target.transform.position.z);
            }
        }

        // Zoom is proportional to distance. For example, at 10 with a scroll of 0.1, deltaTime
        // 0.02 and zoomRate 40, the goal becomes 10 - 0.8 = 9.2.
        desiredDistance -= Input.GetAxis("Mouse ScrollWheel") * Time.deltaTime * zoomRate * Mathf.Abs(desiredDistance);
        desiredDistance = Mathf.Clamp(desiredDistance, minDistance, maxDistance);
        currentDistance = Mathf.Lerp(currentDistance, desiredDistance, Time.deltaTime * zoomDampening);

        // Recomputed every frame from the target, so any position written elsewhere is replaced
        // here; targetOffset stays zero because nothing assigns it.
        position = target.position - (rotation * Vector3.forward * currentDistance + targetOffset);
        // Keeps the camera from going below height 1.
        if (position.y < 1)
        {
            position.y = 1;
        }
        transform.position = position;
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
        return Mathf.Clamp(angle, min, max);
    }

    public void reset3DLight()
    {
        GameObject go = GameObject.Find("FirstLight");
        go.GetComponent<Light>().intensity = 0.3f;

        GameObject go1 = GameObject.Find("SecondLight");
        go1.GetComponent<Light>().enabled = true;
    }

    public void resetCamera()
    {
        Vector3 camTranPos = new Vector3(25.904f, 8.78f, 15.223f);
        Camera.main.transform.rotation = Quaternion.Euler(48.009f, 0.6895f, 0);
        Camera.main.transform.position = camTranPos;
        // Syncing rotation and the angles with the new pose stops the next drag or LateUpdate from
        // snapping back to the old orientation.
        rotation = Camera.main.transform.rotation;
        currentRotation = rotation;
        desiredRotation = rotation;
        xDeg = 0.6895f;
        yDeg = 48.009f;
    }
}
