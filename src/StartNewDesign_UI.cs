/*
 * Builds the client list: it fetches the user's clients from the server and fills a content panel
 * with one row per client, putting a letter separator before the first client whose last name
 * starts with a new letter. Rows and separators are kept in _clientList and _seperatorList so
 * Search_Method can filter rows by name or reference number and hide separators while filtering.
 * With the deleted-clients toggle on, the same search runs over the deleted-client panel's list
 * instead.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public class StartNewDesign_UI : MonoBehaviour
{
    public static StartNewDesign_UI _startNewDesigninstance;
    public InputField _searchInput;
    public string _searchInputText;
    public GameObject _content;

    public Text _startChar, _fullName, _addressText, _telText, _mobText, _refText, _startDateText, _completedDateText, _tagText;

    GameObject g_line, g_clientname;
    public string json_clientlistdata;

    public List<GameObject> _clientList;
    public List<GameObject> _seperatorList;

    public Toggle _viewingDeletedClient;
    void Awake()
    {
        _startNewDesigninstance = this;
    }
    void OnEnable()
    {
            // Prefabs are loaded from Resources on every enable, and the list is rebuilt from the
            // server each time the panel is shown.
            g_line = Resources.Load("_Weltara_new/label_aplhadiv") as GameObject;
            g_clientname = Resources.Load("_Weltara_new/Panel_clientname") as GameObject;

            Fetch_DisplayClientList();
        
    }
    public void Fetch_DisplayClientList()
    {
        // With no network at all the request is never started and the current list stays as it is.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            UI_Error.instance.Show("INTERNET ERROR", "Please check your internet connection",true);
            return;
        }
        StartCoroutine("LoadJSON_ListGenerate");
    }
    IEnumerator LoadJSON_ListGenerate()
    {

        if (_clientList.Count > 0)
        {
            _clientList.Clear();
        }
        if (_seperatorList.Count > 0)
        {
            _seperatorList.Clear();
        }

        if (_content.transform.childCount > 0)
        {
            foreach (Transform t in _content.transform)
            {
                Destroy(t.gameObject);
            }
        }
        WWWForm form = new WWWForm();
        form.AddField("user_id", PlayerPrefs.GetInt("id_key"));
        form.AddField("API_token", PlayerPrefs.GetString("token_key"));
        UnityWebRequest www = UnityWebRequest.Post(UI_ConfigAPI_Scripts.client_detail, form);
        www.chunkedTransfer = false;
    
        if (ScreenManager.debugFlag)
        {
            print("Client Details  " + www.url);
        }
        yield return www.SendWebRequest();

        // A transport or HTTP error stops here, so the list stays empty and MakeActive_FirstClient
        // is not called.
        if (!string.IsNullOrEmpty(www.error))
        {
            UI_Error.instance.Show("Response Error", (www.error).ToString(),false);
            yield break;
        }

        json_clientlistdata = www.downloadHandler.text;

        if (ScreenManager.debugFlag)
        {
            Debug.Log("JSON DATA : " + json_clientlistdata);
        }



        Client_Design_JSONData data = JsonUtility.FromJson<Client_Design_JSONData>(json_clientlistdata);
        string response = data.responseCode;
        if (ScreenManager.debugFlag)
        {
            Debug.Log("RESPONSE CODE :: " + response);
        }
        if (response == "success")
        {
            if (ScreenManager.debugFlag)
            {
                Debug.Log(data.result.Count);
            }

            foreach (Client_CompleteDetail d in data.result)
            {
                // Each client needs a non-empty _lastname and a numeric _client_id; otherwise the
                // indexing here or int.Parse below throws and ends the coroutine with a partial
                // list.
                char[] userFirstChar = d._lastname.ToCharArray();
                // Separators are found by child name ignoring case, so "adams" and "Allen" share
                // one "A". Grouping relies on the reply being sorted by last name: for Adams,
                // Baker, Allen, the A separator already exists when Allen arrives, so his row
                // lands after Baker.
                bool _tempvalue = GetFirstLetter(userFirstChar[0]);
                if (_tempvalue == false)
                {
                    GameObject tempRef = Instantiate(g_line, Vector2.zero, Quaternion.identity);
                    tempRef.transform.SetParent(_content.transform);
                    // The separator's name holds the raw character, which is what GetFirstLetter
                    // compares against; its label shows it upper-cased.
                    tempRef.name = userFirstChar[0].ToString();
                    tempRef.transform.localScale = Vector3.one;
                    tempRef.GetComponent<Client_Prefab>()._alphaDivText.text = userFirstChar[0].ToString().ToUpper();
                    _seperatorList.Add(tempRef);
                }
                GameObject _tempReference = Instantiate(g_clientname, Vector2.zero, Quaternion.identity);
                _tempReference.transform.SetParent(_content.transform);
                // Row names join id, "client", first and last name, e.g. id 7 for Ann Lee gives
                // "7clientAnnLee", so they never equal a single letter.
                _tempReference.name = d._client_id + "client" + d._firstname + d._lastname;
                _tempReference.transform.localScale = Vector3.one;
                _tempReference.GetComponent<Client_Prefab>().SetData(int.Parse(d._client_id), userFirstChar[0].ToString(), d);

                _clientList.Add(_tempReference);
            }
        }
        else
        {
            // A parsed reply with any other code shows an auto-hiding error with the code
            // upper-cased, and the list stays empty.
            UI_Error.instance.Show(response.ToUpper(), "Error while getting Client List",true);
        }

        // Runs after both a successful build and a non-success code, but not after a request
        // error.
        MakeActive_FirstClient();
    }

    public void MakeActive_FirstClient()
    {
        ScreenManager._screenManagerInstance.ShowMyDesignOnly();
    }
    bool GetFirstLetter(char checkalpha)
    {
        bool returnValue = false;
        foreach (Transform t in _content.transform)
        {
            string transformName = t.gameObject.name;
            if (transformName.Equals(checkalpha.ToString(), System.StringComparison.OrdinalIgnoreCase))
            {
                returnValue = true;
                break;
            }
        }

        return returnValue;
    }


    public void Search_Method()
    {
        _searchInputText = _searchInput.text;
        if (!_viewingDeletedClient.isOn)
        {
            foreach (GameObject c in _clientList)
            {
                string fullName = c.GetComponent<Client_Prefab>().myclientDetatil._firstname + " " + c.GetComponent<Client_Prefab>().myclientDetatil._lastname;
                // Matches "first last" ignoring case, so "smi" shows John Smith. A row whose name
                // fails is still shown when its reference number contains the text, so "102" shows
                // a client with reference R-102.
                if (fullName.ToUpper().Contains(_searchInputText.ToUpper()))
                {
                    c.gameObject.SetActive(true);
                }
                else
                {
                    c.gameObject.SetActive(false);
                    if (c.GetComponent<Client_Prefab>().myclientDetatil._ref_no.ToUpper().Contains(_searchInputText.ToUpper()))
                    {
                        c.gameObject.SetActive(true);

                    }
                }
            }

            // Separators are hidden whenever there is search text, since they would sit between
            // filtered rows; clearing the text shows them all again.
            if (_searchInputText.Length > 0)
            {
                foreach (GameObject c in _seperatorList)
                {
                    c.SetActive(false);
                }
            }
            else
            {
                foreach (GameObject c in _seperatorList)
                {
                    c.SetActive(true);
                }
            }
        }
        else
        {
            // With the toggle on, rows come from the deleted-client panel's list, reached through
            // its static instance.
            foreach (GameObject c in Panel_deletedClientList._deletedClientListInstance._clientList)
            {
                string fullName = c.GetComponent<Client_Prefab>().myclientDetatil._firstname + " " + c.GetComponent<Client_Prefab>().myclientDetatil._lastname;
                if (fullName.ToUpper().Contains(_searchInputText.ToUpper()))
                {
                    c.gameObject.SetActive(true);
                }
                else
                {
                    c.gameObject.SetActive(false);
                    if (c.GetComponent<Client_Prefab>().myclientDetatil._ref_no.ToUpper().Contains(_searchInputText.ToUpper()))
                    {
                        c.gameObject.SetActive(true);

                    }
                }
            }

            if (_searchInputText.Length > 0)
            {
                foreach (GameObject c in _seperatorList)
                {
                    c.SetActive(false);
                }
            }
            else
            {
                foreach (GameObject c in _seperatorList)
                {
                    c.SetActive(true);
                }
            }
        }
    }
    /// <summary>
    /// Copies the given strings into the detail labels in parameter order, with no formatting of
    /// its own.
    /// </summary>
    public void Display_ClientDetail(string c, string fullName, string add, string tel, string mob, string refr, string start, string comp, string tag)
    {
        _startChar.text = c;
        _fullName.text = fullName;
        _addressText.text = add;
        _telText.text = tel;
        _mobText.text = mob;
        _refText.text = refr;
        _startDateText.text = start;
        _completedDateText.text = comp;
        _tagText.text = tag;
    }
}
