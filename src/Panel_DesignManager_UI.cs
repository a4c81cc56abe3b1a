/*
 * Runs the Design Manager panel's Designs and Photos tabs, filling one container with a row per
 * item fetched from the server and tracking those rows in _listed for search and filtering. The
 * tab buttons switch headings, colours and search text, stop the other tab's loading coroutines,
 * then start loading. On the Designs tab active designs load first and deleted ones are appended
 * hidden, and the deleted toggle swaps which set shows. List requests send the user id and token
 * from PlayerPrefs plus ScreenManager's displayed client id. Client delete and restore post to one
 * endpoint with a published flag, then reload other panels' client lists.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public class Panel_DesignManager_UI : MonoBehaviour {

	/// <summary>
	/// Set in Awake; Panel_editphotodetails reaches this panel through it to reload the photos
	/// after an edit.
	/// </summary>
	public static Panel_DesignManager_UI _instance;
    public GameObject _btnAddNewClient, _btnEditClient, _btnDeleteClient,_btnRestoreClient;
    public Image _btnDesignFillImage;
    public Text _btnTextDesign; 
    public Image _btnPhotosFillImage;
    public Text _btnTextPhotos;
    string json_designManager_photos;
    /// <summary>
    /// Holds the raw text of the latest list response, whichever of the three loaders wrote it
    /// last.
    /// </summary>
    string json_designManager_designs;
    /// <summary>
    /// Rows currently in _container; search and the deleted toggle show or hide only these. On the
    /// Designs tab the active rows come first, then the deleted ones.
    /// </summary>
    public List<GameObject> _listed;
    /// <summary>
    /// Its ToggleGroup is given to each row's select toggle, so only one row's toggle can be on at
    /// a time.
    /// </summary>
    public GameObject _container;
    public InputField _searchInputfield;       
    public Toggle _toggle_viewDeleted;
    public GameObject _btnAddNewDesign;
  
    /// <summary>
    /// The client buttons are shown only while this panel is active.
    /// </summary>
    void OnEnable()
    {
        _btnAddNewClient.SetActive(true);
        _btnEditClient.SetActive(true);
        _btnDeleteClient.SetActive(true);
    }
    void OnDisable()
    {
        _btnAddNewClient.SetActive(false);
        _btnEditClient.SetActive(false);
        _btnDeleteClient.SetActive(false);
    }

    void Awake()
    {
		_instance = this;
	}

	public void Btn_ClickDesign(){
        // A photo list still loading would add its rows among the designs.
        StopCoroutine(nameof(Display_PhotosList));
		// Which heading is active tells _searchInput and Toggle_Deleted_Designs which tab is on
		// screen.
		ScreenManager._screenManagerInstance._headingPhotos.SetActive (false);
		ScreenManager._screenManagerInstance._headingDesign.SetActive (true);
		_toggle_viewDeleted.gameObject.SetActive(true);
        // New designs can be added only when the client list is not showing deleted clients.
        if (!StartNewDesign_UI._startNewDesigninstance._viewingDeletedClient.isOn)
        {
            _btnAddNewDesign.SetActive(true);
        }
        else
        {
            _btnAddNewDesign.SetActive(false);
        }
        // Clearing the search text keeps an old filter from applying to the rows about to be
        // loaded.
        _searchInputfield.text=null;
        // The selected tab gets an orange fill with white text, and the other tab the reverse.
        _btnDesignFillImage.color = ScreenManager.getOrangeColor();
        _btnTextDesign.color = ScreenManager.getWhiteColor();
        _btnPhotosFillImage.color = ScreenManager.getWhiteColor();
        _btnTextPhotos.color = ScreenManager.getOrangeColor();
        // Started by name so Btn_ClickPhotos can stop it by the same name; StopCoroutine with a
        // string only reaches coroutines started with that string.
        StartCoroutine(nameof(GetActive_DeletedDesign));
    }
    public IEnumerator GetActive_DeletedDesign()
    {
        // Without a connection nothing is cleared or loaded and the loading bar is never shown.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            UI_Error.instance.Show("INTERNET ERROR", "Please check your internet connection", true);
            yield break;
        }
        ScreenManager._screenManagerInstance.loadingPanelBar.SetActive(true);
        // Each loader is waited on in turn. The deleted loader only appends, so it must run after
        // Display_DesignsList has cleared and refilled the list. If either loader stops on an
        // error, this coroutine still goes on and hides the loading bar.
        yield return StartCoroutine(nameof(Display_DesignsList));
        yield return StartCoroutine(nameof(Display_DeletedDesignsList));
        ScreenManager._screenManagerInstance.loadingPanelBar.SetActive(false);
        // Active rows are showing and deleted rows were created hidden, so the toggle is reset to
        // off to match.
        _toggle_viewDeleted.interactable = true;
        _toggle_viewDeleted.isOn = false;
    }

	public void Btn_ClickPhotos(){
        // Design lists still loading would add their rows among the photos.
        StopCoroutine(nameof(GetActive_DeletedDesign));
        // The loaders started from GetActive_DeletedDesign run as coroutines of their own, so
        // stopping it does not stop them; each is stopped by name.
        StopCoroutine(nameof(Display_DesignsList));
        StopCoroutine(nameof(Display_DeletedDesignsList));
        // GetActive_DeletedDesign may have been stopped before it could hide the bar itself.
        ScreenManager._screenManagerInstance.loadingPanelBar.SetActive(false);
		ScreenManager._screenManagerInstance._headingPhotos.SetActive (true);
		ScreenManager._screenManagerInstance._headingDesign.SetActive (false);
        _toggle_viewDeleted.gameObject.SetActive(false);
        _btnAddNewDesign.SetActive(false);
        // _listed is cleared here rather than in Display_PhotosList, which only appends to it.
        _listed.Clear();

        foreach (Transform child in _container.transform)
        {
            Destroy(child.gameObject);
        }
        _searchInputfield.text = null;
        _btnDesignFillImage.color = ScreenManager.getWhiteColor();
        _btnTextDesign.color = ScreenManager.getOrangeColor();
        _btnPhotosFillImage.color = ScreenManager.getOrangeColor();
        _btnTextPhotos.color = ScreenManager.getWhiteColor();
        StartCoroutine(nameof(Display_PhotosList));
    }

	IEnumerator Display_DesignsList()
	{
        // Clearing here is what lets Display_DeletedDesignsList append afterwards without keeping
        // rows from an earlier load.
        _listed.Clear();
        foreach (Transform child in _container.transform)
        {
            Destroy(child.gameObject);
        }
        yield return new WaitForSeconds(1f);
        WWWForm form = new WWWForm();
		form.AddField ("user_id", PlayerPrefs.GetInt ("id_key"));
        form.AddField("client_id", ScreenManager._screenManagerInstance.displayDesignListClientId);
        form.AddField("API_token", PlayerPrefs.GetString("token_key"));
        if (ScreenManager.debugFlag) Debug.Log("FECHING DESIGNS DATA OF : USER ID : " + PlayerPrefs.GetInt("id_key") + "   client_id :  " + ScreenManager._screenManagerInstance.displayDesignListClientId);
        UnityEngine.Networking.UnityWebRequest www = UnityEngine.Networking.UnityWebRequest.Post (UI_ConfigAPI_Scripts.designList, form);

        www.chunkedTransfer = false;

        if (ScreenManager.debugFlag) print("my design list  "+www.url);
        if (ScreenManager.debugFlag) print("  dis url"+ UI_ConfigAPI_Scripts.designList);

        yield return www.SendWebRequest();

        // On a network error the list stays empty and the error text is shown.
        if(!string.IsNullOrEmpty(www.error)) 
		{
			UI_Error.instance.Show("Response Error", www.error.ToString(), false);
			yield break;
		}

		json_designManager_designs =  www.downloadHandler.text;

		DesignList_JsonData data =  JsonUtility.FromJson<DesignList_JsonData>(json_designManager_designs);

        if (ScreenManager.debugFlag) Debug.Log ("ACTUAL JSON DATA : " + json_designManager_designs);

        string response =  data.responseCode ;

        if (ScreenManager.debugFlag) Debug.Log("RESPONSE CODE :: " + response + "                  "+data.result[0]._message);

        // Any response code other than success is reported as an empty design list.
        if (response == "success") 
		{
			if (ScreenManager.debugFlag) Debug.Log ("ACTIVE DESIGNS FOUND " + data.result.Count);

            foreach (DesignDetail p in data.result)
            {
                GameObject o = Instantiate(Resources.Load("_Weltara_new/Panel_design_photos_prefab"), Vector2.zero, Quaternion.identity) as GameObject;

                o.transform.SetParent(_container.transform);

                // SetParent keeps the world scale by default, which can change the local scale, so
                // it is reset to one to fit the layout.
                o.transform.localScale = Vector3.one;

                o.GetComponent<Panel_design_photos_prefab>().SetData_Design(p._title, p._created_by, p._start_date, ScreenManager._screenManagerInstance.getstringofDesignTag(p._tag_id), p);

                o.GetComponent<Panel_design_photos_prefab>()._select.GetComponent<Toggle>().group = _container.transform.GetComponent<ToggleGroup>();

                o.GetComponent<Panel_design_photos_prefab>().myCategories = "Designs";

                // Active rows pass false here; Display_DeletedDesignsList passes true for its
                // rows.
                o.GetComponent<Panel_design_photos_prefab>().UpdateData(false);


                _listed.Add(o);
            }
        }
		else 
		{
			UI_Error.instance.Show ("Design List", "No designs found.", false);
		}
	}

	IEnumerator Display_DeletedDesignsList()
	{
        // Unlike Display_DesignsList, this neither clears the container nor waits first, and a
        // non-success response adds no rows and shows no message.
        WWWForm form = new WWWForm();
        form.AddField("user_id", PlayerPrefs.GetInt("id_key"));
        form.AddField("client_id", ScreenManager._screenManagerInstance.displayDesignListClientId);
        form.AddField("API_token", PlayerPrefs.GetString("token_key"));
        if (ScreenManager.debugFlag) Debug.Log("FECHING DELETED DESIGNS DATA OF : USER ID : " + PlayerPrefs.GetInt("id_key") + "   client_id :  " + ScreenManager._screenManagerInstance.displayDesignListClientId);
        UnityEngine.Networking.UnityWebRequest www = UnityEngine.Networking.UnityWebRequest.Post(UI_ConfigAPI_Scripts.delete_designList, form);
        www.chunkedTransfer = false;

        yield return www.SendWebRequest();

        if (!string.IsNullOrEmpty(www.error))
        {
            UI_Error.instance.Show("Response Error", www.error.ToString(), false);
            yield break;
        }

        json_designManager_designs = www.downloadHandler.text;

        DesignList_JsonData data = JsonUtility.FromJson<DesignList_JsonData>(json_designManager_designs);

        if (ScreenManager.debugFlag) Debug.Log("DELETED JSON DATA : " + json_designManager_designs);

        string response = data.responseCode;

        if (ScreenManager.debugFlag) Debug.Log("RESPONSE CODE :: " + response);

        if (response == "success")
        {
            if (ScreenManager.debugFlag) Debug.Log("SELETED DESIGNFOUND " + data.result.Count);

            foreach (DesignDetail p in data.result)
            {
                GameObject o = Instantiate(Resources.Load("_Weltara_new/Panel_design_photos_prefab"), Vector2.zero, Quaternion.identity) as GameObject;

                o.transform.SetParent(_container.transform);

                o.transform.localScale = Vector3.one;

                o.GetComponent<Panel_design_photos_prefab>().SetData_Design(p._title, p._created_by, p._start_date, ScreenManager._screenManagerInstance.getstringofDesignTag(p._tag_id), p);

                o.GetComponent<Panel_design_photos_prefab>()._select.GetComponent<Toggle>().group = _container.transform.GetComponent<ToggleGroup>();

                o.GetComponent<Panel_design_photos_prefab>().myCategories = "Designs";

                o.GetComponent<Panel_design_photos_prefab>().UpdateData(true);

                _listed.Add(o);
                // Deleted rows start hidden; Toggle_Deleted_Designs, or a search while the toggle
                // is on, reveals them.
                o.SetActive(false);
            }
        }
    }

    IEnumerator Display_PhotosList()
	{
        // Destroyed rows are removed at the end of the frame; _listed was already cleared by
        // Btn_ClickPhotos before this starts.
        foreach(Transform child in _container.transform)
        {
            Destroy(child.gameObject);
        }
        WWWForm form = new WWWForm();
		form.AddField ("user_id", PlayerPrefs.GetInt ("id_key"));
        form.AddField("client_id", ScreenManager._screenManagerInstance.displayDesignListClientId);
        form.AddField("API_token", PlayerPrefs.GetString("token_key"));
        if (ScreenManager.debugFlag) Debug.Log("FECHING POTO DATA OF : USER ID : " + PlayerPrefs.GetInt("id_key") + "   client_id :  " + ScreenManager._screenManagerInstance.displayDesignListClientId);
        UnityEngine.Networking.UnityWebRequest www = UnityEngine.Networking.UnityWebRequest.Post (UI_ConfigAPI_Scripts.photonList, form);

		www.chunkedTransfer = false;
		yield return www.SendWebRequest ();

		if(!string.IsNullOrEmpty(www.error)) 
		{
			UI_Error.instance.Show("Response Error", www.error.ToString(), false);
			yield break;
		}
		
		json_designManager_designs = www.downloadHandler.text.ToString();

		PhotoList_JsonData data =  JsonUtility.FromJson<PhotoList_JsonData>(json_designManager_designs);

        if (ScreenManager.debugFlag) Debug.Log ("JSON DATA : " + json_designManager_designs);

		string response =  data.responseCode ;

        if (ScreenManager.debugFlag) Debug.Log ("RESPONSE CODE :: " + response);

        if (response == "success") 
		{
            Debug.Log(data.result.Count);
            foreach (PhotoDetail p in data.result)
            {
                // Photo rows use their own prefab and the Panel_PhotoListprefab component, and are
                // not split into active and deleted.
                GameObject o = Instantiate(Resources.Load("_Weltara_new/Panel_photosList_prefab"), Vector2.zero, Quaternion.identity) as GameObject;

                o.transform.SetParent(_container.transform);

                o.transform.localScale = Vector3.one;

                o.GetComponent<Panel_PhotoListprefab>().SetData(p);

                o.GetComponent<Panel_PhotoListprefab>().myCategories = "Photos";

                o.GetComponent<Panel_PhotoListprefab>()._select.GetComponent<Toggle>().group = _container.transform.GetComponent<ToggleGroup>();


                _listed.Add(o);
            }
        }
		else
		{
            // A failed photo response shows the message of its first result.
            UI_Error.instance.Show("Photo Library", data.result[0]._message, false);
        }
	}
    /// <summary>
    /// Filters rows on the visible tab by a case-sensitive substring of the name; an empty input
    /// matches every row (on the Designs tab, every row of the active or deleted view).
    /// </summary>
    public void _searchInput()
    {
        string input = _searchInputfield.text;

        if (ScreenManager._screenManagerInstance._headingDesign.activeSelf)
        {
            foreach (GameObject o in _listed)
            {

                Panel_design_photos_prefab prefab = o.GetComponent<Panel_design_photos_prefab>();

                if (prefab != null)
                {
                    // DeselectAll is called on every design row, matched or not, before its
                    // visibility is set.
                    prefab.DeselectAll();

                    // Only rows of the view the deleted toggle picks (active or deleted) can match.
                    if (prefab._name.text.Contains(input) && prefab.del == _toggle_viewDeleted.isOn)
                    {
                        o.SetActive(true);
                    }
                    else
                    {
                        o.SetActive(false);
                    }
                }
            }
        }

        if (ScreenManager._screenManagerInstance._headingPhotos.activeSelf)
        {
            foreach (GameObject o in _listed)
            {

                // Rows without this component are left as they are.
                Panel_PhotoListprefab prefab = o.GetComponent<Panel_PhotoListprefab>();

                if (prefab != null)
                {
                    prefab.DeselectAll();

                    // Here name is the row component's own text member, which hides the object's
                    // name string; unlike the Designs tab, no deleted check applies.
                    if (prefab.name.text.Contains(input))
                    {
                        o.SetActive(true);
                    }
                    else
                    {
                        o.SetActive(false);
                    }
                }
            }
        }
    }

    public void Btn_OpeNewDesignScreen()
    {
        ScreenManager._screenManagerInstance.Open_DesignDetail(true);
    }

    
    /// <summary>
    /// Shows deleted rows when the toggle is on and active rows when it is off. It ignores the
    /// search text, so any search filter is undone. It does nothing on the Photos tab.
    /// </summary>
    public void Toggle_Deleted_Designs()
    {

        if (ScreenManager._screenManagerInstance._headingDesign.activeSelf)
        {
            if (_toggle_viewDeleted.isOn)
            {
                foreach (GameObject o in _listed)
                {

                    {
                        if (o.GetComponent<Panel_design_photos_prefab>().del == true)
                        {
                            o.SetActive(true);
                        }
                        else
                        {
                            o.SetActive(false);
                        }
                    }


                }
            }
            else
            {
                foreach (GameObject o in _listed)
                {
                    if (o.GetComponent<Panel_design_photos_prefab>().del == true)
                    {
                        o.SetActive(false);
                    }
                    else
                    {
                        o.SetActive(true);
                    }
                }
            }
        }
    }

    public void Do_AddNewClient()
    {
        // Cleared to 0 before opening so the add screen starts with no chosen client;
        // Do_EditNewClient opens the same screen and keeps the current value.
        ScreenManager._screenManagerInstance.clientID_SelectedForNewDesign = 0;
        ScreenManager._screenManagerInstance.Open_AddNewClient();
    }
    public void Do_EditNewClient()
    {
        ScreenManager._screenManagerInstance.Open_AddNewClient();
    }

    /// <summary>
    /// UI_Alert.Show clears the yes button's listeners, so only this Do_Yes answers the confirmation.
    /// </summary>
    public void Do_DeleteNewClient()
    {
        UI_Alert.instance.Show("Confirm ?", "Are you sure, to delete client ?");
        UI_Alert.instance.yesBtn.onClick.AddListener(Do_Yes);
    }
    void Do_Yes()
    {
        StartCoroutine(nameof(DeleteClient_API));
    }
    IEnumerator DeleteClient_API()
    {
        WWWForm form = new WWWForm();
        form.AddField("user_id", PlayerPrefs.GetInt("id_key"));
        // client_id is sent only when a client other than the user itself is displayed. Example:
        // with user id 12, a displayed id of 40 sends client_id 40, while 0 or 12 sends none.
        if (ScreenManager._screenManagerInstance.displayDesignListClientId != 0 && ScreenManager._screenManagerInstance.displayDesignListClientId != PlayerPrefs.GetInt("id_key"))
        {
            form.AddField("client_id", ScreenManager._screenManagerInstance.displayDesignListClientId);
        }
        if (ScreenManager.debugFlag) Debug.Log("FECHING POTO DATA OF : USER ID : " + PlayerPrefs.GetInt("id_key") + "   client_id :  " + ScreenManager._screenManagerInstance.clientID_SelectedForNewDesign);
        // published 0 asks the shared deleteClient endpoint to delete; RestoreClient_API posts 1
        // to the same endpoint to restore.
        form.AddField("published", 0);        
        form.AddField("API_token", PlayerPrefs.GetString("token_key"));
        UnityEngine.Networking.UnityWebRequest www = UnityEngine.Networking.UnityWebRequest.Post(UI_ConfigAPI_Scripts.deleteClient, form);

        www.chunkedTransfer = false;
        yield return www.SendWebRequest();

        Delete_RestoreClient.RootObject data = JsonUtility.FromJson<Delete_RestoreClient.RootObject>(www.downloadHandler.text.ToString());
        // When the response parses to no object, the request's error text is shown and the alert
        // stays open.
        if (data == null)
        {
            UI_Error.instance.Show("ERROR", www.error, false);
            yield break;
        }

        if (ScreenManager.debugFlag) Debug.Log("JSON DATA DELETE CLIENTS : " + json_designManager_designs);

        string response = data.responseCode;

        if (ScreenManager.debugFlag) Debug.Log("RESPONSE CODE :: " + response);

        if (response == "success")
        {
            // The listener is removed and the alert closed only on success; on failure the
            // confirmation stays open with Do_Yes still attached.
            UI_Alert.instance.yesBtn.onClick.RemoveListener(Do_Yes);
            UI_Alert.instance.CloseBtn();
            if (ScreenManager.debugFlag) Debug.Log("Client Deletion" + data.result[0]._message);
            UI_Error.instance.Show("Client Deletion", "Selected client has been deleted successfully.", false);
            // Reloads the client list so the deleted client drops out of it.
            StartNewDesign_UI._startNewDesigninstance.Fetch_DisplayClientList();
        }
        else
        {
            UI_Error.instance.Show(response, "An error occured while deleting client", false);
        }
    }

    /// <summary>
    /// Restores at once, with no confirmation step.
    /// </summary>
    public void Do_RestoreNewClient()
    {
        StartCoroutine(nameof(RestoreClient_API));
    }
    IEnumerator RestoreClient_API()
    {
        WWWForm form = new WWWForm();
        form.AddField("user_id", PlayerPrefs.GetInt("id_key"));
        if (ScreenManager._screenManagerInstance.displayDesignListClientId != 0 && ScreenManager._screenManagerInstance.displayDesignListClientId != PlayerPrefs.GetInt("id_key"))
        {
            form.AddField("client_id", ScreenManager._screenManagerInstance.displayDesignListClientId);
        }
        if (ScreenManager.debugFlag) Debug.Log("FECHING POTO DATA OF : USER ID : " + PlayerPrefs.GetInt("id_key") + "   client_id :  " + ScreenManager._screenManagerInstance.clientID_SelectedForNewDesign);
        form.AddField("published", 1);
        form.AddField("API_token", PlayerPrefs.GetString("token_key"));
        UnityEngine.Networking.UnityWebRequest www = UnityEngine.Networking.UnityWebRequest.Post(UI_ConfigAPI_Scripts.deleteClient, form);

        www.chunkedTransfer = false;
        yield return www.SendWebRequest();

        Delete_RestoreClient.RootObject data = JsonUtility.FromJson<Delete_RestoreClient.RootObject>(www.downloadHandler.text.ToString());
        if (data == null)
        {
            UI_Error.instance.Show("ERROR", www.error, false);
            yield break;
        }

        if (ScreenManager.debugFlag) Debug.Log("JSON DATA DELETE CLIENTS : " + json_designManager_designs);

        string response = data.responseCode;

        if (ScreenManager.debugFlag) Debug.Log("RESPONSE CODE :: " + response);
        if (response == "success")
        {
            if (ScreenManager.debugFlag) Debug.Log("MESSAGE : " + data.result[0]._message);
            UI_Error.instance.Show("Client Restoration", "Selected client has been restored successfully.", false);
            StartNewDesign_UI._startNewDesigninstance.Fetch_DisplayClientList();
            // Both client lists reload, so the restored client joins the main list and leaves the
            // deleted list.
            Panel_deletedClientList._deletedClientListInstance.Fetch_DisplayClientList();
        }
        else
        {
            UI_Error.instance.Show(response, "An error occured while restoring client", false);
        }
    }
}

/// <summary>
/// JsonUtility fills public fields whose names match the JSON keys exactly, so renaming a field in
/// these classes stops it being read.
/// </summary>
[System.Serializable]
public class PhotoList_JsonData
{
    public string responseCode;
    public List<PhotoDetail> result;
}
[System.Serializable]
public class PhotoDetail
{
    public string _message;
    public string _id;
	public string _title;
	public string _description;
	public string _add_date;
	public string _image;
}

[System.Serializable]
public class DesignDetail
{
    public string _message;
    public string _client_owner_id;
    public string _design_id;
    public string _client_id;
    public string _title;
    public string _desc;
    public string _created_by;
    public string _start_date;
    public string _end_date;
    public string _image;
    public string _tag_id;
    /// <summary>
    /// Read as a number, unlike the other fields, which are strings.
    /// </summary>
    public int _is_template;
}
[System.Serializable]
public class DesignList_JsonData
{
    public string responseCode;
    public List<DesignDetail> result;
}

[System.Serializable]
public class PhotoActionsReponse
{
	public string _message;
    public string _photo_id;
}
/// <summary>
/// Response shape for the photo edit sent by Panel_editphotodetails.
/// </summary>
[System.Serializable]
public class PhotoActions
{
	public string responseCode;
	public List<PhotoActionsReponse> result;

}
