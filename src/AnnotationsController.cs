/*
 * Lets the user place annotation bubbles. tk2d buttons pick a prefab index and a colour index.
 * OkClicked then spawns one from a single sample prefab at the stored mouse position, while
 * CreateAnnotByParameter rebuilds one from given values. Each spawn copies the choices into the
 * instance's AnnotStyle_Info, parents it under the shared transform and puts it on layer 19.
 * ResetSetting returns both indices to 0, clears the highlighted button and hides this panel, so
 * each placement starts from defaults. UpdateAnnotationPosOnCamDrg moves all bubbles listed in
 * createdBubbleList together.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Xml.Serialization;



public class AnnotationsController : MonoBehaviour {

	int prefabNo=0;

	public GameObject _annotSamplePrefab;

	public Transform _annotationsSampleParent;

	public List<GameObject> createdBubbleList = new List<GameObject>();

	/// <summary>
	/// OkClicked reads only its x and z; y is forced to 0.
	/// </summary>
	public	Vector3 mousePosition;

	int selectedColor = 0;

	public Color32 color1 = new Color32(0,0,0,255);
	public Color32 color2 = new Color32(181,49,40,255);
	public Color32 color3 = new Color32(50,82,143,255);
	public Color32 color4 = new Color32(154,199,232,255);
	public Color32 color5 = new Color32(149,168,138,255);
	public Color32 color6 = new Color32(160, 160, 170,255);

	public	List<Color32> colorsList = new List<Color32>();



	/// <summary>
	/// The shape button sprite currently tinted to show the choice; it returns to white when
	/// another is picked or settings reset.
	/// </summary>
	tk2dClippedSprite lastSelected;

	public LayerMask	rotateAnnotMask = new LayerMask();

	void Awake()
	{

	}

	void OkClicked()
	{

		Debug.Log("Prefab Number    "+ prefabNo +",   Sewlected Color   "+selectedColor);
								// Instantiate a new GameObject
		GameObject newAnnot = (GameObject)Instantiate (_annotSamplePrefab , new Vector3(mousePosition.x, 0 ,mousePosition.z),Quaternion.Euler(90,90,0));

		// Set its parent


		newAnnot.transform.parent = _annotationsSampleParent;


					newAnnot.GetComponent<AnnotStyle_Info>().prefab_number= prefabNo;
					newAnnot.GetComponent<AnnotStyle_Info>().prefab_color = colorsList[ selectedColor ];

					newAnnot.GetComponent<AnnotStyle_Info> ().annotLastScale = new Vector3 (5,5,5);


		// It is handed this controller only after the number, colour and scale are filled in.
		newAnnot.GetComponent<AnnotStyle_Info>().Onmousedowneffect( this );


					
					newAnnot.GetComponent<AnnotStyle_Info>().selectedColorIndex = selectedColor;
				
						
		// Destroy takes effect at the end of the frame, so the replacement collider is added while
		// the old one still exists.
		Destroy( newAnnot.GetComponent<AnnotStyle_Info> ().gg.GetComponent<BoxCollider> () );		
		newAnnot.GetComponent<AnnotStyle_Info>().gg.AddComponent<BoxCollider>( );


		// GetComponentsInChildren includes the root itself, so its own mesh is hidden too.
		MeshFilter[]	meshRenderers = newAnnot.GetComponentsInChildren< MeshFilter>();

		foreach(MeshFilter m in meshRenderers) {
			m.GetComponent<MeshRenderer>().enabled = false;

		}

			newAnnot.layer = 19;


	// done
	ResetSetting();	
	}


	/// <summary>
	/// Rebuilds an annotation from explicit values; the colour is an index into colorsList, and the
	/// rotation goes to the linked annotation's local angles rather than the root.
	/// </summary>
	public	void		CreateAnnotByParameter( int PrefabNumber,  int selectedColorNumber, Vector3 AnnotPos,  Vector3 rotation, Vector3 scale  )
	{



		// Instantiate a new GameObject
		GameObject newAnnot = (GameObject)Instantiate(_annotSamplePrefab, AnnotPos   ,Quaternion.Euler(90,90,0));
		


		// Set its parent


		newAnnot.transform.parent = _annotationsSampleParent;


					newAnnot.GetComponent<AnnotStyle_Info>().prefab_number= PrefabNumber;
					newAnnot.GetComponent<AnnotStyle_Info>().prefab_color = colorsList[ selectedColorNumber ];
			newAnnot.GetComponent<AnnotStyle_Info>(). selectedColorIndex = selectedColorNumber;


		newAnnot.GetComponent<AnnotStyle_Info>().annotLastScale = scale ;

		newAnnot.GetComponent<AnnotStyle_Info>().Onmousedowneffect(this);
		
		newAnnot.GetComponent<AnnotStyle_Info>().linkedAnnotation.transform.localEulerAngles= rotation;
		
		// Listing it lets UpdateAnnotationPosOnCamDrg keep it positioned.
		createdBubbleList.Add (newAnnot);
		


		newAnnot.layer = 19;
		

		BoxCollider boxCollider = newAnnot.GetComponent<BoxCollider>() ;

		// The collider is replaced only when the root already has one.
		if(boxCollider!=null){
			Destroy (boxCollider);
			boxCollider = newAnnot.AddComponent<BoxCollider>() ;
		}
	}




	
	void CloseClicked()
	{
		Debug.Log("Close clicked  ");

				ResetSetting();

	

			this.gameObject.SetActive(false);


		  	// Switches the grid camera's tools back to the pointer button.
		  	mousePointer.gridCam.GetComponent<ActivateTools>().isAnnotationsOn = false;
			
			mousePointer.gridCam.GetComponent<ActivateTools>().ActivateToolFunctions( mousePointer.gridCam.GetComponent<ActivateTools>().pointerButton  );

	}
	/// <summary>
	/// Maps button names Annotations_1 to Annotations_7 onto prefab indices 0 to 6, e.g.
	/// Annotations_3 gives 2; any other name keeps the previous index but is still highlighted.
	/// </summary>
	void SelectAnnotation(tk2dUIItem item)
	{
		switch (item.name)
		{
		case "Annotations_1":
			prefabNo = 0;
			
			break;
		case "Annotations_2":
			
			prefabNo = 1;
			break;
		case "Annotations_3":
			
			prefabNo = 2;
			break;
		case "Annotations_4":
			
			prefabNo = 3;
			break;
		case "Annotations_5":
			
			prefabNo = 4;
			break;
		case "Annotations_6":
			
			prefabNo = 5;
			break;
		case "Annotations_7":
			
			prefabNo = 6;
			break;
		}

		SelectColorOfCurrentShape (item);
	}

	/// <summary>
	/// Maps color1 to color7 onto indices 0 to 6 into colorsList and retints the highlighted shape
	/// button; unknown names keep the last index.
	/// </summary>
	void SelectColor(tk2dUIItem item)
	{
		switch (item.name)
		{
		case "color1":
			selectedColor = 0;
			
			break;
		case "color2":
			
			selectedColor = 1;
			break;
		case "color3":
			
			selectedColor = 2;
			break;
		case "color4":
			
			selectedColor = 3;
			break;
		case "color5":
			
			selectedColor = 4;
			break;
		case "color6":
			
			selectedColor = 5;
			break;
		case "color7":
			
			selectedColor = 6;
			break;
		}
		if (lastSelected != null) {
			lastSelected.color = colorsList [selectedColor];		
		}
		
	}

	/// <summary>
	/// The clicked item must carry a tk2dClippedSprite; it is tinted with the current colour and
	/// becomes the new highlight.
	/// </summary>
	void SelectColorOfCurrentShape(tk2dUIItem item)
	{
		if (lastSelected != null) {
			lastSelected.color = Color.white;		
		}
			
		item.GetComponent<tk2dClippedSprite> ().color = colorsList [selectedColor];		
		lastSelected = item.GetComponent<tk2dClippedSprite>();
	}

	void    ResetSetting()
	{
		selectedColor = 0;
		prefabNo = 0;
	
		gameObject.SetActive (false);

		if (lastSelected != null) {
			lastSelected.color = Color.white;		
			lastSelected = null;
		}





	}

public	void		UpdateAnnotationPosOnCamDrg()
	{

		foreach(GameObject go in createdBubbleList)
	{
			
			
			go.GetComponent<AnnotStyle_Info>().UpdateAnnotPos();
		}

	}









}
