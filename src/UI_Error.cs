using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A single error pop-up reached through the static instance. The panel starts hidden.
/// </summary>
public class UI_Error : MonoBehaviour
{
    public static UI_Error instance;
    public GameObject panel, closeBtn;
    public Text headText, msgText;
    public void Awake()
    {
        instance = this;
        panel.gameObject.SetActive(false);
    }
    /// <summary>
    /// With autohide on, the close button is hidden and the panel closes after 2.5 seconds. With it
    /// off, the user must close it.
    /// </summary>
    public void Show(string head, string msg, bool autohide)
    {
        panel.gameObject.SetActive(true);
        headText.text = head;
        msgText.text = msg;

        if (autohide)
        {
            closeBtn.SetActive(false);
            // Calling Show again while a hide is pending does not cancel it, so the newer message
            // may close early.
            StartCoroutine("AutoHide");
        }
        else
        {
            closeBtn.SetActive(true);
        }
    }
    IEnumerator AutoHide()
    {
        yield return new WaitForSeconds(2.5f);
        panel.gameObject.SetActive(false);
    }
    public void CloseBtn()
    {
        panel.gameObject.SetActive(false);
    }
}
