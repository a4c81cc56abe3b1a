/*
 * Tracks the selected toolbar button through static state shared by all instances: aa holds its
 * sprite and storedName the sprite name to restore. storeSprite, given the clicked sprite,
 * restores the previous button when a different one is chosen. It also closes the share or save
 * menu when the user leaves it for a_structure. ResetLastSprite restores the sprite and clears all
 * selection state.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class mainToolFunctions : MonoBehaviour
{
    public tk2dUIItem currentUiItem;
    public tk2dUIItem lastUiItem;

    public static string lastFucntion;
    public static string CurrentFucntion;

    public static GameObject Reciver; //name is totaly wrong it means the MaiNcamera not the reciver
    public static GameObject gridCamReciver;

    public static GameObject lastGO;
    public static tk2dClippedSprite aa;
    public static string storedName;
    public tk2dClippedSprite startSprite;
    clicker shareScript;
    saveFunction saveFunctionsScript;
    public TextMesh TitleText;

    public tk2dUIItem lastClickedItem;

    public static GameObject toolScriptGo;
    public tk2dClippedSprite backIcon;
    // Start is called before the first frame update
    void Start()
    {
        // Both receivers point at the same camera object, and shareScript and saveFunctionsScript
        // are read from it. mousePointer.guiCamera must therefore be set before this Start runs.
        Reciver = mousePointer.guiCamera.gameObject;
        gridCamReciver = mousePointer.guiCamera.gameObject;
        shareScript = Reciver.GetComponent<clicker>();
        saveFunctionsScript = Reciver.GetComponent<saveFunction>();
        toolScriptGo = this.gameObject;
    }



    void toggleToolMenu(tk2dUIItem someitem)
    {
        lastUiItem = someitem;
    }

    public static void ToggleFunctionOff(string privieousFn, GameObject thisObj)
    {
        // Only a null lastFucntion takes the new value. The string.Empty written by
        // ResetLastSprite counts as already set.
        if (lastFucntion != null)
        {

        }
        else
        {
            lastFucntion = privieousFn;
        }

    }

    public void storeSprite(tk2dClippedSprite clickedSprite, string awakeName, bool awakeBool)
    {
        if (aa != null)
        {

            string currentSpriteName = string.Empty;
            // Strips the hover suffix to get the base name: "d_save-hover" has it at index 6, and
            // Remove(6, 6) leaves "d_save".
            int restorProductNameIndex = storedName.IndexOf("-hover");
            if (restorProductNameIndex >= 0)
            {
                currentSpriteName = storedName.Remove(restorProductNameIndex, 6);//6 is th length of string
            }
            else
            {
                currentSpriteName = storedName;
            }

            // The previous button gets its stored sprite back only when the clicked button's name
            // lacks that base name. storedName then takes awakeName.
            if (!clickedSprite.name.Contains(currentSpriteName))
            {
                aa.SetSprite(storedName);
                awakeBool = false;
                storedName = awakeName;
            }
            // Leaving share or save for a_structure also hides that tool's menu and the settings
            // panel, and sets the menu name back to Main.
            if (aa.name == "f_share" && clickedSprite.name == "a_structure")
            {

                mousePointer.guiCamera.GetComponent<SettingsMenu>().settingsObj.SetActive(false);
                shareScript.HideCameraTools();
                sendmessageMain.buttonMenuName = "Main";
            }
            else if (aa.name == "d_save" && clickedSprite.name == "a_structure")
            {

                mousePointer.guiCamera.GetComponent<SettingsMenu>().settingsObj.SetActive(false);
                saveFunctionsScript.RemoveSaveMenu();
				sendmessageMain.buttonMenuName = "Main";

            }
            aa = clickedSprite;
            if (clickedSprite.name == "f_share")
            {
            }
            else if (clickedSprite.name == "d_save")
            {

            }
            
            
        }
        else
        {
            
            // First selection, so there is nothing to restore yet; just remember the sprite and
            // the name to restore it to.
            aa = clickedSprite;
            storedName = awakeName;
        

        }
    }

    public void ResetLastSprite()
    {
  
        // Returns early when no button is selected, so repeated calls change nothing.
        if (aa == null)
            return;
        aa.SetSprite(storedName);
        aa = null;
        lastClickedItem = null;
        storedName = string.Empty;
        lastGO = null;
       
        currentUiItem = null;
        lastUiItem = null;

        lastFucntion = string.Empty;
        CurrentFucntion = string.Empty;
    }
}
