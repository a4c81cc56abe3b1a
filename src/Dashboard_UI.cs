/*
 * Runs the dashboard side menu: items change colour and font on hover, and a press stores the item
 * index in ScreenManager.selectedMenu, hides the labels and calls OpenNewScreen. OpenNewScreen
 * first records the screen being left in _lastScreen and handles logout. It then turns all screens
 * off and turns on the one for the chosen index, setting the heading text. Indexes 0 to 6 stand
 * for dashboard, start new design, design manager, sharing centre, help centre, logout and quit,
 * and the same index selects the entry in _menuItems.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Dashboard_UI : MonoBehaviour
{
    public Animator _leftMenu;
    public Animator _leftMenu_bg;

    public GameObject _whiteBoardPanel;

    [SerializeField]
    public List<MenuItemEffect> _menuItems = new List<MenuItemEffect>();


    public void MenuOpt_Click()
    {
        // Flips the "in" flag on both animators together, so the menu and its background open and
        // close in step.
        _leftMenu.SetBool("in", !_leftMenu.GetBool("in"));
        _leftMenu_bg.SetBool("in", !_leftMenu_bg.GetBool("in"));

    }

    #region OnHover-OnPoint change the appearence

    /// <summary>
    /// Clears every item first, so only the hovered item looks active.
    /// </summary>
    public void Selected_HoverEffect(int i)
    {
        ResetAllMenuItems();
        _menuItems[i]._iconBg.color = ScreenManager.getOrangeColor();
        _menuItems[i]._label.color = ScreenManager.getBlackColor();
        _menuItems[i]._label.font = ScreenManager._screenManagerInstance.getLightBoldFont();
      
    }

    /// <summary>
    /// Revert the color effect to false
    /// </summary>
    public void ResetAllMenuItems()
    {
        for (int i = 0; i < _menuItems.Count; i++)
        {
            _menuItems[i]._iconBg.color = ScreenManager.getGreyColor();
            _menuItems[i]._label.color = ScreenManager.getOrangeColor();
            _menuItems[i]._label.font = ScreenManager._screenManagerInstance.getDarkBoldFont();
        }
    }


    /// <summary>
    /// Restores the highlight to the item stored in selectedMenu once the pointer leaves.
    /// </summary>
    public void OnPointerExit_NoneSelected()
    {
        ResetAllMenuItems();

        int selected = ScreenManager._screenManagerInstance.selectedMenu;
        _menuItems[selected]._iconBg.color = ScreenManager.getOrangeColor();
        _menuItems[selected]._label.color = ScreenManager.getBlackColor();
        _menuItems[selected]._label.font = ScreenManager._screenManagerInstance.getLightBoldFont();

    }



    public void OnPointerDown_Selected(int selected)
    {
        ScreenManager._screenManagerInstance.selectedMenu = selected;

        int current = ScreenManager._screenManagerInstance.selectedMenu;
        _menuItems[current]._iconBg.color = ScreenManager.getOrangeColor();
        _menuItems[current]._label.color = ScreenManager.getBlackColor();
        _menuItems[current]._label.font = ScreenManager._screenManagerInstance.getLightBoldFont();
        HideAllLabels();
        OpenNewScreen();
    }

    #endregion




    public void HideAllLabels()
    {
        for (int i = 0; i < _menuItems.Count; i++)
        {
            _menuItems[i]._labelParent.SetActive(false);
        }
        _whiteBoardPanel.SetActive(false);
    }

    /// <summary>
    /// Also resets the selection to item 0, the dashboard, and highlights it.
    /// </summary>
    public  void ShowAllLabels()
    {
        for (int i = 0; i < _menuItems.Count; i++)
        {
            _menuItems[i]._labelParent.SetActive(true);
        }
        _whiteBoardPanel.SetActive(true);
        ResetAllMenuItems();
        ScreenManager._screenManagerInstance.selectedMenu = 0;
        int current = ScreenManager._screenManagerInstance.selectedMenu;
        _menuItems[current]._iconBg.color = ScreenManager.getOrangeColor();
        _menuItems[current]._label.color = ScreenManager.getBlackColor();
        _menuItems[current]._label.font = ScreenManager._screenManagerInstance.getLightBoldFont();
        

    }



    public void OpenNewScreen()
    {

        int id = ScreenManager._screenManagerInstance.selectedMenu;

        switch (id)
        {
            case 0:
                // Each case stores the current screen as _lastScreen only when it differs from the
                // target, so choosing the screen already shown keeps the earlier value.
                if (ScreenManager._screenManagerInstance._selectedScreen != ScreenManager.ScreenName.DashboardScreen)
                {
                    ScreenManager._screenManagerInstance._lastScreen = ScreenManager._screenManagerInstance._selectedScreen;

                }
                break;
            case 1:
                if (ScreenManager._screenManagerInstance._selectedScreen != ScreenManager.ScreenName.StartNewDesignScreen)
                {
                    ScreenManager._screenManagerInstance._lastScreen = ScreenManager._screenManagerInstance._selectedScreen;

                }
                break;
            case 2:
                if (ScreenManager._screenManagerInstance._selectedScreen != ScreenManager.ScreenName.DesignManager)
                {
                    ScreenManager._screenManagerInstance._lastScreen = ScreenManager._screenManagerInstance._selectedScreen;

                }
                break;
            case 3:
                if (ScreenManager._screenManagerInstance._selectedScreen != ScreenManager.ScreenName.SharingCentre)
                {
                    ScreenManager._screenManagerInstance._lastScreen = ScreenManager._screenManagerInstance._selectedScreen;

                }
                break;
            case 4:
                if (ScreenManager._screenManagerInstance._selectedScreen != ScreenManager.ScreenName.HelpCentre)
                {
                    ScreenManager._screenManagerInstance._lastScreen = ScreenManager._screenManagerInstance._selectedScreen;

                }
                break;
            case 5:

                                   // Without remember-me, the stored client details are deleted
                                   // along with the session; with it, only the session is deleted.
                                   // Scene 0 is loaded either way.
                                   if (ScreenManager._screenManagerInstance.isRememberMebool.IsrememberMe == false)
                {
                    MyClient m = new MyClient();
                    m.DeleteClientDetail();
                    m = null;
                }

                MyClient _cl = new MyClient();



                _cl.DeleteCurrentSession();
                Application.LoadLevel(0);
                break;

       

        }


        // Every screen is turned off here before the chosen one is turned on below.
        ScreenManager._screenManagerInstance.ResetAllScreens_setActive();







        switch (id)
        {
            case 0:
                ScreenManager._screenManagerInstance._selectedScreen = ScreenManager.ScreenName.DashboardScreen;
                ScreenManager._screenManagerInstance._dashBoardHeading.text = "DASHBOARD";
                ScreenManager._screenManagerInstance._dash.ShowAllLabels();
                break;
            case 1:
                ScreenManager._screenManagerInstance._selectedScreen = ScreenManager.ScreenName.StartNewDesignScreen;
                ScreenManager._screenManagerInstance._dashBoardHeading.text = "START NEW DESIGN";

                ScreenManager._screenManagerInstance._startNewDesignScreen.SetActive(true);
                break;
            case 2:
                ScreenManager._screenManagerInstance._selectedScreen = ScreenManager.ScreenName.DesignManager; ;
                ScreenManager._screenManagerInstance._dashBoardHeading.text = "DESIGN MANAGER";

                // The design manager is shown together with the start new design screen.
                ScreenManager._screenManagerInstance._startNewDesignScreen.SetActive(true);
                ScreenManager._screenManagerInstance._designManager.SetActive(true);
                break;
            case 3:
                ScreenManager._screenManagerInstance._selectedScreen = ScreenManager.ScreenName.SharingCentre;
                ScreenManager._screenManagerInstance._dashBoardHeading.text = "SHARING CENTRE";

                ScreenManager._screenManagerInstance._sharingCentre.SetActive(true);

               

                break;
            case 4:
                ScreenManager._screenManagerInstance._selectedScreen = ScreenManager.ScreenName.HelpCentre;
                ScreenManager._screenManagerInstance._dashBoardHeading.text = "HELP CENTRE";

                // In WebGL the help page opens in a new browser tab through JavaScript; on other
                // platforms the configured help URL is opened.
                if (Application.platform == RuntimePlatform.WebGLPlayer)
                {
                    
                    Application.ExternalEval("window.open('https://helpdesk.planner.example/portal/home/','_blank')");
                }
                else
                {
                    Application.OpenURL(UI_ConfigAPI_Scripts.helpURL);
                }

                break;
            case 5:
                ScreenManager._screenManagerInstance._dashBoardHeading.text = "LOGOUT";

                break;
            case 6:
                // Index 6 switches back to the dashboard view and only asks for confirmation; the
                // app quits from Do_Yes.
                ScreenManager._screenManagerInstance._dashBoardHeading.text = "DASHBOARD";
                ScreenManager._screenManagerInstance._dash.ShowAllLabels();
                QuitApp();
                break;

        }

    }


    public void QuitApp()
    {

        UI_Alert.instance.Show("Confirm ?", "Are you sure, you want to quit selvito ?");
        // The app quits only if the yes button is pressed.
        UI_Alert.instance.yesBtn.onClick.AddListener(() => { Do_Yes(); });
    }

    void Do_Yes()
    {

        print("quit");
        Application.Quit();


        
    }

}

/// <summary>
/// Holds the parts of one menu item that the handlers recolour or hide.
/// </summary>
[System.Serializable]
public class MenuItemEffect
{
    public Image _iconBg;
    public Text _label;
    public GameObject _labelParent;
}
