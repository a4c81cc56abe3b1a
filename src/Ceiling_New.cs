/*
 * Holds the material and product currently applied to a ceiling and keeps its own map from
 * products to the GameObjects that use them. SetCeilingTexture updates that map only when the
 * product changes and stores the new material and product. It puts the material on the
 * MeshRenderer if one exists, and refreshes the room details panel when this ceiling's room is the
 * selected one.
 */
using UnityEngine;
using weltaNor;


public class Ceiling_New : MonoBehaviour {

	public Room_New myRoom;
	public DummyRooms myDummyRoom;
	private Vector3 offsetMousePos;
	private Vector3 offset;
    public bool islocked = false;
    private Vector3 diffPos;

	public Material myceilingMaterial;
	public Product myCeilingProduct;

	/// <summary>
	/// cart product methods///////////////
	/// </summary>
	///
	
	public System.Collections.Generic.Dictionary<Product, System.Collections.Generic.List <GameObject>> cartProductsList = new System.Collections.Generic.Dictionary<Product, System.Collections.Generic.List <GameObject> > ();
	
	
	// Use this for initialization
	void Start () {
		gameObject.tag = "Ceiling";
	}
	
	
	public void SetCeilingTexture( Material inmaterial, Product thisProduct)
	{
		MonoBehaviour.print ("setting ceil texture "+(thisProduct!=null ? thisProduct.myName() : ""));
		// This compares against the stored myCeilingProduct, so it has to run before that field is
		// overwritten below.
		if(thisProduct!=myCeilingProduct){
			if(myCeilingProduct!=null){
				RemoveProduct(myCeilingProduct, this.gameObject);
			}
			if(thisProduct!=null){
				AddProduct(thisProduct, this.gameObject);
			}
		}

		myceilingMaterial=inmaterial;
		myCeilingProduct=thisProduct;

		// With no MeshRenderer the material is still recorded in myceilingMaterial but is not
		// shown.
		if(gameObject.GetComponent<MeshRenderer>()!=null)
            
		gameObject.GetComponent<MeshRenderer>().material=inmaterial;

        // The panel's static selection is compared by reference; when another room is selected the
        // panel is left untouched.
        if (selectedRoomPannel.selectedRoom == myRoom)
        {
            mousePointer.guiCamera.GetComponent<selectedRoomPannel>().UpdateRoomDetails(false);
        }
	}

	/// <summary>
	/// TwoSided makes both faces of the mesh cast shadows, so light from either side of the ceiling
	/// is blocked.
	/// </summary>
	public void changeCastShadowOption() {
		if(GetComponent<MeshRenderer>()!=null)            
            GetComponent<MeshRenderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.TwoSided;
	}
		/// <summary>
	/// cart product methods///////////////
	/// </summary>
	/// 

	public void AddProduct(Product savedProduct, GameObject newProductObject ){
		
		MonoBehaviour.print ("Adding product ceiling");
		// The first object for a product creates its list and later ones append, so the same
		// object can be listed more than once.
		if(!cartProductsList.ContainsKey(savedProduct)){
			cartProductsList.Add(savedProduct, new System.Collections.Generic.List<GameObject>());
		}
		
		cartProductsList[savedProduct].Add(newProductObject);
	}
	
	
	
	public void RemoveProduct(Product savedProduct, GameObject removeProductObject ){
		
		if(cartProductsList.ContainsKey(savedProduct)){
			cartProductsList[savedProduct].Remove(removeProductObject);
			
			if(cartProductsList[savedProduct].Count==0)
			{
				cartProductsList.Remove(savedProduct);
			}
		}	
	}
}
