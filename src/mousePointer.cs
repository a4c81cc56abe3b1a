/*
 * Tracks the mouse each frame and publishes its position in GUI-camera and grid-camera space
 * through static fields. It also decides whether the pointer is over a collider. Over a collider
 * on layer 8 or 28, touchingGuiBool is set and the pencil cursor is hidden. Over empty space, the
 * pencil sprite follows the mouse and is shown while showPencilbool is on.
 */
using UnityEngine;

public class mousePointer : MonoBehaviour {
	public tk2dSlicedSprite basicPointer;
	public tk2dClippedSprite handPointer;
	public tk2dClippedSprite pencilPointer;
	public tk2dUIItem basicPointerButton;
	public tk2dUIItem handPointerButton;
	public static Camera guiCamera = null;
	public bool ifRenderhandPointer;
	public static Vector3 mousepos;
	public static Vector3 mouseToGuiWorld;
	public static Vector3 mouseToGridWorld;
	public static Ray screenToPointGridCam;
	public bool showhandTrue;
	public bool showPencilbool;
	public static bool touchingGuiBool;
	public GameObject guiCollider;
	public GameObject pencilPointerParent;
	public LayerMask wallRaycastMask = new LayerMask();
	public bool pencilOnOnce;
	public Camera mainCam;
	public Camera gridCamObj;
	public Camera GlobalCamera_New;
	public static Camera gridCam;
	public GameObject three3dCam;
	public static Camera _3dcam;
	public static Camera newGlobalCam;
	public static bool OnGridBool;
	public ActivateTools ActivateToolScript;

	void Awake(){
		// Awake runs before any Start, so scripts such as MouseSymbolUiInfo can read these statics
		// in their own Start.
		guiCamera = mainCam;
		_3dcam = three3dCam.GetComponent<Camera>();
		gridCam = gridCamObj;
		newGlobalCam = GlobalCamera_New;
	}
	// Use this for initialization
	void Start () {
		guiCamera = mainCam;
		touchingGuiBool = false;
		pencilOnOnce = false;
	}
	// Update is called once per frame
	void Update(){
		mousepos = Input.mousePosition;
		mouseToGuiWorld = guiCamera.ScreenToWorldPoint(mousepos);
		mouseToGridWorld = GlobalCamera_New.ScreenToWorldPoint(mousepos);
		screenToPointGridCam = GlobalCamera_New.ScreenPointToRay(mousepos);
		RaycastHit hit;
		// Without a hit, hit.collider stays null, which selects the empty-space branch below.
		Physics.Raycast (guiCamera.ScreenPointToRay(mousepos),out hit,1000f);
		if(hit.collider != null){	
			// A collider on any other layer leaves touchingGuiBool as it was last frame.
			if(hit.collider.gameObject.layer == 8 || hit.collider.gameObject.layer == 28){
				touchingGuiBool = true;
			}

			// A left click on a "buttonTags" object other than d_room moves the product panel
			// down, unless decorate mode is on.
			if(Input.GetMouseButtonDown(0) && hit.collider.gameObject.tag == "buttonTags" 
				&& hit.collider.gameObject.name != "d_room" && !	guiCamera.GetComponent<selectedWallPannel>().decorateModeOn )
			{
				mainCam.GetComponent<productInfopannel>().PannelMoveDown();
			}

			ToggglePencilCursourOff();
			// Cleared so the pencil is shown again on the first frame the pointer leaves all
			// colliders.
			pencilOnOnce = false;
		}
		else{
			pencilPointerParent.transform.position = new Vector3(mouseToGuiWorld.x,mouseToGuiWorld.y,pencilPointerParent.transform.position.z);
			if(showPencilbool){
				// Shows the pencil only once per stay over empty space, while its parent keeps
				// following the mouse every frame.
				if(!pencilOnOnce){
					ToggglePencilCursourOn();
					pencilOnOnce = true;
				}
			}
			else if(!showPencilbool){
				ToggglePencilCursourOff();
			}
			touchingGuiBool = false;

		}

	}

	void TogggleHandCursourOn(){
		// The flag keeps repeated calls from toggling the system cursor again.
		if(!ifRenderhandPointer){
			Cursor.visible = false;
			handPointer.gameObject.SetActive(true);
			ifRenderhandPointer = true;
		}
	}
	void TogggleHandCursourOff(){
		showhandTrue = false;
		if(ifRenderhandPointer){
			Cursor.visible = true;
			handPointer.gameObject.SetActive(false);
			ifRenderhandPointer = false;
		}
	}

	void ToggleHandPanCursour(){

	}

	void switchOn(){
		showhandTrue = true;
	}

	public void switchPencilOn(){
		// Flips showPencilbool; Update applies the change on the next empty-space frame.
		if(!showPencilbool){
			showPencilbool = true;
		}
		else if(showPencilbool){
			showPencilbool = false;
		}
	}

	public void ToggglePencilCursourOn(){
		Cursor.visible = false;
		pencilPointer.gameObject.SetActive(true);
		pencilPointerParent.SetActive(true);
	}
	public void ToggglePencilCursourOff(){
		Cursor.visible = true;
		pencilPointer.gameObject.SetActive(false);
		pencilPointerParent.SetActive(false);
	}

	public void switchStraightPencilOn(){
		Cursor.visible = false;
	}
	public void switchStraightPencilOff(){
		Cursor.visible = true;
	}
}
