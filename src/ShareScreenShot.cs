
/*
 * Builds the Share dropdown. Start names the share options and finds the dropDown on the
 * mainCamera object. createScreenShot clears the current menu and creates one button with a label
 * for each option, stacked downward from the share button's position under the dropdown's scroll
 * content.
 */
using weltaNor;


using System;

using System.Collections;

using UnityEngine;

public class shareScreenShot : MonoBehaviour

{

	public tk2dUIItem buttonPrefab;

	public static GameObject dropguiContainer;

	public dropDown DropDownScript;

	public ArrayList ShareMenuList = new ArrayList();

	public ArrayList CreatedShareButton = new ArrayList();

	private void Start()
	{
		sendmessageMain.buttonMenuName = "Share";
		dropguiContainer = GameObject.Find("mainCamera");
		DropDownScript = dropguiContainer.GetComponent<dropDown>();
		ShareMenuList.Add("Share Via Email");
		ShareMenuList.Add("Share Via Facebook");
		buttonPrefab = DropDownScript.ProductButtonPrefab;
	}

	private void createScreenShot()
	{
		_Gamesave.sevetry = true;
		// Switches the menu to Share, so these new buttons bind to the share handler when enabled.
		sendmessageMain.buttonMenuName = "Share";
		DropDownScript.RemoveMenu();
		DropDownScript.buttonPlaceWorld = (DropDownScript.ShareButton).transform.position;
		DropDownScript.TextMeshPlaceWorld = (DropDownScript.ShareText).transform.position;
		for (int i = 0; i < ShareMenuList.Count; i++)
		{
			// Each entry sits 0.5 units below the previous one: i = 0 gives an offset of 0, and i
			// = 1 gives -0.5.
			DropDownScript.ydistance = -0.5f * (float)i;
			tk2dUIItem tk2dUIItem = UnityEngine.Object.Instantiate(DropDownScript.ProductButtonPrefab, new Vector3(DropDownScript.buttonPlaceWorld.x, DropDownScript.buttonPlaceWorld.y + DropDownScript.ydistance, DropDownScript.buttonPlaceWorld.z), Quaternion.identity);
			tk2dTextMesh tk2dTextMesh = UnityEngine.Object.Instantiate(DropDownScript.buttonLable, new Vector3(DropDownScript.TextMeshPlaceWorld.x, DropDownScript.TextMeshPlaceWorld.y + DropDownScript.ydistance, DropDownScript.TextMeshPlaceWorld.z), Quaternion.identity);
			// Each label is parented to its button so they move together, and the button is placed
			// under the scroll content.
			tk2dTextMesh.text = ShareMenuList[i].ToString();
			(tk2dTextMesh).transform.parent = (tk2dUIItem).transform;
			(tk2dUIItem).transform.parent = DropDownScript.scrollContent.transform;
			// Each button sends getButtonName when pressed, and is kept in CreatedShareButton.
			tk2dUIItem.SendMessageOnDownMethodName = "getButtonName";
			CreatedShareButton.Add(tk2dUIItem);
		}
	}
}
