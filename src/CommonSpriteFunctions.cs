/*
 * Highlights one left-panel drawing tool button and shows its tooltip. Hover tints the sprite,
 * every child sprite and a child TextMesh orange, and asks productInfopannel for a tooltip whose
 * text SetToolTipName picks from the game object name. Leaving hides the tooltip and returns to
 * white unless the button was pressed. A press from the tk2dUIItem OnDownUIItem event latches the
 * orange tint and registers the sprite with toolfunctions. k_undo, l_redo and p_showbackscan are
 * never subscribed, so they only highlight while hovered. a_pointer starts selected.
 */
using UnityEngine;

public class CommonSpriteFunctions : MonoBehaviour
{
    /// <summary>
    /// Base sprite name captured once, on first hover or the a_pointer start-up, and passed to
    /// storeSprite.
    /// </summary>
    public string StoredawakeName = string.Empty;
    public string textToDisplay = string.Empty;
    private tk2dClippedSprite active_sprite;
    private tk2dUIItem thisUiItem;
    public string currentName;

    /// <summary>
    /// True after a press, which keeps OnMouseExit from restoring white. It resets to false when a
    /// hover finds the sprite not orange.
    /// </summary>
    public bool thisitemCLicked;
    public string runtimeName;
    public tk2dSpriteDefinition awakeSprite;
    public bool storeSpriteNameONce;
    private toolfunctions toolFunctionScript;                                                                          //gameobject tool function script to store clicked sprite     
    private GameObject toolTipControlObj;
    private GUI Label1;
    public GUIStyle s_tyle;
    public GameObject refrance_position;
    public Camera cam;
    public Texture2D toolTipbg;

    private productInfopannel productInfopannelScript;


    private Color32 orangeColor;
    private Color32 whiteColor;
    void Awake()
    {
        active_sprite = GetComponent<tk2dClippedSprite>();
        thisUiItem = gameObject.GetComponent<tk2dUIItem>();
        orangeColor = new Color32(255, 174, 49, 255);
        whiteColor = new Color32(255, 255, 255, 255);

    }

    // Use this for initialization
    void Start()
    {
        toolTipControlObj = GameObject.Find("ToolPannelController");
        toolFunctionScript = toolTipControlObj.GetComponent<toolfunctions>();
        thisitemCLicked = false;
        storeSpriteNameONce = false;
        refrance_position = GameObject.Find("first");


        // The tooltip background is loaded from a Resources texture, and the style then draws
        // centred white text on it.
        toolTipbg = Resources.Load("tooltipBg") as Texture2D;
        s_tyle.normal.background = toolTipbg;
        s_tyle.alignment = TextAnchor.MiddleCenter;
        s_tyle.normal.textColor = Color.white;
        // a_pointer starts selected. toolFunctionScript is already set at this point, so
        // changeSpriteTexture passes its guard.
        if (gameObject.name == "a_pointer")
        {
            tk2dUIItem change_sprite = gameObject.GetComponent<tk2dUIItem>();
            OnMouseFunction();
            changeSpriteTexture(change_sprite);
        }

		// Looked up after the a_pointer selection. OnMouseEnter and OnMouseExit null-check it, so
		// a missing panel only drops the tooltip.
		productInfopannelScript = mousePointer.guiCamera.GetComponent<productInfopannel>();
    }

    /// <summary>
    /// Remembers the hovered sprite as the active one; null clears it.
    /// </summary>
    public void SetActiveSprite(tk2dClippedSprite sprite)
    {
        active_sprite = sprite;
    }

    public void OnMouseEnter()
    {
        OnMouseFunction();
        SetToolTipName();

		if(productInfopannelScript != null)
        	productInfopannelScript.ShowToolTip(true, textToDisplay, transform.position, "mid");
    }

    /// <summary>
    /// Returns the button and its children to white, and OnDisable calls it so a disabled tool does
    /// not stay highlighted. Does nothing while active_sprite is null.
    /// </summary>
    public void ResetSelection()
    {
        if (active_sprite == null)
            return;
        active_sprite.color = whiteColor;
        if (gameObject.GetComponentInChildren<TextMesh>())
        {
            gameObject.GetComponentInChildren<TextMesh>().color = whiteColor;
        }
        if (gameObject.GetComponentInChildren<tk2dClippedSprite>())
        {
            tk2dClippedSprite[] allchilds = gameObject.GetComponentsInChildren<tk2dClippedSprite>();
            foreach (tk2dClippedSprite cl in allchilds)
            {
                cl.color = whiteColor;
            }
        }
    }

    public void OnMouseExit()
    {
		if(productInfopannelScript != null)
		productInfopannelScript.ShowToolTip(false, textToDisplay, transform.position, "mid");
        if (!thisitemCLicked)
        {
            active_sprite.color = whiteColor;
            if (gameObject.GetComponentInChildren<TextMesh>())
            {
                gameObject.GetComponentInChildren<TextMesh>().color = whiteColor;
            }
            if (gameObject.GetComponentInChildren<tk2dClippedSprite>())
            {
                tk2dClippedSprite[] allchilds = gameObject.GetComponentsInChildren<tk2dClippedSprite>();
                foreach (tk2dClippedSprite cl in allchilds)
                {
                    cl.color = whiteColor;
                }
            }
        }
    }

    /// <summary>
    /// k_undo, l_redo and p_showbackscan get no press handler, so a press never latches their
    /// highlight or calls storeSprite.
    /// </summary>
    void OnEnable()
    {
        if (thisUiItem != null && thisUiItem.name != "k_undo" && thisUiItem.name != "l_redo" && thisUiItem.name != "p_showbackscan")
        {
            thisUiItem.OnDownUIItem += changeSpriteTexture;
        }
    }

    public void changeSpriteTexture(tk2dUIItem thisitem)
    {
        // Exits before any change if called before Start has found toolfunctions, or on an object
        // without a tk2dUIItem.
        if (StoredawakeName == null || thisUiItem == null || toolFunctionScript == null)
            return;
        thisitemCLicked = true;

        toolFunctionScript.storeSprite(thisUiItem.GetComponent<tk2dClippedSprite>(), StoredawakeName, thisitemCLicked);                   //passing sprite whosew change state has to be kept intact along with sprite selector
        active_sprite.color = orangeColor;
        if (gameObject.GetComponentInChildren<TextMesh>())
        {
            gameObject.GetComponentInChildren<TextMesh>().color = orangeColor;
        }
        if (gameObject.GetComponentInChildren<tk2dClippedSprite>())
        {
            tk2dClippedSprite[] allchilds = gameObject.GetComponentsInChildren<tk2dClippedSprite>();
            foreach (tk2dClippedSprite cl in allchilds)
            {
                cl.color = orangeColor;
            }
        }

    }

    void OnDisable()
    {
        // Undo and redo keep their current tint when disabled. For p_showbackscan, removing a
        // handler that was never added leaves the delegate list unchanged.
        if (thisUiItem != null && thisUiItem.name != "k_undo" && thisUiItem.name != "l_redo")
        {
            ResetSelection();
            thisUiItem.OnDownUIItem -= changeSpriteTexture;
        }
    }

    public void OnMouseFunction()
    {


        // The capture runs before the null check on active_sprite, so StoredawakeName is set even
        // after SetActiveSprite(null).
        if (!storeSpriteNameONce && thisUiItem != null)
        {
            StoredawakeName = thisUiItem.GetComponent<tk2dClippedSprite>().CurrentSprite.name;

            storeSpriteNameONce = true;
        }
        if (active_sprite == null)
            return;
        currentName = active_sprite.CurrentSprite.name;
        awakeSprite = active_sprite.CurrentSprite;
        // An orange sprite means this is a hover over a pressed tool, so the clicked flag stays
        // true. Otherwise the hover tints it and marks it as not pressed.
        if (active_sprite.color != orangeColor)
        {
            active_sprite.color = orangeColor;
            runtimeName = currentName;
            thisitemCLicked = false;

        }
    }

    /// <summary>
    /// Matches exact game object names, including names with spaces such as "Move Product". An
    /// unmatched name leaves textToDisplay at its previous or inspector value, which is empty by
    /// default.
    /// </summary>
    void SetToolTipName()
    {
        if (gameObject.name == "a_pointer")
        {
            textToDisplay = "Select";
        }

        else if (gameObject.name == "b_multi_product")
        {
            textToDisplay = "Show Multi Products";
        }
        else if (gameObject.name == "d_room")
        {
            textToDisplay = "Room Templates";
        }

        else if (gameObject.name == "straight_room")
        {
            textToDisplay = "Straight Wall Draw";
        }

        else if (gameObject.name == "e_freehand")
        {
            textToDisplay = "Free Wall Draw";
        }

        else if (gameObject.name == "g_split")
        {
            textToDisplay = "Split Wall";
        }

        else if (gameObject.name == "someTool")
        {
            textToDisplay = "Texture Draw";
        }

        else if (gameObject.name == "h_wall_opening")
        {
            textToDisplay = "Wall Opening";
        }

        else if (gameObject.name == "i_measurement")
        {
            textToDisplay = "Measurement";
        }

        else if (gameObject.name == "add_note")
        {
            textToDisplay = "Add Note";
        }

        else if (gameObject.name == "j_object_position")
        {
            textToDisplay = "Product Move";
        }

        else if (gameObject.name == "k_undo")
        {
            textToDisplay = "Undo";
        }

        else if (gameObject.name == "l_redo")
        {
            textToDisplay = "Redo";
        }
        else if (gameObject.name == "favourite_products")
        {
            textToDisplay = "Favourite products";
        }

        else if (gameObject.name == "remove_pillar")
        {
            textToDisplay = "Remove Pillar";
        }

        else if (gameObject.name == "add_annotation")
        {
            textToDisplay = "Add an Annotation";
        }

        else if (gameObject.name == "p_dragbackscan")
        {
            textToDisplay = "Drag Backscan";
        }
        else if (gameObject.name == "p_showbackscan")
        {
            textToDisplay = "Unhide Backing Scan";
        }
        else if (gameObject.name == "Move Product")
        {
            textToDisplay = "Move Product";
        }
        else if (gameObject.name == "Rotate Product")
        {
            textToDisplay = "Rotate Product";
        }
        else if (gameObject.name == "Scale Product")
        {
            textToDisplay = "Scale Product";
        }
    }
}
