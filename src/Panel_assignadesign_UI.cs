/*
 * Builds a client dropdown each time the panel is enabled, taking the client rows held by
 * StartNewDesign_UI, sorting them by name and keeping their ids in a parallel list. Choosing a
 * client posts the displayed design, the chosen client id and the saved user id and token to the
 * assign endpoint. On a success reply the dashboard returns to the design manager and the panel
 * hides itself. Cancelling does the same without a request.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public class Panel_assignadesign_UI : MonoBehaviour
{
    public Dropdown _clientList_DropDown;
    public List<string> clientname= new List<string>();
    public List<int> clientidLIst = new List<int>();
    public List<string> unsorted = new List<string>();
    void OnEnable()
    {
        // All three lists are rebuilt on every enable, so clientname and clientidLIst stay
        // index-aligned with the dropdown options.
        unsorted.Clear();
        clientname.Clear();
        clientidLIst.Clear();
        _clientList_DropDown.ClearOptions();

        foreach (GameObject g in StartNewDesign_UI._startNewDesigninstance._clientList)
        {
            // Each entry packs name and id as "First Last~42"; int.Parse throws if a client id is
            // not numeric, and the split below expects '~' only as this separator.
            unsorted.Add(g.GetComponent<Client_Prefab>().myclientDetatil._firstname + " " +
               g.GetComponent<Client_Prefab>().myclientDetatil._lastname + "~" + int.Parse(g.GetComponent<Client_Prefab>().myclientDetatil._client_id));

           
        }
        unsorted.Sort(CompareListByName);
        foreach (string text in unsorted)
        {
            char[] delimiterChars = {'~'};
            string[] words = text.Split(delimiterChars);
            clientname.Add(words[0]); 
            clientidLIst.Add(int.Parse(words[1]));
        }
        // Option 0 is a prompt, so that picking any client changes the value and fires the event.
        clientname.Insert(0, "Select a client");
        clientidLIst.Insert(0, -1);
        _clientList_DropDown.AddOptions(clientname);

    }
    /// <summary>
    /// Compares the whole packed string, so the order is first name, then last name, then id text:
    /// "Ann Lee~12" sorts before "Ann Lee~9".
    /// </summary>
    static int CompareListByName(string i1, string i2)
    {
        return i1.CompareTo(i2);
    }
    public void OnDropDownValueChanged()
    {
        // Index 0 is the prompt, not a client.
        int a = _clientList_DropDown.value;
        Debug.Log(clientidLIst[a]);
        // Only real client indices send a request; reselecting the prompt does nothing.
        if (_clientList_DropDown.value > 0)
        {
            if (Application.internetReachability != NetworkReachability.NotReachable)
            {
                StartCoroutine("AssignDesign_Api");
             
            }
            else
            {
                UI_Error.instance.Show("Network Error", "Please check internet connection",true);
            }
        }
    }
    IEnumerator AssignDesign_Api()
    {
        WWWForm form = new WWWForm();
        // "id_key" and "token_key" are the default key names MyClient saves under.
        form.AddField("user_id", PlayerPrefs.GetInt("id_key"));
        // The design sent is whatever the row's assign button stored in ScreenManager before
        // opening this panel.
        form.AddField("design_id", ScreenManager._screenManagerInstance._displayingDesignInfo._design_id);
        form.AddField("client_id", clientidLIst[_clientList_DropDown.value]);
        form.AddField("API_token", PlayerPrefs.GetString("token_key"));

        UnityWebRequest www = UnityWebRequest.Post(UI_ConfigAPI_Scripts.assignDesign, form);
        www.chunkedTransfer = false;


        yield return www.SendWebRequest();

        Debug.Log(www.error);
        // A transport or HTTP error stops here and leaves the panel open for another choice.
        if (!string.IsNullOrEmpty(www.error))
        {
            UI_Error.instance.Show("Network Error", www.error, true);
            yield break;
        }
        Debug.Log("JSON DATA== : " + www.downloadHandler.text);

        AssignDesign.RootObject data = JsonUtility.FromJson<AssignDesign.RootObject>(www.downloadHandler.text);
        string response = data.responseCode;
        if (response == "success")
        {
            Debug.Log(" SUCCESS : " + data.result[0]._design_id + "is successfully assign to " + clientidLIst[_clientList_DropDown.value]);
            // Screen state and heading are switched before the panel deactivates, then the
            // confirmation dialog is shown.
            ScreenManager._screenManagerInstance._selectedScreen = ScreenManager.ScreenName.DesignManager;
            ScreenManager._screenManagerInstance._dashBoardHeading.text = "DESIGN MANAGER";
            this.gameObject.SetActive(false);
            UI_Error.instance.Show("Assigned Successfully", "The chosen design has been assigned successfully.",false);
        }
        else
        {
            // On a non-success reply the response code is the dialog title and the first result's
            // design id field is its body.
            UI_Error.instance.Show(response, data.result[0]._design_id,false);
        }
    }
    public void CancelAssign()
    {
        ScreenManager._screenManagerInstance._selectedScreen = ScreenManager.ScreenName.DesignManager;
        ScreenManager._screenManagerInstance._dashBoardHeading.text = "DESIGN MANAGER";
        this.gameObject.SetActive(false);
    }
}
