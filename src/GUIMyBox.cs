using UnityEngine;

/// <summary> A box with a text. </summary>
public class GUIMyBox : GUIMyElement
{
    public GUIMyBox(Rect pRect, string pText) : base(pRect, pText, true)
    {
    }

    public override void DrawActive(GUIMyISoundHandler pSound)
    {
        GUI.Box(rect, text);
    }
}
