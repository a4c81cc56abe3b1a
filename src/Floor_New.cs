using UnityEngine;
using System.Collections;
using weltaNor;


/// <summary>
/// Floor of the new plan model, on the "floor" + index plane that DrawLine76.DrawFloor makes (tag
/// "Floor", layer 12) beside its Room_New. It keeps the floor's material and texture product;
/// SaveScene.StoreFloorNew saves them and DrawLine76.DrawAllFloor puts them back on the rebuilt
/// floor. On load (LoadScene.LoadFloorsNew) it also sits on a bare "DummyFloor" object with no
/// renderer and no room.
/// </summary>
public class Floor_New : MonoBehaviour {

	public Room_New room;
	public Texture myFloorTexture;
	public Material myFloorMaterial;
	public Product MyTextureProduct;
	public bool islocked = false;

	/// <summary>
	/// Applies a floor material dropped from the catalogue (createDragetitems.LoadDefaultBundleShader),
	/// refreshes the room panel when this floor's room is the selected one, and loads the product's
	/// thumbnail into thumbSprite when one is given.
	/// </summary>
	public IEnumerator getThumLogo(Material inMaterial, tk2dSpriteFromTexture thumbSprite, Product thisProduct)
	{
		SetFloorMaterial (inMaterial, thisProduct);

		if (room != null && selectedRoomPannel.selectedRoom == room && mousePointer.guiCamera != null) {
			mousePointer.guiCamera.GetComponent<selectedRoomPannel> ().UpdateRoomDetails (false);
		}

		if (thumbSprite != null && thisProduct != null && !string.IsNullOrEmpty (thisProduct.thumbnailPath) && mousePointer.guiCamera != null) {
			yield return StartCoroutine (mousePointer.guiCamera.GetComponent<productInfopannel> ().getThumLogo (thisProduct.thumbnailPath, thumbSprite));
		}
	}

	/// <summary>
	/// Same as getThumLogo for a saved floor texture applied while a design loads
	/// (productXmlParser.ApplyTexture, layer "Floor"): the panel is left alone.
	/// </summary>
	public IEnumerator getThumLogoOnLoad(Material inMaterial, tk2dSpriteFromTexture thumbSprite, Product thisProduct)
	{
		SetFloorMaterial (inMaterial, thisProduct);

		if (thumbSprite != null && thisProduct != null && !string.IsNullOrEmpty (thisProduct.thumbnailPath) && mousePointer.guiCamera != null) {
			yield return StartCoroutine (mousePointer.guiCamera.GetComponent<productInfopannel> ().getThumLogo (thisProduct.thumbnailPath, thumbSprite));
		}
	}

	/// <summary>
	/// As the old Floor.SetFloorTexture: the room's cart changes only when the product changes (a
	/// product with id 0 is applied but not added), and the room keeps the floor's material and
	/// product for its panel.
	/// </summary>
	private void SetFloorMaterial(Material inMaterial, Product thisProduct)
	{
		if (room != null && thisProduct != MyTextureProduct) {
			if (MyTextureProduct != null) {
				room.RemoveProduct (MyTextureProduct, gameObject);
			}
			if (thisProduct != null && thisProduct.id != 0) {
				room.AddProduct (thisProduct, gameObject);
			}
		}

		myFloorMaterial = inMaterial;
		MyTextureProduct = thisProduct;
		if (inMaterial != null) {
			myFloorTexture = inMaterial.mainTexture;
		}

		// Without a MeshRenderer the material is stored but not shown.
		MeshRenderer meshRenderer = GetComponent<MeshRenderer> ();
		if (meshRenderer != null && inMaterial != null) {
			meshRenderer.material = inMaterial;
		}

		if (room != null) {
			room.floorMaterial = inMaterial;
			room.MyFloorTextureProduct = thisProduct;
		}
	}
}
