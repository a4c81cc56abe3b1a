/*
 * Lists the user's deleted clients in a scroll content, grouped under letter headers by last name,
 * each time the panel is enabled. On enable it loads a header prefab and a row prefab from
 * Resources, clears the shared search field and, when online, posts the saved user id and token to
 * the deleted-client endpoint, then rebuilds the content from the reply. A parallel coroutine
 * waits 1.5 seconds and, on the design manager screen, swaps the edit and delete client buttons
 * for a restore button. Disabling hides restore, clears the search and reselects the first client
 * in the start-new-design list.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

public class Panel_deletedClientList : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; the last instance to wake holds it.
    /// </summary>
    public static Panel_deletedClientList _deletedClientListInstance;
    GameObject g_line, g_clientname;
    public List<GameObject> _clientList;
    public List<GameObject> _seperatorList;
    public GameObject _content;
    void Awake()
    {
        _deletedClientListInstance = this;
    }


    void OnEnable()
    {


        g_line = Resources.Load("_Weltara_new/label_aplhadiv") as GameObject;

        g_clientname = Resources.Load("_Weltara_new/Panel_clientname") as GameObject;

        StartNewDesign_UI._startNewDesigninstance._searchInput.text = null;

        Fetch_DisplayClientList();
        // Runs alongside the fetch; the 1.5 s delay is fixed and does not wait for the request to
        // finish.
        StartCoroutine("Thdawait");
    }
    IEnumerator Thdawait()
    {
        yield return new WaitForSeconds(1.5f);

        if (ScreenManager._screenManagerInstance._selectedScreen == ScreenManager.ScreenName.DesignManager)
        {
            Panel_DesignManager_UI._instance._btnEditClient.SetActive(false);
            Panel_DesignManager_UI._instance._btnDeleteClient.SetActive(false);
            Panel_DesignManager_UI._instance._btnRestoreClient.SetActive(true);
        }
    }

    void OnDisable()
    {
        // Restore is hidden unconditionally, edit is reshown only on the design manager screen,
        // and delete is not reshown here.
        Panel_DesignManager_UI._instance._btnRestoreClient.SetActive(false);

        StartNewDesign_UI._startNewDesigninstance._searchInput.text = null;
        StartNewDesign_UI._startNewDesigninstance.MakeActive_FirstClient();


        if (ScreenManager._screenManagerInstance._selectedScreen == ScreenManager.ScreenName.DesignManager)
        {
            Panel_DesignManager_UI._instance._btnEditClient.SetActive(true);
            
        }


    }
    
    public void Fetch_DisplayClientList()
    {
        // When offline the old content is kept, because clearing happens only inside the
        // coroutine.
        if (Application.internetReachability ==NetworkReachability.NotReachable)
        {
            UI_Error.instance.Show("INTERNET ERROR", "Please check your internet connection",true);
        }
        else
        {


            StartCoroutine("LoadJSON_ListGenerate");
        }
    }

    IEnumerator LoadJSON_ListGenerate()
    {
        //clear the list so as we can add the new Alphabet division
        if (_clientList.Count > 0)
        {
            // Destroy takes effect at the end of the frame; the request's yield below comes after
            // it, so the old headers are gone before GetFirstLetter scans for new ones.
            _clientList.Clear();
        }

        if (_seperatorList.Count > 0)
        {
            _seperatorList.Clear();
        }

        //now clear the content child object
        if (_content.transform.childCount > 0)
        {

            foreach (Transform child in _content.transform)
            {
                Destroy(child.gameObject);

            }
        }



        WWWForm form = new WWWForm();
        form.AddField("user_id", PlayerPrefs.GetInt("id_key"));
        form.AddField("API_token", PlayerPrefs.GetString("token_key"));


        UnityWebRequest www = UnityWebRequest.Post(UI_ConfigAPI_Scripts.client_deleted_list, form);
        www.chunkedTransfer = false;

        yield return www.SendWebRequest();

        // Returning here skips MakeActive_FirstClient and leaves the content empty.
        if (!string.IsNullOrEmpty(www.error))
        {
            UI_Error.instance.Show("Response Error", ""+ www.error.ToString(),false);
            yield break;
        }
        string jsonString = www.downloadHandler.text;

        Client_Design_JSONData data = JsonUtility.FromJson<Client_Design_JSONData>(jsonString);

        string response = data.responseCode;
        Debug.Log("RESPONSE CODE :: " + response);


        if (response == "success")
        {
            Debug.Log(data.result.Count);

            foreach (Client_CompleteDetail cd in data.result)
            {
                // Each last name must be non-empty, since its first character picks the header.
                char[] charAlpha = cd._lastname.ToCharArray();


                // True means a header for this letter already exists, so one is built only when
                // false. Example: "Smith" then "sato": the second finds header "S" ignoring case
                // and adds none.
                bool createAlpha = GetFirstLetter(charAlpha[0]);


                if (!createAlpha)
                {
                    // Rows are appended in reply order, so the grouping relies on the server
                    // sending clients sorted by last name.
                    GameObject aplha = GameObject.Instantiate(g_line, Vector2.zero, Quaternion.identity) as GameObject;

                    // SetParent keeps the world transform, so the scale is reset to one
                    // afterwards.
                    aplha.transform.SetParent(_content.transform);

                    // GetFirstLetter matches headers by this one-character object name.
                    aplha.name = charAlpha[0].ToString();
                    aplha.transform.localScale = Vector3.one;

                    aplha.GetComponent<Client_Prefab>()._alphaDivText.text = charAlpha[0].ToString().ToUpper();
                    _seperatorList.Add(aplha);
                }

                GameObject newC = GameObject.Instantiate(g_clientname, Vector2.zero, Quaternion.identity) as GameObject;

                newC.transform.SetParent(_content.transform);

                // Row names contain "client", so they are never a single character and
                // GetFirstLetter never mistakes a row for a header.
                newC.name = cd._client_id + "client" + cd._firstname + cd._lastname;
                newC.transform.localScale = Vector3.one;

                newC.transform.GetChild(1).gameObject.SetActive(false);
                // int.Parse throws if the client id is not numeric.
                newC.GetComponent<Client_Prefab>().SetData(int.Parse(cd._client_id),charAlpha[0].ToString(), cd);

                _clientList.Add(newC);

            }



        }
        else
        {
            UI_Error.instance.Show(response.ToUpper(), "Error while getting Client List",true);
        }

        // Runs after success and non-success replies, but not after a network error or when
        // offline.
        MakeActive_FirstClient();



    }

    /// <summary>
    /// Scans every child by name, so building n rows costs on the order of n² name comparisons.
    /// </summary>
    bool GetFirstLetter(char checkalpha)

    {

        bool found = false;

        foreach (Transform child in _content.transform)
        {
            if ((child.gameObject).name.Equals(checkalpha.ToString(), System.StringComparison.OrdinalIgnoreCase))
            {
                found = true;
                break;
            }
           

        }
        return found;
    }
    /// <summary>
    /// Only asks ScreenManager to show the user's own designs; the StartNewDesign_UI method with
    /// the same name is a different one.
    /// </summary>
    void MakeActive_FirstClient()
    {
        
        ScreenManager._screenManagerInstance.ShowMyDesignOnly();
    }

}
