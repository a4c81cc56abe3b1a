/*
 * On start, creates a separate object at (10,13,27) with a TextMesh in a font from Resources, then
 * overwrites its text every frame.
 */
using UnityEngine;

public class InstantiateObject : MonoBehaviour
{
    public GameObject g;

    // Use this for initialization
    void Start()
    {
        g = new GameObject();
        g.transform.position = new Vector3(10, 13, 27);
        g.AddComponent<MeshRenderer>();
        TextMesh tm = g.AddComponent<TextMesh>();
        Font myFont = (Resources.Load("simhei") as Font);
        tm.font = myFont;
        tm.text = "HelloWorld";
        // The renderer takes the font's own material so the glyphs draw.
        tm.GetComponent<Renderer>().material = myFont.material;
    }

    // Update is called once per frame
    void Update()
    {
        TextMesh tm = g.GetComponent<TextMesh>();
        if (tm)
            tm.text = "HelloWorldfdasfdasfdasfs";
    }
}
