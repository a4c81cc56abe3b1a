/*
 * Backs the row prefabs and panels of a design, template and photo manager screen. Each
 * MonoBehaviour gets Inspector-wired UI references, fills them through SetData, and on a button
 * event starts a coroutine that posts a WWWForm carrying user_id and API_token, read from the
 * PlayerPrefs keys "id_key" and "token_key". Replies are parsed with JsonUtility into small
 * serializable classes, each holding a responseCode string and a result list, and the outcome is
 * shown through UI_Error.instance.Show. Screen changes go through
 * ScreenManager._screenManagerInstance, where the heading text and _selectedScreen are set
 * together. Template confirmation writes static ids on InAppBrowserActions, and the plan upload
 * later reads whatever those statics hold into its query string.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.IO;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using System.Xml.Serialization;
using UnityEngine.EventSystems;
using Dobro.Text;
using CI.WSANative.Pickers;
using PhotoDeleteAPI;


#region MyShared Designs
/// <summary>
/// Row in the shared-designs list. myinfo holds the server record for the row, and myCategories is
/// set from outside; it decides which address the stop-sharing request sends.
/// </summary>
public class Panel_myshareddesign_prefab : MonoBehaviour
{
    public Text _name;
    public Text _shared;
    public Text _date;
    public Toggle _select;
    public bool isSelected;
    public Button _btnImport;
    public Button _btnStopShare;
    public string myCategories;
    public SharedDesignList myinfo;

    /// <summary>
    /// Clears the toggle so a reused row starts out unselected. isSelected itself is left as it
    /// was.
    /// </summary>
    public void SetData(string name, string shared, string date, SharedDesignList s)
    {
        _name.text = name;
        _shared.text = shared;
        _date.text = date;
        myinfo = s;
        _select.isOn = false;
    }

    /// <summary>
    /// Copies the toggle state into isSelected. Nothing else in this class sets the flag.
    /// </summary>
    public void SelectRow()
    {
        isSelected = _select.isOn;
    }

    public void StopSharing()
    {
        if (ScreenManager.debugFlag)
            Debug.Log("API HERE TO MAKE REQUEST STOP SHARING OF THAT PARTICULAR ID");
        // Started by name, so the string must match the coroutine's name exactly.
        StartCoroutine("StopSharing_Call");
    }

    /// <summary>
    /// Posts the user, design and email with status 0 to stopSharingDesign. Panel_ShareDesign posts
    /// to the same endpoint with status 1, so the two requests differ in their status value.
    /// </summary>
    IEnumerator StopSharing_Call()
    {
        if (ScreenManager.debugFlag)
            Debug.Log("ID KEY : " + PlayerPrefs.GetInt("id_key"));
        print("email info  " + myinfo._to_email);
        WWWForm form = new WWWForm();
        form.AddField("user_id", PlayerPrefs.GetInt("id_key"));
        form.AddField("design_id", myinfo._design_id);

        // Rows in the "MySharedDesign" category send the recipient's address (_to_email). Every
        // other category sends the sender's address (_from_email).
        if (myCategories == "MySharedDesign")
        {
            form.AddField("email", myinfo._to_email);

        }
        else
        {
            form.AddField("email", myinfo._from_email);

        }

        form.AddField("email", myinfo._to_email);
        form.AddField("status", 0);
        form.AddField("API_token", PlayerPrefs.GetString("token_key"));


        var www = UnityWebRequest.Post(UI_ConfigAPI_Scripts.stopSharingDesign, form);
        www.chunkedTransfer = false;

        yield return www.SendWebRequest();
        // The checks run in order: HTTP status, then network failure, then any other error text.
        // Each one shows a dialog and ends the coroutine, so the JSON below is parsed only when no
        // error was reported.
        if (www.isHttpError)
        {
            UI_Error.instance.Show("HTTP Error", www.error.ToString(), false);

            yield break;
        }
        if (www.isNetworkError)
        {
            UI_Error.instance.Show("Network Error", www.error.ToString(), false);

            yield break;
        }

        if (!string.IsNullOrEmpty(www.error))
        {
            UI_Error.instance.Show("Response Error", www.error.ToString(), false);

            yield break;
        }

        string jsonResponseString = www.downloadHandler.text;
        Debug.Log("jsonResponseString : " + jsonResponseString);
        Design_sharingJSON res = JsonUtility.FromJson<Design_sharingJSON>(jsonResponseString);

        // On success, the first result entry supplies the plan id and message shown in the dialog.
        if (res.responseCode == "success")
        {
            Debug.Log("STOP SHARING DONE :" + res.result[0]._plan_id);
            UI_Error.instance.Show(res.responseCode.ToUpper(), "The\u200B \u200Bselected\u200B \u200Bdesign\u200B \u200Bis\u200B \u200Bno\u200B \u200Blonger\u200B \u200Bshared \n " + res.result[0]._plan_id + "\n" + res.result[0]._message, false);

            // Hides only this row. The list is not reloaded here.
            gameObject.SetActive(false);
        }
        else
        {
            UI_Error.instance.Show(res.responseCode.ToUpper(), res.result[0]._message, false);
        }
    }

    public void ImportTomyDesign()
    {
        Debug.Log("API HERE TO MAKE REQUEST IMPORT DESIGN TO MY DESIGN LIST OF THAT PARTICULAR ID");
        StartCoroutine("ImportSharing_Call");
    }


    /// <summary>
    /// Posts the user, design and token to importSharingDesign. The reply is read as
    /// DesignResponse_JSONData, whose first result entry supplies _design_id and _message.
    /// </summary>
    IEnumerator ImportSharing_Call()
    {
        Debug.Log("ID KEY : " + PlayerPrefs.GetInt("id_key"));
        WWWForm form = new WWWForm();
        form.AddField("user_id", PlayerPrefs.GetInt("id_key"));
        form.AddField("design_id", myinfo._design_id);
        form.AddField("API_token", PlayerPrefs.GetString("token_key"));

        var www = UnityWebRequest.Post(UI_ConfigAPI_Scripts.importSharingDesign, form);
        www.chunkedTransfer = false;
        yield return www.SendWebRequest();
        // Transport errors and an empty body are reported before the reply is read.
        string jsonResponseString = www.downloadHandler.text;
        Debug.Log("jsonResponseString : " + jsonResponseString);
        DesignResponse_JSONData res = string.IsNullOrEmpty(www.error) ? JsonUtility.FromJson<DesignResponse_JSONData>(jsonResponseString) : null;
        if (res == null)
        {
            UI_Error.instance.Show("Response Error", string.IsNullOrEmpty(www.error) ? "Empty response" : www.error, false);
            yield break;
        }
        if (res.responseCode == "success")
        {
            UI_Error.instance.Show(res.responseCode.ToUpper(), "The\u200B \u200Bselected\u200B \u200Bdesign\u200B \u200Bhas\u200B \u200Bbeen\u200B \u200Bsuccessfully\u200B \u200Bimported\u200B \u200Binto\u200B \u200Bthe\u200B \u200B‘My\u200B \u200BDesigns’\u200B \u200Blist.  \n " + res.result[0]._design_id + "\n" + res.result[0]._message, false);
            Debug.Log("IMPORT TO MY DESIGN LIST DONE :" + res.result[0]._design_id);
        }
        else
        {
            UI_Error.instance.Show(res.responseCode.ToUpper(), res.result[0]._message, false);
        }

    }


}


/// <summary>
/// Serializable so JsonUtility can fill the public fields. The underscored names must match the
/// JSON keys exactly.
/// </summary>
[System.Serializable]
public class DesignDetail_SharingAction
{
    public string _message;
    public string _plan_id;
    public string _to_user_id;
}
/// <summary>
/// Envelope for the stop-sharing reply: responseCode is compared with "success", and the first
/// entry of result is read.
/// </summary>
[System.Serializable]
public class Design_sharingJSON
{
    public string responseCode;
    public List<DesignDetail_SharingAction> result;
}

/// <summary>
/// Template list row. Selecting it colours the row and records it in LoadTemplate_UI, and a double
/// click confirms the template on the server.
/// </summary>
public class Panel_mytemplateDesign_prefab : MonoBehaviour, IPointerClickHandler
{
    public Text _name;
    public Text _shared;
    public Text _date;
    public Image _Bg;
    public Image _border;
    public Toggle _select;
    public string myCategories;
    public bool isSelected;
    public DesignTempleteList mydata;

    /// <summary>
    /// Together these detect a double click in OnPointerClick. Both values are seconds measured on
    /// Time.time.
    /// </summary>
    private float lastClick = 0;
    private float interval = 0.5f;

    public void SetData(DesignTempleteList d, string name, string shared, string date)
    {
        mydata = d;
        _name.text = name;
        _shared.text = shared;
        _date.text = date;
        // Resets the colours to white so a reused row does not keep the highlight from an earlier
        // selection.
        ResetAll();
    }

    public void ResetAll()
    {
        _Bg.color = ScreenManager.getWhiteColor();
        _border.color = ScreenManager.getWhiteColor();
    }
    /// <summary>
    /// Clears the colours first, then paints an orange background and black border only when the
    /// toggle is on. The row and its _id are then stored as the current template. Turning the
    /// toggle off does not clear those statics, so the last template selected stays recorded.
    /// </summary>
    public void SelectRow()
    {
        isSelected = _select.isOn;
        ResetAll();

        if (isSelected)
        {
            _Bg.color = ScreenManager.getOrangeColor();
            _border.color = ScreenManager.getBlackColor();
            LoadTemplate_UI._instance.selectedTemplatePrefab = this;
            LoadTemplate_UI.selectedTemplateId = mydata._id;
        }
    }

    public void ConfirmTemplateSelected()
    {
        StartCoroutine(ConfirmTemplate());

    }

    /// <summary>
    /// Posts the template id, token and user to new_design_templete.php under currentURL.
    /// InAppBrowserActions.loadID and userID are set to the template id and its creator before the
    /// request is sent, so they change even if the request fails.
    /// </summary>
    public IEnumerator ConfirmTemplate()
    {
        Debug.Log("Clicking TEmplate : " + mydata._id);

        WWWForm form = new WWWForm();

        form.AddField("_design_id", mydata._id);
        form.AddField("API_token", PlayerPrefs.GetString("token_key"));
        form.AddField("user_id", PlayerPrefs.GetInt("id_key"));

        InAppBrowserActions.loadID = mydata._id;
        InAppBrowserActions.userID = mydata._design_creator_id;

        string url1 = UI_ConfigAPI_Scripts.currentURL + "new_design_templete.php";

        var www = UnityWebRequest.Post(url1, form);
        www.chunkedTransfer = false;
        yield return www.SendWebRequest();
        // Any error text shows a dialog and ends the coroutine before the body is inspected.
        if (www.error != null)
        {
            UI_Error.instance.Show("ERROR MSG: Loading Template List", www.error.ToString(), false);
            yield return null;
            yield break;
        }
        Debug.Log(www.downloadHandler.text);
        // The body is read as the Confirm button reads it: success opens the planner.
        if (www.downloadHandler.text.Contains("success"))
        {
            LoadTemplate_UI._instance.LoadDesign();
        }
        else if (www.downloadHandler.text.Contains("fail"))
        {
            UI_Error.instance.Show("Plan Creation Error", "New plan creation failed. Unfortunately there is no plan saved under that template. ", false);
        }

    }

    /// <summary>
    /// lastClick starts at 0. A click at 3.0 s stores 3.0; a second click at 3.3 s gives 3.0 + 0.5
    /// &gt; 3.3 and confirms, while a second click at 3.6 s would not. A click in the first half
    /// second after startup also confirms.
    /// </summary>
    public void OnPointerClick(PointerEventData eventData)
    {
        if ((lastClick + interval) > Time.time)
        {
            ConfirmTemplateSelected();
        }

        // Updated after the check, so three quick clicks, each within 0.5 s of the one before,
        // confirm twice.
        lastClick = Time.time;
    }
}

#endregion

#region Photo Management
/// <summary>
/// Photo list row holding one PhotoDetail. Its edit, delete and download actions open other
/// dashboard panels through ScreenManager or call the server.
/// </summary>
public class Panel_PhotoListprefab : MonoBehaviour
{
    public Text name;
    public Text user;
    public Text createdOn;
    PhotoDetail _pl;
    public Toggle _select;
    public string myCategories;
    public bool isSelected;
    public GameObject viewBtn;
    public GameObject editBtn;
    public GameObject delBtn;
    public GameObject downloadBtn;
    public Image _nameBg;
    public Image _descBG;
    public Image _createdOnBG;
    public Image _optionsBg;

    public void SetData(PhotoDetail p)
    {
        _pl = p;
        name.text = p._title;
        user.text = p._description;
        createdOn.text = p._add_date;

        // Puts the Toggle on the name's parent into the ToggleGroup on the row's parent, so rows
        // under one parent allow a single choice. Both components must exist, or this line throws
        // a NullReferenceException.
        name.transform.parent.GetComponent<Toggle>().group = this.gameObject.transform.parent.GetComponent<ToggleGroup>();

    }

    public void View()
    {
    }

    public void OnNameClick()
    {
        HighLight();
    }
    /// <summary>
    /// Reads the grouped name toggle, not _select, and swaps between two colour schemes. Selected
    /// rows get orange backgrounds with white text and icons; unselected rows get the inverse.
    /// </summary>
    void HighLight()
    {
        if (name.transform.parent.GetComponent<Toggle>().isOn)
        {
            _nameBg.color = ScreenManager.getOrangeColor();
            _descBG.color = ScreenManager.getOrangeColor();
            _createdOnBG.color = ScreenManager.getOrangeColor();
            _optionsBg.color = ScreenManager.getOrangeColor();
            name.color = ScreenManager.getWhiteColor();
            user.color = ScreenManager.getWhiteColor();
            createdOn.color = ScreenManager.getWhiteColor();
            viewBtn.GetComponent<Image>().color = ScreenManager.getWhiteColor();
            editBtn.GetComponent<Image>().color = ScreenManager.getWhiteColor();
            delBtn.GetComponent<Image>().color = ScreenManager.getWhiteColor();
            downloadBtn.GetComponent<Image>().color = ScreenManager.getWhiteColor();
        }
        else
        {
            _nameBg.color = ScreenManager.getWhiteColor();
            _descBG.color = ScreenManager.getWhiteColor();
            _createdOnBG.color = ScreenManager.getWhiteColor();
            _optionsBg.color = ScreenManager.getWhiteColor();
            name.color = ScreenManager.getBlackColor();
            user.color = ScreenManager.getBlackColor();
            createdOn.color = ScreenManager.getBlackColor();
            viewBtn.GetComponent<Image>().color = ScreenManager.getOrangeColor();
            editBtn.GetComponent<Image>().color = ScreenManager.getOrangeColor();
            delBtn.GetComponent<Image>().color = ScreenManager.getOrangeColor();
            downloadBtn.GetComponent<Image>().color = ScreenManager.getOrangeColor();
        }
    }

    /// <summary>
    /// Clears the toggle and the cached flag together so they stay in step.
    /// </summary>
    public void DeselectAll()
    {
        _select.isOn = false;
        isSelected = _select.isOn;
    }
    /// <summary>
    /// Stores the current screen in _lastScreen before switching. It then activates the edit panel
    /// and passes it this row's PhotoDetail.
    /// </summary>
    public void Edit()
    {
        ScreenManager._screenManagerInstance._dashBoardHeading.text = "EDIT PHOTO DETAILS";
        ScreenManager._screenManagerInstance._lastScreen = ScreenManager._screenManagerInstance._selectedScreen;
        ScreenManager._screenManagerInstance._selectedScreen = ScreenManager.ScreenName.EditPhotoDetails;
        ScreenManager._screenManagerInstance._editPhotoDetails.SetActive(true);
        Panel_editphotodetails _editPhotoPanel = ScreenManager._screenManagerInstance._editPhotoDetails.GetComponent<Panel_editphotodetails>();
        _editPhotoPanel.SetData(_pl);
    }
    public void Delete()
    {
        StartCoroutine("DeletePhotoAPI");
    }

    public void Download()
    {
        StartCoroutine("downloadTheActualImage");
    }

    /// <summary>
    /// Fetches _pl._image as a texture, and the using block disposes the request when the coroutine
    /// ends. A wait dialog is shown before sending. On success the texture is re-encoded as PNG
    /// into ImageDownloaderScript.imageData, and the download panel receives both the PhotoDetail
    /// and the texture.
    /// </summary>
    IEnumerator downloadTheActualImage()
    {
        using (UnityWebRequest uwr = UnityWebRequestTexture.GetTexture(_pl._image))
        {
            UI_Error.instance.Show("DOWNLOADING", "Please wait while your requested photo is downloading.", true);
            uwr.chunkedTransfer = false;
            yield return uwr.SendWebRequest();
            if (uwr.isNetworkError || uwr.isHttpError)
            {
                UI_Error.instance.Show("HTTP ERROR", uwr.error, false);
            }
            else
            {
                var texture = DownloadHandlerTexture.GetContent(uwr);
                // The bytes are PNG whatever format the server returned.
                byte[] bytes = texture.EncodeToPNG();
                ImageDownloaderScript.imageData = bytes;
                ScreenManager._screenManagerInstance._dashBoardHeading.text = "DOWNLOAD A PHOTO";
                ScreenManager._screenManagerInstance._lastScreen = ScreenManager._screenManagerInstance._selectedScreen;
                ScreenManager._screenManagerInstance._selectedScreen = ScreenManager.ScreenName.DownloadAPhoto;
                ScreenManager._screenManagerInstance._downloadPhoto.SetActive(true);
                ScreenManager._screenManagerInstance._downloadPhoto.GetComponent<Panel_downloaphoto>().SetData(_pl, texture);
            }
        }
    }
    /// <summary>
    /// Posts the user, photo id and token to deletephoto, and reads the reply as
    /// PhotoDeleteAPI.RootObject.
    /// </summary>
    IEnumerator DeletePhotoAPI()
    {
        WWWForm form = new WWWForm();
        form.AddField("user_id", PlayerPrefs.GetInt("id_key"));
        form.AddField("photo_id", _pl._id);
        form.AddField("API_token", PlayerPrefs.GetString("token_key")); ;

        var www = UnityWebRequest.Post(UI_ConfigAPI_Scripts.deletephoto, form);
        www.chunkedTransfer = false;
        yield return www.SendWebRequest();
        Debug.Log(www.error);
        Debug.Log("JSON DATA : " + www.downloadHandler.text);
        string jsonResponseString = www.downloadHandler.text;
        // JSON is parsed only when no error text is set. A null result shows either that error
        // text or "Empty response".
        RootObject data = string.IsNullOrEmpty(www.error) ? JsonUtility.FromJson<RootObject>(jsonResponseString) : null;
        if (data == null)
        {
            UI_Error.instance.Show("Response Error", string.IsNullOrEmpty(www.error) ? "Empty response" : www.error, false);
            yield break;
        }

        string response = data.responseCode;
        if (response == "success")
        {
            UI_Error.instance.Show(data.responseCode.ToUpper(), "Photo deleted succesfully", true);
            // On success the row is hidden, then control passes to Btn_ClickPhotos on
            // Panel_DesignManager_UI._instance.
            this.gameObject.SetActive(false);
            Panel_DesignManager_UI._instance.Btn_ClickPhotos();
            Debug.Log("3");
        }
        else
        {
            UI_Error.instance.Show(data.responseCode.ToUpper(), data.result[0]._message, true);
        }
    }

}
namespace PhotoDeleteAPI
{
    /// <summary>
    /// Shapes of the photo-delete reply. The using directive at the top lets the global-namespace
    /// code above refer to RootObject unqualified.
    /// </summary>
    [System.Serializable]
    public class Result
    {
        public string _photo_id;
        public string _message;
    }

    [System.Serializable]
    public class RootObject
    {
        public string responseCode;
        public List<Result> result;
    }

}
#endregion

#region Sharing Design
/// <summary>
/// Share dialog. It validates the typed address, checks connectivity, and then posts the share
/// request.
/// </summary>
public class Panel_ShareDesign : MonoBehaviour
{
    public InputField _emailInput;

    public void Confirm()
    {
        // Continues only when the text is nonempty and passes IsEmail. An invalid address returns
        // silently without showing any message.
        if (!(_emailInput.text.Length <= 0 || !Dobro.Text.RegularExpressions.TestEmail.IsEmail(_emailInput.text)))
        {
            if (Application.internetReachability != NetworkReachability.NotReachable)
            {
                StartCoroutine("ShareDesign_Api");
            }
            else
            {
                UI_Error.instance.Show("Network Error", "Please check internet connection", true);
            }

        }

    }
    /// <summary>
    /// Shares the design that ScreenManager is currently displaying (_displayingDesignInfo). The
    /// request posts the trimmed email with status 1 to the same endpoint the stop-sharing row
    /// uses.
    /// </summary>
    IEnumerator ShareDesign_Api()
    {
        WWWForm form = new WWWForm();
        form.AddField("user_id", PlayerPrefs.GetInt("id_key"));
        form.AddField("design_id", ScreenManager._screenManagerInstance._displayingDesignInfo._design_id);
        form.AddField("email", _emailInput.text.Trim());
        form.AddField("status", 1);
        form.AddField("API_token", PlayerPrefs.GetString("token_key"));

        var www = UnityWebRequest.Post(UI_ConfigAPI_Scripts.stopSharingDesign, form);
        www.chunkedTransfer = false;
        yield return www.SendWebRequest();
        string jsonResponseString = www.downloadHandler.text;
        Debug.Log(www.error);
        Debug.Log("JSON DATA : " + www.downloadHandler.text);

        // Namespace-qualified because the PhotoDeleteAPI using also brings a RootObject into
        // scope.
        SharingDesign.RootObject data = string.IsNullOrEmpty(www.error) ? JsonUtility.FromJson<SharingDesign.RootObject>(jsonResponseString) : null;
        if (data == null)
        {
            UI_Error.instance.Show("Response Error", string.IsNullOrEmpty(www.error) ? "Empty response" : www.error, false);
            yield break;
        }

        string response = data.responseCode;
        // On success, resets the heading and screen to Design Manager, clears the address and
        // hides the panel before showing the confirmation.
        if (response == "success")
        {
            ScreenManager._screenManagerInstance._dashBoardHeading.text = "DESIGN MANAGER";
            ScreenManager._screenManagerInstance._selectedScreen = ScreenManager.ScreenName.DesignManager;
            _emailInput.text = string.Empty;
            this.gameObject.SetActive(false);
            UI_Error.instance.Show("Shared Successfully", "The chosen design has been shared with the selected user successfully.", false);

        }
        else
        {
            UI_Error.instance.Show(response, data.result[0]._message, false);
        }

    }
    /// <summary>
    /// Performs the same reset as a successful share, without sending a request.
    /// </summary>
    public void Cancel_Share()
    {
        ScreenManager._screenManagerInstance._selectedScreen = ScreenManager.ScreenName.DesignManager;
        ScreenManager._screenManagerInstance._dashBoardHeading.text = "DESIGN MANAGER";
        _emailInput.text = string.Empty;
        this.gameObject.SetActive(false);
    }
}


namespace SharingDesign
{
    [System.Serializable]
    public class Result
    {
        public string _message;
        public string _plan_id;
        public string _to_user_id;
    }

    [System.Serializable]
    public class RootObject
    {
        public string responseCode;
        public List<Result> result;
    }
}

#endregion

#region Upload A Plan

/// <summary>
/// Plan upload panel. Awake sets the _instance singleton, which the file-picker callback uses.
/// DisplayPhoto or DisplayPhotoTexture fills tex and the static bytes, and Confirm builds the
/// upload from them.
/// </summary>
public class Panel_uploadAplan : MonoBehaviour
{
    public static Panel_uploadAplan _instance;
    public InputField _location;
    public GameObject _fileOpenBrowser;
    public Image _selectedImage;
    /// <summary>
    /// Static, so the encoded image is shared by every instance and survives the panel being
    /// disabled.
    /// </summary>
    static byte[] bytes;
    public InputField fileNameField;
    Text playerText;


    public ClickAndGetImage clickAndGetImageNative;
    Texture2D tex;

    /// <summary>
    /// Together with OpenWIthPlanner, this chooses the endpoint in Confirm. When OpenWIthPlanner is
    /// true, this flag is never consulted.
    /// </summary>
    bool uploadBasicImage = true;

    bool OpenWIthPlanner = true;
    public void Awake()
    {
        _instance = this;
    }

    /// <summary>
    /// Routes by platform: WebGL hands off to ClickAndGetImage, the two Windows Store player
    /// targets do nothing here, and every other platform shows the in-scene file browser object.
    /// </summary>
    public void Open_FileBrowser()
    {
        if (Application.platform == RuntimePlatform.WebGLPlayer)
        {
            clickAndGetImageNative.uploadImage();
        }
        else if (Application.platform == RuntimePlatform.WSAPlayerX64 || Application.platform == RuntimePlatform.WSAPlayerX86)
        {

        }
        else
            _fileOpenBrowser.SetActive(true);
    }

    /// <summary>
    /// Opens the Windows picker in the Pictures library, filtered to .png and .jpg files. The
    /// callback displays the chosen file only while UploadAPlan is the selected screen. The
    /// extension is decided by whether the whole path contains "png".
    /// </summary>
    public void ShowFileOpenPicker()
    {
        string AddressPath = string.Empty;

        string persitentDataPath = Application.persistentDataPath;
        string extensionname = ".png";
        WSANativeFilePicker.PickSingleFile("Select", WSAPickerViewMode.Thumbnail, WSAPickerLocationId.PicturesLibrary, new string[] { ".png", ".jpg" }, (result) =>
        {
            if (result != null)
            {
                AddressPath = result.Path;

                if (result.Path.Contains("png"))
                {
                    extensionname = ".png";
                }
                else
                {
                    extensionname = ".jpg";
                }

                if (ScreenManager._screenManagerInstance._selectedScreen == ScreenManager.ScreenName.UploadAPlan)
                {
                    _instance.DisplayPhoto(AddressPath);


                }
            }

        });
    }

    void OnPathSelected(string path)
    {
    }

    public void Confirm()
    {

        // Needs both a displayed path in _location and nonempty image bytes. Otherwise it shows
        // the select-file dialog and returns.
        if (string.IsNullOrEmpty(_location.text) || bytes.Length <= 0)
        {
            UI_Error.instance.Show("SELECT FILE", "Please browse the .png or .jpg file to upload a plan", false);
            return;
        }
        WWWForm form = new WWWForm();
        string plansName = fileNameField.text;
        print(plansName);
        // Attached as a file named with the field text and typed image/png, which matches the PNG
        // encoding done when the image was loaded.
        form.AddBinaryData("image_name", bytes, plansName, "image/png");
        form.AddField("API_token", PlayerPrefs.GetString("token_key"));
        form.AddField("user_id", PlayerPrefs.GetInt("id_key"));
        print(LoadScene.currentId + "   " + InAppBrowserActions.loadID + "    " + InAppBrowserActions.userID);

        // Each branch below replaces www, so only the last assignment is sent. The query carries
        // InAppBrowserActions.userID and loadID plus the texture size; a 1024x768 image sends
        // width=1024 and height=768.
        var www = UnityWebRequest.Post(ConfigStatics.serverIP + "webservice2/index?callback=uploadPlan&user_id=" + InAppBrowserActions.userID + "&design_id=" + InAppBrowserActions.loadID + "&height=" + tex.height + "&width=" + tex.width + "&fileType=png", form);
        www.chunkedTransfer = false;
        if (OpenWIthPlanner)
        {
            // The backing_scan request puts the raw file-name text into image_name and fixes the
            // format to Metric.
            www = UnityWebRequest.Post(ConfigStatics.serverIP + "API_demo/backing_scan.php?user_id=" + InAppBrowserActions.userID + "&design_id=" + InAppBrowserActions.loadID + "&image_name=" + plansName + "&format=Metric" + "&width=" + tex.width + "&height=" + tex.height, form);
            www.chunkedTransfer = false;
            print("calling backscan");
        }
        else
   if (uploadBasicImage)
        {
            www = UnityWebRequest.Post(ConfigStatics.serverIP + "webservice2/index?callback=uploadPhoto&design_id=" + 222 + "&user_id=" + InAppBrowserActions.userID, form);
        }
        else
        {
            www = UnityWebRequest.Post(ConfigStatics.serverIP + "/webservice2/index?callback=uploadLogo&user_id=" + InAppBrowserActions.userID, form);
        }
        print(www.url);
        StartCoroutine(SubmitForm(www));
    }

    public void DisplayPhoto(string path)
    {

        Debug.Log("PATH RECIEVED " + path);
        if (File.Exists(path))
        {
            Debug.Log("PATH EXIST " + path);
            byte[] byteArray = File.ReadAllBytes(path);
            // The 200x200 size is temporary, because LoadImage resizes the texture to the decoded
            // image. The sprite covers the whole texture with a centred pivot.
            tex = new Texture2D(200, 200);
            tex.LoadImage(byteArray);
            Sprite sprite = Sprite.Create(tex, new Rect(0.0f, 0.0f, tex.width, tex.height), new Vector2(0.5f, 0.5f));

            _selectedImage.sprite = sprite;
            _selectedImage.gameObject.SetActive(true);
            // Re-encoded so the upload is always PNG, even when the file was a JPG.
            bytes = tex.EncodeToPNG();
            _location.text = path;
        }
    }

    /// <summary>
    /// Accepts a texture that is already loaded and keeps a reference to the caller's texture. That
    /// texture must be readable for EncodeToPNG to succeed.
    /// </summary>
    public void DisplayPhotoTexture(Texture2D textIn, string inPath)
    {

        Debug.Log("PATH RECIEVED " + inPath);
        tex = new Texture2D(200, 200);
        tex = textIn;
        Sprite sprite = Sprite.Create(tex, new Rect(0.0f, 0.0f, tex.width, tex.height), new Vector2(0.5f, 0.5f));

        _selectedImage.sprite = sprite;
        _selectedImage.gameObject.SetActive(true);
        bytes = tex.EncodeToPNG();
        _location.text = inPath;
    }


    public void Cancel()
    {
        ScreenManager._screenManagerInstance._dashBoardHeading.text = "START NEW DESIGN";
        ScreenManager._screenManagerInstance._selectedScreen = ScreenManager.ScreenName.DesignManager;
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// Clearing the path makes Confirm refuse the next upload until an image is displayed again,
    /// even though the static bytes remain.
    /// </summary>
    void OnDisable()
    {
        _location.text = string.Empty;
    }
    /// <summary>
    /// Sends the request and logs the body. An error is only logged, while a clean reply starts
    /// WaitForPopup.
    /// </summary>
    IEnumerator SubmitForm(UnityWebRequest www)
    {
        Debug.Log("calling wwww");
        yield return www.SendWebRequest();

        print(www.downloadHandler.text);
        if (www.error != null)
        {

            print(www.error);
        }
        XmlSerializer serializer = new XmlSerializer(typeof(ApisXML.Response));
        if (www.error != null)
        {
            Debug.Log(www.error);
        }
        else
        {
            StartCoroutine(WaitForPopup());
        }
    }

    /// <summary>
    /// Yields once through WaitForSeconds(0), then loads the planner scene only when
    /// OpenWIthPlanner is set.
    /// </summary>
    IEnumerator WaitForPopup()
    {
        print("browser off");
        yield return new WaitForSeconds(0);

        if (OpenWIthPlanner)
        {
            StartCoroutine(LoadYourAsyncScene());
        }
    }

    /// <summary>
    /// Shows the loading bar and starts loading build index 1 asynchronously.
    /// </summary>
    IEnumerator LoadYourAsyncScene()
    {
        ScreenManager._screenManagerInstance.loadingPanelBar.SetActive(true);
        AsyncOperation asyncLoad = SceneManager.LoadSceneAsync(1);

        // Wait until the asynchronous scene fully loads
        while (!asyncLoad.isDone)
        {
            yield return null;
        }
    }

}
#endregion
