/*
 * An on-screen joystick knob that drives camera panning, 3D rotation and walkthrough look
 * depending on the current camera mode. Dragging moves the handle, keeps it at a fixed distance
 * from its rest position, and through RotateKnob sends the offset to the matching routine.
 * Releasing resets the handle and flags and zeroes the orbit and look inputs. Separately, Update
 * copies keyboard axes into the FPS controller while both the 3D and grid cameras are disabled and
 * no walkthrough tool is clicked. Single-direction helpers set the FPS direction directly.
 */
using UnityEngine;

//Controls singleOrbitCamera
public class VPad : tk2dUIBaseItemControl {

	public WalktroughToolFunctions _scriptWalktroughToolFunctions;
	public Transform handle; 

	public bool invertX;
	public bool invertY;

	bool isTouching = false;
	bool isRight = false;
	bool isLeft = false;
	bool isDown = false;
	bool isUp = false;
								
	Camera viewingCamera;
	
	GameObject go_mainCamera;
	
	cameraZoom _scriptCameraZoom;
	CameraClass _scriptMouseOrbitImproved; 
	public FPSInputController _scriptFPSInputController;
	public MouseLook _scriptMouseLook_FPSCam;
	public MouseLook _scriptMouseLook_FPS;
	public bool knobTouched = false;
	
	Vector2 position =  Vector2.zero;
	Vector3 defaultPos  = Vector3.zero;
	/// <summary>
	/// Dead zone: an axis counts only when the knob is more than 0.15 local units from rest on that
	/// axis.
	/// </summary>
	float initZone = 0.15f;
	
	float orbitSpeed = 0.5f;
	float movementSpeed = 4;
	
	private Vector2 pp;
	private Vector2 newVector;
	/// <summary>
	/// Offset between the grab point and the handle, set in OnMouseDown and added to the pointer
	/// position while dragging.
	/// </summary>
	private Vector2 diff;
	
	void Start () {
		// The rest position is captured once; Reset returns to it and every dead-zone test
		// measures from it.
		defaultPos= handle.localPosition;
	
		viewingCamera = mousePointer.guiCamera;
		
		_scriptCameraZoom = mousePointer.gridCam.GetComponent<cameraZoom>();
		_scriptMouseOrbitImproved = mousePointer._3dcam.GetComponent<CameraClass>();
	}
	
	
	void OnEnable() {
		// Handlers are added here and removed in OnDisable, so repeated enable cycles do not
		// attach them twice.
		if (uiItem) {
			uiItem.OnDown += ButtonDown;
			uiItem.OnRelease += ButtonRelease;
			
		}
	}


	void OnDisable() {
		if (uiItem) {
			uiItem.OnDown -= ButtonDown;
			uiItem.OnRelease -= ButtonRelease;
		}
	}
	
    public void ButtonDown() {
		isTouching = true;
		
    }
	
    public void ButtonRelease() {
		Reset();
    }
	
	public Vector2 GetPosition(){
		return position;
	}
	public bool GetRight(){
		return isRight;
	}
	public bool GetLeft(){
		return isLeft;
	}
	public bool GetDown(){
		return isDown;
	}
	
	public bool GetUp() {
		return isUp;
	}
	
	public bool IsTouching(){
		return isTouching;
	}
	
	void Reset () {
		isTouching = false;
		
		if (handle){
			handle.localPosition= defaultPos;
		} 
		isUp = false;
		isDown = false;
		isRight = false;
		isLeft = false;
	}
	
	public void Update(){
		// Keyboard axes drive walkthrough movement only when both other cameras are disabled and
		// no tool is clicked; otherwise the direction set elsewhere is left alone.
		if(mousePointer._3dcam.enabled==false && mousePointer.gridCam.enabled==false && _scriptWalktroughToolFunctions.clickedAny==false){
		_scriptFPSInputController.directionVector = new Vector3(Input.GetAxis("Horizontal"),0,Input.GetAxis("Vertical"));
		}
		
	}
	/// <summary>
	/// Tests x before y, so a diagonal pull enters an x branch and also pans vertically. Panning is
	/// mirrored horizontally: moving the knob right calls panCameraLeft, and moving it left calls
	/// panCameraRight.
	/// </summary>
	void JoystickMovement_2d() {
		if(newVector.x > defaultPos.x + initZone) {
			isRight = true;
			_scriptCameraZoom.panCameraLeft();
			if(newVector.y > defaultPos.y + initZone) {
				_scriptCameraZoom.panCameraUp();
			} else if (newVector.y < defaultPos.y - initZone) {
				_scriptCameraZoom.panCameraDown();
			} else {
				isDown = false;
				isUp = false;
				isRight = false;
			}
		} else if (newVector.x < defaultPos.x - initZone) {
			isLeft = true;
			_scriptCameraZoom.panCameraRight();
			if(newVector.y > defaultPos.y + initZone) {
				_scriptCameraZoom.panCameraUp();
			} else if (newVector.y < defaultPos.y - initZone) {
				_scriptCameraZoom.panCameraDown();
			} else {
				isDown = false;
				isLeft = false;
				isUp = false;
			}
		} else if (newVector.y > defaultPos.y + initZone) {
			isUp = true;
			_scriptCameraZoom.panCameraUp();
			if(newVector.x > defaultPos.x + initZone) {
				_scriptCameraZoom.panCameraLeft();
			} else if (newVector.x < defaultPos.x - initZone) {
				_scriptCameraZoom.panCameraRight();
			} else {
				isUp = false;
				isLeft = false;
				isRight= false;
			}
		} else if (newVector.y < defaultPos.y - initZone) {
			isDown = true;
			_scriptCameraZoom.panCameraDown();
			if(newVector.x > defaultPos.x + initZone) {
				isRight = true;
				_scriptCameraZoom.panCameraLeft();
			} else if (newVector.x < defaultPos.x - initZone) {
				isLeft = true;
				_scriptCameraZoom.panCameraRight();
			} else {
				isDown = false;
				isLeft= false;
				isRight = false;
			}
		}
	}
	void JoystickRotation_3D_Mode(){
		
		// In 3D mode the knob's offset is not used here; rotation is left entirely to Camera3D2.
		mousePointer._3dcam.GetComponent<Camera3D2>().rotate3DCam();
		
		
		
		
	}
	void JoystickRotation_3d_Modi() {
		if(newVector.x > defaultPos.x + initZone) {
			_scriptMouseOrbitImproved.updatecameraZoom(orbitSpeed, 0);
			if(newVector.y > defaultPos.y + initZone) {
				_scriptMouseOrbitImproved.updatecameraZoom(orbitSpeed, orbitSpeed);
			} else if (newVector.y < defaultPos.y - initZone) {
				_scriptMouseOrbitImproved.updatecameraZoom(orbitSpeed, -orbitSpeed);
			} else {
				_scriptMouseOrbitImproved.updatecameraZoom(0, 0);
			}
		} else if (newVector.x < defaultPos.x - initZone) {
			_scriptMouseOrbitImproved.updatecameraZoom(-orbitSpeed, 0);
			if(newVector.y > defaultPos.y + initZone) {
				_scriptMouseOrbitImproved.updatecameraZoom(-orbitSpeed, orbitSpeed);
			} else if (newVector.y < defaultPos.y - initZone) {
				_scriptMouseOrbitImproved.updatecameraZoom(-orbitSpeed, -orbitSpeed);
			} else {
				_scriptMouseOrbitImproved.updatecameraZoom(0, 0);
			}
		} else if (newVector.y > defaultPos.y + initZone) {
			_scriptMouseOrbitImproved.updatecameraZoom(0, orbitSpeed);
			if(newVector.x > defaultPos.x + initZone) {
				_scriptMouseOrbitImproved.updatecameraZoom(-orbitSpeed, orbitSpeed);
			} else if (newVector.x < defaultPos.x - initZone) {
				_scriptMouseOrbitImproved.updatecameraZoom(orbitSpeed, orbitSpeed);
			} else {
				_scriptMouseOrbitImproved.updatecameraZoom(0, 0);
			}
		} else if (newVector.y < defaultPos.y - initZone) {
			_scriptMouseOrbitImproved.updatecameraZoom(0, -orbitSpeed);
			if(newVector.x > defaultPos.x + initZone) {
				_scriptMouseOrbitImproved.updatecameraZoom(-orbitSpeed, -orbitSpeed);
			} else if (newVector.x < defaultPos.x - initZone) {
				_scriptMouseOrbitImproved.updatecameraZoom(-orbitSpeed, orbitSpeed);
			} else {
				_scriptMouseOrbitImproved.updatecameraZoom(0, 0);
			}
		}
	}
	
	void JoystickMovement_Walktrough() {
		print("move walk");
		if(newVector.x > defaultPos.x + initZone) {
				_scriptFPSInputController.directionVector =new Vector3(movementSpeed, 0, 0);
			if(newVector.y > defaultPos.y + initZone) {
				_scriptFPSInputController.directionVector =new Vector3(movementSpeed, 0, movementSpeed);
			} else if (newVector.y < defaultPos.y - initZone) {
				_scriptFPSInputController.directionVector = new Vector3(movementSpeed, 0, -movementSpeed);
			} else {
			}
		} else if (newVector.x < defaultPos.x - initZone) {
				_scriptFPSInputController.directionVector = new Vector3(-movementSpeed, 0,0);
			if(newVector.y > defaultPos.y + initZone) {
				_scriptFPSInputController.directionVector = new Vector3(-movementSpeed, 0, movementSpeed);
			} else if (newVector.y < defaultPos.y - initZone) {
				_scriptFPSInputController.directionVector = new Vector3(-movementSpeed, 0, -movementSpeed);
			} else {
			}
		} else if (newVector.y > defaultPos.y + initZone) {
			
				_scriptFPSInputController.directionVector =new Vector3(0, 0, movementSpeed);
			if(newVector.x > defaultPos.x + initZone) {
				
				_scriptFPSInputController.directionVector = new Vector3(-movementSpeed, 0, movementSpeed);
			} else if (newVector.x < defaultPos.x - initZone) {
				
				_scriptFPSInputController.directionVector = new Vector3(movementSpeed, 0, movementSpeed);
			} else {
			}
		} else if (newVector.y < defaultPos.y - initZone) {
			
		_scriptFPSInputController.directionVector =new Vector3(0, 0, -movementSpeed);
			if(newVector.x > defaultPos.x + initZone) {
				_scriptFPSInputController.directionVector = new Vector3(-movementSpeed, 0, -movementSpeed);
				
			} else if (newVector.x < defaultPos.x - initZone) {
				_scriptFPSInputController.directionVector = new Vector3(movementSpeed , 0, -movementSpeed);
				
			} else {
			}
		}
	}
	
	/// <summary>
	/// x is tested first, so a pull that passes the dead zone on both axes goes to the left or
	/// right routine, which then also sets pitch from y.
	/// </summary>
	void JoystickRotation_Walktrough() {
		print("walk through");
		if(newVector.x > defaultPos.x + initZone) {
			RightRotWalktrough();
		} else if (newVector.x < defaultPos.x - initZone) {
			LeftRotWalktrough();
		} else if (newVector.y > defaultPos.y + initZone) {
			
			UpRotWalktrough();
		} else if (newVector.y < defaultPos.y - initZone) {
			DownRotWalktrough();
		}
	}
	/// <summary>
	/// The pointer is converted into the handle parent's local space and the grab offset is added.
	/// The offset from rest is then normalized and scaled to 0.5, so while dragging the knob always
	/// sits 0.5 units from rest (at rest if the offset is zero). Since 0.15 / 0.5 = 0.3, an axis
	/// passes the dead zone when its share of the direction exceeds 0.3; a 45-degree pull gives
	/// about 0.354 on each axis, so both count.
	/// </summary>
	void RotateKnob() {
		if(isTouching) {
			
			if(tk2dUIManager.Instance != null) {
				if(handle) {
							float scala = 0.5f;
							pp = handle.parent.InverseTransformPoint(viewingCamera.ScreenToWorldPoint(Input.mousePosition));
							handle.localPosition = pp + diff;
							newVector = ((handle.localPosition - defaultPos).normalized*scala )+ defaultPos;
							handle.localPosition = newVector;
				}
				
				// Modes are checked independently. The walkthrough branch depends on knobTouched
				// and an active FPS controller rather than on the mode string, so it can run
				// alongside a mode branch.
				if(DrawLine76.currentCameraMode == "build" || DrawLine76.currentCameraMode == "2D") {
					JoystickMovement_2d();
				}
				if(DrawLine76.currentCameraMode == "3D") {
					JoystickRotation_3D_Mode();
				}
				if(knobTouched&&_scriptFPSInputController.gameObject.activeSelf==true) {
				JoystickRotation_Walktrough();
				}
			} else {
				Reset();	
			}
		} else {
			Reset();
		}
	}
	
	/// <summary>
	/// Stores the grab offset and sets knobTouched, which RotateKnob needs before it drives
	/// walkthrough look.
	/// </summary>
	void OnMouseDown() {
		Vector3 screenPos;
		screenPos = handle.transform.localPosition;
	
		Vector3 scrPos = viewingCamera.WorldToScreenPoint(screenPos);
		diff = screenPos - handle.InverseTransformPoint(viewingCamera.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, scrPos.z)));
		knobTouched = true;
	}
	
	void OnMouseDrag() {
		RotateKnob();
	} 
	
	/// <summary>
	/// Zeroes all knob-driven look steps as well as the orbit input, since the walkthrough routines
	/// leave these values set until release.
	/// </summary>
	void OnMouseUp() {
		Reset();
		
		// Stops orbit input and zeroes the MouseLook turn steps of the body and the camera.
		_scriptMouseOrbitImproved.updatecameraZoom(0, 0);
		_scriptMouseLook_FPS.knobDirX = 0;
		_scriptMouseLook_FPS.knobDirY = 0;
		_scriptMouseLook_FPSCam.knobDirY = 0;
		knobTouched = false; 
	}
	
	
	/// <summary>
	/// Sets a yaw step of 0.1 on the body, plus a camera pitch step of ±0.05 when y is also past
	/// the dead zone. With y inside the dead zone, camera pitch keeps its previous value until
	/// OnMouseUp clears it.
	/// </summary>
	public void RightRotWalktrough() {
		Debug.Log("RIGHT IS CALLED");
		_scriptMouseLook_FPS.knobDirX = 0.1f;
		if(newVector.y > defaultPos.y + initZone) {
		_scriptMouseLook_FPS.knobDirX = 0.1f;
		_scriptMouseLook_FPSCam.knobDirY = 0.05f;
		} else if (newVector.y < defaultPos.y - initZone) {
		_scriptMouseLook_FPS.knobDirX = 0.1f;
		_scriptMouseLook_FPSCam.knobDirY = -0.05f;
		} else {
		}
	}
		
	public void LeftRotWalktrough() {	
		_scriptMouseLook_FPS.knobDirX = -0.1f;
		if(newVector.y > defaultPos.y + initZone) {
		_scriptMouseLook_FPS.knobDirX = -0.1f;
		_scriptMouseLook_FPSCam.knobDirY = 0.05f;
		} else if (newVector.y < defaultPos.y - initZone) {
		_scriptMouseLook_FPS.knobDirX = -0.1f;
		_scriptMouseLook_FPSCam.knobDirY = -0.05f;
		} else {
		}
	} 
	
	/// <summary>
	/// Reached from JoystickRotation_Walktrough only when x is inside the dead zone, so there the
	/// inner x tests fall to the empty branch and only the body's pitch step of 0.05 is set.
	/// </summary>
	public void UpRotWalktrough() {
		Debug.Log("UP IS CALLED");
		_scriptMouseLook_FPS.knobDirY = 0.05f;
		if(newVector.x > defaultPos.x + initZone) {
		_scriptMouseLook_FPS.knobDirX = -0.1f;
		_scriptMouseLook_FPSCam.knobDirY = 0.05f;
		} else if (newVector.x < defaultPos.x - initZone) {
		_scriptMouseLook_FPS.knobDirX = 0.1f;
		_scriptMouseLook_FPSCam.knobDirY = 0.05f;
		} else {
		}
	}
	
	/// <summary>
	/// Mirror of UpRotWalktrough with a pitch step of -0.05 on the body.
	/// </summary>
	public void DownRotWalktrough() {
		Debug.Log("DOWN IS CALLED");
		_scriptMouseLook_FPS.knobDirY = -0.05f;
		if(newVector.x > defaultPos.x + initZone) {
		_scriptMouseLook_FPS.knobDirX = -0.1f;
		_scriptMouseLook_FPSCam.knobDirY = -0.05f;
		} else if (newVector.x < defaultPos.x - initZone) {
		_scriptMouseLook_FPS.knobDirX = 0.1f;
		_scriptMouseLook_FPSCam.knobDirY = -0.05f;
		} else {
		}
	}
	
	public void ResetFPSValues() {
		_scriptFPSInputController.directionVector = Vector3.zero;
	}
	
	/// <summary>
	/// These helpers set unit direction vectors on the FPS controller, unlike the knob routines,
	/// which set look steps.
	/// </summary>
	public void RRightRotWalktrough() {
		_scriptFPSInputController.directionVector = Vector3.right;
	}
	public void LLeftRotWalktrough() {	
		_scriptFPSInputController.directionVector = Vector3.left;
	} 
	
	public void UUpRotWalktrough() {
		_scriptFPSInputController.directionVector =Vector3.forward;
	}
	
	public void DDownRotWalktrough() {
		_scriptFPSInputController.directionVector = Vector3.back;
	}
	
}
