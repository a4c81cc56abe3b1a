using System.Collections.Generic;

/// <summary> A list of elements drawn in the order they were added. </summary>
public class GUIMyContainer : GUIMyElementBase
{
    List<GUIMyElementBase> m_elements = new List<GUIMyElementBase>();

    public void Add(GUIMyElementBase element)
    {
        m_elements.Add(element);
    }

    public override void Draw(GUIMyISoundHandler pSound)
    {
        foreach (GUIMyElementBase element in m_elements)
            element.Draw(pSound);
    }
}
