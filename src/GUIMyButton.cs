/*
 * Draws a labelled IMGUI button through DrawActive; on a click it plays the click sound when a
 * sound handler is given, then calls the stored function.
 */
using UnityEngine;

/// <summary> A button that plays the click sound and calls its function when clicked. </summary>
public class GUIMyButton : GUIMyElement
{
    public delegate void ButtonFunction();

    ButtonFunction m_function;
    string m_style;

    /// <summary>
    /// The short form makes an active button that uses the default style.
    /// </summary>
    public GUIMyButton(Rect pRect, string pText, ButtonFunction pFunction) : this(pRect, pText, pFunction, true, null)
    {
    }

    public GUIMyButton(Rect pRect, string pText, ButtonFunction pFunction, bool pIsActive, string pStyle) : base(pRect, pText, pIsActive)
    {
        m_function = pFunction;
        m_style = pStyle;
    }

    public override void DrawActive(GUIMyISoundHandler pSound)
    {
        // A null or empty style draws with the skin's default button; any other string is looked
        // up as a style in the current GUI skin.
        bool clicked = string.IsNullOrEmpty(m_style) ? GUI.Button(rect, text) : GUI.Button(rect, text, m_style);
        if (clicked)
        {
            if (pSound != null)
                pSound.PlayButtonClickSound();
            if (m_function != null)
                m_function();
        }
    }
}
