/*
 * Highlights one right-panel tool button by tinting rather than swapping sprites. Hover and press
 * tint the sprite, its child sprites and a child TextMesh orange. Leaving turns them black unless
 * the button was pressed. A press arrives through the tk2dUIItem OnDownUIItem event, added in
 * OnEnable and removed in OnDisable, and hands the sprite and its stored base name to
 * RightToolFunctions. build_button starts selected from Start.
 */
using UnityEngine;

public class CommonSpriteFuncRigtTools : MonoBehaviour
{
    public string StoredawakeName = string.Empty;

    private tk2dClippedSprite active_sprite;
    private tk2dUIItem thisUiItem;
    public string currentName;

    /// <summary>
    /// True after a press, which keeps OnMouseExit from blackening the button.
    /// </summary>
    public bool thisitemCLicked;
    public string runtimeName;
    public tk2dSpriteDefinition awakeSprite;
    public bool storeSpriteNameONce;
    private RightToolFunctions toolFunctionScript;

    /// <summary>
    /// Highlight tint, also compared in OnMouseFunction to tell whether the button is already
    /// highlighted.
    /// </summary>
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
        toolFunctionScript = GameObject.Find("ToolPannelController").GetComponent<RightToolFunctions>();
        thisitemCLicked = false;
        storeSpriteNameONce = false;
        // Same order as a hover followed by a press, so build_button begins highlighted and
        // registered as the selected tool.
        if (gameObject.name == "build_button")
        {
            tk2dUIItem change_sprite = gameObject.GetComponent<tk2dUIItem>();
            OnMouseFunction();
            changeSpriteTexture(change_sprite);
        }
    }


    public void OnMouseEnter()
    {
        OnMouseFunction();
    }

    public void OnMouseExit()
    {
        if (!thisitemCLicked)
        {
            // GetComponentsInChildren also returns components on this object. So the loop below
            // covers this sprite and every child sprite, while the single lookups before it touch
            // only the first match.
            active_sprite.color = Color.black;
            if (gameObject.GetComponentInChildren<TextMesh>())
            {
                gameObject.GetComponentInChildren<TextMesh>().color = Color.black;
            }
            if (gameObject.GetComponentInChildren<tk2dClippedSprite>())
            {
                gameObject.GetComponentInChildren<tk2dClippedSprite>().color = Color.black;
            }


            tk2dClippedSprite[] allchilds = gameObject.GetComponentsInChildren<tk2dClippedSprite>();
            foreach (tk2dClippedSprite cl in allchilds)
            {
                cl.GetComponent<tk2dClippedSprite>().color = Color.black;
            }

        }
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
        active_sprite.color = orangeColor;
        if (gameObject.GetComponentInChildren<TextMesh>())
        {
            gameObject.GetComponentInChildren<TextMesh>().color = orangeColor;
        }
        tk2dClippedSprite[] allchilds = gameObject.GetComponentsInChildren<tk2dClippedSprite>();
        foreach (tk2dClippedSprite cl in allchilds)
        {
            cl.GetComponent<tk2dClippedSprite>().color = orangeColor;
        }

    }


    void OnMouseFunction()
    {


        if (!storeSpriteNameONce && thisUiItem != null)
        {
            StoredawakeName = thisUiItem.GetComponent<tk2dClippedSprite>().CurrentSprite.name;
            storeSpriteNameONce = true;
        }

        currentName = active_sprite.CurrentSprite.name;
        awakeSprite = active_sprite.CurrentSprite;
        // An orange sprite means a hover over a pressed button, so the clicked flag is left true.
        // Otherwise the button is tinted and marked as hovered but not pressed.
        if (active_sprite.color != orangeColor)
        {
            active_sprite.color = orangeColor;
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



}
