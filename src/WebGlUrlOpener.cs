using UnityEngine;
using System.Runtime.InteropServices;

public class WebGlUrlOpener : MonoBehaviour
{
    [DllImport("__Internal")]
    private static extern void openWindow(string url);
 

    public void OpenLinkJSPlugin(string url)
    {
        Debug.Log(" Open url in WebGl");
#if !UNITY_EDITOR
		openWindow(url);
#endif
    }

    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
