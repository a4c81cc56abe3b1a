/*
 * Routes the three design-start buttons: blank canvas loads the planner scene through an object
 * found by name, while template and upload open ScreenManager screens.
 */
using UnityEngine;

public class HowTostartDesign_UI : MonoBehaviour
{
   
    #region Branch Creation
    public void BlankCanvas_Btn() {
        GameObject.Find("Inapp Load Actions(Clone)").GetComponent<InAppBrowserActions>().LoadPlanerScene();
    }
    public void LoadATemplate()
    {
        ScreenManager._screenManagerInstance.Open_TemplateDesign();
    }
    public void UploadAPlan()
    {
        ScreenManager._screenManagerInstance.Open_UploadDesign();
    }

    #endregion
}
