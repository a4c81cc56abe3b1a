/*
 * Holds the server endpoints as static strings, each built by appending a script name to a base
 * address. Static initializers first build them from the demo base; Awake then reads a base from a
 * text file in StreamingAssets, appends "API_demo/" and rebuilds every endpoint from it. Code that
 * reads an endpoint before that read finishes gets the demo-based value.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UI_ConfigAPI_Scripts : MonoBehaviour
{
    public static string helpURL = "https://desk.zoho.eu/portal/designdesk/home";

    public static string liveURL = "https://www.roomdesign.example/API_demo/";
    public static string demoURL = "http://staging.roomdesign.example/API_demo/";

    /// <summary>
    /// Static initializers run in textual order, so currentURL must stay below demoURL and every
    /// endpoint below currentURL; otherwise the base reads as null and the endpoint is just its
    /// script name.
    /// </summary>
    public static string currentURL = demoURL;

    public static string loginurl = currentURL + "login.php?";

    public static string client_detail = currentURL + "client_list.php?";
    public static string client_deleted_list = currentURL + "client_deleted_list.php";
    public static string add_NewDesignDetail = currentURL + "create_new_design.php?";

    public static string forgotusername = currentURL + "forgot_username.php?";
    public static string forgotpassword = currentURL + "forgot_password.php?";

    public static string getTag = currentURL + "get_tags.php?";
    public static string myTemplateList = currentURL + "templete_list.php?";
    /// <summary>
    /// Left empty both here and after the rebuild.
    /// </summary>
    public static string myAccessibilityTemplateList = string.Empty;

    public static string editClient = currentURL + "create_edit_client.php?";
    public static string deleteClient = currentURL + "delete_restore_client.php?";

    public static string designList = currentURL + "design_list.php?";

    public static string photonList = currentURL + "photo_list.php?";

    public static string delete_designList = currentURL + "design_deleted_list.php?";

    public static string editphoto = currentURL + "edit_photo_list.php?";
    public static string deletephoto = currentURL + "delete_photo.php?";

    public static string deleteDesign = currentURL + "delete_restore_design.php?";
    public static string assignDesign = currentURL + "move_desgn.php?";

    public static string designSharedWithMe = currentURL + "shared_design_list_with_me.php?";
    public static string mySharedDesign = currentURL + "shared_design_list.php?";

    public static string stopSharingDesign = currentURL + "share_stop_sharing_design.php?";
    public static string importSharingDesign = currentURL + "import_design.php?";



    void Awake()
    {
       StartCoroutine(LoadStreamingAsset("selvito.txt"));
    }

    IEnumerator LoadStreamingAsset(string fileName)
    {
        string filePath = System.IO.Path.Combine(Application.streamingAssetsPath, fileName);
        Debug.Log("File Path     "+filePath);

        // On platforms where the StreamingAssets path is a URL, such as inside an Android package,
        // the file can't be read with File and is fetched with WWW instead.
        if (filePath.Contains("://") || filePath.Contains(":///"))
        {

            WWW www = new WWW(filePath);
            yield return www;
            string result = www.text;
            // The file's text is used as is, so with base B the login endpoint becomes B +
            // "API_demo/login.php?"; a trailing newline or missing slash in the file ends up in
            // every endpoint.
            currentURL = result+"API_demo/";
            Debug.Log ("currentURL     " + currentURL);
        }

        else
        {
            // This branch has no yield, so when it runs the endpoints are rebuilt before Awake
            // returns.
            string result = System.IO.File.ReadAllText(filePath);

            currentURL = result+"API_demo/";
        }
        // Every endpoint in the static list must be rebuilt here too, or it keeps the demo base.
        loginurl = currentURL + "login.php?";

        client_detail = currentURL + "client_list.php?";
        add_NewDesignDetail = currentURL + "create_new_design.php?";

        forgotusername = currentURL + "forgot_username.php?";
        forgotpassword = currentURL + "forgot_password.php?";

        getTag = currentURL + "get_tags.php?";
        myTemplateList = currentURL + "templete_list.php?";
        myAccessibilityTemplateList = string.Empty;

        if (ScreenManager.debugFlag)
            Debug.Log("loginurl  " + loginurl);


        editClient = currentURL + "create_edit_client.php?";
        deleteClient = currentURL + "delete_restore_client.php?";


        designList = currentURL + "design_list.php?";

        photonList = currentURL + "photo_list.php?";

        delete_designList = currentURL + "design_deleted_list.php?";

        editphoto = currentURL + "edit_photo_list.php?";
        deletephoto = currentURL + "delete_photo.php?";

        deleteDesign = currentURL + "delete_restore_design.php?";
        assignDesign = currentURL + "move_desgn.php?";

        designSharedWithMe = currentURL + "shared_design_list_with_me.php?";
        mySharedDesign = currentURL + "shared_design_list.php?";

        stopSharingDesign = currentURL + "share_stop_sharing_design.php?";
        importSharingDesign = currentURL + "import_design.php?";

        client_deleted_list = currentURL + "client_deleted_list.php";
    }
}
