/*
 * Runs the username-reminder form with the same flow as the password panel: Submit returns
 * silently on an empty field, shows a message when TestEmail.IsEmail rejects the address, shows
 * the shared error dialog when offline, and otherwise starts Submit_Api. The coroutine posts the
 * address and stored token_key to the forgotusername endpoint, then parses the JSON reply and
 * shows its userForgotUsername text. The serializable classes at the end give JsonUtility the
 * shape of that reply.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using Dobro.Text.RegularExpressions;

public class ForgotUsername_UI : MonoBehaviour
{
    public InputField _emailInput;
    /// <summary>
    /// Public, so it shows in the Inspector, but Submit overwrites it from the input field before
    /// every request.
    /// </summary>
    public string email;
    public Text _message;

    //=================================================
    //Enabling forgot username script
    //=================================================
    public void OnEnable()
    {
        _message.text = string.Empty;
        _emailInput.text = string.Empty;
    }

    //=================================================
    //Email Validation and calling Submit()
    //=================================================
    public void Submit()
    {
        if (_emailInput.text.Length == 0)
            return;
        email = _emailInput.text;
        if (TestEmail.IsEmail(email))
        {
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                UI_Error.instance.Show("INTERNET ERROR", "Please check your internet connection", true);
            }
            else
            {
                StartCoroutine("Submit_Api");
            }
        }
        else
        {
            _message.text = "Enter valid email-id";
        }

    }

    //=================================================
    //API: request a username reminder
    //=================================================
    IEnumerator Submit_Api()
    {
        WWWForm form = new WWWForm();
        form.AddField("email", email);
        form.AddField("API_token", PlayerPrefs.GetString("token_key"));
        UnityWebRequest www = UnityWebRequest.Post(UI_ConfigAPI_Scripts.forgotusername, form);
        www.chunkedTransfer = false;
        yield return www.SendWebRequest();
        Debug.Log(www.error);
        // Failure is judged from the request's network and HTTP flags rather than the error
        // string; on failure the body is never parsed.
        if (www.isNetworkError || www.isHttpError)
        {
            _message.text = "Something went wrong, please try again";
            yield break;
        }
        string jsonString = www.downloadHandler.text;
        ForgotUsername_password_JsonData fg = JsonUtility.FromJson<ForgotUsername_password_JsonData>(jsonString);
        // If the reply lacks a result object, fg.result is null and this line throws inside the
        // coroutine.
        _message.text = fg.result.userForgotUsername;
    }
}

/// <summary>
/// JsonUtility matches fields to JSON keys by exact name, so responseCode and result must be
/// spelled as the server sends them.
/// </summary>
[System.Serializable]
public class ForgotUsername_password_JsonData
{
    public string responseCode;
    public ForgotUsername_password_Response result;
}

[System.Serializable]
public class ForgotUsername_password_Response
{
    public string userForgotUsername;
}
