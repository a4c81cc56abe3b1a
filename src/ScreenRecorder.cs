/*
 * Renders the attached camera into an off-screen render texture at a requested size and reads the
 * result into a Texture2D, which is returned to the caller. TakeHdScreenshot sets the culling mask
 * from settings and camera mode and hides room labels when needed. It then renders, encodes bytes
 * by format, restores labels and the culling mask, and runs a coroutine that puts back the
 * camera's original target texture. uniqueFilename builds numbered file paths under a screenshots
 * folder. The script must sit on a GameObject with a Camera.
 */
using UnityEngine;
using System.Collections;
using System.IO;

public class ScreenRecorder : MonoBehaviour
{
    public int captureWidth = 1920;
    public int captureHeight = 1080;
    public GameObject hideGameObject;
    public bool optimizeForManyScreenshots = true;

    public enum Format { RAW, JPG, PNG, PPM };
    /// <summary>
    /// Chooses the encoding TakeHdScreenshot applies to the captured pixels; PPM gets raw pixel
    /// data plus a text header.
    /// </summary>
    public Format format = Format.PNG;

    public string folder;
    private Rect rect;
    private RenderTexture renderTexture;
    private Texture2D screenShot;
    private int counter = 0;
    /// <summary>
    /// The camera's own target texture, captured in Start and restored after every capture.
    /// </summary>
    public RenderTexture LastrenderTexture;
    public RenderTexture ScreenrenderTexture;

    private bool captureScreenshot = false;

    private bool captureVideo = false;

    public clicker clickerScript;
    public LayerMask showMeasureLayerMask;
    public LayerMask HideMeasureLayerMask;
    public LayerMask HideAllMeasure3DMask;

    /// <summary>
    /// On the first call with no folder set, it uses the data path (its parent in the editor),
    /// creates a screenshots subfolder, and starts counter at the number of existing files for this
    /// size and format. For example, with 3 existing 1920x1080 png files the next name ends in
    /// _3.png.
    /// </summary>
    private string uniqueFilename(int width, int height)
    {
        if (folder == null || folder.Length == 0)
        {
            folder = Application.dataPath;
            if (Application.isEditor)
            {
                string streamingAssets = folder + "/..";
                folder = Path.GetFullPath(streamingAssets);
            }
            folder += "/screenshots";

            Directory.CreateDirectory(folder);

            string prefix = string.Format("screen_{0}x{1}*.{2}", width, height, format.ToString().ToLower());

            counter = Directory.GetFiles(folder, prefix, SearchOption.TopDirectoryOnly).Length;
        }

        string filename = string.Format("{0}/screen_{1}x{2}_{3}.{4}", folder, width, height, counter, format.ToString().ToLower());
        counter++;
        return filename;
    }

    void Start()
    {
        LastrenderTexture = GetComponent<Camera>().targetTexture;
    }

    public void CaptureScreenshot()
    {
        captureScreenshot = true;
    }
    public Texture2D TakeHdScreenshot(int width, int height)
    {

        // Dimension lines are culled when the setting is off; when it is on, the mask that shows
        // them is applied only in build and 2D modes.
        if (!SettingsMenu.dimensionsOn)
        {
            GetComponent<Camera>().cullingMask = (int)HideMeasureLayerMask;
        }
        else if (SettingsMenu.dimensionsOn)
        {
            if (DrawLine76.currentCameraMode == "build" || DrawLine76.currentCameraMode == "2D")
            {
                GetComponent<Camera>().cullingMask = (int)showMeasureLayerMask;
            }
        }

        // Labels are hidden when the label setting is off or in 3D mode. They are turned back on
        // after capture only when the setting is on.
        if (!SettingsMenu.roomsLabelOn || DrawLine76.currentCameraMode == "3D")
        {
            foreach (Room_New rw in Camera.main.GetComponent<DrawLine76>().roomNewList)
            {
                
    		    if (rw.labelTextMesh != null && rw.labelTextMesh.GetComponent<Renderer>() != null)
    		    {
    			    rw.labelTextMesh.GetComponent<Renderer>().enabled = false;
					rw.labelTextMesh.transform.transform.GetChild(0).transform.gameObject.SetActive(false);
    		    }

            }
        }

        // Saved after the dimension-based mask is applied but before the 3D override, so the
        // restore at the end brings back the dimension-based mask, not the mask the camera had on
        // entry.
        LayerMask lastCullingMask = GetComponent<Camera>().cullingMask;

        if (DrawLine76.currentCameraMode == "3D" || DrawLine76.currentCameraMode == "walkthrough")
        {
            GetComponent<Camera>().cullingMask = (int)HideAllMeasure3DMask;
        }


        print( "width" + width + "height " + height + "    " + clickerScript.GetCurrentPrintSettings().paperOrientation);

        captureWidth = width;
        captureHeight = height;

        captureScreenshot = false;

        if (hideGameObject != null)
        {
            hideGameObject.SetActive(false);
        }
        print("==Captureing new== ");
        // creates off-screen render texture that can rendered into
        rect = new Rect(0, 0, captureWidth, captureHeight);
        // Off-screen target with a 24-bit depth buffer, so the scene renders with depth testing.
        renderTexture = new RenderTexture(captureWidth, captureHeight, 24);
        print("captureWidth" + captureWidth + "captureHeight " + captureHeight + "    " + clickerScript.GetCurrentPrintSettings().paperOrientation);
        screenShot = new Texture2D(captureWidth, captureHeight, TextureFormat.RGB24, false);

        // get camera and manually render scene into rt
        Camera camera = this.GetComponent<Camera>();    // NOTE: added because there was no reference to camera in original script; must add this script to Camera
        camera.targetTexture = renderTexture;
        camera.Render();

        //set rt active to read pixels
        RenderTexture.active = renderTexture;
        // ReadPixels copies from RenderTexture.active, so the render texture must be made active
        // first; it is cleared right after.
        screenShot.ReadPixels(rect, 0, 0);


        RenderTexture.active = null;

        byte[] bytes = null;

        byte[] fileHeader = null;
        if (format == Format.RAW)
        {
            bytes = screenShot.GetRawTextureData();

        }
        else if (format == Format.PNG)
        {
            bytes = screenShot.EncodeToPNG();
        }
        else if (format == Format.JPG)
        {
            bytes = screenShot.EncodeToJPG();
        }
        else
        {
            // PPM P6 header: width and height, then a maximum channel value of 255.
            string headerStr = string.Format("P6\n{0} {1}\n255\n", rect.width, rect.height);

            fileHeader = System.Text.Encoding.ASCII.GetBytes(headerStr);

            bytes = screenShot.GetRawTextureData();
        }


        // =============== END CAMERA MAIN

        if (SettingsMenu.roomsLabelOn)
    	{
    	foreach (Room_New rw in Camera.main.GetComponent<DrawLine76>().roomNewList)
    	{
    		if (rw.labelTextMesh != null && rw.labelTextMesh.GetComponent<Renderer>() != null)
    		{

    			rw.labelTextMesh.GetComponent<Renderer>().enabled = true;
					rw.labelTextMesh.transform.transform.GetChild(0).transform.gameObject.SetActive(true);
    		}

        }
    }

        if (hideGameObject != null)
        {
            hideGameObject.SetActive(true);
        }

             // StartCoroutine runs the coroutine's body up to its first yield at once, so the
             // render texture is destroyed and the original target restored before the culling
             // mask is reset and the method returns.
             StartCoroutine(OptomiseRenderTexture());
        GetComponent<Camera>().cullingMask = (int)lastCullingMask;


        return (screenShot);
    }
    IEnumerator OptomiseRenderTexture()
    {
        print(" should wait ");

        print("==optomising render texture==");
        Destroy(renderTexture);
        renderTexture = LastrenderTexture;
        GetComponent<Camera>().targetTexture = LastrenderTexture;
        yield return new WaitForSeconds(.1f);
    }
}
