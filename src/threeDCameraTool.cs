/*
 * Moves a 3D camera from on-screen buttons and a joystick while cam3d is enabled. Panning
 * translates this transform and temporarily parents the target to it so the target follows.
 * Zooming clamps distance between distanceMin and distanceMax and copies it to the
 * MouseOrbitImproved component on the same object. The zoom calculations advance yaw and pitch
 * from the mouse axes, with pitch limited by ClampAngle.
 */
using UnityEngine;





public class threeDCameraTool : MonoBehaviour

{



  public Transform target;

  public float distance = 5f;

  public float xSpeed = 120f;

  public float ySpeed = 120f;



  public float yMinLimit = -20f;

  public float yMaxLimit = 80f;



  public float distanceMin = 0.5f;

  public float distanceMax = 15f;

  /// <summary>
  /// x holds the yaw and y the pitch, in degrees. Start seeds them from the Y and X Euler angles,
  /// and Quaternion.Euler(y, x, 0) applies them.
  /// </summary>
  float x;
  float y;
  Vector3 centerpoint;
  private float dragPanSpeeed = 20f;


  public Camera cam3d;
  public tk2dUIItem panCamLeft;
  public tk2dUIItem panCamRight;
  public tk2dUIItem panCamUp;
  public tk2dUIItem panCamDown;
  public tk2dUIItem ZoomInCam;
  public tk2dUIItem ZoomOutCam;
  public EasyJoystick _easyjoyStick;
  MouseOrbitImproved mouseOrbitScript;

  

  void Start()

  {

  Vector3 angles = transform.eulerAngles;

  x = angles.y;

  y = angles.x;



  if (GetComponent<Rigidbody>())

  GetComponent<Rigidbody>().freezeRotation = true;

  mouseOrbitScript = gameObject.GetComponent<MouseOrbitImproved>();
  }



  void Update()

  {

    if(cam3d.enabled == true)
    {

    

    // Left wins over right when both are pressed. Up and down are tested on their own, so a
    // vertical pan can combine with a horizontal one in the same frame.
    if(panCamLeft.IsPressed)
    {
      pan3DLeft();
    }
    else if(panCamRight.IsPressed)
    {
       pan3DRight();
    }


    if(panCamUp.IsPressed)
    {
       pan3Dup();
    }
      
    if(panCamDown.IsPressed)
    {
       pan3DDown();
    }

    if(ZoomInCam.IsPressed)
    {
      // Distance drops by one unit on each frame the button is held. With the defaults it goes 5,
      // 4, 3, 2, 1, then clamps to 0.5.
      distance = Mathf.Clamp(distance - 1, distanceMin, distanceMax);
      mouseOrbitScript.distance = distance;
    }
    if(ZoomOutCam.IsPressed)
    {
      distance = Mathf.Clamp(distance + 1, distanceMin, distanceMax);
      mouseOrbitScript.distance = distance;
    }

      // A joystick pans only along a dominant axis: one axis must pass 3 while the other stays
      // strictly between -2.5 and 2.5. So (4, 1) pans right but (4, 3) does nothing, and the
      // horizontal axis is tested first.
      if(_easyjoyStick.JoystickValue.x < -3f)
        {
          if(_easyjoyStick.JoystickValue.y < 2.5f)
          {
              if(_easyjoyStick.JoystickValue.y > -2.5f)
              {
                pan3DLeft();
              }
          }
        
        }
        else if(_easyjoyStick.JoystickValue.x > 3f)
        {
          if(_easyjoyStick.JoystickValue.y < 2.5f)
          {
              if(_easyjoyStick.JoystickValue.y > -2.5f)
              {
                pan3DRight();
              }
          }
         
        }
        else if(_easyjoyStick.JoystickValue.y > 3f)
        {
          if(_easyjoyStick.JoystickValue.x < 2.5f)
          {
              if(_easyjoyStick.JoystickValue.x > -2.5f)
              {
                pan3Dup();
              }
          }
       
        }
        else if(_easyjoyStick.JoystickValue.y < -3f)
        {
          if(_easyjoyStick.JoystickValue.x < 2.5f)
          {
              if(_easyjoyStick.JoystickValue.x > -2.5f)
              {
                pan3DDown();
              }
          }
        }
   
    }

   }

   public void updateTargetPos()
   {

      // Projects the screen centre onto the near clip plane, which puts the target just in front
      // of the camera on its view axis.
      centerpoint = cam3d.ScreenToWorldPoint (new Vector3(Screen.width / 2, Screen.height / 2, cam3d.nearClipPlane));
     
      target.transform.position = centerpoint;


   }

   public void updatecameraZoomOnScroll(tk2dUIScrollbar cameraScroll)
   {

    

    if (target)
    {
        x += Input.GetAxis("Mouse X") * xSpeed * distance * 0.02f;
        y -= Input.GetAxis("Mouse Y") * ySpeed * 0.02f;

        y = ClampAngle(y, yMinLimit, yMaxLimit);

        Quaternion rotation = Quaternion.Euler(y, x, 0);

          // Scrollbar value maps linearly to distance. With distanceMax at 15, a value of 0.5
          // gives 7.5, and values near zero clamp up to distanceMin.
          distance = Mathf.Clamp(cameraScroll.Value * distanceMax, distanceMin, distanceMax);
          mouseOrbitScript.distance = distance;


        Vector3 negDistance = new Vector3(0.0f, 0.0f, -distance);
    }

   }


  public Vector3 CalculatecameraZoom()

  {

    Vector3 negDistance = new Vector3();
    Vector3 position = new Vector3();

  if (target)

  {

  // Yaw speed scales with distance. At distance 5, a mouse X value of 1 adds 1 × 120 × 5 × 0.02 =
  // 12 degrees, while pitch always adds 2.4 degrees per unit.
  x += Input.GetAxis("Mouse X") * xSpeed * distance * 0.02f;
  y -= Input.GetAxis("Mouse Y") * ySpeed * 0.02f;

  y = ClampAngle(y, yMinLimit, yMaxLimit);

  Quaternion rotation = Quaternion.Euler(y, x, 0);

  distance = Mathf.Clamp(distance - Input.GetAxis("Mouse ScrollWheel") *  5, distanceMin, distanceMax);

  RaycastHit hit;

  Physics.Linecast(target.position, transform.position, out hit);

  negDistance = new Vector3(0.0f, 0.0f, -distance);
     // Places the camera distance units behind the target along the rotated negative Z axis.
     // Without a target, the zero vector is returned.
     position = rotation * negDistance + target.position;

  }

  return position;
   }

    public void panCamera()
  {
    // Parenting the target before the move and detaching it afterwards carries it along, so the
    // orbit centre shifts with the pan.
    target.transform.parent = transform;


    if(Input.GetAxis("Mouse X") > 0f)
    {
       // The camera moves against the mouse. Horizontal moves use local axes, while vertical moves
       // go along the camera's up vector in world space.
       transform.Translate(Vector3.right * -Input.GetAxis("Mouse X") *dragPanSpeeed *  Time.deltaTime);

    }
    else if(Input.GetAxis("Mouse X") < 0f)
    {
      transform.Translate(Vector3.right *  -Input.GetAxis("Mouse X") *dragPanSpeeed *  Time.deltaTime);

    }


    if(Input.GetAxis("Mouse Y") > 0f)
    {
       transform.Translate(transform.up *  -Input.GetAxis("Mouse Y") *dragPanSpeeed *  Time.deltaTime,Space.World);

    }
    else if(Input.GetAxis("Mouse Y") < 0f)
    {
      transform.Translate(transform.up * -Input.GetAxis("Mouse Y") *dragPanSpeeed * Time.deltaTime,Space.World);

    }


    target.transform.parent = null;
  }

  void testPan()
  {

  Quaternion rotation = Quaternion.Euler(y, x, 0);

  distance = Mathf.Clamp(distance - Input.GetAxis("Mouse ScrollWheel") *  5, distanceMin, distanceMax);

  RaycastHit hit;

  Physics.Linecast(target.position, transform.position, out hit);

  Vector3 negDistance = new Vector3(0.0f, 0.0f, -distance);
     Vector3 position = rotation * negDistance + target.position;


    transform.rotation = rotation;
    transform.position = position;
    }




  void pan3DLeft()
  {
    target.transform.parent = transform;


     transform.Translate(Vector3.right * -dragPanSpeeed *  Time.deltaTime);

    
  target.transform.parent = null;


  }

  void pan3DRight()
  {
    
    target.transform.parent = transform;

     transform.Translate(Vector3.right *  dragPanSpeeed *  Time.deltaTime);

  
  target.transform.parent = null;


  }

  void pan3Dup()
  {
    target.transform.parent = transform;


     transform.Translate(Vector3.up *  dragPanSpeeed *  Time.deltaTime);

    
   target.transform.parent = null;



  }

  void pan3DDown()
  {
    target.transform.parent = transform;

     transform.Translate(Vector3.up * -dragPanSpeeed *  Time.deltaTime);

    
   target.transform.parent = null;

  }



  public static float ClampAngle(float angle, float min, float max)

  {

  // Wraps by one full turn before clamping, so -370 becomes -10, which already lies inside the
  // default range of -20 to 80.
  if (angle < -360)

  angle += 360;

  if (angle > 360)

  angle -= 360;

  return Mathf.Clamp(angle, min, max);

  }

}
