/*
 * Holds data for a texture list entry: a saved path, display name, GUI style, product material
 * references, part name and dropdown object. All its Unity callbacks are empty, so the component
 * does nothing on its own.
 */
using UnityEngine;
using UnityEngine.UI;

public class save_actualTextureList : MonoBehaviour
{
	private Rect objRect;

	public string savedTexturePath = string.Empty;

	private GameObject totiphlper;

	public string NameToDisplay = "sss";

	public GUIStyle s_tyle = new GUIStyle();

	public GameObject thisGameObject;

	public weltaNor.ProductMaterial thisMaterieal;

	public weltaNor.ProductTextureUrl selectedMat;

	public string partName;

	public GameObject drpDownObj;

	private void Start()
	{
	}

	private void OnMouseEnter()
	{
	}

	private void OnMouseExit()
	{
	}
}
