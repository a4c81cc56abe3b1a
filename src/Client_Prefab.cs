/*
 * Represents one client entry in a list. SetData stores the record and shows the full name and a
 * label text. Btn_ShowClientDetail highlights this entry, publishes the record to ScreenManager
 * and the new-design panel, and unhighlights every other entry whose name contains "client".
 * Btn_OpeNewDesignScreen stores the same selection before opening the design detail.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class Client_Prefab : MonoBehaviour
{

    public Text _alphaDivText;
    public Text _alphaText;
    public Image _borderImage;
    public Image _fillImage;
    public Text _clientnameText;

    [SerializeField]
    public Client_CompleteDetail myclientDetatil;

    private void OnEnable()
    {
        // Only objects whose name contains "client" are reset, the same rule ResetAllOthers
        // applies.
        if (gameObject.name.Contains("client"))
            Reset_Default();
    }

    
    public void SetData(int id, string c, Client_CompleteDetail cl)
    {
        myclientDetatil = cl;


        _clientnameText.text = myclientDetatil._firstname +" "+ myclientDetatil._lastname;
        _alphaText.text = c;
    }

    public void Reset_Default()
    {

        _alphaText.color = ScreenManager.getOrangeColor();

        _borderImage.enabled = false;
        _fillImage.enabled = false;

        _clientnameText.color = ScreenManager.getBlackColor();


    }

    private void OnSelected()
    {
        ScreenManager._screenManagerInstance.DesignTab_HighLight(false);

        _alphaText.color = ScreenManager.getWhiteColor();

        _borderImage.enabled = true;
        _fillImage.enabled = true;

        _clientnameText.color = ScreenManager.getWhiteColor();

        


        // _client_id must be an integer string, or int.Parse throws and the rest of the selection
        // is skipped.
        ScreenManager._screenManagerInstance.clientID_SelectedForNewDesign = int.Parse(myclientDetatil._client_id);
        ScreenManager._screenManagerInstance._selectClientFromLeftPanel = myclientDetatil;

        // Example: house "12" and street "High St" give "12 High St" on the first line, followed
        // by address2, city, state, postcode and country, each on its own line.
        string address = myclientDetatil._house_no + " " + myclientDetatil._street + "\n"
        + myclientDetatil._address2 + "\n"
        + myclientDetatil._city + "\n"
        + myclientDetatil._state + "\n"
        + myclientDetatil._postcode + "\n"
        + myclientDetatil._country;


        StartNewDesign_UI._startNewDesigninstance.Display_ClientDetail(_alphaText.text.ToString().ToUpper(),
            (myclientDetatil._firstname +" "+ myclientDetatil._lastname).ToUpper(),
            address,
            myclientDetatil._landline_no,
            myclientDetatil._mobile_no,
            myclientDetatil._ref_no,
            myclientDetatil._start_date,
            myclientDetatil._end_date,
           ScreenManager._screenManagerInstance.GetCLientTagbyId(myclientDetatil._tag_id));

        ScreenManager._screenManagerInstance.displayDesignListClientId = int.Parse(myclientDetatil._client_id);

        // When the design manager is open, whichever of the design or photos views is showing is
        // refreshed for the newly chosen client.
        if (ScreenManager._screenManagerInstance._designManager.activeSelf)
        {
            if (ScreenManager._screenManagerInstance._headingDesign.activeSelf)
            {
                Panel_DesignManager_UI._instance.Btn_ClickDesign();
            }
            if (ScreenManager._screenManagerInstance._headingPhotos.activeSelf)
            {
                Panel_DesignManager_UI._instance.Btn_ClickPhotos();
            }
        }

        


    }

    public void Btn_OpeNewDesignScreen()
    {

        ScreenManager._screenManagerInstance.clientID_SelectedForNewDesign = int.Parse(myclientDetatil._client_id);
        ScreenManager._screenManagerInstance._selectClientFromLeftPanel = myclientDetatil;
        ScreenManager._screenManagerInstance.Open_DesignDetail(true);
    }

    public void Btn_ShowClientDetail()
    {
        OnSelected();



        // Entries are matched by GameObject name, so another entry with the same name as this one
        // stays highlighted.
        Client_Prefab[] dp = FindObjectsOfType<Client_Prefab>();
        foreach (Client_Prefab button in dp)
        {
            button.ResetAllOthers(this.gameObject.name);
        }

    }

    public void ResetAllOthers(string name)
    {

        if (this.gameObject.name.Contains("client") && this.gameObject.name != name)
            Reset_Default();
    }



}
