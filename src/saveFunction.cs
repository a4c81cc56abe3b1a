/*
 * Shows a Save, Save As and Rename menu by cloning dropDown's button and label prefabs at its
 * anchors, and routes the button clicks. Start looks up components on the objects named
 * "mainCamera" and "GridCamera", so both must exist. createSaveGui hides other tools and sets
 * _Gamesave.sevetry and the shared menu name. RemoveSaveMenu destroys the buttons and clears that
 * flag.
 */
using UnityEngine;
using System.Collections;
using ApisXML;

public class saveFunction : MonoBehaviour {
	public tk2dUIItem buttonPrefab;
	public ArrayList SaveMenuList = new ArrayList();
	public ArrayList CreatedSaveButton = new ArrayList();
	public static GameObject dropguiContainer;
	public dropDown DropDownScript;
	public _Gamesave gameSaver;
	public CreateWallPillar MyWall;
	
	private ActivateTools roomConstructorScript;
	clicker clickerscript;
	// Use this for initialization

	void Start () {
		dropguiContainer = GameObject.Find("mainCamera");
		DropDownScript = dropguiContainer.GetComponent<dropDown>();
		SaveMenuList.Add("Save");
		SaveMenuList.Add("Save As");
		SaveMenuList.Add("Rename");
		gameSaver = dropguiContainer.GetComponent<_Gamesave>();
		roomConstructorScript = GameObject.Find("GridCamera").GetComponent<ActivateTools>();
		clickerscript = dropguiContainer.GetComponent<clicker>();
	}

	void createSaveGui(){
		clickerscript.HideCameraTools();
		roomConstructorScript.ToggleFHConstructourOff();
		_Gamesave.sevetry =  true;
		sendmessageMain.buttonMenuName = "Save";
		// Re-reads dropDown's hidden anchors; their transforms still give the layout origin.
		DropDownScript.buttonPlaceWorld = DropDownScript.ProductButtonposHelp.transform.position;
		DropDownScript.TextMeshPlaceWorld = DropDownScript.ProductTextMeshposHelp.transform.position;
		for(int index = 0; index <= SaveMenuList.Count - 1; index ++){
			// Writes the offset into dropDown's field, with the same 0.5 spacing: Save at 0, Save
			// As -0.5, Rename -1.0.
			DropDownScript.ydistance = -0.50f*index;
			tk2dUIItem Clone = Instantiate(DropDownScript.ProductButtonPrefab,new Vector3(DropDownScript.buttonPlaceWorld.x,DropDownScript.buttonPlaceWorld.y + DropDownScript.ydistance,DropDownScript.buttonPlaceWorld.z),Quaternion.identity) as tk2dUIItem;
			tk2dTextMesh CloneText = Instantiate(DropDownScript.buttonLable,new Vector3(DropDownScript.TextMeshPlaceWorld.x,DropDownScript.TextMeshPlaceWorld.y + DropDownScript.ydistance,DropDownScript.TextMeshPlaceWorld.z),Quaternion.identity) as tk2dTextMesh;
			CloneText.text = SaveMenuList[index].ToString();
			CloneText.transform.parent = Clone.transform;
			Clone.transform.parent = DropDownScript.scrollContent.transform;
			// Pressing a button messages getButtonName, which matches these exact label strings.
			Clone.SendMessageOnDownMethodName = "getButtonName";
			CreatedSaveButton.Add(Clone);
		}
	}

	public void RemoveSaveMenu(){
		if(CreatedSaveButton.Count > 0){
			print("CreatedButtonsList" + CreatedSaveButton.Count);
			for(int index = 0; index <= CreatedSaveButton.Count - 1; index ++){
				tk2dUIItem CurrentObject = (tk2dUIItem)CreatedSaveButton[index] as tk2dUIItem;
				Destroy(CurrentObject.gameObject);
				ConfigStatics.PrintIt("savefunction",index);
			}
			CreatedSaveButton.Clear();
			// sevetry is reset only when there were buttons to remove.
			_Gamesave.sevetry = false;
		}
	}

	public void getButtonName(string whichButton){
		ConfigStatics.PrintIt("savefunction",whichButton);
		// Any string other than the three labels does nothing.
		if(whichButton == "Save"){
			Save();
			ConfigStatics.PrintIt("savefunction","which is save");
		}	
		else if(whichButton == "Save As"){
			SaveAs();
		}
		else if(whichButton == "Rename"){
			Rename();
		}

	}
	public void Save(){
		ConfigStatics.PrintIt("savefunction","saving");
		// Of the three actions, only Save calls into _Gamesave.
		gameSaver.SaveGame1();
	}
	public void SaveAs(){
		ConfigStatics.PrintIt("savefunction","saving As");
	}
	public void Rename(){
		ConfigStatics.PrintIt("savefunction","Renaming");
	}
}
