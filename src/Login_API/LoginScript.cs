/*
 * Handles the login form. Awake asks MyClient for saved details and, when it returns true,
 * prefills both inputs and ticks remember-me. Submit_Btn rejects blank fields and an unreachable
 * network before starting DoLoginProcess, which posts the credentials, stops on request errors and
 * reads responseCode. On "success" the credentials, user id and token go to MyClient, the
 * remember-me choice goes to ScreenManager, and the inputs are cleared before LoginSuccess; any
 * other code shows the server's first message.
 */
using Login_API;
using SimpleJSON;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;

public class Login_UI : MonoBehaviour
{

    //exposed callbacks
    public InputField input_Username, input_password;
    public Toggle isrememberMe;

    //privates
    public string username;
    public string password;
    /// <summary>
    /// Created in Awake and kept for SaveClientDetails after a successful login.
    /// </summary>
    private MyClient mc;


    private void Awake()
    {
        mc = new MyClient();
        bool doLogin = mc.LoadClientDetail();
        if (doLogin)
        {
            input_Username.text = mc.login_username;
            input_password.text = mc.login_password;
            isrememberMe.isOn = true;
        }
        else
        {
            isrememberMe.isOn = false;
        }
    }
    public void Submit_Btn()
    {
        username = input_Username.text;
        password = input_password.text;
        // Checks stop at the first failure, and only truly empty text fails, so whitespace-only
        // input passes.
        if (username.Equals(string.Empty))
        {
            UI_Error.instance.Show("ERROR", "Username can't be left blank", false);
            return;
        }
        if (password.Equals(string.Empty))
        {
            UI_Error.instance.Show("ERROR", "Password can't be left blank", false);
            return;
        }
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            UI_Error.instance.Show("INTERNET ERROR", "Please check your internet connection", true);
        }
        else
        {
            StartCoroutine("DoLoginProcess");
        }
    }


    //================================================================
    // Returns the Login session  varification process is done here
    //================================================================

    IEnumerator DoLoginProcess()
    {
        WWWForm form = new WWWForm();
        form.AddField("username", username);
        form.AddField("password", password);
        UnityWebRequest www = UnityWebRequest.Post(UI_ConfigAPI_Scripts.loginurl, form);
        www.SetRequestHeader("Content-Type", "application/x-www-form-urlencoded");
        www.chunkedTransfer = false;
        yield return www.SendWebRequest();
        if (www.isHttpError)
        {
            UI_Error.instance.Show("HTTP Error", $"{www.error}", false);
            yield break;
        }

        if (www.isNetworkError)
        {
            UI_Error.instance.Show("Network Error", $"{www.error}", false);
            yield break;
        }

        if (!string.IsNullOrEmpty(www.error))
        {
            UI_Error.instance.Show("Response Error", $"{www.error}", false);
            yield break;
        }
        else
        {

            // A one-second pause runs on every reply that gets this far, delaying both success and
            // failure messages.
            yield return new WaitForSeconds(1f);
            // SimpleJSON reads only responseCode to pick the branch; the full reply is then parsed
            // again with JsonUtility into RootObject.
            var N = JSON.Parse(www.downloadHandler.text);
            string res = N["responseCode"];

            if (www.error == null)
            {
                if (res == "success")
                {
                    RootObject userinfo = JsonUtility.FromJson<RootObject>(www.downloadHandler.text);
                    Result userRes = userinfo.result[0];
                    // int.Parse throws if _user_ID is not a whole number, which ends the coroutine
                    // before LoginSuccess.
                    mc.SaveClientDetails(username, password, int.Parse(userRes._user_ID), userRes._API_token);
                    ScreenManager._screenManagerInstance.isRememberMebool.IsrememberMe = isrememberMe.isOn;
                    // Inputs are cleared only on success; a failed login keeps them for another
                    // try.
                    input_Username.text = null;
                    input_password.text = null;
                    ScreenManager._screenManagerInstance.LoginSuccess();
                }
                else
                {
                    // Any responseCode other than "success" takes this path and shows
                    // result[0]._message as its text.
                    RootObject userinfo = JsonUtility.FromJson<RootObject>(www.downloadHandler.text);
                    Result userRes = userinfo.result[0];
                    UI_Error.instance.Show(userinfo.responseCode.ToUpper(), userRes._message, false);

                }
            }

            else
            {
                UI_Error.instance.Show("RESPONSE ERROR", $"{www.error}", false);


            }
        }
    }

    //============================================
    //check for username [Callback function]
    //============================================
    public void Forgot_UserName()
    {

    }

    //============================================
    //check for password [Callback function]
    //============================================
    public void ForgotPassword()
    {

    }
}

namespace Login_API
{
    [System.Serializable]
    public class Result
    {
        public string _message;
        /// <summary>
        /// Sent as a string and converted with int.Parse before saving.
        /// </summary>
        public string _user_ID;
        public string _API_token;

    }

    [System.Serializable]
    public class RootObject
    {
        public string responseCode;
        public List<Result> result;

    }
}
