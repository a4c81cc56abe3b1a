using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
/// <summary>
/// This script handles all the panel screens that are to be seen on each click 
/// like:
/// Login Screen, Dashbord Screen, Start New Design Screen, Design Manager, 
/// Detail Design Screen, How to start new Design Screen, Template Selection Screen 
/// Upload a plan Screen, Add New Client Screen, Edit Client Screen, Assign Design Screen
/// Share Design Screen, Edit Photo Detail Screen, Download a photo Screen
/// </summary>
public class ScreenManager : MonoBehaviour
{
    public static ScreenManager _screenManagerInstance = null;
    #region "SAVED PLAYER PREFS KEY"
    [SerializeField]
    public static string user_key;
    [SerializeField]
    public static string pass_key;
    [SerializeField]
    public static int id_key;
    [SerializeField]
    public static string token_key;
    #endregion
    #region "Screen NAMES"
    //This enum defines all the screen used in this project
    public enum ScreenName {LoginScreen, DashboardScreen, StartNewDesignScreen, DesignManager, SharingCentre, HelpCentre,
                                NewDesignDetail, HowToStartNewDesign, TemplateSelection, UploadAPlan, Add_EditClient,
                                AssignDesign, ShareDesign,EditPhotoDetails,DownloadAPhoto};
    #endregion
    #region "Screen Manager BOOL"


    /// <summary>
    /// if true- remember me , sign in,create account Screen enable true
    /// if false- remember me , sign in , create account Screen enable false
    /// </summary>
    public IsRememberMe isRememberMebool;

    #endregion
    #region "12 current visible Screen,StringTemp and Different panels"
    /// <summary>
    /// This is an Instance (object) variable Selected for a screen, indicated with the help of enum "ScreenName"
    /// </summary>
    public ScreenName _selectedScreen;
    /// <summary>
    /// This is an Instance (object) variable Last visited a/c to back button , indicated with the help of enum "ScreenName" 
    /// </summary>
    public ScreenName _lastScreen;
    /// <summary>
    /// This variable interacts with the Dashboard_UI script to highlight and show the labels of the Menu
    /// (left menu)
    /// </summary>
    public Dashboard_UI _dash;
    /// <summary>
    /// LoginPAnel with all parameters (User,pass, remember me , create account, sign in etc)
    /// </summary>
    public GameObject _loginPanel;
    /// <summary>
    /// Panel to shown, to make a "forgot password"
    /// </summary>
    public GameObject _forgotPasswordPanel;
    /// <summary>
    /// Panel to shown, to make a "forgot username"
    /// </summary>
    public GameObject _forgotUsernamePanel;
    /// <summary>
    /// "START NEW DESIGN" Btn, on LEF MENU in Dashboard will open this panel
    /// </summary>
    public GameObject _dashboardPanel;
    /// <summary>
    /// "START NEW DESIGN" Screen, with Client List Panel and stuff
    /// </summary>
    public GameObject _startNewDesignScreen;
    /// <summary>
    /// Screen to show design details like select details, floors, renderings, 
    /// export images etc --READ ONLY 
    /// </summary>
    public GameObject _designDetailScreen;   //READ ONLY DESIGN
    /// <summary>
    /// 'How to start your design' Screen with 3 buttons- create a template, upload a plan, begin from scratch
    /// </summary>
    public GameObject _howToStartURDesign;
    /// <summary>
    /// Template Selection Screen to  create a design again via a template
    /// </summary>
    public GameObject _templateSelection;

    /// <summary>
    /// * "Upload Design Developers-UI" Screen with 3 buttons
        //>>> Download a plan template: - Generic xml to work on
        //>>> Download the planner app:-  Open the link to download the planner
        //>>> Upload a plan:- Existing xml project with an extra node with image location added http URL
    /// </summary>
    public GameObject _uploadaPlan;
    /// <summary>
    /// Design Manager panel/heading screen
    /// </summary>
    public GameObject _designManager;
    /// <summary>
    /// AddNew Client Screen contains screen with fields to add a new client - to DB
    /// </summary>
    public GameObject _addaNewClient;
    /// <summary>
    /// Design_AssignDesign Screen screen with fields to add a new client - to DB
    /// </summary>
    public GameObject _assignDesign;
    /// <summary>
    /// ShareDesign Screen fields to Share A design - API CALL to DB
    /// </summary>
    public GameObject _shareDesign;
    /// <summary>
    /// This is the whole Tight HOrizontal panel screen with Photograph File Name Title part of panel in HORI Scroll BOX
    /// when clicked "Photo (tab)" button within "Design Manager" 
    /// </summary>
    public GameObject _photoReview;
    /// <summary>
    /// Edit Photo Details Screen - API CALL to DB
    /// </summary>
    public GameObject _editPhotoDetails;
    /// <summary>
    /// Download a Photo screen - API CALL to DB
    /// </summary>
    public GameObject _downloadPhoto;
    /// <summary>
    /// Sharing Center Screen containing 5 buttons (Design/applications) redirect to /views/libraryOverview/ui_startup.aspx?folder=folder_id
    /// <<Sharing Centre NEW>> - direct to iframe canvas created to "basket.aspx?module_id=627&folderid=154"
    /// </summary>
    public GameObject _sharingCentre;

    /// <summary>
    /// Screen labelled on Top of the Screen 24/7 support| Helpdesk etc
    /// </summary>
    public Text _dashBoardHeading;

    /// <summary>
    /// This is an Integer(number) variable Selected for a chosen menu from left panel of the dashboard, indicated with the help of enum "ScreenName"
    /// This Integer(number) variable forms an Instantisation object this _screenManagerInstance.selectedMenu
    /// Number indicates the chosen position for chosen menu
    /// Dashboard : = 0,----Start New Design:= 1----,Design Manager := 2----,Sharing Centre := 3 ---- ,Help Centre := 4,*** Logout or EXIT === 5 
    /// </summary>
    public int selectedMenu;

    /// <summary>
    /// This variable interacts with the UploadDesign_UI script to specify the green panel screen design type
    /// Default Value is "TemplateDesign" (Design which are created from templates)
    /// </summary>
    public GameObject _templateDesign;

    /// <summary>
    /// This variable interacts with the StartNewDesign_UI script to get the Client info which is Clicked on
    /// </summary>
    public Client_CompleteDetail _selectClientFromLeftPanel;
    public int clientID_SelectedForNewDesign;
    public string tagID_SelectedForNewDesign;
    #endregion
    #region "Screens UI and Parser Instance"
    /// <summary>
    /// This variable interacts with the Panel_DesignManager_UI script to highlighting and clicking for Heading Design--
    /// ("Standard" TAG, Title of the Design, Bedrooms, Updated, Floors, RENDER, Current STATUS, etc  appears on a File Browser )
    /// </summary>
    public GameObject _headingDesign;
    /// <summary>
    /// This variable interacts with the Panel_DesignManager_UI script to highlighting and clicking for Photoss---
    /// ( Grey PNG file, File Name, size Date, Photograph, File with image extension with Heading photograph  appears on a File Browser ) 
    /// </summary>
    public GameObject _headingPhotos;
    /// <summary>
    /// Instantisation object for a selected Design - getting this selected design from FileBrowser_UI script
    /// </summary>
    public DesignDetail _displayingDesignInfo;
    //Show data of design list either of a client id provided OR ) else of my own:
    public int displayDesignListClientId;
    #endregion
    #region "IN-APP BROWSER LOADING"
    public GameObject fileBrowser;
    public GameObject loadingPanelBar;
    public LoginProductParser loginProductparser;
    public GameObject staticLoadingImage;
    public GameObject inappBrowserPrefab;
    public GameObject loginProductXmlParserPrefab;
    #endregion
    public static bool debugFlag = false;

    [Header("MY DESIGN TAB HIGHLIGHT")]
    public Text _myDesignText;
    public Image _myDesignouterBorder;
    public Image _myDesignFill;
    public Image _star;
    public Image _starOuter;
    [Header("CLIENT HEAD FROM START NEW DESIGN PANEL")]
    public GameObject go_address;
    public GameObject go_otherdetail_0;
    public GameObject go_otherdetail;
    public Text headText;
    public GameObject _starToShow;
    public GameObject _charToShow;
    public GameObject _GO_delclient;
    public GameObject _GO_editclient;


    [Header("NEW DESIGN CREATED")]
    [Tooltip("New Design Inserted/creatd by this ID")]
    public int newDesignCreated_designid;
    [Tooltip("The user who created : looged in person")]
    public int newDesignCreated_loggedinUser;
    [Tooltip("The client on which user click from start new design (+)")]
    public int newDesignCreated_clientClicked;

    public Font darkBold;
    public Font lightBold;
    [SerializeField]
    public List<TagList> tagListDesign_main = new List<TagList>();
    public List<TagList> _clientTagList = new List<TagList>();

    /// <summary>
    /// Resets all the Screens active to false, when Open new screen Or closing the application
    /// </summary>
    public void ResetAllScreens_setActive()
    {

        _loginPanel.SetActive(false);
        _startNewDesignScreen.SetActive(false);
        _designManager.SetActive(false);
        _sharingCentre.SetActive(false);
        _downloadPhoto.SetActive(false);
        _editPhotoDetails.SetActive(false);
        _photoReview.SetActive(false);
        _shareDesign.SetActive(false);
        _assignDesign.SetActive(false);
        _addaNewClient.SetActive(false);
        _uploadaPlan.SetActive(false);
        _templateSelection.SetActive(false);
        _howToStartURDesign.SetActive(false);
        _designDetailScreen.SetActive(false);

    }
    /// <summary>
    /// On Start, after loading all data, screens: Intantiating - doing inAppBrowser Intitialisation/xml parser
    /// </summary>
    private void Start()
    {
        // Both lookups use the "(Clone)" suffix that Instantiate gives, so an object left over
        // from an earlier scene load is reused rather than created again.
        var InappBrowserActions = GameObject.Find("Inapp Load Actions(Clone)");
        var loginxmlparser = GameObject.Find("loginProductXmlParser(Clone)");
        if (InappBrowserActions == null)
        {
            Instantiate(inappBrowserPrefab);
        }
        // Either branch must set screenManagerScript, because a reused parser would otherwise
        // still point at a manager from an earlier scene.
        if (loginxmlparser == null)
        {
            GameObject go = Instantiate(loginProductXmlParserPrefab);
            loginProductparser = go.GetComponent<LoginProductParser>();
            loginProductparser.screenManagerScript = this;
        }
        else
        {
            loginProductparser = loginxmlparser.GetComponent<LoginProductParser>();
            loginProductparser.screenManagerScript = this;
        }
    }

    private void Awake()
    {
        // Awake runs before Start, so the static instance is set before any other script's Start
        // can reach it through _screenManagerInstance.
        _screenManagerInstance = this;
        Application.targetFrameRate = 90;

        // The dashboard is opened straight away only when both the session flag is 1 and a token
        // is stored in PlayerPrefs; if either is missing, the login screen is used.
        if (LoginProductParser.SessionInt == 1 && PlayerPrefs.HasKey("token_key"))
        {
            if (debugFlag)
            {
                Debug.Log("API SAVED TOKEN FOUND");
            }
            MyClient _myClient = new MyClient();
            _myClient.LoadClientDetail();

            // Both current and last screen are set to Dashboard, so a back press from here has no
            // earlier screen to return to.
            _selectedScreen = ScreenName.DashboardScreen;
            _lastScreen = ScreenManager.ScreenName.DashboardScreen;
            _loginPanel.SetActive(false);
            _dashboardPanel.SetActive(true);
            // The tag lists live on this object, so a reloaded scene (back from the planner) fetches
            // them again, as LoginSuccess does.
            StartCoroutine("Fetch_DisplayDesignTagList");
            StartCoroutine("Fetch_DisplayClientTagList");
            PrintCompleteSavedData();
        }
        else
        {
            if (debugFlag)
            {
                Debug.Log("API SAVED TOKEN NOT FOUND ");
            }
            _selectedScreen = ScreenName.LoginScreen;
            _lastScreen = ScreenManager.ScreenName.LoginScreen;
            PrintCompleteSavedData();
        }
    }
    /// <summary>
    /// Checks the Player Prefs keys saved in the system
    /// </summary>
    void PrintCompleteSavedData()
    {
        if (PlayerPrefs.HasKey("user_key"))
        {

        }
        if (PlayerPrefs.HasKey("pass_key"))
        {

        }
        if (PlayerPrefs.HasKey("id_key"))
        {

        }
        if (PlayerPrefs.HasKey("token_key"))
        {

        }
    }

    /// <summary>
    /// Deletes the current session when the Application is closed
    /// </summary>
    private void OnApplicationQuit()
    {
        MyClient _myClient = new MyClient();
        _myClient.DeleteCurrentSession();
    }


    /// <summary>
    /// On LoginSuccess screen =Opens the Dashboard screen + changes the dashDoardState to DashboardScreen
    /// + fetches the Tag list from Web.  XML parsing of 1st Click call and 2nd Click call for taglist and design list 
    /// </summary>
    public void LoginSuccess()
    {
        _loginPanel.SetActive(false);
        _dashboardPanel.SetActive(true);
        _selectedScreen = ScreenName.DashboardScreen;
        // Last screen is set to Login, so a back press from the dashboard at this point leads to
        // the LoginScreen case, which shows the login panel again.
        _lastScreen= ScreenName.LoginScreen;
        // Both coroutines post to the same getTag endpoint and then filter the reply, one for
        // "design" tags and one for "client" tags. They run side by side, so neither list is
        // filled when LoginSuccess returns.
        StartCoroutine("Fetch_DisplayDesignTagList");
        StartCoroutine("Fetch_DisplayClientTagList");

        staticLoadingImage.SetActive(true);
        loginProductparser.callFirstXml();
        // The flag is set after the first XML call, and Awake checks it together with the stored
        // token.
        LoginProductParser.SessionInt = 1;
    }

    IEnumerator Fetch_DisplayDesignTagList()
    {
        WWWForm form = new WWWForm();
        // user_id and API_token are read from PlayerPrefs, so a stored id and token must already
        // exist. A missing int key is read as 0 and a missing string key as empty.
        form.AddField("user_id", PlayerPrefs.GetInt("id_key"));
        form.AddField("API_token", PlayerPrefs.GetString("token_key"));
        using (UnityEngine.Networking.UnityWebRequest www = UnityEngine.Networking.UnityWebRequest.Post(UI_ConfigAPI_Scripts.getTag, form))
        {
            www.chunkedTransfer = false;
            yield return www.SendWebRequest();
            #region "READER"
            // After SendWebRequest yields, isDone holds for both success and network error, so the
            // reply text is parsed either way. Only a responseCode of "success" adds items.
            if (www.isDone)
            {
                TagList_JSON tag_JSON = JsonUtility.FromJson<TagList_JSON>(www.downloadHandler.text);
                if (tag_JSON.responseCode == "success")
                {
                    tagListDesign_main.Clear();
                    foreach (TagList item in tag_JSON.tagList)
                    {
                        if (item._tag_type == "design")
                        {
                            tagListDesign_main.Add(item);
                        }
                    }
                }
            }
            #endregion
        }

    }

    /// <summary>
    /// Gets the string of a design tag from the design tag id
    /// </summary>
    /// <returns></returns>
    public string getstringofDesignTag(string tagid)
    {
        // If no tag has the id, an empty string is returned. If several match, the loop does not
        // break, so the last matching title wins.
        string tag_val = string.Empty;
        foreach (TagList item in tagListDesign_main)
        {
            if (item._id == tagid)
            {
                tag_val = item._title;
            }
        }
        return tag_val;
    }

    IEnumerator Fetch_DisplayClientTagList()
    {
        WWWForm form = new WWWForm();
        form.AddField("user_id", PlayerPrefs.GetInt("id_key"));
        form.AddField("API_token", PlayerPrefs.GetString("token_key"));
        using (UnityEngine.Networking.UnityWebRequest www = UnityEngine.Networking.UnityWebRequest.Post(UI_ConfigAPI_Scripts.getTag, form))
        {
            www.chunkedTransfer = false;
            yield return www.SendWebRequest();
            #region "READER"
            if (www.isDone)
            {
                TagList_JSON tag_JSON = JsonUtility.FromJson<TagList_JSON>(www.downloadHandler.text);
                if (tag_JSON.responseCode == "success")
                {
                    _clientTagList.Clear();
                    foreach (TagList item in tag_JSON.tagList)
                    {
                        if (item._tag_type == "client")
                        {
                            // Each client tag is copied into a new TagList, so later changes to
                            // the parsed reply objects do not reach _clientTagList.
                            TagList _newtag = new TagList();
                            _newtag._id = item._id;
                            _newtag._title = item._title;
                            _newtag._tag_type = item._tag_type;
                            _clientTagList.Add(_newtag);

                        }
                    }
                }
            }
            #endregion
        }
    }

    /// <summary>
    /// Gets a Client Tag using its id!
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public string GetCLientTagbyId(string id)
    {
        // Unlike the design lookup, this loop breaks at the first match, so the first matching
        // title wins. An empty string means no match.
        string tag_val = string.Empty;
        foreach (TagList item in _clientTagList)
        {
            // Equals is called on the stored id, so an entry with a null _id would throw here.
            if (item._id.Equals(id))
            {
                tag_val = item._title;
                break;
            }
        }
        return tag_val;
    }

    /// <summary>
    /// Changes the Defalt vlaue of id to zero for creating a new design
    /// </summary>
    public void CreateMyDesign()
    {
        // Zero stands for "no client", i.e. a design that belongs to the logged-in user.
        clientID_SelectedForNewDesign = 0;
    }

    /// <summary>
    /// Highlights and un-highlights the design Tab based on the argument passed
    /// </summary>
    /// <param name="tohighlight"></param>
    public void DesignTab_HighLight(bool tohighlight)
    {
        if (tohighlight)
        {
            _myDesignFill.color = getOrangeColor();
            _myDesignText.color = getWhiteColor();
            _myDesignouterBorder.color = getBlackColor();
            _starOuter.color = getBlackColor();
            //reset all those client list prefab
            foreach (GameObject item in StartNewDesign_UI._startNewDesigninstance._clientList)
            {
                item.GetComponent<Client_Prefab>().Reset_Default();
            }
            Hide_update_ClientHead(true);
        }
        else
        {
            _myDesignFill.color = getWhiteColor();
            _myDesignText.color = getBlackColor();
            _myDesignouterBorder.color = getWhiteColor();
            _starOuter.color = getWhiteColor();
            Hide_update_ClientHead(false);
        }
    }
    /// <summary>
    /// Hides/Shows the client head from start new deisgn screen on clicking design btn/client prefab respectively
    /// </summary>
    /// <param name="tohide"></param>
    void Hide_update_ClientHead(bool tohide)
    {
        if (tohide)
        {
            go_address.SetActive(false);
            go_otherdetail_0.SetActive(false);
            go_otherdetail.SetActive(false);
            headText.text = "MY DESIGNS";
            _starToShow.SetActive(true);
            _charToShow.SetActive(false);
            // The delete and edit client buttons are only touched while the design manager is
            // open. Elsewhere they keep their current state.
            if (_designManager.activeSelf)
            {
                _GO_delclient.SetActive(false);
                _GO_editclient.SetActive(false);
            }
        }
        else
        {
            go_address.SetActive(true);
            go_otherdetail_0.SetActive(true);
            go_otherdetail.SetActive(true);
            _charToShow.SetActive(true);
            _starToShow.SetActive(false);
            if (_designManager.activeSelf)
            {
                // When deleted clients are being viewed, the delete and edit buttons stay hidden
                // even after a client row is picked.
                if (!StartNewDesign_UI._startNewDesigninstance._viewingDeletedClient.isOn)
                {
                    _GO_delclient.SetActive(true);
                    _GO_editclient.SetActive(true);
                }
                else
                {
                    _GO_delclient.SetActive(false);
                    _GO_editclient.SetActive(false);
                }
            }
        }
    }
    /// <summary>
    /// Shows only my design in design section
    /// </summary>
    public void ShowMyDesignOnly() //Show data of design list either of a client id provided OR ) else of my own!
    {
        DesignTab_HighLight(true);
        // Zero makes the design list load the user's own designs instead of a client's.
        displayDesignListClientId = 0;

        if (_screenManagerInstance._designManager.activeSelf)
        {
            _screenManagerInstance._headingPhotos.SetActive(false);
            // The photos heading is switched off and the design heading on just before the checks,
            // so of the two calls below only Btn_ClickDesign runs here.
            _screenManagerInstance._headingDesign.SetActive(true);
            if (_screenManagerInstance._headingDesign.activeSelf)
            {
                Panel_DesignManager_UI._instance.Btn_ClickDesign();
            }
            if (_screenManagerInstance._headingPhotos.activeSelf)
            {
                Panel_DesignManager_UI._instance.Btn_ClickPhotos();
            }
            if (debugFlag)
            {
                Debug.Log("4");
            }

        }
    }
    /// <summary>
    /// Share design screen open
    /// </summary>
    public void Open_ShareDesignScreen()
    {
        _screenManagerInstance._dashBoardHeading.text = "SHARE A DESIGN";
        // The current screen is saved before it is replaced, so the back button can return to it.
        _lastScreen = _selectedScreen;
        _screenManagerInstance._selectedScreen = ScreenManager.ScreenName.ShareDesign;
        _shareDesign.SetActive(true);
    }
    /// <summary>
    /// Assign design screen open
    /// </summary>
    public void Open_AssignDesignScreen()
    {
        _screenManagerInstance._dashBoardHeading.text = "ASSIGN A DESIGN";
        _lastScreen = _selectedScreen;
        _screenManagerInstance._selectedScreen = ScreenManager.ScreenName.AssignDesign;
        _assignDesign.SetActive(true);
    }
    /// <summary>
    /// open NewDesignDetail Screen --openfromshareing
    /// </summary>
    public void Open_DesignDetail(bool isnewOne = true)
    {
        if (isnewOne)
        {
            // A new design clears the displayed design, so the detail screen starts empty. Editing
            // keeps the current one.
            _displayingDesignInfo = null;
            _dashBoardHeading.text = "DESIGN DETAILS";
        }
        else
        {
            _dashBoardHeading.text = "EDIT DESIGN DETAILS";
        }
        _lastScreen = _selectedScreen;
        _screenManagerInstance._selectedScreen = ScreenManager.ScreenName.NewDesignDetail;
        _designDetailScreen.SetActive(true);
    }
    /// <summary>
    /// Open_HowTostartUrDesign
    /// </summary>
    public void Open_HowTostartUrDesign()
    {
        _dashBoardHeading.text = "START NEW DESIGN";
        // All screens are reset first and _lastScreen is not changed, so back from here uses
        // whatever last screen was already set.
        _screenManagerInstance.ResetAllScreens_setActive();
        _screenManagerInstance._selectedScreen = ScreenManager.ScreenName.HowToStartNewDesign;
        _howToStartURDesign.SetActive(true);
    }
    public void Open_UploadDesign()
    {
        _dashBoardHeading.text = "UPLOAD A PLAN";
        _screenManagerInstance._lastScreen = _screenManagerInstance._selectedScreen;
        _screenManagerInstance._selectedScreen = ScreenManager.ScreenName.UploadAPlan;
        _uploadaPlan.SetActive(true);
    }
    public void Open_TemplateDesign()
    {
        _dashBoardHeading.text = "TEMPLATE SELECTION";
        _screenManagerInstance._lastScreen = _screenManagerInstance._selectedScreen;
        _screenManagerInstance._selectedScreen = ScreenManager.ScreenName.TemplateSelection;
        _templateSelection.SetActive(true);
    }
    public void Open_AddNewClient()
    {
        // _lastScreen is left unchanged here, unlike the other Open_ methods.
        _screenManagerInstance.ResetAllScreens_setActive();
        _screenManagerInstance._selectedScreen = ScreenName.Add_EditClient;
        _addaNewClient.SetActive(true);
    }
    /// <summary>
    ///  function to direct Dashboard to designmanager in left menu of dashboard ,when already booted the screen
    /// </summary>
    public void Open_DesignManagerTabDirectly()
    {
        _screenManagerInstance._dashBoardHeading.text = "DESIGN MANAGER";
        // The design manager is shown inside the start-new-design screen, so both panels have to
        // be active.
        _screenManagerInstance.ResetAllScreens_setActive();
        _screenManagerInstance._selectedScreen = ScreenManager.ScreenName.DesignManager;
        _screenManagerInstance._startNewDesignScreen.SetActive(true);
        _screenManagerInstance._designManager.SetActive(true);
    }

    /// <summary>
    /// ON Back button click - using last screen and last menu active- to toggle between screens
    /// </summary>
    public void BackBtn_TopPanel()
    {
        if (debugFlag)
        {
            Debug.Log("........................BACK BUTTON........................................");
        }
        // The switch runs on the screen saved as last, and most cases only pick selectedMenu.
        // OpenAtBack then opens the screen for that menu index.
        switch (_lastScreen)
        {
            case ScreenManager.ScreenName.LoginScreen:
                _screenManagerInstance.ResetAllScreens_setActive();
                _loginPanel.SetActive(true);
                _dashboardPanel.SetActive(false);
                _selectedScreen = ScreenName.LoginScreen;
                _lastScreen= ScreenName.LoginScreen;
                // The login screen is shown here, so OpenAtBack must not hide it again.
                return;
            case ScreenManager.ScreenName.DashboardScreen:
                _screenManagerInstance.ResetAllScreens_setActive();
                _dash.ShowAllLabels();
                _dashBoardHeading.text = "DASHBOARD";
                _screenManagerInstance.selectedMenu = 0;
                break;
            case ScreenManager.ScreenName.StartNewDesignScreen:
                ResetAllScreens_setActive();
                _dashBoardHeading.text = "START NEW DESIGN";
                _dash.HideAllLabels();
                _screenManagerInstance.selectedMenu = 1;
                break;
            case ScreenManager.ScreenName.DesignManager:
                ResetAllScreens_setActive();
                _dashBoardHeading.text = "DESIGN MANAGER";
                _dash.HideAllLabels();
                _screenManagerInstance.selectedMenu = 2;
                // Each of these checks closes one overlay opened from the design manager and sets
                // last screen to Dashboard, so a second back press leads to the dashboard.
                if (_selectedScreen == ScreenName.AssignDesign)
                {
                    _screenManagerInstance._selectedScreen = ScreenName.DesignManager;
                    _lastScreen = ScreenName.DashboardScreen;
                    _screenManagerInstance._dashBoardHeading.text = "DESIGN MANAGER";
                    _assignDesign.SetActive(false);
                }
                if (_selectedScreen == ScreenName.NewDesignDetail)
                {
                    _screenManagerInstance._selectedScreen = ScreenName.DesignManager;
                    _lastScreen = ScreenName.DashboardScreen;
                    _screenManagerInstance._dashBoardHeading.text = "DESIGN MANAGER";
                    _designDetailScreen.SetActive(false);

                }
                if (_selectedScreen == ScreenName.ShareDesign)
                {
                    _screenManagerInstance._selectedScreen = ScreenName.DesignManager;
                    _lastScreen = ScreenName.DashboardScreen;
                    _screenManagerInstance._dashBoardHeading.text = "DESIGN MANAGER";
                    _shareDesign.SetActive(false);

                }
                if (_selectedScreen == ScreenName.EditPhotoDetails)
                {
                    _screenManagerInstance._selectedScreen = ScreenName.DesignManager;
                    _lastScreen = ScreenName.DashboardScreen;
                    _screenManagerInstance._dashBoardHeading.text = "DESIGN MANAGER";
                    _editPhotoDetails.SetActive(false);

                }
                if (_selectedScreen == ScreenName.DownloadAPhoto)
                {
                    _screenManagerInstance._selectedScreen = ScreenName.DesignManager;
                    _lastScreen = ScreenName.DashboardScreen;
                    _screenManagerInstance._dashBoardHeading.text = "DESIGN MANAGER";
                    _downloadPhoto.SetActive(false);

                }
                if (_selectedScreen == ScreenName.UploadAPlan)
                {
                    _screenManagerInstance._selectedScreen = ScreenName.DesignManager;
                    _lastScreen = ScreenName.DashboardScreen;
                    _screenManagerInstance._dashBoardHeading.text = "DESIGN MANAGER";
                    _uploadaPlan.SetActive(false);
                }
                break;
            case ScreenManager.ScreenName.SharingCentre:
                ResetAllScreens_setActive();
                _dashBoardHeading.text = "SHARING CENTRE";
                _dash.HideAllLabels();
                _screenManagerInstance.selectedMenu = 3;
                break;
            case ScreenManager.ScreenName.HelpCentre:
                ResetAllScreens_setActive();
                _dashBoardHeading.text = "HELP CENTRE";
                _dash.HideAllLabels();
                _screenManagerInstance.selectedMenu = 4;
                break;
            case ScreenManager.ScreenName.HowToStartNewDesign:
                // From the start-new-design screen, last is set to Dashboard and the method calls
                // itself once. The return skips the OpenAtBack that would otherwise run twice.
                if (_selectedScreen == ScreenName.StartNewDesignScreen)
                {
                    _screenManagerInstance._lastScreen = ScreenName.DashboardScreen;
                    BackBtn_TopPanel();
                    return;
                }
                else if (_selectedScreen == ScreenName.TemplateSelection)
                {
                    Debug.Log("I AM HERE BACK FROM TEMPLATE SELECTION ");
                    _screenManagerInstance._lastScreen = _selectedScreen;
                    Open_HowTostartUrDesign();
                    return;
                }
                break;
            case ScreenManager.ScreenName.NewDesignDetail:
                // Only the heading and the detail panel change here. The screen that stays is the
                // one still held in _selectedScreen.
                if(_screenManagerInstance._selectedScreen == ScreenName.StartNewDesignScreen)
                {
                    _screenManagerInstance._dashBoardHeading.text = "START NEW DESIGN";
                }
                if (_screenManagerInstance._selectedScreen == ScreenName.DesignManager)
                {
                    _screenManagerInstance._dashBoardHeading.text = "DESIGN MANAGER";
                }
                if (_screenManagerInstance._selectedScreen == ScreenName.SharingCentre)
                {
                    _screenManagerInstance._dashBoardHeading.text = "SHARING CENTER";
                }
                _designDetailScreen.SetActive(false);
                break;
            default:
                break;
        }
        // Every path through the switch that does not return ends here, so selectedMenu decides
        // which screen is finally shown.
        OpenAtBack();
    }
    //inside BackBtn_TopPanel
    void OpenAtBack()
    {
        // Menu indices are 0 Dashboard, 1 Start New Design, 2 Design Manager, 3 Sharing Centre, 4
        // Help Centre and 5 Logout.
        int menu = _screenManagerInstance.selectedMenu;
        switch (menu)
        {
            case 0:
                if (_screenManagerInstance._selectedScreen != ScreenName.DashboardScreen)
                {
                    _screenManagerInstance._lastScreen = _screenManagerInstance._selectedScreen;
                }
                break;
            case 1:
                if (_screenManagerInstance._selectedScreen != ScreenName.StartNewDesignScreen)
                {
                    _screenManagerInstance._lastScreen = _screenManagerInstance._selectedScreen;
                }
                break;
            case 2:
                if (_screenManagerInstance._selectedScreen != ScreenName.DesignManager)
                {
                    _screenManagerInstance._lastScreen = _screenManagerInstance._selectedScreen;

                }
                break;
            case 3:
                if (_screenManagerInstance._selectedScreen != ScreenName.SharingCentre)
                {
                    _screenManagerInstance._lastScreen = _screenManagerInstance._selectedScreen;
                }
                break;
            case 4:
                if (_screenManagerInstance._selectedScreen != ScreenName.HelpCentre)
                {
                    _screenManagerInstance._lastScreen = _screenManagerInstance._selectedScreen;
                }
                break;
            case 5:

                break;
            default:

                break;
        }

        // Everything is hidden between the two switches, so only the panels the second switch
        // turns on stay visible.
        _screenManagerInstance.ResetAllScreens_setActive();
        if (debugFlag)
        {
            Debug.Log("CHOSE SCREEN : " + menu);

        }

        switch (menu)
        {
            case 0:
                _screenManagerInstance._selectedScreen = ScreenManager.ScreenName.DashboardScreen;
                _screenManagerInstance._dashBoardHeading.text = "DASHBOARD";
                _screenManagerInstance._dash.ShowAllLabels();

                break;
            case 1:
                _screenManagerInstance._selectedScreen = ScreenManager.ScreenName.StartNewDesignScreen;
                _screenManagerInstance._dashBoardHeading.text = "START NEW DESIGN";
                _screenManagerInstance._startNewDesignScreen.SetActive(true);
                break;
            case 2:
                _screenManagerInstance._selectedScreen = ScreenManager.ScreenName.DesignManager;
                _screenManagerInstance._dashBoardHeading.text = "DESIGN MANAGER";
                _screenManagerInstance._startNewDesignScreen.SetActive(true);
                _screenManagerInstance._designManager.SetActive(true);

                break;
            case 3:
                _screenManagerInstance._selectedScreen = ScreenManager.ScreenName.SharingCentre;
                _screenManagerInstance._dashBoardHeading.text = "SHARING CENTRE";
                _screenManagerInstance._sharingCentre.SetActive(true);

                break;
            case 4:
                _screenManagerInstance._selectedScreen = ScreenManager.ScreenName.HelpCentre;
                _screenManagerInstance._dashBoardHeading.text = "HELP CENTRE";

                // WebGL builds open help in a new browser tab through JavaScript. Other platforms
                // use OpenURL with the configured help address.
                if (Application.platform == RuntimePlatform.WebGLPlayer)
                {
                    Application.ExternalEval("window.open('https://helpdesk.example/556-help-centre/','_blank')");
                }
                else
                {
                    Application.OpenURL(UI_ConfigAPI_Scripts.helpURL);
                }

                break;
            case 5:
                // Logout only changes the heading here and opens no panel.
                _screenManagerInstance._dashBoardHeading.text = "LOGOUT";
                break;
            default:
                break;
               
        }
    }

    /// <summary>
    /// date validation
    /// </summary>
    public bool DateValidation(string s)
    {
        try
        {
            // The exact format needs two-digit day and month. For example "05-03-2021" is
            // accepted, while "5-3-2021" and "31-02-2021" are rejected. A null provider means the
            // current culture is used.
            DateTime newDate = DateTime.ParseExact(s, "dd-MM-yyyy", null);
            return true;
        }
        catch (Exception)
        {
            return false;
        }
    }
    /// <summary>
    /// Opens up the Forgot Password panel
    /// </summary>
    public void ForgotPassword()
    {
        // Only one of the login, forgot-password and forgot-username panels is active at a time,
        // and each method switches off the other two.
        _loginPanel.SetActive(false);
        _forgotUsernamePanel.SetActive(false);
        _forgotPasswordPanel.SetActive(true);
    }
    /// <summary>
    /// Opens up the Forgot Username panel
    /// </summary>
    public void ForgotUsername()
    {
        _loginPanel.SetActive(false);
        _forgotPasswordPanel.SetActive(false);
        _forgotUsernamePanel.SetActive(true);
    }
    //ButtonBack under the Forgot Password Panel on clicked
    /// <summary>
    /// When backbtn in panels(forgort username or password) is Clicked
    /// </summary>
    public void BackToLogin()
    {
        _forgotPasswordPanel.SetActive(false);
        _forgotUsernamePanel.SetActive(false);
        _loginPanel.SetActive(true);
    }

    /// <summary>
    /// Functions to save this
    /// </summary>
    public void ValueForNewCreatedDesign(int designid,int loggedinUser,int clientClicked)
    {
        if (debugFlag)
        {
            MonoBehaviour.print("Saving ids");
        }
       
        // These three ids are kept for later screens. The design and user ids are also passed as
        // strings to InAppBrowserActions for loading in the browser.
        newDesignCreated_designid = designid;
        newDesignCreated_loggedinUser = loggedinUser;
        newDesignCreated_clientClicked = clientClicked;
        //set Also placeholder to load
        InAppBrowserActions.loadID = designid.ToString();
        InAppBrowserActions.userID = loggedinUser.ToString();
    }


    //if getting orange use this
    public static Color getOrangeColor()
    {
        // Color32 is converted to Color by dividing each channel by 255. For example, orange
        // becomes about (1.0, 0.443, 0.0, 1.0).
        return new Color32(255, 113, 0, 255);
    }
    public static Color getGreyColor()
    {
        // This grey converts to about (0.502, 0.510, 0.522, 1.0).
        return new Color32(128, 130, 133, 255);
    }
    public static Color getBlackColor()
    {
        return new Color32(0, 0, 0, 255);
    }
    public static Color getWhiteColor()
    {
        return new Color32(255, 255, 255, 255);
    }

    /// <summary>
    /// Returns the font assigned in the inspector, so the result is null if none was set.
    /// </summary>
    public Font getDarkBoldFont()
    {
        return darkBold;
    }
    public Font getLightBoldFont()
    {
        return lightBold;
    }

   



}
