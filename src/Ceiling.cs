/*
 * Applies a texture to a ceiling's renderer and tracks which products are placed on it.
 * SetCeilingTexture first swaps the room-level product record through myRoom, then writes the
 * texture to the material, the room and the TextureTilingController. It stores the new product
 * last, so the next call compares against it. The cartProductsList methods keep a
 * product-to-objects map local to this component.
 */
using UnityEngine;
using weltaNor;

public class Ceiling : MonoBehaviour {

	public Room myRoom;
	public DummyRooms myDummyRoom;
	private Vector3 offsetMousePos;
	private Vector3 offset;
    public bool islocked;
    private Vector3 diffPos;

	/// <summary>
	/// cart product methods///////////////
	/// </summary>
	///
	
	public System.Collections.Generic.Dictionary<Product, System.Collections.Generic.List <GameObject>> cartProductsList = new System.Collections.Generic.Dictionary<Product, System.Collections.Generic.List <GameObject> > ();
	
	
	// Use this for initialization
	void Start () {
		gameObject.tag = "Ceiling";
	}
	
	
	public void SetCeilingTexture( Texture texture, Product thisProduct)
	{
		// The swap runs only when the product changes, so reapplying the same product re-textures
		// without registering it twice with the room. A null product removes the old one and adds
		// nothing.
		if(thisProduct!=myRoom.MyCeilTextureProduct){
			if(myRoom.MyCeilTextureProduct!=null){
				myRoom.RemoveProduct(myRoom.MyCeilTextureProduct, this.gameObject);
			}
			if(thisProduct!=null){
				myRoom.AddProduct(thisProduct, this.gameObject);
			}
		}
		
		GetComponent<Renderer>().material.SetTexture("_MainTex", texture);
		GetComponent<Renderer>().material.shader = Shader.Find("Diffuse");
		GetComponent<Renderer>().material.mainTextureScale = new Vector2(1, 1);

		ConfigStatics.PrintIt(texture);

		myRoom.ceilTexture=texture;
		gameObject.GetComponent<TextureTilingController>().texture=texture;
		// UpdateTiling runs after the controller has been given the texture, so it tiles the new
		// one.
		gameObject.GetComponent<TextureTilingController>().UpdateTiling ();
		
		myRoom.MyCeilTextureProduct = thisProduct;
	}
	
	
		/// <summary>
	/// cart product methods///////////////
	/// </summary>
	/// 

	public void AddProduct(Product savedProduct, GameObject newProductObject ){
		
		if(!cartProductsList.ContainsKey(savedProduct)){
			cartProductsList.Add(savedProduct, new System.Collections.Generic.List<GameObject>());
		}
		
		cartProductsList[savedProduct].Add(newProductObject);
		
	}
	
	
	
	public void RemoveProduct(Product savedProduct, GameObject removeProductObject ){
		
		if(cartProductsList.ContainsKey(savedProduct)){
			// List.Remove drops only the first matching entry. Adding object A twice under product
			// p gives [A, A]; one removal leaves [A] and keeps the key, and only the removal that
			// empties the list deletes p.
			cartProductsList[savedProduct].Remove(removeProductObject);
			
			if(cartProductsList[savedProduct].Count==0)
			{
				cartProductsList.Remove(savedProduct);
			}
		}	
	}
}
