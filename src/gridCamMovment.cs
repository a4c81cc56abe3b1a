/*
 * Drives gridCam as an orbit camera around target, using a yaw x, a pitch y and a distance. Update
 * orbits on right-drag and pans on middle-drag. Then, on every frame, it rebuilds the rotation and
 * position from those values and applies the wheel directly, with no easing. Whatever the helpers
 * wrote to the transform is therefore replaced in the same frame.
 */
using UnityEngine;

public class gridCamMovment: MonoBehaviour
{

	public Transform target;

	private float x = 0.0f;
    private float y = 0.0f;

    private Vector3 centerpoint;

    public Camera gridCam;
    public tk2dUIScrollbar cameraSlider;

    public float distance = 5.0f;
    public float xSpeed = 120.0f;
    public float ySpeed = 120.0f;
    public float yMinLimit = -20f;
    public float yMaxLimit = 80f;
    public float distanceMin = .5f;
    public float distanceMax = 15f;

    private float dragPanSpeeed = 20;


    // Use this for initialization
    void Start()
    {
        Vector3 angles = transform.eulerAngles;
        // Seeds yaw and pitch from the starting orientation, so the rotation rebuilt in Update
        // matches the initial pose.
        x = angles.y;
        y = angles.x;

        if (GetComponent<Rigidbody>())
            GetComponent<Rigidbody>().freezeRotation = true;
    }

    void Update()
    {
        if (Input.GetMouseButton(1) )
        {
            updatecameraZoom();
        }

        if(Input.GetMouseButton(2))
        {
            panCamera();
        }

        // Both position and transform.rotation are written here so the camera faces the target.
        Quaternion rotation = Quaternion.Euler(y, x, 0);
        transform.rotation = rotation;
		// With no easing, scroll 0.1 takes distance 5 straight to 3.4, kept within
		// distanceMin..distanceMax.
		distance = Mathf.Clamp(distance - Input.GetAxis("Mouse ScrollWheel") * 16, distanceMin, distanceMax);

        RaycastHit hit;
        if (Physics.Linecast(target.position, transform.position, out hit))
        {
        }

        Vector3 negDistance = new Vector3(0.0f, 0.0f, -distance);
        // rotation * (0, 0, -distance) places the camera distance units behind the target along
        // its view direction.
        Vector3 position = rotation * negDistance + target.position;

        transform.position = position;

    }

    public void updateTargetPos()
    {
        // Places the target at the screen centre on gridCam's near clip plane.
        centerpoint = gridCam.ScreenToWorldPoint(new Vector3(Screen.width / 2, Screen.height / 2,gridCam.nearClipPlane));
        target.transform.position = centerpoint;
    }

    public void updatecameraZoom()
    {
        if (target)
        {
            // Reads the mouse axes itself. Yaw speed scales with distance, so Mouse X 1 at
            // distance 5 adds 12 degrees, and Mouse Y 1 subtracts 2.4 degrees of pitch before the
            // clamp.
            x += Input.GetAxis("Mouse X") * xSpeed * distance * 0.02f;
            y -= Input.GetAxis("Mouse Y") * ySpeed * 0.02f;

            y = ClampAngle(y, yMinLimit, yMaxLimit);

            Quaternion rotation = Quaternion.Euler(y, x, 0);



			distance = Mathf.Clamp(distance - Input.GetAxis("Mouse ScrollWheel") * 5, distanceMin, distanceMax);




            Vector3 negDistance = new Vector3(0.0f, 0.0f, -distance);
            Vector3 position = rotation * negDistance + target.position;

            transform.position = position;


        }
    }



    public Vector3 CalculatecameraZoom()
    {
        // Same orbit step as updatecameraZoom, but it returns the position instead of applying it.
        // It still updates x, y and distance, and with no target it returns the zero vector.
        Vector3 negDistance = new Vector3();
        Vector3 position = new Vector3(); 
        if (target)
        {
            x += Input.GetAxis("Mouse X") * xSpeed * distance * 0.02f;
            y -= Input.GetAxis("Mouse Y") * ySpeed * 0.02f;

            y = ClampAngle(y, yMinLimit, yMaxLimit);

            Quaternion rotation = Quaternion.Euler(y, x, 0);



			distance = Mathf.Clamp(distance - Input.GetAxis("Mouse ScrollWheel") * 5, distanceMin, distanceMax);

            RaycastHit hit;
			if (Physics.Linecast(target.position, transform.position, out hit))
			{


			}

            negDistance = new Vector3(0.0f, 0.0f, -distance);
           

			position = rotation * negDistance + target.position;

           

        }
        return position;
    }





    public void panCamera()
    {
        // The target rides along as a child while the camera translates, then is left unparented.
        // The negated axes make the view follow the drag.
        target.transform.parent = this.transform;

        if (Input.GetAxis("Mouse X") > 0)
        {
            transform.Translate(Vector3.right * -Input.GetAxis("Mouse X") * dragPanSpeeed * Time.deltaTime);
        }
        else if (Input.GetAxis("Mouse X") < 0)
        {
            transform.Translate(Vector3.right * -Input.GetAxis("Mouse X") * dragPanSpeeed * Time.deltaTime);

        }

        if (Input.GetAxis("Mouse Y") > 0)
        {
            transform.Translate(transform.up * -Input.GetAxis("Mouse Y") * dragPanSpeeed * Time.deltaTime, Space.World);
        }
        else if (Input.GetAxis("Mouse Y") < 0)
        {
            transform.Translate(transform.up * -Input.GetAxis("Mouse Y") * dragPanSpeeed * Time.deltaTime, Space.World);

        }

        target.transform.parent = null;

    }



	void testPan()
	{

		// Sets only the position; the rotation is left to Update.
		Quaternion rotation = Quaternion.Euler(y, x, 0);
		distance = Mathf.Clamp(distance - Input.GetAxis("Mouse ScrollWheel") * 5, distanceMin, distanceMax);

		RaycastHit hit;

		if (Physics.Linecast(target.position, transform.position, out hit))
		{


		}

		Vector3 negDistance = new Vector3(0.0f, 0.0f, -distance);
		Vector3 position = rotation * negDistance + target.position;

		transform.position = position;
	}

    public static float ClampAngle(float angle, float min, float max)
    {
        // Wraps once by 360 and then clamps, so 370 with limits -20..80 gives 10.
        if (angle < -360)
            angle += 360;
        if (angle > 360)
            angle -= 360;
        return Mathf.Clamp(angle, min, max);
    }





}
