/*
 * IMGUI wrapper elements that draw through Unity's GUI calls, each taking a sound handler that it
 * passes on. GUIMyElement wraps DrawActive with enable, tint and tooltip handling and then
 * restores the GUI state, and GUIMyScrollView draws a container of elements inside a scroll area
 * whose position it keeps from frame to frame.
 */
using UnityEngine;


#region elements


#region base

public abstract class GUIMyElementBase
{
    public abstract void Draw(GUIMyISoundHandler pSound);
}

#endregion


#region element
public abstract class GUIMyElement : GUIMyElementBase
{
    public bool isActive;
    public Rect rect;
    public string text;
    public string tooltip;

    public Color color = Color.white;


    public GUIMyElement(Rect pRect, string pText, bool pIsActive)
    {
        rect = pRect;
        text = pText;
        isActive = pIsActive;
    }
    public abstract void DrawActive(GUIMyISoundHandler pSound);

    public override void Draw(GUIMyISoundHandler pSound)
    {
        bool lastEnabled = GUI.enabled;
        // The element is disabled if it is inactive or if an outer scope has already disabled the
        // GUI.
        GUI.enabled = lastEnabled && this.isActive;
        Color lastColor = GUI.color; ;
        // The tint multiplies the inherited color, so nested tints combine.
        GUI.color = color * lastColor;

        DrawActive(pSound);

        GUI.color = lastColor;

        // tooltip
        if (tooltip != null && GUI.enabled)
        {
            // An empty label over the rect carries the tooltip, so Unity reports it on hover.
            GUI.Label(rect, new GUIContent(string.Empty, tooltip));
        }

        GUI.enabled = lastEnabled;
    }

    public void AddTooltip(string pTooltip)
    {
        tooltip = pTooltip;
    }
}
#endregion

#region container

#region ScrollView
public class GUIMyScrollView : GUIMyElementBase
{
    public Rect m_rect;
    public Rect m_viewRect;
    public Vector2 m_scrollPos;

    GUIMyContainer m_elements = new GUIMyContainer();

    public GUIMyScrollView(Rect pRect, Rect pViewRect)
    {
        m_rect = pRect;
        m_viewRect = pViewRect;
        m_scrollPos = Vector2.zero;
    }

    public GUIMyContainer Elements { get { return this.m_elements; } }

    public void Add(GUIMyElementBase element)
    {
        m_elements.Add(element);
    }

    public override void Draw(GUIMyISoundHandler pSound)
    {
        // The returned scroll position is stored, so the user's scrolling carries over to the next
        // frame.
        m_scrollPos = GUI.BeginScrollView(m_rect, m_scrollPos, m_viewRect);
        m_elements.Draw(pSound);
        GUI.EndScrollView();
    }
}
#endregion
#endregion

#region selector

#region toggle

#endregion
#endregion
#endregion
