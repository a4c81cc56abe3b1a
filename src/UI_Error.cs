/*
 * Shows one shared error panel through a static instance set in Awake, which also hides it. A
 * message either hides itself after 2.5 seconds with no close button, or stays until the close
 * button is pressed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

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
    public void Show(string head, string msg, bool autohide)
    {
        panel.gameObject.SetActive(true);
        headText.text = head;
        msgText.text = msg;
        // A hide still pending from an earlier message would close this one early.
        StopCoroutine("AutoHide");

        if (autohide)
        {
            closeBtn.SetActive(false);
            StartCoroutine("AutoHide");
        }
        else
        {
            closeBtn.SetActive(true);
        }
    }
    /// <summary>
    /// Started and stopped by name, since a coroutine started with a string can only be stopped by
    /// that string.
    /// </summary>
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
