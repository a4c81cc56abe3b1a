using UnityEngine;

/// <summary> Base class for popup windows. Popup windows either get closed by the players,
/// or they get closed by events in the game. </summary>
public abstract class GUIMyWindowPopupBase : GUIMyWindowBase
{
    /// <summary>
    /// Cleared only by CancelClose, so a popup can be reopened after closing.
    /// </summary>
    protected bool m_isClosed;
    
    public GUIMyWindowPopupBase(GUIMyISoundHandler p_sound) : base(p_sound)
    {
    }
    
    public virtual void Close()
    {
        m_isClosed = true;
    }
    
    public bool IsClosed
    {
        get { return m_isClosed; }
    }
    
    public void CancelClose()
    {
        // Reopening a popup that is not closed only logs an error and changes nothing.
        if(m_isClosed)
            m_isClosed = false;
        else
            Debug.LogError("GUIMyWindowPopupBase: CancelClose: popup was not closed!");
    }
}
