/*
 * Orbits a camera around a target transform using a yaw x, a pitch y and a distance. Each frame,
 * Update orbits on right-drag and pans on middle-drag, then always calls ZoomOnMouseScroll. That
 * call writes the rotation and position from the three values and updates the slider. Panning
 * moves the camera and the target together, so the orbit centre follows the view.
 */
using UnityEngine;

public class MouseOrbitImproved : MonoBehaviour
{
	public Transform target;

	private float x = 0.0f;
    private float y = 0.0f;

    private Vector3 centerpoint;

	public Camera cam3d;
	public tk2dUIScrollbar cameraSlider;

    public float mouseScrollAxis = 0f;

    public float distance = 5.0f;
    public float xSpeed = 120.0f;
    public float ySpeed = 120.0f;
    public float yMinLimit = -20f;
    public float yMaxLimit = 80f;
    public float distanceMin = .5f;
    public float distanceMax = 15f;

    private float dragPanSpeeed = 20f;


    // Use this for initialization
    void Start()
    {
        Vector3 angles = transform.eulerAngles;
        // Seeds yaw and pitch from the starting orientation, so the first rebuilt rotation matches
        // the initial pose.
        x = angles.y;
        y = angles.x;

        if (GetComponent<Rigidbody>())
            GetComponent<Rigidbody>().freezeRotation = true;
    }

   void Update()
   {
        if (Input.GetMouseButton(1))
        {
             updatecameraZoom(Input.GetAxis("Mouse X"), Input.GetAxis("Mouse Y"));
        }

        if (Input.GetMouseButton(2))
        {
            panCamera();
        }

        ZoomOnMouseScroll(Input.GetAxis("Mouse ScrollWheel"));


    }

    public void ZoomOnMouseScroll(float mouseScroll)
    {
        Quaternion rotation = Quaternion.Euler(y, x, 0);
        mouseScrollAxis = mouseScroll;
        // Eases toward the clamped target distance instead of jumping. With distance 5, scroll 0.1
        // and deltaTime 0.02, the target is 5 - 2.8 = 2.2 and t = 0.1, so distance becomes 4.72
        // and the slider reads 4.72 / 15 ≈ 0.31.
        distance = Mathf.Lerp(distance, Mathf.Clamp(distance - mouseScroll * 28, distanceMin, distanceMax), 5f * Time.deltaTime);
       
        Vector3 negDistance = new Vector3(0.0f, 0.0f, -distance);
        Vector3 position = rotation * negDistance + target.position;

        cameraSlider.Value = distance / distanceMax;
        transform.rotation = rotation;
        transform.position = position;
    }

    public void updateTargetPos()
    {
        // Places the target at the screen centre on cam3d's near clip plane.
        centerpoint = cam3d.ScreenToWorldPoint(new Vector3(Screen.width / 2, Screen.height / 2,cam3d.nearClipPlane));
       target.transform.position = centerpoint;
    }

    public void updatecameraZoom(float xHorizontal,float yVertical)
    {
        if (target)
        {
            // Yaw speed grows with distance. Mouse X 1 with xSpeed 120 at distance 5 adds 12
            // degrees, and Mouse Y 1 subtracts 2.4 degrees before the clamp. Only the position is
            // written here; ZoomOnMouseScroll applies the rotation later in the same Update.
            x += xHorizontal * xSpeed * distance * 0.02f;
            y -= yVertical * ySpeed * 0.02f;

            y = ClampAngle(y, yMinLimit, yMaxLimit);

            Quaternion rotation = Quaternion.Euler(y, x, 0);



			distance = Mathf.Clamp(distance - Input.GetAxis("Mouse ScrollWheel") * 5, distanceMin, distanceMax);




            Vector3 negDistance = new Vector3(0.0f, 0.0f, -distance);
            Vector3 position = rotation * negDistance + target.position;

            transform.position = position;


        }
    }



    /// <summary>
    /// Runs the same orbit step but returns the position instead of moving the camera. It still
    /// updates x, y and distance, and with no target it returns the zero vector.
    /// </summary>
    public Vector3 CalculatecameraZoom()
    {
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
        // Parenting the target during the moves carries it along at its offset. Afterwards it is
        // left with no parent, whatever parent it had before.
        target.transform.parent = this.transform;

        if (Input.GetAxis("Mouse X") > 0)
        {
            // Negated so the view follows the drag. Mouse X 0.5 at deltaTime 0.02 moves the camera
            // 0.2 units toward its left.
            transform.Translate(Vector3.right * -Input.GetAxis("Mouse X") * dragPanSpeeed * Time.deltaTime);
        }
        else if(Input.GetAxis("Mouse X") < 0)
        {
            transform.Translate(Vector3.right * -Input.GetAxis("Mouse X") * dragPanSpeeed * Time.deltaTime);

        }

        if (Input.GetAxis("Mouse Y") > 0)
        {
            transform.Translate(transform.up * -Input.GetAxis("Mouse Y") * dragPanSpeeed * Time.deltaTime,Space.World);
        }
        else if (Input.GetAxis("Mouse Y") < 0)
        {
            transform.Translate(transform.up * -Input.GetAxis("Mouse Y") * dragPanSpeeed * Time.deltaTime, Space.World);

        }

        target.transform.parent = null;

    }



	void testPan()
	{
		
		Quaternion rotation = Quaternion.Euler(y, x, 0);
		distance = Mathf.Clamp(distance - Input.GetAxis("Mouse ScrollWheel") * 5, distanceMin, distanceMax);

		RaycastHit hit;

		if (Physics.Linecast(target.position, transform.position, out hit))
		{


		}

		Vector3 negDistance = new Vector3(0.0f, 0.0f, -distance);
		Vector3 position = rotation * negDistance + target.position;

		transform.rotation = rotation;
		transform.position = position;
	}

    public static float ClampAngle(float angle, float min, float max)
    {
        // Wraps by 360 at most once, then clamps. With limits -20..80, 370 becomes 10, and -400
        // becomes -40 and then -20.
        if (angle < -360)
            angle += 360;
        if (angle > 360)
            angle -= 360;
        return Mathf.Clamp(angle, min, max);
    }




    
}
