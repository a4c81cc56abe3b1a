/*
 * Tracks which right-hand tool button is highlighted. The highlighted sprite and its name are
 * static, so every instance shares one highlight; Start also stores the mainCamera and GridCamera
 * objects in static fields. storeSprite is the entry point: it colours the first clicked button
 * orange, and on later clicks restores the earlier button to its stored sprite in black.
 */
using UnityEngine;

public class RightToolFunctions : MonoBehaviour
{

    public tk2dUIItem currentUiItem;
    public tk2dUIItem lastUiItem;
    public static string lastFucntion;
    public static string CurrentFucntion;
    public static GameObject Reciver;
    public static GameObject gridCamReciver;
    public static GameObject lastGO;

    public static tk2dClippedSprite aa;
    public static string storedName;
    public tk2dClippedSprite startSprite;
    public TextMesh TitleText;

    private Color32 orangeColor;
    private Color32 whiteColor;
    private Color32 blackColor;

    void Start()
    {
        Reciver = GameObject.Find("mainCamera");
        gridCamReciver = GameObject.Find("GridCamera");
        orangeColor = new Color32(255, 174, 49, 255);
        whiteColor = new Color32(255, 255, 255, 255);
        blackColor = Color.black;
    }
    void toggleToolMenu(tk2dUIItem someitem)
    {
        lastUiItem = someitem;
    }


    /// <summary>
    /// Only the first name passed in is kept; once lastFucntion is set, later calls leave it
    /// unchanged.
    /// </summary>
    public static void ToggleFunctionOff(string privieousFn, GameObject thisObj)
    {

        if (lastFucntion != null)
        {
        }
        else
        {
            lastFucntion = privieousFn;
        }
    }



    /// <summary>
    /// On the first call, this only marks the clicked sprite orange. Later calls turn the earlier
    /// sprite back to black, unless the clicked sprite's name contains the stored name without "-hover".
    /// </summary>
    public void storeSprite(tk2dClippedSprite clickedSprite, string awakeName, bool awakeBool)
    {
        if (aa != null)
        {
            string s = string.Empty;
            // Removing the 6 characters of "-hover" gives the base name. "move-hover" becomes
            // "move", and a clicked sprite whose name contains "move" leaves the earlier sprite
            // unchanged.
            int i = storedName.IndexOf("-hover");
            if (i >= 0)
            {
                s = storedName.Remove(i, 6);
            }
            else
            {
                s = storedName;
            }

            if (!clickedSprite.name.Contains(s))
            {
                aa.SetSprite(storedName);
                awakeBool = false;
                storedName = awakeName;
                aa.color = blackColor;

                // The bool cast uses Unity's object test, so the text colour is set only when a
                // TextMesh is found.
                if ((bool)aa.gameObject.GetComponentInChildren<TextMesh>())
                {
                    aa.gameObject.GetComponentInChildren<TextMesh>().color = blackColor;
                }

                // GetComponentsInChildren includes the sprite's own object, so the earlier sprite
                // itself is turned black here along with its children.
                tk2dClippedSprite[] sprites = aa.gameObject.GetComponentsInChildren<tk2dClippedSprite>();
                if (sprites.Length > 0)
                {
                    foreach (tk2dClippedSprite sp in sprites)
                    {
                        sp.color = blackColor;
                    }
                }
            }
            // The newly clicked sprite becomes the current one; the caller colours it.
            aa = clickedSprite;
            storedName = awakeName;
        }
        else
        {
            aa = clickedSprite;
            storedName = awakeName;
            aa.color = orangeColor;
            if ((bool)aa.gameObject.GetComponentInChildren<TextMesh>())
            {
                aa.gameObject.GetComponentInChildren<TextMesh>().color = orangeColor;
            }
            // GetComponentInChildren also searches the sprite's own object, so this can return the
            // clicked sprite itself.
            if ((bool)aa.gameObject.GetComponentInChildren<tk2dClippedSprite>())
            {
                aa.gameObject.GetComponentInChildren<tk2dClippedSprite>().color = orangeColor;
            }
        }
    }
}
