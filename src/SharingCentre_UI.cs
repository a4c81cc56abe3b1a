/*
 * Shows two lists of shared designs, the user's own shares and designs shared with the user, in
 * one container picked by two menu buttons. Enabling the panel or pressing a button goes through
 * BtnMenuSelected, which repaints the buttons, stops any pending load, clears the rows and starts
 * the coroutine for that tab. Each coroutine posts the stored user id and API token, parses the
 * reply with JsonUtility and adds one prefab row per entry to the container and to _listed. Search
 * then shows or hides the rows in _listed by their name text.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;

public class SharingCentre_UI : MonoBehaviour
{
	public Sprite _1pxBlackBorder, _2pxBlackBorder;
	public Text heading_selected;
	public GameObject _container;
	string json_sharedWithme;
	string json_mysharedDesign;
    /// <summary>
    /// Rows built for the current tab; Search walks this list, so it must be cleared whenever the
    /// container's children are destroyed.
    /// </summary>
    public List<GameObject> _listed;
    public Text head_secColumn;
    public InputField _search;

    public MenuItemEffect_sharing[] _btnItems = new MenuItemEffect_sharing[2];

    public void OnEnable()
    {
        // Each time the panel is shown it reopens on the first tab and reloads from the server.
        BtnMenuSelected(0);
    }
    public void BtnMenuSelected(int btnIndex)
    {
        ResetAll_MenuEffect();
        // Stopping both loads first keeps a late reply for the previous tab from adding rows after
        // the container is emptied; these name-based stops work only because the coroutines are
        // started by name.
        StopCoroutine("DisplayData_MySharedDesign");
        StopCoroutine("DisplayData_SharedWithMe");
        EmptyContainer();
        switch (btnIndex)
        {
            case 0: heading_selected.text = "MY SHARED DESIGNS";
                StartCoroutine("DisplayData_MySharedDesign");
                head_secColumn.text = "Shared with";
                break;

            case 1: heading_selected.text = "DESIGN SHARED WITH ME";
                StartCoroutine("DisplayData_SharedWithMe");
                head_secColumn.text = "Shared by";
                break;
        }

        // btnIndex must be a valid index into _btnItems; only 0 and 1 load data, and any other
        // index leaves the old headings over an empty list.
        SelectedMenu(btnIndex);
    }
    void EmptyContainer()
    {
        int totalChild = _container.transform.childCount;
        if (totalChild > 0)
        {
            foreach (Transform t in _container.transform)
            {
                // Destroy takes effect at the end of the frame, so these children stay in the
                // hierarchy until then even though _listed is cleared at once.
                Destroy(t.gameObject);
            }
        }
        _listed.Clear();
        _search.text = string.Empty;
    }

    IEnumerator DisplayData_MySharedDesign()
    {
        WWWForm form = new WWWForm();
        form.AddField("user_id", PlayerPrefs.GetInt("id_key"));
        form.AddField("API_token", PlayerPrefs.GetString("token_key"));

        UnityWebRequest www = UnityWebRequest.Post(UI_ConfigAPI_Scripts.mySharedDesign, form);
        www.chunkedTransfer = false;
        yield return www.SendWebRequest();

        json_mysharedDesign = www.downloadHandler.text;

        // The reply is parsed even when the request failed; an empty body gives no data and the
        // error is shown.
        SharedDesignJSONData data = JsonUtility.FromJson<SharedDesignJSONData>(json_mysharedDesign);
        if (data == null)
        {
            UI_Error.instance.Show("ERROR", www.error, false);
            yield break;
        }
        print("my share  design url   " + www.url);

        Debug.Log("JSON DATA : " + json_mysharedDesign);

        string response = data.responseCode;
        Debug.Log("RESPONSE CODE :: " + response);

        if (response == "success")
        {
            Debug.Log(data.result.Count);
            foreach (SharedDesignList d in data.result)
            {
                GameObject _tempReference = Instantiate(Resources.Load("_Weltara_new/Panel_myshareddesign_prefab"), Vector2.zero, Quaternion.identity) as GameObject;
                // SetParent keeps world scale by default, which can change the row's local scale
                // under a scaled canvas, so the scale is reset to one right after.
                _tempReference.transform.SetParent(_container.transform);
                _tempReference.transform.localScale = Vector3.one;


     
                    _tempReference.GetComponent<Panel_myshareddesign_prefab>().SetData(d._design_title, d._to_username, d._add_date,d);
                // Joining the container's ToggleGroup lets at most one row be on at a time.
                _tempReference.GetComponent<Panel_myshareddesign_prefab>()._select.GetComponent<Toggle>().group = _container.transform.GetComponent<ToggleGroup>();
                // Rows in this tab hide the import button; the shared-with-me tab hides the
                // stop-share button instead.
                _tempReference.GetComponent<Panel_myshareddesign_prefab>()._btnImport.gameObject.SetActive(false);
                _tempReference.GetComponent<Panel_myshareddesign_prefab>().myCategories = "MySharedDesign";
                _listed.Add(_tempReference);
            }
        }
    }
    IEnumerator DisplayData_SharedWithMe()
    {
        WWWForm form = new WWWForm();
        form.AddField("user_id", PlayerPrefs.GetInt("id_key"));
        form.AddField("API_token", PlayerPrefs.GetString("token_key"));

        UnityWebRequest www = UnityWebRequest.Post(UI_ConfigAPI_Scripts.designSharedWithMe, form);
        www.chunkedTransfer = false;
        print("shared with me design url   " + www.url);
        yield return www.SendWebRequest();

        json_mysharedDesign = www.downloadHandler.text;

        SharedDesignJSONData data = JsonUtility.FromJson<SharedDesignJSONData>(json_mysharedDesign);
        if (data == null)
        {
            UI_Error.instance.Show("ERROR", www.error, false);
            yield break;
        }

        Debug.Log("JSON DATA : " + json_mysharedDesign);

        string response = data.responseCode;
        Debug.Log("RESPONSE CODE :: " + response);

        if (response == "success")
        {
            Debug.Log(data.result.Count);
            foreach (SharedDesignList d in data.result)
            {
                GameObject _tempReference = Instantiate(Resources.Load("_Weltara_new/Panel_myshareddesign_prefab"), Vector2.zero, Quaternion.identity) as GameObject;
                _tempReference.transform.SetParent(_container.transform);
                _tempReference.transform.localScale = Vector3.one;

                // The "Shared by" column names the sender; _to_username is the user himself here.
                _tempReference.GetComponent<Panel_myshareddesign_prefab>().SetData(d._design_title, d._from_email, d._add_date,d);
                _tempReference.GetComponent<Panel_myshareddesign_prefab>()._select.GetComponent<Toggle>().group = _container.transform.GetComponent<ToggleGroup>();
                _tempReference.GetComponent<Panel_myshareddesign_prefab>().myCategories = "SharedWithMe";
                _tempReference.GetComponent<Panel_myshareddesign_prefab>()._btnStopShare.gameObject.SetActive(false);

                _listed.Add(_tempReference);
            }
        }
    }

    void ResetAll_MenuEffect()
    {
        for (int i = 0; i < _btnItems.Length; i++)
        {
            // Unselected look: orange star background, white star, orange label on white, thin
            // border; SelectedMenu swaps each pair of colours and uses the thick border.
            _btnItems[i]._starBg.color = ScreenManager.getOrangeColor();
            _btnItems[i]._star.color = ScreenManager.getWhiteColor();
            _btnItems[i]._label.color = ScreenManager.getOrangeColor();
            _btnItems[i]._labelbg.color = ScreenManager.getWhiteColor();
            _btnItems[i]._border.sprite = _1pxBlackBorder;
        }
    }
    void SelectedMenu(int i)
    {
        _btnItems[i]._starBg.color = ScreenManager.getWhiteColor();
        _btnItems[i]._star.color = ScreenManager.getOrangeColor();
        _btnItems[i]._label.color = ScreenManager.getWhiteColor();
        _btnItems[i]._labelbg.color = ScreenManager.getOrangeColor();
        _btnItems[i]._border.sprite = _2pxBlackBorder;
    }
    public void Search()
    {
        string _searchText = _search.text;
        Debug.Log("SEARCH STRING : " + _searchText);
        foreach (GameObject c in _listed)
        {
            Panel_myshareddesign_prefab _client = c.GetComponent<Panel_myshareddesign_prefab>();
            // Both sides are upper-cased, so the match ignores case: searching "plan" shows a row
            // named "Kitchen Plan", and an empty search shows every row because every string
            // contains the empty string.
            if (_client._name.text.ToUpper().Contains(_searchText.ToUpper()))
            {
                c.SetActive(true);
            }
            else
            {
                c.SetActive(false);
            }
           
        }
    }
}

/// <summary>
/// The parts of one menu button that ResetAll_MenuEffect and SelectedMenu recolour; the reset must
/// run first so only the chosen button keeps the selected look.
/// </summary>
[System.Serializable]
public class MenuItemEffect_sharing
{
    public Image _starBg, _star, _labelbg, _border;
    public Text _label;
}
/// <summary>
/// JsonUtility fills these fields by matching their names to the keys of each entry in the reply,
/// so renaming a field stops it being filled.
/// </summary>
[System.Serializable]
public class SharedDesignList
{
    public string _id;
    public string _design_id, _design_title;
    public string _to_user_id;
    public string _to_username;
    public string _add_date;
    public string _to_email, _from_email;
}
/// <summary>
/// Top-level shape of both list replies: a responseCode, where "success" means result holds the
/// entries.
/// </summary>
[System.Serializable]
public class SharedDesignJSONData
{
    public string responseCode;
    public List<SharedDesignList> result;
}
