/// <summary> Base class for windows: holds the window's elements and the sound handler. </summary>
public abstract class GUIMyWindowBase
{
    protected GUIMyISoundHandler m_sound;
    protected GUIMyContainer m_elements = new GUIMyContainer();
    protected bool m_isEnabled = true;

    protected GUIMyWindowBase(GUIMyISoundHandler p_sound)
    {
        m_sound = p_sound;
    }

    public bool IsEnabled
    {
        get { return m_isEnabled; }
    }

    protected void AddElement(GUIMyElementBase element)
    {
        m_elements.Add(element);
    }

    public virtual void Update()
    {
    }
}
