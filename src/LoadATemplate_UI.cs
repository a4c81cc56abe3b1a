/*
 * Drives the template picker: enabling it selects tab 0, which clears the list and starts a
 * coroutine that posts the user id and token, then instantiates one prefab row per returned
 * template under a shared ToggleGroup. Search hides rows whose title lacks the typed text. Confirm
 * posts the current design id with the static selectedTemplateId and, on a reply containing
 * "success", shows the loading bar and loads scene 1 asynchronously. Tab styling is reset for both
 * buttons before the chosen one is highlighted.
 */
using SimpleJSON;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LoadTemplate_UI : MonoBehaviour
{
    public Sprite _1pxBlackBorder, _2pxBlackBorder;
    public Text heading_selected;
    public GameObject _container;
    string json_myTemplates, json_accessibilityTemplate;
    /// <summary>
    /// Indexed directly by tab number, so it must hold an entry for every index passed to
    /// BtnMenuSelected.
    /// </summary>
    public MenuItemEffect_sharing[] _btnItems = new MenuItemEffect_sharing[2];
    public List<GameObject> _listed;
    public InputField _search;
    public static LoadTemplate_UI _instance;
    /// <summary>
    /// Static, and sent by ConfirmTemplate as template_design_id, so it must hold the chosen
    /// template before confirming.
    /// </summary>
    public static string selectedTemplateId;
    public Panel_mytemplateDesign_prefab selectedTemplatePrefab;
    public void OnEnable()
    {
        // Runs before _instance is assigned, so anything reached through _instance during this
        // first selection sees the previous value.
        BtnMenuSelected(0);
        _instance = this;
    }

    /// <summary>
    /// can be 0 or 1
    /// </summary>
    /// <param name="btnIndex"></param>
    public void BtnMenuSelected(int btnIndex)
    {
        ResetAll_MenuEffect();
        // This works only because the coroutine is started by name; stopping it keeps a slow reply
        // from filling the newly emptied list.
        StopCoroutine("DisplayData_MyTemplate");
        EmptyContainer();
        // Only 0 and 1 load anything; other values still reach SelectedMenu, which indexes
        // _btnItems with them.
        switch (btnIndex)
        {
            case 0:
                heading_selected.text = "MY TEMPLATES";
                StartCoroutine("DisplayData_MyTemplate");
                break;
            case 1:
                heading_selected.text = "ACCESSIBILTTY TEMPLATES";
                DisplayData_AccessibiltyTemplate();
                break;
        }

        //animation effect
        SelectedMenu(btnIndex);
    }
    /// <summary>
    /// Every button returns to the unselected style first, so SelectedMenu leaves exactly one
    /// highlighted.
    /// </summary>
    void ResetAll_MenuEffect()
    {
        for (int i = 0; i < _btnItems.Length; i++)
        {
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

        string theSearch = _search.text;
        Debug.Log("SEARCH STRING : " + theSearch);
        // Matching is case-sensitive and an empty search matches every row; for example "Plan"
        // shows "Floor Plan" but hides "floor plan".
        foreach (GameObject item in _listed)
        {
            Panel_mytemplateDesign_prefab obj = item.GetComponent<Panel_mytemplateDesign_prefab>();
            obj.ResetAll();
            if (obj._name.text.Contains(theSearch))
            {
                item.SetActive(true);
            }
            else
            {
                item.SetActive(false);
            }
        }
    }

    public void Cancel()
    {
        ScreenManager._screenManagerInstance._dashBoardHeading.text = "START NEW DESIGN";
        ScreenManager._screenManagerInstance._selectedScreen = ScreenManager.ScreenName.DesignManager;
        gameObject.SetActive(false);
    }
    void EmptyContainer()
    {
        int _listCount = _container.transform.childCount;
        if (_listCount > 0)
        {
            foreach (Transform item in _container.transform)
            {
                // Destroy is deferred to the end of the frame, so the children are still present
                // while this loop walks them.
                Destroy(item.gameObject);
            }
        }
        // Clearing the list and search text keeps Search working only on rows that still exist.
        _listed.Clear();
        _search.text = string.Empty;
    }

    IEnumerator DisplayData_MyTemplate()
    {
        WWWForm form = new WWWForm();
        form.AddField("user_id", PlayerPrefs.GetInt("id_key"));
        form.AddField("API_token", PlayerPrefs.GetString("token_key"));
        UnityWebRequest www = UnityWebRequest.Post(UI_ConfigAPI_Scripts.myTemplateList, form);
        www.chunkedTransfer = false;
        yield return www.SendWebRequest();
        if (www.error != null)
        {
            UI_Error.instance.Show("ERROR MSG: Loading Template List", $"{www.error}", false);
            // Waits one frame after showing the error before the coroutine ends.
            yield return null;
            yield break;
        }

        json_myTemplates = $"{www.downloadHandler.text}";
        TemplateResponse_JsonData data = JsonUtility.FromJson<TemplateResponse_JsonData>(json_myTemplates);
        Debug.Log("JSON DATA : " + json_myTemplates);
        string response = data.responseCode;
        Debug.Log($"RESPONSE CODE :: {response}");
        // Any other response code leaves the list empty with no message.
        if (response == "success")
        {
            Debug.Log(data.result.Count);
            foreach (DesignTempleteList item in data.result)
            {
                GameObject dd = Instantiate(Resources.Load("_Weltara_new/Panel_mytemplateDesign_prefab"), Vector2.zero, Quaternion.identity) as GameObject;
                // The prefab is parented after instantiation, so its scale is forced back to one
                // to undo any change from the parent's transform.
                dd.transform.SetParent(_container.transform);
                dd.transform.localScale = Vector3.one;
                dd.GetComponent<Panel_mytemplateDesign_prefab>().SetData(item,
                    item._title, item._design_creator, item._start_date);
                // Sharing the container's ToggleGroup means only one template row can be selected
                // at a time.
                dd.GetComponent<Panel_mytemplateDesign_prefab>()._select.
                    GetComponent<Toggle>().group = _container.transform.GetComponent<ToggleGroup>();
                dd.GetComponent<Panel_mytemplateDesign_prefab>().myCategories = "MyTemplates";
                _listed.Add(dd);
            }
        }
    }

    #region Confirm
    /// <summary>
    /// function called on confirm button.
    /// </summary>
    public void ConfirmTemplateSelected()
    {
        StartCoroutine(ConfirmTemplate());
    }
    public IEnumerator ConfirmTemplate()
    {
        WWWForm form = new WWWForm();
        form.AddField("design_id", InAppBrowserActions.loadID);
        form.AddField("template_design_id", selectedTemplateId);
        Debug.Log("template load id  " + InAppBrowserActions.loadID + "Template Id " + selectedTemplateId);
        UnityWebRequest www = UnityWebRequest.Post(UI_ConfigAPI_Scripts.currentURL + "new_design_templete.php", form);
        www.chunkedTransfer = false;
        yield return www.SendWebRequest();
        if (www.error != null)
        {
            UI_Error.instance.Show("ERROR MSG: Loading Template List", $"{www.error}", false);
            yield return null;
            yield break;
        }

        Debug.Log(www.downloadHandler.text);
        // Plain substring tests: "success" is checked first, so a body containing both words loads
        // the design, and one containing neither does nothing.
        if (www.downloadHandler.text.Contains("success"))
        {
            LoadDesign();
        }
        else if (www.downloadHandler.text.Contains("fail"))
        {
            UI_Error.instance.Show("Plan Creation Error", "New plan creation failed. Unfortunately there is no plan saved under that template. ", false);
        }
    }

    #endregion

    #region Design Detail Record API
    public void LoadDesign()
    {
        StartCoroutine(LoadYourAsyncScene());
    }
    IEnumerator LoadYourAsyncScene()
    {
        // The Application loads the Scene in the background as the current Scene runs.
        // This is particularly good for creating loading screens.
        ScreenManager._screenManagerInstance.loadingPanelBar.SetActive(true);
        // Loads the scene with build index 1; in the default single mode the current scene, this
        // panel included, is unloaded when it finishes.
        AsyncOperation asyncLoad = SceneManager.LoadSceneAsync(1);
        // Wait until the asynchronous scene fully loads
        while (!asyncLoad.isDone)
        {
            yield return null;
        }
    }
    #endregion


    private void DisplayData_AccessibiltyTemplate()
    {

    }
}

[System.Serializable]
public class DesignTempleteList
{
    /// <summary>
    /// These underscored names must equal the JSON keys, since JsonUtility fills fields by exact
    /// name.
    /// </summary>
    public string _id;
    public string _title;
    public string _design_creator_id;
    public string _design_creator;
    public string _start_date;
    public string _image;
    public string _tag_id;
}
[System.Serializable]
public class TemplateResponse_JsonData
{
    /// <summary>
    /// Compared with "success" to decide whether any rows are built.
    /// </summary>
    public string responseCode;
    public List<DesignTempleteList> result;
}
