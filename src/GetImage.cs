/*
 * Calls a browser-side function linked into the WebGL build, which later invokes the named method
 * on the named GameObject.
 */
using System.Runtime.InteropServices;
using UnityEngine;

public class GetImage
{
    [DllImport("__Internal")]
    private static extern void getImageFromBrowser(string objectName, string callbackFuncName);

    public static void GetImageFromUserAsync(string objectName, string callbackFuncName)
    {
        getImageFromBrowser(objectName, callbackFuncName);
    }
}
