/*
 * Keeps one persistent object that takes string messages and stores a load id and a user id in
 * static fields, where other scenes can read them. The confirmClicked handlers do one of three
 * things: load the planner scene, open the file browser canvas with mode flags set, or open a URL.
 * It also shows a background image when the exit scene loads. On quit it deletes the stored client
 * details unless remember-me is set, and it always deletes the current session.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System;
using UnityEngine.Events;
using uFileBrowser;

public class InAppBrowserActions : MonoBehaviour
{
    /// <summary>
    /// Static, so the ids outlive scene changes. Awake replaces these defaults in non-client
    /// builds, and the handlers below overwrite them.
    /// </summary>
    public static string loadID = "2400";
    public static string userID = "929";
    public Button CloseButton;// for reference for close button
    private bool loadingStatus=false;
    public Image bgImage;
    public GameObject FileBrowserCanvas;
    public bool OpenWIthPlanner = false;
    public bool upldoadingBasicImage = false;

    void OnEnable()
    {
        // Subscribing here and unsubscribing in OnDisable keeps one handler registered while this
        // object is enabled.
        SceneManager.sceneLoaded += OnLevelFinishedLoading;
    }

    void OnDisable()
    {
        SceneManager.sceneLoaded -= OnLevelFinishedLoading;
    }

    void OnLevelFinishedLoading(Scene scene, LoadSceneMode mode)
    {
        if (scene.name == "planner")
        {
        }
        if(scene.name == "selvitoExitScene")
        {
            bgImage.gameObject.SetActive(true);
        }
    }

    void Awake()
    {
        // Without this the object would be destroyed when confirmClicked loads the planner scene,
        // taking its handlers and scene callback with it.
        DontDestroyOnLoad(gameObject.transform.gameObject);
        if (!ConfigStatics.ClientBuild)
        {
            loadID = "1";
            userID = "690";
        }
    }

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        
       
    }

   
    // The host page's SendMessage carries one string, "loadId|userId", for the two-id calls below.
    private void confirmClicked(string ids) { string[] p = ids.Split('|'); confirmClicked(p[0], p.Length > 1 ? p[1] : null); }
    private void confirmClicked2(string ids) { string[] p = ids.Split('|'); confirmClicked2(p[0], p.Length > 1 ? p[1] : null); }

   private void confirmClicked(string LoadId, string UseriD)
    {
      // A null id only logs. Any other string, even an empty one, stores both ids and loads the
      // planner scene synchronously. Through the split wrapper, "5|7" gives loadID "5" and userID
      // "7", while "5" alone leaves userID null.
      if(LoadId != null)
        {
            loadID =LoadId;
            userID = UseriD;

            SceneManager.LoadScene("planner");
           

        }
      else
        {
            Debug.Log("Load Id not recived");
        }

    }

    public void LoadPlanerScene()
    {
        StartCoroutine(LoadYourAsyncScene());
    }

    IEnumerator LoadYourAsyncScene()
    {
        // Shows the loading panel, then yields until build index 1 has finished loading. The panel
        // is not hidden here.
        ScreenManager._screenManagerInstance.loadingPanelBar.SetActive(true);
        AsyncOperation asyncLoad = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(1);
        while (!asyncLoad.isDone)
        {
            yield return null;
        }
    }

    private void confirmClicked2(string LoadId, string UseriD)
    {

        Debug.Log("Open browser");
        if (LoadId != null)
        {

            loadID = LoadId;
            userID = UseriD;
            FileBrowserCanvas.SetActive(true);
            // confirmClicked2, 3 and 5 all open the file browser but set different flags. 2 sets
            // OpenWIthPlanner. 3 clears the preview sprite and sets upldoadingBasicImage. 5 clears
            // both flags.
            OpenWIthPlanner = true;


        }
    }

    private void confirmClicked3(string UseriD1)
    {

        if (UseriD1 != null)
        {
            
            userID = UseriD1;
            FileBrowserCanvas.SetActive(true);
            FileBrowserCanvas.GetComponent<uFileBrowser.Demo>().UploadedImage.sprite = null;
            OpenWIthPlanner = false;
            upldoadingBasicImage = true;

        }
    }

    private void confirmClicked4(string pdfurl)
    {
		UnityEngine.MonoBehaviour.print("=="+ pdfurl + "==");
        // The received string goes to OpenURL unchanged.
        UnityEngine.Application.OpenURL(pdfurl);
    }

    private void confirmClicked5(string userId2)
    {
        if (userId2 != null)
        {
            userID = userId2;
            FileBrowserCanvas.SetActive(true);
            OpenWIthPlanner = false;
            upldoadingBasicImage = false;
        }
    }

    private void confirmClicked10(string pdfurl)
    {
        print("==excel==");
        print("exc rl  " + pdfurl + "state  ");

        UnityEngine.Application.OpenURL(pdfurl);
    }

    System.Action pageLoaded()
    {
        return null;
    }

    public void CloseBrowser()
    {
        CloseButton.gameObject.SetActive(false);
    }

    void OnApplicationQuit()
    {

        // Reads the remember-me state through the ScreenManager instance, which must still exist
        // at quit.
        if (!ScreenManager._screenManagerInstance.isRememberMebool.IsrememberMe)
        {
            MyClient client = new MyClient();
            client.DeleteClientDetail();
            client = null;
        }
        MyClient client2 = new MyClient();
        client2.DeleteCurrentSession();
        client2 = null;
    }

}
