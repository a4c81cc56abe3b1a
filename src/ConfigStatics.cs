/*
 * Holds process-wide build flags, server settings and colours as static fields, and wraps Unity's
 * logging and ray drawing behind those flags. Awake fills the url table once, keyed by the apiLink
 * values, using serverIP as it stands at that moment. loadStreamingAsset is a coroutine that
 * replaces serverIP with a file's text from StreamingAssets. The logging and ray helpers do
 * nothing unless their debug flags are set.
 */
using UnityEngine; 
using System.Collections; 
using System.Collections.Generic; 

public class ConfigStatics : MonoBehaviour  {

    public static bool ShowPillarLabel = false;
    public static bool isIPADBuild=false;
    public static bool Wall2DColorBlack=true;
    public static bool ShowLoadingScreen=false;
    public static bool ShowWallLabel=false;

    public static bool ClientBuild = true;
    public static bool TestUsingDummyXML = false;
    public static bool isLiveServerBuild = true;


    public static float FLOOR_POSITION=0.1f;
	public static float FLOOR_PRODUCT_OFFSET=-0.1f;
    public static bool isDebugOn = false;
    public static bool isDebugOnForScript = false;
    public static bool isDrawRayOn = false;
    public static bool isUnityClientBuild = false;
    public static bool isCeilingOn = true;
    public static string apiLink = "client";
    


    public static bool setAutoShowHideDimensionsOn = true;

	public static int PrintImageBorder=0;

    public static string serverIP = "http://configurator.example/";
    public static Dictionary<string, string> url;

    public static Color themeColor = new Color(1f, 0.44313726f, 0f, 1f);
	public static int user_id=0;
    public static bool isZipped = true;
    public static Color pillarThemeColor = new Color(1f, 0.29411766f, 0f, 1f);

    // Use this for initialization
    void Awake()
    {
        // url is static, so this check builds the table only once per run even when several
        // instances wake.
        if (url == null)
        {
            // With ClientBuild true, apiLink is "client" whatever isLiveServerBuild holds; "dummy"
            // needs both flags false.
            if (ClientBuild || isLiveServerBuild)
            {
                apiLink = "client";
            }
            else
            {
                apiLink = "dummy";
            }

            url = new Dictionary<string, string>();
            url.Add("client", serverIP + "webservice2/");
            url.Add("dummy", serverIP + "dummywebservice/");
        }
    }

    /// <summary>
    /// Must be started with StartCoroutine. serverIP ends up holding the whole file text, including
    /// any trailing newline.
    /// </summary>
    public IEnumerator loadStreamingAsset(string fileName)
    {
        string filePath = System.IO.Path.Combine(Application.streamingAssetsPath, fileName);

        string result;
		// A path carrying a URL scheme cannot be opened with System.IO, so it is fetched through
		// WWW; a plain path is read synchronously.
		if (filePath.Contains("://") || filePath.Contains(":///"))
        {
            WWW www = new WWW(filePath);
            yield return www;
            result = www.text;
            serverIP = result;
            print("serverIP  1" + serverIP);
        }
        else
        {
            result = System.IO.File.ReadAllText(filePath);
        }
        serverIP = result;
        print("serverIP  2" + serverIP);
    }

    /// <summary> 
    /// Print debug to unity consol 
    /// </summary>
    /// <param name="str"></param> 
	public static void PrintIt(object str) 
    { 
        if (ConfigStatics.isDebugOn)
            Debug.Log(str); 
    } 

    private static bool isScriptAllowed(string script)
    {
        for (int i = 0; i < scriptsAllowed.Length; i++)
        {
            // Both sides are lower-cased, so "Save" or "SAVE" matches "save".
            if (scriptsAllowed[i].ToLower() == script.ToLower())
            {
                return true;
            }
        }
        return false;
    }

    /// <summary> 
    /// Print debug to unity consol 
    /// </summary>
    /// <param name="str"></param> 
    public static void PrintIt(string script, object str)
    {
        // Needs isDebugOnForScript plus a script name found in scriptsAllowed; isDebugOn plays no
        // part here.
        if (ConfigStatics.isDebugOnForScript && isScriptAllowed(script))
            Debug.Log(str);
    }

    public static void PrintList(List<string> str, string script = "") 
    { 
        // Unlike the script overload of PrintIt, this is gated only by isDebugOn, and each string
        // is logged as a separate entry.
        if (isDebugOn) { 
            foreach (string s in str) { 
                Debug.Log(s); 
            } 
        } 
    } 

    /// <summary>
    /// colors is indexed in step with rays, so it needs at least rays.Length entries. duration is
    /// in seconds.
    /// </summary>
    public static void DrawRay(Ray[] rays, Color[] colors, float duration = 1000) {
        if (isDebugOn && isDrawRayOn) {
            for (int i = 0; i < rays.Length; i++) {
                Debug.DrawRay(rays[i].origin, rays[i].direction, colors[i], duration);
            }
        }
    }

    /// <summary>
    /// Debug.DrawRay draws the direction vector at its own length, not normalised, so a unit
    /// direction shows a line one unit long.
    /// </summary>
    public static void DrawRay(Ray ray, Color ray_color, float duration=1000) 
    { 
        if (isDebugOn && isDrawRayOn) 
        Debug.DrawRay(ray.origin, ray.direction, ray_color, duration); 
    }

	public static void DrawRay(Vector3 origin, Vector3 direction, Color ray_color, float duration=1000) 
	{ 
		if (isDebugOn && isDrawRayOn) 
			Debug.DrawRay(origin, direction, ray_color, duration); 
	} 

    public static void DrawRay(Vector3 origin, Vector3 direction, Color ray_color, float duration, bool depthTest) 
    { 
        if (isDebugOn && isDrawRayOn) 
        Debug.DrawRay(origin, direction, ray_color, duration, depthTest); 
    }
    private static string[] scriptsAllowed = { "save", "productxmlparser" };

    public const float GRID_SPACING = 4;

}
