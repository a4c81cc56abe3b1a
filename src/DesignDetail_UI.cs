/*
 * Drives the panel for creating or editing a design. OnEnable picks the mode from ScreenManager's
 * displayed design: if one is set, Autofill copies it into the inputs and keeps it in dl;
 * otherwise ResetFields clears everything and sets dl to null. A coroutine builds the tag toggles
 * from the server once, and the chosen tag travels through ScreenManager's
 * tagID_SelectedForNewDesign rather than a field here. Confirm validates and converts the dates,
 * then API_InsertDesignData posts the form, sending design_id -1 when dl is null and the design's
 * own ids otherwise. The serializable classes at the end mirror the JSON replies.
 */
using Dobro.Text;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Networking;

public class DesignDetail_UI : MonoBehaviour {

    public InputField _designTitle;
    public InputField _designDescription;
    public InputField _designTag;
    public InputField _designStartDate;
    public InputField _designCompletionDate;
    public InputField _designCreatedBy;
    public Toggle templateToggle;
    public Image blackimg_no, blackimg_yes;

    /// <summary>
    /// Confirm fills these from the inputs and API_InsertDesignData posts most of them, so they
    /// hold the last confirmed values rather than live input.
    /// </summary>
    public string title;
    public string desc;
    public string tag;
    public string startdate;
    public string completiondate;
    public string createdby;
    /// <summary>
    /// Set only by TemplateYes_No, as "0" or "1", and posted as is_template.
    /// </summary>
    public string istemplate;

    /// <summary>
    /// Parent of the tag toggles; it must carry a ToggleGroup, which each created toggle joins so
    /// at most one tag is on at a time.
    /// </summary>
    public GameObject content_tagList;

    private void OnEnable(){
        // Template state returns to "0" on every enable before Autofill may set it from the
        // design.
        TemplateYes_No(false);
        _designCreatedBy.gameObject.SetActive(true);
		// Started before Autofill, but the request finishes later: on the first enable the list is
		// still empty when Autofill runs, so the coroutine's own dl block selects the tag once the
		// toggles exist.
		StartCoroutine("Fetch_DisplayTagList");
        if (ScreenManager._screenManagerInstance._displayingDesignInfo != null)
        {
            Autofill();
        }
        else
        {
            ResetFields();
        }

        _designCreatedBy.interactable = false;
    }

   /// <summary>
   /// The design being edited, or null for a new one; API_InsertDesignData uses this null test to
   /// choose between create and update.
   /// </summary>
   DesignDetail dl;
    void Autofill()
    {
        dl = ScreenManager._screenManagerInstance._displayingDesignInfo;
        _designTitle.text = dl._title;
        _designDescription.text = dl._desc;
        // The server keeps year-month-day; Confirm takes dd-MM-yyyy.
        DateTime d;
        // TryParse uses the current culture; when it fails, the raw server text is shown unchanged
        // and Confirm's dd-MM-yyyy check may then reject it.
        _designStartDate.text = DateTime.TryParse(dl._start_date, out d) ? d.ToString("dd-MM-yyyy") : dl._start_date;
        _designCompletionDate.text = DateTime.TryParse(dl._end_date, out d) ? d.ToString("dd-MM-yyyy") : dl._end_date;
        _designCreatedBy.text = dl._created_by;
        _designCreatedBy.interactable = false;
        // Any nonzero _is_template counts as a template.
        if(dl._is_template == 0)
        {
            TemplateYes_No(false);
        }
        else
        {
            TemplateYes_No(true);
        }
        // Seeds the shared tag selection, so Confirm posts the design's tag even if the user never
        // touches the toggles.
        ScreenManager._screenManagerInstance.tagID_SelectedForNewDesign = dl._tag_id;
        foreach (Transform item in content_tagList.transform)
        {
            TagList_UI list = item.GetComponent<TagList_UI>();
            // Only the toggle whose id matches the design's tag is turned on and filled; every
            // other one is turned off and reset through TagList_UI.Reset.
            if (list._id.Equals(dl._tag_id))
            {
                item.GetComponent<Toggle>().isOn = true;
                item.transform.GetChild(0).GetComponent<Image>().fillCenter = true;
            }
            else
            {
                item.GetComponent<Toggle>().isOn = false;
                list.Reset();
            }
        }
    }

    /// <summary>
    /// Clears the inputs and cached values for a new design; the template choice is left to
    /// OnEnable, and setting dl to null is what makes the next insert send design_id -1.
    /// </summary>
    void ResetFields() {
        _designTitle.text = string.Empty;
        _designDescription.text = string.Empty;
        ScreenManager._screenManagerInstance.tagID_SelectedForNewDesign = string.Empty;
        _designStartDate.text = string.Empty ;
        _designCompletionDate.text = string.Empty;
        title = string.Empty;
        desc = string.Empty;
        tag = string.Empty;
        startdate = string.Empty;
        completiondate = string.Empty;
        createdby = string.Empty;
        dl = null;
        _designCreatedBy.gameObject.SetActive(false);
    }

    IEnumerator Fetch_DisplayTagList()
    {
        // The list is built once per panel lifetime; on later enables this exits at once, so
        // Autofill's own tag loop is what selects the tag.
        if (content_tagList.transform.childCount > 0)
        {
            yield break;
        }
        WWWForm form = new WWWForm();
        form.AddField("user_id", PlayerPrefs.GetInt("id_key"));
        form.AddField("API_token", PlayerPrefs.GetString("token_key"));
        UnityWebRequest www = UnityWebRequest.Post(UI_ConfigAPI_Scripts.getTag, form);
        www.chunkedTransfer = false;
        yield return www.SendWebRequest();
        
        // Only a "success" reply builds toggles; any other responseCode leaves the list empty, and
        // the next enable requests it again because childCount is still 0.
        if (www.isDone)
        {
            TagList_JSON res = JsonUtility.FromJson<TagList_JSON>(www.downloadHandler.text);
            if (res.responseCode == "success")
            {
                // A "No Tag" toggle with id "-1" comes first, so a design can be saved without a
                // tag; its type is "design" to match the filter below.
                GameObject gg = Instantiate(Resources.Load("_Weltara_new/tag_toggle_prefab"), Vector2.zero, Quaternion.identity) as GameObject;
                gg.transform.SetParent(content_tagList.transform);
                // SetParent keeps world scale by default, so the local scale is set back to one to
                // stop the toggle taking on the parent's scale.
                gg.transform.localScale = Vector3.one;
                gg.GetComponent<Toggle>().group = content_tagList.GetComponent<ToggleGroup>();
                TagList_UI tlist = gg.GetComponent<TagList_UI>();
                tlist.Apply("-1", "No Tag", "design");
                foreach (TagList res1 in res.tagList)
                {
                    // Tags of any other type in the reply are skipped.
                    if (res1._tag_type == "design")
                    {
                        GameObject go = Instantiate(Resources.Load("_Weltara_new/tag_toggle_prefab"), Vector2.zero, Quaternion.identity) as GameObject;
                        go.transform.SetParent(content_tagList.transform);
                        go.transform.localScale = Vector3.one;
                        go.GetComponent<Toggle>().group = content_tagList.GetComponent<ToggleGroup>();
                        TagList_UI list = go.GetComponent<TagList_UI>();
                        list.Apply(res1._id, res1._title, res1._tag_type);
                    }
                }
            }
        }
        // Repeats Autofill's selection for the case where Autofill ran before these toggles
        // existed; dl was assigned synchronously in OnEnable, so it is already set here.
        if(dl != null)
        {
            ScreenManager._screenManagerInstance.tagID_SelectedForNewDesign = dl._tag_id;
            foreach (Transform item in content_tagList.transform)
            {
                TagList_UI list = item.GetComponent<TagList_UI>();
                if (list._id.Equals(dl._tag_id))
                {
                    item.GetComponent<Toggle>().isOn = true;
                    item.transform.GetChild(0).GetComponent<Image>().fillCenter = true;
                }
                else
                {
                    item.GetComponent<Toggle>().isOn = false;
                    list.Reset();
                }
            }
        }
    }

    /// <summary>
    /// Keeps the two images and istemplate in step; istemplate is what gets posted, so changing the
    /// images alone would not change the saved value.
    /// </summary>
    public void TemplateYes_No(bool b) {
        if (b == false)
        {
            blackimg_yes.enabled = true;
            blackimg_no.enabled = false;
            istemplate = "0";
        }
        else { 
            blackimg_yes.enabled = false;
            blackimg_no.enabled = true;
            istemplate = "1";

        }
    }

    //=====================
    //CONFIRM
    //=====================

    public void Confirm()
    {
        // Reads every input into the fields first; API_InsertDesignData posts these fields, so it
        // must only run after Confirm has filled them.
        title = _designTitle.text;
        desc = _designDescription.text;
        tag = ScreenManager._screenManagerInstance.tagID_SelectedForNewDesign; 
        startdate = _designStartDate.text;
        completiondate = _designCompletionDate.text;
        createdby = _designCreatedBy.text;
        // Dates are checked before the title, so a bad date is reported even when the title is
        // also blank.
        if (startdate.Length > 0)
        {
            if (!ScreenManager._screenManagerInstance.DateValidation(startdate.Trim()))
            {
                UI_Error.instance.Show("ERROR", "Please enter start date in valid format dd-mm-yyyy", false);
                return;
            }
            // ParseExact with a null provider uses the current culture.
            System.DateTime datee = System.DateTime.ParseExact(startdate.Trim(), "dd-MM-yyyy", null);
            // Rebuilt as year-month-day without zero padding: a day of 5 in month 3 gives
            // year-3-5.
            startdate = datee.Year + "-" + datee.Month + "-" + datee.Day;
            if (ScreenManager.debugFlag == true) Debug.Log("Entered :: "+startdate);
        }
        else
        {
            // An empty start date defaults to today's local date in the same unpadded form.
            System.DateTime gt = System.DateTime.Now;
            startdate = gt.Year + "-" + gt.Month + "-" + gt.Day;
            if (ScreenManager.debugFlag == true) Debug.Log("the date : " + startdate);
        }

        // Unlike the start date, an empty completion date stays empty and is posted as an empty
        // end_date.
        if (completiondate.Length > 0)
        {
            if (!ScreenManager._screenManagerInstance.DateValidation(completiondate.Trim()))
            {
                UI_Error.instance.Show("ERROR", "Please enter completion date in valid format dd-mm-yyyy", false);
                return;
            }
            System.DateTime datee = System.DateTime.ParseExact(completiondate.Trim(), "dd-MM-yyyy", null);
            completiondate = datee.Year + "-" + datee.Month + "-" + datee.Day;
        }
        if (title.Length < 1)
        {
            UI_Error.instance.Show("ERROR", "Title field can't be left blank", true);
            return;
        }
        else {
            // With no connection the error is shown and nothing is sent; the converted dates stay
            // in the fields until the next Confirm overwrites them.
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                UI_Error.instance.Show("INTERNET ERROR", "Please check your internet connection", true);
            }
            else
            {
                StartCoroutine("API_InsertDesignData");
            }
        }
    }

    //CANCEL
    public void Cancel() {
        // Hides the parent panel and restores the dashboard heading for whichever of the two
        // screens was selected; any other screen keeps its current heading.
        transform.parent.gameObject.SetActive(false);
        if (ScreenManager._screenManagerInstance._selectedScreen == ScreenManager.ScreenName.StartNewDesignScreen) {
            ScreenManager._screenManagerInstance._dashBoardHeading.text = "START NEW DESIGN";

        }
        if (ScreenManager._screenManagerInstance._selectedScreen == ScreenManager.ScreenName.DesignManager)
        {
            ScreenManager._screenManagerInstance._dashBoardHeading.text = "DESIGN MANAGER";
        }
    }

    //=================================================
    //API: Insert design detail
    //=================================================
    IEnumerator API_InsertDesignData()
    {
        WWWForm form = new WWWForm();
        form.AddField("user_id", PlayerPrefs.GetInt("id_key"));
        // A null dl means create, with design_id -1 and the client chosen in ScreenManager;
        // otherwise the edited design's own design and client ids are sent.
        if (dl == null)
        {
            form.AddField("design_id",-1);
            form.AddField("client_id", ScreenManager._screenManagerInstance.clientID_SelectedForNewDesign);
        }
        else {
            form.AddField("design_id", dl._design_id);
            form.AddField("client_id", dl._client_id);
        }
        form.AddField("title", title);
        form.AddField("desc", desc);
        if (ScreenManager.debugFlag == true)
            Debug.Log($"IS TEMPLATE   " + istemplate);
        form.AddField("is_template", istemplate);
        // created_by is the user id stored under id_key, not the read-only created-by text.
        form.AddField("created_by", PlayerPrefs.GetInt("id_key"));
        form.AddField("start_date", startdate);
        form.AddField("end_date", completiondate);
        form.AddField("tag_id", tag);
        form.AddField("API_token", PlayerPrefs.GetString("token_key"));
        UnityWebRequest www = UnityWebRequest.Post(UI_ConfigAPI_Scripts.add_NewDesignDetail, form);
        if (ScreenManager.debugFlag == true)
            print("edit API " + www.url + "     template   " + istemplate);
        www.chunkedTransfer = false;
        yield return www.SendWebRequest();
        if (!string.IsNullOrEmpty(www.error))
        {
            UI_Error.instance.Show("Response Error", $"{www.error}", false);
            yield break;
        }

        if (ScreenManager.debugFlag == true)
            Debug.Log("Response of Design detail Insertion" + www.downloadHandler.text);

        DesignResponse_JSONData res = JsonUtility.FromJson<DesignResponse_JSONData>(www.downloadHandler.text);
        if (ScreenManager.debugFlag == true)
        {
            Debug.Log("RESPONSE : "+res.responseCode);
            Debug.Log("RESPONSE : " + res.result.Count);
        }
        if (res.responseCode == "success")
        {
            // Only the first result is used; its _design_id is handed to ScreenManager.
            DesignResult result_ = res.result[0];

            // Every tag toggle is reset through TagList_UI.Reset once the save succeeds.
            foreach (Transform child in content_tagList.transform)
            {
                child.GetComponent<TagList_UI>().Reset();
            }
            //===
            ScreenManager._screenManagerInstance.ValueForNewCreatedDesign(result_._design_id, PlayerPrefs.GetInt("id_key"), ScreenManager._screenManagerInstance.clientID_SelectedForNewDesign);
            // New designs move on to the how-to-start screen; edits close the panel, restore the
            // heading as Cancel does and call the design manager's Btn_ClickDesign.
            if (dl == null)
            {
                UI_Error.instance.Show("Design Created Successfully", "A new design has been successfully created", true);
                ScreenManager._screenManagerInstance.Open_HowTostartUrDesign();
            }
            else
            {
                UI_Error.instance.Show("Design Edited Successfully", "A design has been updated successfully", true);
                transform.parent.gameObject.SetActive(false);
            if (ScreenManager._screenManagerInstance._selectedScreen == ScreenManager.ScreenName.StartNewDesignScreen) {
                    ScreenManager._screenManagerInstance._dashBoardHeading.text = "START NEW DESIGN";
                }
                if (ScreenManager._screenManagerInstance._selectedScreen == ScreenManager.ScreenName.DesignManager)
                {
                    ScreenManager._screenManagerInstance._dashBoardHeading.text = "DESIGN MANAGER";
                }
                Panel_DesignManager_UI._instance.Btn_ClickDesign();

            }
            
        }
        // Only "fail" shows the server's message from result[0]; any responseCode other than
        // "success" or "fail" ends with nothing shown.
        if (res.responseCode == "fail")
        {

            UI_Error.instance.Show(res.responseCode.ToUpper(), "DESIGN ID ERROR \n" + res.result[0]._message, false);
        }
    }
}

/// <summary>
/// JsonUtility matches fields to JSON keys by name, so these names, underscores included, must
/// equal the server's keys.
/// </summary>
[System.Serializable]
public class DesignResult {
    public string _message;
    /// <summary>
    /// Read as an int here, unlike the string ids in TagList.
    /// </summary>
    public int _design_id;
}
[System.Serializable]
public class DesignResponse_JSONData {
    public string responseCode;
    public List<DesignResult> result;
}


[System.Serializable]
public class TagList
{
    public string _id;
    public string _title;
    public string _tag_type;
}
[System.Serializable]
public class TagList_JSON
{
    public string responseCode;
    public List<TagList> tagList;
}
