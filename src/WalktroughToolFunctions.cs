/*
 * Walkthrough controls: while enabled, arrow keys and four tk2d pan buttons call rotation methods
 * on a VPad and set clickedAny, and releasing them clears clickedAny and resets the VPad's FPS
 * values. Enabling refreshes ceiling shadows, hooks the buttons' OnUp and shows the UI canvas;
 * disabling resets sky time and sun colour, hides the canvas, re-shows unUsedButtons and unhooks
 * OnUp. UpdateSkyBox switches day/night skybox materials from a toggle.
 */
using UnityEngine;
using UnityEngine.UI;

public class WalktroughToolFunctions : MonoBehaviour
{
    /// <summary>
    /// True from a key press or each frame a pan button is held; cleared on key up or button
    /// release.
    /// </summary>
    public bool clickedAny;
    public VPad a_pen;

    public tk2dUIItem panUp;
    public tk2dUIItem panDown;
    public tk2dUIItem panLeft;
    public tk2dUIItem panRight;

    public GameObject WT_Terrain;
    public GameObject WT_Timer;
    public GameObject WT_skyLightManager;
    public GameObject WT_UiCanvas;
    public GameObject[] unUsedButtons;

    public Material DayLightSkyMat;
    public Material NightLightSkyMat;
    public Toggle skyboxLightToggle;
    public UnityEngine.UI.Button onButton, OffButton;
    float resetCallTimer = 0.5f;

    void Start()
    {
      
    }

    void OnEnable()
    {
        // Runs on every enable, calling changeCastShadowOption on each Ceiling_New found in the
        // scene.
        changeCastShadow();

        // Subscribed here and removed in OnDisable, so repeated enable/disable cycles never stack
        // handlers.
        this.panUp.OnUp += resetBool;
        this.panDown.OnUp += resetBool;
        this.panLeft.OnUp += resetBool;
        this.panRight.OnUp += resetBool;

        WT_UiCanvas.SetActive(true);

    }

    void OnDisable()
    {
        // The whole block, including hiding WT_UiCanvas, is skipped when the sky manager object is
        // null.
        if (WT_skyLightManager != null)
        {
            // The slider is set to 13.0 before UpdateTime so the sky is recomputed from that
            // value.
            WT_skyLightManager.GetComponent<SkyManagerUI>().TimeSlider.value = 13.0f;
            WT_skyLightManager.GetComponent<SkyManagerUI>().UpdateTime();

            // Both links are null-checked before the sun light colour goes back to white.
            if(WT_skyLightManager.GetComponent<SkyManagerUI>().skymanager != null)
                if(WT_skyLightManager.GetComponent<SkyManagerUI>().skymanager.m_sunLight != null)
                    WT_skyLightManager.GetComponent<SkyManagerUI>().skymanager.m_sunLight.GetComponent<Light>().color = Color.white;

            if (WT_UiCanvas != null)
            {
                WT_UiCanvas.SetActive(false);
            }
        }

        // Null entries are skipped; every other entry is reactivated.
        foreach (GameObject item in unUsedButtons)
        {
            if (item != null)
                item.SetActive(true);
        }

        this.panUp.OnUp -= resetBool;
        this.panDown.OnUp -= resetBool;
        this.panLeft.OnUp -= resetBool;
        this.panRight.OnUp -= resetBool;
    }

    void changeCastShadow()
    {
        Ceiling_New[] allCeilings = FindObjectsOfType<Ceiling_New>();

        if (allCeilings.Length > 0)
        {
            foreach (Ceiling_New item in allCeilings)
            {
                item.changeCastShadowOption();
            }
        }
    }



    /// <summary>
    /// Shared OnUp handler for all four pan buttons.
    /// </summary>
    void resetBool()
    {
        clickedAny = false;
        a_pen.ResetFPSValues();
    }

    void Update()
    {
        // Releases are handled before presses, so a release and a new press in one frame ends with
        // clickedAny true.
        if (Input.GetKeyUp(KeyCode.UpArrow) ||
              Input.GetKeyUp(KeyCode.DownArrow) ||
              Input.GetKeyUp(KeyCode.LeftArrow) ||
              Input.GetKeyUp(KeyCode.RightArrow))
        {
            clickedAny = false;
            a_pen.ResetFPSValues();
        }

        if (this.gameObject.activeSelf)
        {


            // GetKeyDown is true only on the press frame, so a key rotates once per press; the
            // else-if chain takes one key, in the order Up, Down, Right, Left.
            if (Input.GetKeyDown(KeyCode.UpArrow))
            {
                clickedAny = true;
                a_pen.UUpRotWalktrough();

            }
            else if (Input.GetKeyDown(KeyCode.DownArrow))
            {
                clickedAny = true;
                a_pen.DDownRotWalktrough();

            }
            else if (Input.GetKeyDown(KeyCode.RightArrow))
            {
                clickedAny = true;
                a_pen.RRightRotWalktrough();

            }
            else if (Input.GetKeyDown(KeyCode.LeftArrow))
            {
                clickedAny = true;
                a_pen.LLeftRotWalktrough();

            }


            // IsPressed is polled each frame, so a held button rotates continuously; order here is
            // Up, Down, Left, Right, and this chain can act in the same frame as a key.
            if (panUp.IsPressed)
            {
                clickedAny = true;
                a_pen.UUpRotWalktrough();

            }
            else if (panDown.IsPressed)
            {
                clickedAny = true;
                a_pen.DDownRotWalktrough();

            }
            else if (panLeft.IsPressed)
            {
                clickedAny = true;
                a_pen.LLeftRotWalktrough();

            }
            else if (panRight.IsPressed)
            {
                clickedAny = true;
                a_pen.RRightRotWalktrough();

            }
        }
    }

    /// <summary>
    /// On → day material with onButton shown; off → night material with OffButton shown; exactly
    /// one of the two buttons is left active.
    /// </summary>
    public void UpdateSkyBox()
    {
        if (skyboxLightToggle.isOn)
        {
            WT_skyLightManager.GetComponent<uSkyManager>().SkyboxMaterial = DayLightSkyMat;
            onButton.gameObject.SetActive(true);
            OffButton.gameObject.SetActive(false);
        }
        else
        {
            WT_skyLightManager.GetComponent<uSkyManager>().SkyboxMaterial = NightLightSkyMat;
            OffButton.gameObject.SetActive(true);
            onButton.gameObject.SetActive(false);
        }
    }
}
