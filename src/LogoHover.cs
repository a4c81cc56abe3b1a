/*
 * Calls ShowDesignName on the GUI camera's LoadScene component when the pointer enters this
 * collider, and HideDesignName when it leaves, but only if logo_title equals one fixed string.
 */
using UnityEngine;

public class LogoHover : MonoBehaviour
{
    public string logo_title;


    // Start is called before the first update
    void Start()
    {

    }

    void OnMouseEnter()
    {
        if (logo_title == "selvito")
        {
            mousePointer.guiCamera.GetComponent<LoadScene>().ShowDesignName();
        }
    }

    void OnMouseExit()
    {
        if (logo_title == "selvito")
            mousePointer.guiCamera.GetComponent<LoadScene>().HideDesignName();
    }

    void OnMouseDown()
    {
    }
}
