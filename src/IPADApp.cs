/*
 * Rejects the login when either field is blank after trimming. Otherwise it posts both fields as a
 * form to the login web service in a coroutine and logs the raw response text.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;

public class IPADApp : MonoBehaviour
{

    public Text txtMsg;

    public InputField txtUsername;
    public InputField txtPassword;

    public void Login()
    {
        // Trimming applies only to this check; the untrimmed text is what gets posted, so
        // surrounding spaces reach the server.
        if(txtUsername.text.Trim().Length == 0 || txtPassword.text.Trim().Length == 0)
        {
            txtMsg.text = "* Username or Password cannot be left blank";
            return;
        }

        StartCoroutine(CallLoginAPI());
    }

    IEnumerator CallLoginAPI()
    {
        WWWForm form = new WWWForm();
        form.AddField("username", txtUsername.text);
        form.AddField("password", txtPassword.text);
        UnityWebRequest www = UnityWebRequest.Post("https://planner-service.example/planning/webservice2/loginxml", form);
        www.chunkedTransfer = false;
        yield return www.SendWebRequest();
        Debug.Log(www.downloadHandler.text);
    }
}
