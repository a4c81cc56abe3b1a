/*
 * Gives a tool button hover feedback and a tooltip. Entering swaps its sprite to the name with
 * "-hover" appended and asks productInfopannel to show textToDisplay at the button's position in
 * the given direction. Leaving restores the stored name and hides the tooltip. A click registers
 * the button's sprite with toolfunctions through storeSprite. Start finds "ToolPannelController"
 * and "first" by name, so those objects must exist when it runs.
 */
using UnityEngine;

public class CameraToolFunctions : MonoBehaviour {
	private tk2dClippedSprite active_sprite;
	private tk2dUIItem thisUiItem;
	public string currentName;
	public bool thisitemCLicked;
	public string runtimeName;
	public tk2dSpriteDefinition awakeSprite;
	public bool storeSpriteNameONce;
	private toolfunctions toolFunctionScript;
	private GameObject toolTipControlObj;
	private GUI Label1;
	public GUIStyle s_tyle;
	public GameObject refrance_position;
	public Camera cam;
	public Texture2D toolTipbg;
	public string StoredawakeName=string.Empty;
	public string direction;
	public string textToDisplay=string.Empty;
	private productInfopannel productinfoPannelScript;
	/// <summary>
	/// Awake caches these components, so they are ready before Start or any mouse event.
	/// </summary>
	void Awake () {
		active_sprite=GetComponent<tk2dClippedSprite>();
		thisUiItem = gameObject.GetComponent<tk2dUIItem>(); 
	}
	void Start () {		
		toolTipControlObj=GameObject.Find("ToolPannelController");
		toolFunctionScript=toolTipControlObj.GetComponent<toolfunctions>();
		thisitemCLicked=false;
		storeSpriteNameONce=false;
		refrance_position=GameObject.Find("first");
		// The tooltip background is loaded from Resources and set into s_tyle, with centred white
		// text.
		toolTipbg=Resources.Load("tooltipBg") as Texture2D;
		s_tyle.normal.background=toolTipbg;
		s_tyle.alignment=TextAnchor.MiddleCenter;
		s_tyle.normal.textColor=Color.white;
		currentName=thisUiItem.GetComponent<tk2dClippedSprite>().CurrentSprite.name;
		productinfoPannelScript = mousePointer.guiCamera.GetComponent<productInfopannel>();
	}
	
	public void OnMouseEnter(){
		// Relies on a naming rule: each normal sprite has a partner with "-hover" appended.
		active_sprite.SetSprite(currentName+"-hover");
		runtimeName=currentName;
		productinfoPannelScript.ShowToolTip(true,textToDisplay,transform.position, direction);
	}
	public void OnMouseExit(){
			// runtimeName holds the base name saved on enter, so leaving returns to the normal
			// sprite.
			active_sprite.SetSprite(string.Empty+runtimeName);
			productinfoPannelScript.ShowToolTip(false,textToDisplay,transform.position, direction);
	}

	public void changeSpriteTexture(tk2dUIItem thisitem){
		ConfigStatics.PrintIt("cameratoolfunctions","changing sprite textureruntimeName"+runtimeName);
		thisitemCLicked=true;
		toolFunctionScript.storeSprite( thisUiItem.GetComponent<tk2dClippedSprite>() ,StoredawakeName,thisitemCLicked);
		active_sprite.SetSprite((runtimeName+"-hover"));
		
	}
	
	/// <summary>
	/// StoredawakeName captures the first sprite name only once. currentName is updated only from
	/// names without "-hover", so the suffix is never doubled.
	/// </summary>
	void OnMouseFunction(){
		if(!storeSpriteNameONce && thisUiItem!=null){
			StoredawakeName=thisUiItem.GetComponent<tk2dClippedSprite>().CurrentSprite.name;			
			storeSpriteNameONce=true;
		}
		if(!active_sprite.CurrentSprite.name.Contains("-hover")) currentName=active_sprite.CurrentSprite.name;
		awakeSprite=active_sprite.CurrentSprite;
		if(!active_sprite.CurrentSprite.name.Contains("-hover")){
			active_sprite.SetSprite((currentName+"-hover"));
			runtimeName=currentName;
			thisitemCLicked=false;
		}
	}
}
