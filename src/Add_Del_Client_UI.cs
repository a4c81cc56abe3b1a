/*
 * Drives one form used both to add a client and to edit one, chosen by
 * ScreenManager.clientID_SelectedForNewDesign: zero means add, any other value means edit that
 * client. On enable it sets the heading and starts a coroutine that rebuilds the tag dropdown,
 * then either clears the form or fills it from the client picked in the left panel. Btn_Confirm
 * copies the inputs into the updatingClient field, checks required fields and converts dates, and
 * only then starts Edit_SaveClient. Edit_SaveClient reads that same field to post the form and
 * returns to the design manager tab on success. The serializable classes at the end are the
 * JsonUtility shapes for client records and the save response.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public class Add_Del_Client_UI : MonoBehaviour
{
    public Dropdown title;
    public InputField firstname;
    public InputField lastname;
    public InputField landline;
    public InputField mobile;
    public InputField startdate;
    public InputField completeddate;
    public InputField refnumber;
    public InputField housenumber;
    public InputField streetadd1;
    public InputField streetadd2;
    public InputField city;
    public InputField state;
    public InputField postcode;
    public InputField country;
    /// <summary>
    /// Options are "No Tag" at index 0 followed by the titles of ScreenManager._clientTagList in
    /// order, so option k maps to list entry k - 1.
    /// </summary>
    public Dropdown _tagDropDown;




    /// <summary>
    /// Tag id sent on save; it is written only by DropDownSelected and is empty when "No Tag" is
    /// chosen.
    /// </summary>
    public string selectedTagId;



    /// <summary>
    /// Built by Btn_Confirm and read by Edit_SaveClient; a new instance is made on each confirm.
    /// </summary>
    Client_CompleteDetail updatingClient;
    List<string> s = new List<string>();

    void OnEnable()
    {
        if(ScreenManager._screenManagerInstance.clientID_SelectedForNewDesign == 0)
        {
            ScreenManager._screenManagerInstance._dashBoardHeading.text = "ADD A NEW CLIENT";
        }
        else
        {
            ScreenManager._screenManagerInstance._dashBoardHeading.text = "EDIT AN EXISTING CLIENT";
        }
        StartCoroutine("Fetch_DisplayTagList");
    }

    IEnumerator Fetch_DisplayTagList()
    {
        // The shared tag list and the selected client id are read after this half-second delay,
        // not at enable time.
        yield return new WaitForSeconds(0.5f);
        s = new List<string>();
        s.Clear();
        s.Add("No Tag");
        foreach (TagList item in ScreenManager._screenManagerInstance._clientTagList)
        {
            s.Add(item._title);
        }


        // Options are replaced rather than appended, so repeated enables do not pile up duplicate
        // entries.
        _tagDropDown.options.Clear();
        _tagDropDown.AddOptions(s);

        // The tag options must exist before filling, since AutoFill_ClientDetail sets the dropdown
        // value by index into them.
        if (ScreenManager._screenManagerInstance.clientID_SelectedForNewDesign != 0)
        {
            AutoFill_ClientDetail();
        }
        else
        {
            ResetForm();
        }
    }

    public void DropDownSelected()
    {
        // Example: value 2 picks _clientTagList[1]._id; value 0 is "No Tag" and yields an empty
        // id.
        selectedTagId = _tagDropDown.value > 0 ? ScreenManager._screenManagerInstance._clientTagList[_tagDropDown.value - 1]._id : string.Empty;
    }

    void ResetForm()
    {

        // Index 0 is the default for both dropdowns; for the tag dropdown that is "No Tag".
        title.value = 0;
        firstname.text = string.Empty;
        lastname.text = string.Empty;
        landline.text = string.Empty;
        mobile.text = string.Empty;
        startdate.text = string.Empty;
        completeddate.text = string.Empty;

        refnumber.text = string.Empty;
        housenumber.text = string.Empty;
        streetadd1.text = string.Empty;
        streetadd2.text = string.Empty;
        city.text = string.Empty;
        state.text = string.Empty;
        postcode.text = string.Empty;
        country.text = string.Empty;


        _tagDropDown.value = 0;
    }

    public void AutoFill_ClientDetail()
    {
        // Uses the record that Client_Prefab stores in ScreenManager when a client entry is
        // selected or opened.
        Client_CompleteDetail cu = ScreenManager._screenManagerInstance._selectClientFromLeftPanel;

        setSelectedTitle(cu._title);
        firstname.text = cu._firstname;
        lastname.text = cu._lastname;
        landline.text = cu._landline_no;
        mobile.text = cu._mobile_no;
        // The server keeps year-month-day; the form takes dd-MM-yyyy (see Btn_Confirm).
        DateTime d;
        // Example: "2024-03-05" shows as "05-03-2024"; a value that does not parse is shown as it
        // arrived.
        startdate.text = DateTime.TryParse(cu._start_date, out d) ? d.ToString("dd-MM-yyyy") : cu._start_date;
        completeddate.text = DateTime.TryParse(cu._end_date, out d) ? d.ToString("dd-MM-yyyy") : cu._end_date;

        refnumber.text = cu._ref_no;
        housenumber.text = cu._house_no;
        streetadd1.text = cu._street;
        streetadd2.text = cu._address2;
        city.text = cu._city;
        state.text = cu._state;
        postcode.text = cu._postcode;
        country.text = cu._country;


        // Matching is by tag id: a match with list entry i selects option i + 1, skipping "No
        // Tag". An empty client tag selects option 0 at once. With an empty tag list or no match,
        // the dropdown keeps its previous value.
        for (int i = 0; i < ScreenManager._screenManagerInstance._clientTagList.Count; i++)
        {
            if (string.IsNullOrEmpty(cu._tag_id))
            {
                _tagDropDown.value = 0;
                break;
            }
            else
            {
                if (ScreenManager._screenManagerInstance._clientTagList[i]._id == cu._tag_id)
                {
                    Debug.Log(i);
                    _tagDropDown.value = i + 1;

                }

            }
        }





    }

    /// <summary>
    /// Selects the option whose text equals the given title; if several match the last one wins,
    /// and with no match the current selection stays.
    /// </summary>
    public void setSelectedTitle(string selectedtitle)
    {

        for (int i = 0; i < title.options.Count; i++)
        {

            if (title.options[i].text == selectedtitle)
            {
                title.value = i;
            }
        }
    }

    public void Btn_Confirm()
    {
        updatingClient = new Client_CompleteDetail();


        updatingClient._title = title.options[title.value].text;
        updatingClient._firstname = firstname.text;
        updatingClient._lastname = lastname.text;
        updatingClient._landline_no = landline.text;
        updatingClient._mobile_no = mobile.text;
        updatingClient._start_date = startdate.text;
        updatingClient._end_date = completeddate.text;
        // PlayerPrefs.GetInt returns 0 when the key is absent.
        updatingClient._parent_id = PlayerPrefs.GetInt("id_key").ToString();
        // Taken from the value DropDownSelected last stored, not read back from the dropdown here.
        updatingClient._tag_id = selectedTagId;

        updatingClient._ref_no = refnumber.text;
        updatingClient._house_no = housenumber.text;
        updatingClient._street = streetadd1.text;
        updatingClient._address2 = streetadd2.text;
        updatingClient._city = city.text;
        updatingClient._state = state.text;
        updatingClient._postcode = postcode.text;
        updatingClient._postcode = postcode.text;
        updatingClient._country = country.text;


        // Required fields are checked in this order, and the first empty one shows its error and
        // stops the save. Landline, mobile, reference and the second address line may stay empty,
        // and a value of only spaces passes because nothing is trimmed here.
        if (updatingClient._title.Equals(string.Empty))
        {
            UI_Error.instance.Show("ERROR", "Title field can't be left blank", true);
            return;
        }
        if (updatingClient._firstname.Equals(string.Empty))
        {
            UI_Error.instance.Show("ERROR", "First name field can't be left blank", true);
            return;
        }
        if (updatingClient._lastname.Equals(string.Empty))
        {
            UI_Error.instance.Show("ERROR", "Last name field can't be left blank", true);
            return;
        }
      
        if (updatingClient._house_no.Equals(string.Empty))
        {
            UI_Error.instance.Show("ERROR", "House number field can't be left blank", true);
            return;
        }
        if (updatingClient._street.Equals(string.Empty))
        {
            UI_Error.instance.Show("ERROR", "Street address 1 field can't be left blank", true);
            return;
        }

        if (updatingClient._city.Equals(string.Empty))
        {
            UI_Error.instance.Show("ERROR", "City field can't be left blank", true);
            return;
        }
        if (updatingClient._state.Equals(string.Empty))
        {
            UI_Error.instance.Show("ERROR", "State field can't be left blank", true);
            return;
        }
        if (updatingClient._postcode.Equals(string.Empty))
        {
            UI_Error.instance.Show("ERROR", "Postcode field can't be left blank", true);
            return;
        }
        if (updatingClient._country.Equals(string.Empty))
        {
            UI_Error.instance.Show("ERROR", "Country field can't be left blank", true);
            return;
        }





        // Length is checked before trimming, so input of only spaces still enters this branch and
        // is validated in trimmed form.
        if (updatingClient._start_date.Length > 0)
        {
            if (!ScreenManager._screenManagerInstance.DateValidation(updatingClient._start_date.Trim()))
            {
                UI_Error.instance.Show("ERROR", "Please enter start date in valid format dd-mm-yyyy", false);

                return;
            }


            // Converts to unpadded year-month-day, for example "05-03-2024" becomes "2024-3-5".
            // Only the record changes; the input keeps the typed text.
            DateTime dd_1 = DateTime.ParseExact(updatingClient._start_date.Trim(), "dd-MM-yyyy", null);
            updatingClient._start_date = dd_1.Year + "-" + dd_1.Month + "-" + dd_1.Day;
        }
        else
        {
            // An empty start date defaults to today's local date in the same unpadded form.
            DateTime dd = DateTime.Now;

            updatingClient._start_date = dd.Year + "-" + dd.Month + "-" + dd.Day;

            if (ScreenManager.debugFlag)
            {
                Debug.Log("the date : " + startdate);
            }
        }




        // Uses the same check and conversion as the start date, but an empty end date stays empty
        // and is sent that way.
        if (updatingClient._end_date.Length > 0)
        {
            if (!ScreenManager._screenManagerInstance.DateValidation(updatingClient._end_date.Trim()))
            {
                UI_Error.instance.Show("ERROR", "Please enter end date in valid format dd-mm-yyyy", false);

                return;
            }


            DateTime dd_1 = DateTime.ParseExact(updatingClient._end_date.Trim(), "dd-MM-yyyy", null);
            updatingClient._end_date = dd_1.Year + "-" + dd_1.Month + "-" + dd_1.Day;
        }



        if (ScreenManager.debugFlag)
        {
            Debug.Log("I AM HERE EEEEEEEEEEEEEEEE  EDITING OR CREATING NEW ");
        }

        // Reached only when every check above passed.
        StartCoroutine("Edit_SaveClient");
    }

    IEnumerator Edit_SaveClient()
    { 
        WWWForm form = new WWWForm();

        form.AddField("user_id", PlayerPrefs.GetInt("id_key").ToString());
        // In add mode the client id is sent as -1; in edit mode it is the selected client's id.
        form.AddField("client_id", ScreenManager._screenManagerInstance.clientID_SelectedForNewDesign != 0 ? ScreenManager._screenManagerInstance.clientID_SelectedForNewDesign.ToString() : "-1");
        form.AddField("title", updatingClient._title);
        form.AddField("firstname", updatingClient._firstname);
        form.AddField("lastname", updatingClient._lastname);
        form.AddField("landline_no", updatingClient._landline_no);
        form.AddField("mobile_no", updatingClient._mobile_no);
        form.AddField("start_date", updatingClient._start_date);
        form.AddField("end_date", updatingClient._end_date);
        form.AddField("ref_no", updatingClient._ref_no);
        form.AddField("house_no", updatingClient._house_no);
        form.AddField("street", updatingClient._street);
        form.AddField("address2", updatingClient._address2);
        form.AddField("city", updatingClient._city);
        form.AddField("state", updatingClient._state);
        form.AddField("country", updatingClient._country);
        form.AddField("postcode", updatingClient._postcode);
        form.AddField("tag_id", updatingClient._tag_id);

        // PlayerPrefs.GetString returns an empty string if the token key is missing.
        form.AddField("API_token", PlayerPrefs.GetString("token_key"));



        UnityWebRequest www = UnityWebRequest.Post(UI_ConfigAPI_Scripts.editClient, form);
        www.chunkedTransfer = false;

        yield return www.SendWebRequest();

        // The HTTP-error, network-error and empty-body checks each show a popup and end the
        // coroutine, so nothing is parsed in those cases.
        if (www.isHttpError)
        {
            UI_Error.instance.Show("HTTP Error", www.error, false);

            yield break;
        }
        if (www.isNetworkError)
        {
            UI_Error.instance.Show("Network Error", www.error, false);

            yield break;
        }
        if (string.IsNullOrEmpty(www.downloadHandler.text))
        {
            UI_Error.instance.Show("No Response", www.error, false);
            yield break;
        }
        string jsonString = www.downloadHandler.text;
        // JsonUtility maps JSON keys onto the public field names of Client_Action_JSONData.
        Client_Action_JSONData res = JsonUtility.FromJson<Client_Action_JSONData>(jsonString);

        // Only a responseCode of exactly "success" counts. The message then depends on add or edit
        // mode, and the view moves to the design manager tab.
        if (res.responseCode == "success")
        {

            if (ScreenManager._screenManagerInstance.clientID_SelectedForNewDesign != 0)
            {
                UI_Error.instance.Show(res.responseCode.ToUpper(), "Client updated successfully", false);
            }
            else
            {
                UI_Error.instance.Show(res.responseCode.ToUpper(), "Client created successfully", false);
            }

            ScreenManager._screenManagerInstance.Open_DesignManagerTabDirectly();

            
        }
        else
        {
            // Any other responseCode leaves the form open with an error popup.
            UI_Error.instance.Show("WWW Response Error", www.error, false);

        }

    }

    public void Cancel_addnewClient()
    {
        // Leaves the form for the design manager tab without sending anything.
        ScreenManager._screenManagerInstance.Open_DesignManagerTabDirectly();
    }
}


/// <summary>
/// JsonUtility fills these classes by field name, so each field name must match the response's JSON
/// key.
/// </summary>
[Serializable]
public class Client_ActionResponse
{
    public string _client_id;
}

[Serializable]
public class Client_Action_JSONData
{
    public string responseCode;
    public List<Client_ActionResponse> result;
}




/// <summary>
/// Same shape as the save response, but result holds full client records.
/// </summary>
[Serializable]
public class Client_Design_JSONData
{
    public string responseCode; 
    public List<Client_CompleteDetail> result;
}


/// <summary>
/// One client record in which every value, ids and dates included, is a string; Btn_Confirm and
/// Edit_SaveClient reuse it for the outgoing data.
/// </summary>
[Serializable]
public class Client_CompleteDetail
{
    public string _client_id;
    public string _title;
    public string _firstname;
    public string _lastname;
    public string _landline_no;
    public string _mobile_no;
    public string _start_date;
    public string _end_date;
    public string _parent_id;
    public string _tag_id;
    public string _ref_no;
    public string _house_no;
    public string _street;
    public string _address2;
    public string _city;
    public string _state;
    public string _postcode;
    public string _country;
}
