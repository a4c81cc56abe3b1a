/*
 * Swaps an image and a label between ScreenManager's hover colors: on enter both turn white, and
 * on exit the image turns black and the text orange.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class HowtoStartDesign_Hovver : MonoBehaviour
{
    /// <summary>
    /// Both OnEnter and OnExit are public, so they must be wired to pointer events from outside.
    /// </summary>
    public Image _image;
    public Text _text;

    //=============================
    //WHEN POINTER ENTERS IMAGE OR TEXT
    //=============================
    public void OnEnter()
    {
        _image.color = ScreenManager.getWhiteColor();
        _text.color = ScreenManager.getWhiteColor();

    }

    //=============================
    //WHEN POINTER EXITS IMAGE OR TEXT
    //=============================
    public void OnExit()
    {
        _image.color = ScreenManager.getBlackColor();
        _text.color = ScreenManager.getOrangeColor();
    }
}
