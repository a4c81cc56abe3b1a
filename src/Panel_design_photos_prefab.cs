/*
 * Drives one row of a design or photo list: it fills the row's texts, recolours the row from its
 * name toggle, and shows either the restore button or the normal action buttons depending on the
 * deleted state. Assign, share and edit store this row's DesignDetail as ScreenManager's displayed
 * design before opening the matching screen. Load copies the design and owner ids into
 * InAppBrowserActions statics and loads another scene. Delete and restore post to the same
 * endpoint with published set to 0 or 1, and on success flip the button set and deactivate the
 * row.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;

public class Panel_design_photos_prefab : MonoBehaviour
{
    public Text _name;
    public Text _user;
    public Text _createdon;
    public Text _tag;

    public Image _Bg;
    public Image _border;

    public Toggle _select;
    public string myCategories;

    /// <summary>
    /// Copies _select.isOn only when iselected or DeselectAll runs; it does not follow the toggle
    /// by itself.
    /// </summary>
    public bool isSelected;
    /// <summary>
    /// Set by UpdateData: true while the row shows only the restore button.
    /// </summary>
    public bool del;
    public GameObject assignBtn;
    public GameObject shareBtn;
    public GameObject editBtn;
    public GameObject delBtn;
    public GameObject restoreBtn;
    public GameObject loadDesign;

    public Image _nameBg;
    public Image _descBG;
    public Image _createdOnBG;
    public Image _tagBg;
    public Image _optionsBg;

    [SerializeField]
    public DesignDetail my_dl;


    /// <summary>
    /// Besides the texts, stores the DesignDetail that the action buttons hand to ScreenManager,
    /// and puts the name toggle in the ToggleGroup on this row's parent, so turning one row's name
    /// on turns the others off.
    /// </summary>
    public void SetData_Design(string name, string user, string createdon, string tag, DesignDetail dl)
    {
        _name.text = name;
        _user.text = user;
        _createdon.text = createdon;
        _tag.text = tag;
        
        my_dl = dl;

        _name.transform.parent.GetComponent<Toggle>().group =  gameObject.transform.parent.GetComponent<ToggleGroup>();
    }
    /// <summary>
    /// Sets texts only; my_dl and the toggle group are left as they were.
    /// </summary>
    public void SetData_Photos(string name, string user, string createdon, string tag)
    {
        _name.text = name;
        _user.text = user;
        _createdon.text = createdon;
        _tag.text = tag;
       
    }

    public void iselected()
    {
        isSelected = _select.isOn;
    }

    public void OnNameClick()
    {
      HighLight();
    }

    /// <summary>
    /// On gives orange backgrounds with white text and white icons; off gives white backgrounds,
    /// black text and orange icons. Only this row is recoloured.
    /// </summary>
    void HighLight()
    {
        if (_name.transform.parent.GetComponent<Toggle>().isOn)
        {



            _nameBg.color = ScreenManager.getOrangeColor();
            _descBG.color = ScreenManager.getOrangeColor();
            _createdOnBG.color = ScreenManager.getOrangeColor();
            _tagBg.color = ScreenManager.getOrangeColor();
            _optionsBg.color = ScreenManager.getOrangeColor();
            _name.color = ScreenManager.getWhiteColor();
            _user.color = ScreenManager.getWhiteColor();
            _createdon.color = ScreenManager.getWhiteColor();
            _tag.color = ScreenManager.getWhiteColor();



            assignBtn.GetComponent<Image>().color = ScreenManager.getWhiteColor();
            shareBtn.GetComponent<Image>().color = ScreenManager.getWhiteColor();
            editBtn.GetComponent<Image>().color = ScreenManager.getWhiteColor();
            delBtn.GetComponent<Image>().color = ScreenManager.getWhiteColor();
            // Hidden buttons are recoloured too, so they already match if UpdateData shows them.
            restoreBtn.GetComponent<Image>().color = ScreenManager.getWhiteColor();

            loadDesign.GetComponent<Image>().color = ScreenManager.getWhiteColor();
        }
        else
        {
            _nameBg.color = ScreenManager.getWhiteColor();
            _descBG.color = ScreenManager.getWhiteColor();
            _createdOnBG.color = ScreenManager.getWhiteColor();
            _tagBg.color = ScreenManager.getWhiteColor();
            _optionsBg.color = ScreenManager.getWhiteColor();
            


            _name.color = ScreenManager.getBlackColor();
            _user.color = ScreenManager.getBlackColor();
            _createdon.color = ScreenManager.getBlackColor();
            _tag.color = ScreenManager.getBlackColor();


            assignBtn.GetComponent<Image>().color = ScreenManager.getOrangeColor();
            shareBtn.GetComponent<Image>().color = ScreenManager.getOrangeColor();
            editBtn.GetComponent<Image>().color = ScreenManager.getOrangeColor();
            delBtn.GetComponent<Image>().color = ScreenManager.getOrangeColor();
            restoreBtn.GetComponent<Image>().color = ScreenManager.getOrangeColor();
            loadDesign.GetComponent<Image>().color = ScreenManager.getOrangeColor();
        }
    }

    public void DeselectAll()
    {
        _select.isOn = false;
        // Read back from the toggle after setting it, so the flag and the toggle agree.
        isSelected = _select.isOn;
     }
    /// <summary>
    /// Two exclusive button sets: a deleted row shows only restore, a live row shows every button
    /// except restore.
    /// </summary>
    public void UpdateData(bool isdeleted)
    {
        if (isdeleted)
        {
            del = true;
            restoreBtn.SetActive(true);
            assignBtn.SetActive(false);
            shareBtn.SetActive(false);
            delBtn.SetActive(false);
            editBtn.SetActive(false);
            loadDesign.SetActive(false);
        }
        else
        {
            del = false;
            restoreBtn.SetActive(false);
            assignBtn.SetActive(true);
            shareBtn.SetActive(true);
            delBtn.SetActive(true);
            editBtn.SetActive(true);
            loadDesign.SetActive(true);
        }

    }
    /// <summary>
    /// The assign panel reads this stored design id later, when it posts, so it must be set before
    /// the screen opens.
    /// </summary>
    public void AssignDesign()
    {
        ScreenManager._screenManagerInstance._displayingDesignInfo = my_dl;
        ScreenManager._screenManagerInstance.Open_AssignDesignScreen();
    }

    public void ShareDesign()
    {
        ScreenManager._screenManagerInstance._displayingDesignInfo = my_dl;
        ScreenManager._screenManagerInstance.Open_ShareDesignScreen();
    }
    public void EditDesign()
    {
        ScreenManager._screenManagerInstance._displayingDesignInfo = my_dl;

        ScreenManager._screenManagerInstance.Open_DesignDetail(false);
    }
    public void DeleteDesign()
    {
        // Unlike the assign panel, no reachability check comes before the request.
        StartCoroutine("DeleteDesignAPI");
    }
    public void RestoreDesign()
    {
        StartCoroutine("RestoreDesignAPI");
    }
    public void LoadDesign()
    {
        Debug.Log(" DESIGN ID TO LOAD :: " + my_dl._design_id);

        // Statics outlive the scene change, unlike this row.
        InAppBrowserActions.loadID = my_dl._design_id;
        InAppBrowserActions.userID = my_dl._client_owner_id;

        StartCoroutine(LoadYourAsyncScene());
    }

    IEnumerator LoadYourAsyncScene()
    {
        ScreenManager._screenManagerInstance.loadingPanelBar.SetActive(true);

        // Loads build index 1 in single mode, which replaces the current scene and this row with
        // it; the loading bar is not hidden by this coroutine.
        AsyncOperation asyncLoad = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(1);

        while (!asyncLoad.isDone)
        {
            yield return null;
        }
    }

    IEnumerator DeleteDesignAPI()
    {
        WWWForm form = new WWWForm();
        // Sent as a string here and as an int in the assign panel; AddField turns both into text.
        form.AddField("user_id", PlayerPrefs.GetInt("id_key").ToString());
        form.AddField("design_id", my_dl._design_id);
        // 0 asks for deletion; RestoreDesignAPI posts 1 to the same endpoint.
        form.AddField("published", 0);
        form.AddField("API_token", PlayerPrefs.GetString("token_key"));


        UnityWebRequest www = UnityWebRequest.Post(UI_ConfigAPI_Scripts.deleteDesign, form);
        www.chunkedTransfer = false;

        yield return www.SendWebRequest();
        string jsonString = www.downloadHandler.text;

        Debug.Log("DELETE DESIGN RESPONSE : " + jsonString);

        DesignResponse_JSONData res = JsonUtility.FromJson<DesignResponse_JSONData>(jsonString);

        if (res != null && res.responseCode == "success")
        {
            // The first result is only logged; the row keeps its own my_dl.
            DesignResult d = res.result[0];

            Debug.Log("DELETE DESIGN FROM MY LIST  :" + d._design_id);


            UI_Error.instance.Show("Design Deleted", "The design has been successfully deleted.",true);

            // The row is marked deleted and hides itself instead of the list being refetched.
            UpdateData(true);
            // The row is hidden but stays in its parent with del set.
            this.gameObject.SetActive(false);
          
        }
        else
        {
            UI_Error.instance.Show("ERROR", "Design unable to delete successfully", false);
        }
    }

    IEnumerator RestoreDesignAPI()
    {
        WWWForm form = new WWWForm();
        form.AddField("user_id", PlayerPrefs.GetInt("id_key").ToString());
        form.AddField("design_id", my_dl._design_id);
        form.AddField("published", 1);
        form.AddField("API_token", PlayerPrefs.GetString("token_key"));


        UnityWebRequest www = UnityWebRequest.Post(UI_ConfigAPI_Scripts.deleteDesign, form);
        www.chunkedTransfer = false;

        yield return www.SendWebRequest();
        string jsonString = www.downloadHandler.text;

        Debug.Log("restore DESIGN RESPONSE : " + jsonString);

        DesignResponse_JSONData res = JsonUtility.FromJson<DesignResponse_JSONData>(jsonString);

        if (res != null && res.responseCode == "success")
        {
            DesignResult d = res.result[0];

            Debug.Log("RESTore DESIGN FROM MY LIST  :" + d._design_id);


            // The title is the uppercased response code, which on this branch is "SUCCESS".
            UI_Error.instance.Show(res.responseCode.ToUpper(), "Design successfully restored \n DESIGN-ID : "+ res.result[0]._design_id, true);



            // Mirrors delete: the live button set returns, then the row hides itself as well.
            UpdateData(false);
            this.gameObject.SetActive(false);

        }
        else
        {
            UI_Error.instance.Show("ERROR", "Design unable to restore successfully",false);
        }
    }
}
