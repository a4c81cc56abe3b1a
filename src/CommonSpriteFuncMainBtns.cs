/*
 * Drives one main-menu button's look and its menu switching. Hovering swaps the tk2d sprite to its
 * "-hover" variant and shows a tooltip through productInfopannel. Leaving restores the base sprite
 * unless the button was pressed. A press arrives through the tk2dUIItem OnDownUIItem event
 * subscribed in OnEnable. It marks the button clicked, hands its sprite to mainToolFunctions,
 * closes the panel of the previously pressed button and sets the back icon. The buttons share
 * state through mainToolFunctions.lastClickedItem.
 */
using UnityEngine;

public class CommonSpriteFuncMainBtns : MonoBehaviour
{
	/// <summary>
	/// Sprite name captured on the first OnMouseFunction call, before any hover swap, and passed to
	/// storeSprite as the button's base identity.
	/// </summary>
	public string StoredawakeName = string.Empty;

    private tk2dClippedSprite active_sprite;
    private tk2dUIItem thisUiItem;
    public string currentName;
  
    /// <summary>
    /// Set by a press. While true, OnMouseExit keeps the hover sprite, so the pressed button stays
    /// highlighted.
    /// </summary>
    public bool thisitemCLicked;
    /// <summary>
    /// Base sprite name without the suffix, e.g. "save" while "save-hover" is shown. It is used to
    /// restore the sprite on exit and to build the hover name on press.
    /// </summary>
    public string runtimeName;
    public tk2dSpriteDefinition awakeSprite;
    public bool storeSpriteNameONce;
    public string textToDisplay = string.Empty;
    public GUIStyle s_tyle;
    public Texture2D toolTipbg;
    public string toolTipDirection = "up";
    private mainToolFunctions toolFunctionScript;                                                                          //gameobject tool function script to store clicked sprite     
    private productInfopannel productinfoPanelScript;
    void Awake()
    {
        active_sprite = GetComponent<tk2dClippedSprite>();
        thisUiItem = gameObject.GetComponent<tk2dUIItem>();
    }

    // Use this for initialization
    void Start()
    {
        toolFunctionScript = GameObject.Find("ToolPannelController").GetComponent<mainToolFunctions>();
        thisitemCLicked = false;
        storeSpriteNameONce = false;
        productinfoPanelScript = mousePointer.guiCamera.GetComponent<productInfopannel>();
        // a_structure starts selected. OnMouseFunction runs first so runtimeName holds the base
        // name before changeSpriteTexture appends "-hover".
        if (gameObject.name == "a_structure")
        {
            tk2dUIItem change_sprite = gameObject.GetComponent<tk2dUIItem>();
            OnMouseFunction();
            changeSpriteTexture(change_sprite);
            toolTipbg = mousePointer.gridCam.GetComponent<ActivateTools>().toolTipbg;
            s_tyle.normal.background = toolTipbg;
            s_tyle.alignment = TextAnchor.MiddleCenter;
            s_tyle.normal.textColor = Color.white;

        }
    }


    public void OnMouseEnter()
    {
        OnMouseFunction();
        productinfoPanelScript.ShowToolTip(true, textToDisplay, transform.position, toolTipDirection);
    }

    public void OnMouseExit()
    {
        if (!thisitemCLicked)
        {
            active_sprite.SetSprite("" + runtimeName);
        }
        productinfoPanelScript.ShowToolTip(false, textToDisplay, transform.position, toolTipDirection);
    }

    void OnEnable()
    {
        if (thisUiItem != null)
        {
            thisUiItem.OnDownUIItem += changeSpriteTexture;
        }
    }

    public void changeSpriteTexture(tk2dUIItem thisitem)
    {
        thisitemCLicked = true;

        toolFunctionScript.storeSprite(thisUiItem.GetComponent<tk2dClippedSprite>(), StoredawakeName, thisitemCLicked);                   //passing sprite whosew change state has to be kept intact along with sprite selector
        active_sprite.SetSprite(runtimeName + "-hover");

        // The first press only records the item. Later presses first close whatever the previous
        // button opened, even when the previous item is this same button.
        if (toolFunctionScript.lastClickedItem == null)
        {
            toolFunctionScript.lastClickedItem = thisitem;
        }
        else
        {
            resetLastOpenMenu(toolFunctionScript.lastClickedItem.name);
            toolFunctionScript.lastClickedItem = thisitem;


        }


        // Only f_settings shows the settings icon on the shared back icon; every other button
        // shows back-btn.
        if (thisitem.name == "f_settings")
        {
            toolFunctionScript.backIcon.SetSprite("settings_icon");
        }
        else
        {
            toolFunctionScript.backIcon.SetSprite("back-btn");
        }

    }


    void OnMouseFunction()
    {
        if (!storeSpriteNameONce && thisUiItem != null)
        {
            StoredawakeName = thisUiItem.GetComponent<tk2dClippedSprite>().CurrentSprite.name;
            storeSpriteNameONce = true;
            SetToolTipName();
        }
        currentName = active_sprite.CurrentSprite.name;
        awakeSprite = active_sprite.CurrentSprite;
        // Skips names already containing "-hover", so a repeated hover cannot build
        // "save-hover-hover" and runtimeName keeps the base name "save".
        if (!active_sprite.CurrentSprite.name.Contains("-hover"))
        {
            active_sprite.SetSprite(currentName + "-hover");
            runtimeName = currentName;
            thisitemCLicked = false;


        }
    }

    void OnDisable()
    {
        if (thisUiItem != null)
        {
            thisUiItem.OnDownUIItem -= changeSpriteTexture;
        }
    }



    void resetLastOpenMenu(string lastBtnName)
    {
        // Closes the panel opened by the previously pressed button, looked up by its game object
        // name. a_exit, b_help, c_new and any unlisted name do nothing.
        switch (lastBtnName)
        {
            case "a_exit":
               
                break;
            case "b_help":
              
                break;
            case "c_new":
               
                break;
            case "d_save":
                mousePointer.guiCamera.GetComponent<saveFunction>().RemoveSaveMenu();
                break;
            case "e_products":
                mousePointer.guiCamera.GetComponent<ShoppingCart>().CloseShoppingCart();
                break;
            case "f_share":
                mousePointer.guiCamera.GetComponent<clicker>().HideShareMenu();
                break;
        }

    }

    void SetToolTipName()
    {
    }
}
