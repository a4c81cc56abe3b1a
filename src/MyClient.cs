using UnityEngine;

public class MyClient
{
    public int login_id = 0;
    public string login_username;
    public string login_password;
    public string login_apiToken;


    /// <summary>
    /// These key names are the PlayerPrefs keys, and other classes read the same literal strings
    /// "id_key" and "token_key" directly, so renaming them here breaks those reads.
    /// </summary>
    public string user_key = "user_key", pass_key = "pass_key", id_key = "id_key", token_key="token_key"; //These are the names of the keys that we will save the username and password under.

    //SAVE THE USER DETAILS OF THE CLIENT FOR A NORMAL LOGIN... THEY ARE SAVED IN THE PLAYERPREFS AND ALSO AS SCREEN MANAGER VALUES..
    public void SaveClientDetails(string username, string password, int id, string token)
    {
        login_username = username;
        login_password = password;
        login_id = id;
        login_apiToken = token;

        PlayerPrefs.SetInt(id_key, login_id);
        PlayerPrefs.SetString(user_key, login_username);
        PlayerPrefs.SetString(pass_key, login_password);
        PlayerPrefs.SetString(token_key, login_apiToken);


        ScreenManager.id_key = login_id;
        ScreenManager.user_key = login_username;
        ScreenManager.pass_key = login_password;
        ScreenManager.token_key = login_apiToken;


        // Reloading right after saving leaves the fields holding exactly what PlayerPrefs now
        // returns.
        LoadClientDetail();



    }

    //LOAD ALL THE USER DETAILS OF THE SAVES CLIENT IN THE PLAYERPREFS

    public bool LoadClientDetail()
    {
        // Only the username key decides whether a saved login exists; the other three keys are
        // read even if absent and then fall back to PlayerPrefs defaults.
        if (PlayerPrefs.HasKey(user_key))
        {
            login_username = PlayerPrefs.GetString(user_key);

            login_password = PlayerPrefs.GetString(pass_key);

            login_id = PlayerPrefs.GetInt(id_key);

            login_apiToken = PlayerPrefs.GetString(token_key);

            return true;

        }
        else
        {
            login_username = null;
            login_password = null;
            // -1 marks "no saved login", unlike the field initializer of 0.
            login_id = -1;
            login_apiToken = null;

            return false;
        }

    }

    //DELETE THE USER DETAILS SO AS A NORMAL LOGIN LATER ON IT WILL NOT MAKE WRONG  ASSUMPTION THAT THGE USER IS ALREADY LOGGED IN

    public void DeleteClientDetail()
    {
        PlayerPrefs.DeleteKey(user_key);
        PlayerPrefs.DeleteKey(pass_key);
        PlayerPrefs.DeleteKey(id_key);
        PlayerPrefs.DeleteKey(token_key);
    }

    /// <summary>
    /// Removes only the id and token, so the username and password stay stored while the session is
    /// dropped.
    /// </summary>
    public void DeleteCurrentSession()
    {
        PlayerPrefs.DeleteKey(id_key);

        PlayerPrefs.DeleteKey(token_key);

        Debug.Log("DELETING THE SESSION SAVED IN PLAYERPREFS");
    }
}
