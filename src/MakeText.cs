/*
 * Makes its own object a small black text label; setFont must run first, since setText and getText
 * act only once a TextMesh exists.
 */
using UnityEngine;

public class MakeText : MonoBehaviour
{
    public void setFont()
    {
        gameObject.AddComponent<MeshRenderer>();
        TextMesh tm = gameObject.AddComponent<TextMesh>();
        Font myFont = (Resources.Load("verdana") as Font);
        tm.font = myFont;
        tm.color = Color.black;
        tm.characterSize = 0.3f;
        tm.text = string.Empty;
        tm.GetComponent<Renderer>().material = myFont.material;
        // A 90 degree turn about x lays the text flat in the XZ plane.
        gameObject.transform.Rotate(Vector3.right, 90);
    }

    public void setText(string str)
    {
        TextMesh tm = gameObject.GetComponent<TextMesh>();
        if (tm)
            tm.text = str;
    }

    public string getText()
    {
        TextMesh tm = gameObject.GetComponent<TextMesh>();
        if (tm)
        {
            return tm.text;
        }
        // Without a TextMesh the string "0" is returned.
        return "0";
    }
}
