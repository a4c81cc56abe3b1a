/*
 * Downloads a zip for the current user from the configured server, saves it under the app's
 * persistent data folder and extracts its index.xml entry beside it. Start must run first: it
 * fills ppath, which every file path here is built from. DownloadZipFile is a coroutine that
 * callers start; on success it writes the zip, syncs the browser file system on WebGL, frees the
 * request, then calls DoDecompression synchronously. That call publishes the extracted file's path
 * through the static indexPath for other code to read.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System.Collections.Generic;
using UnityEngine.Networking;
using System;
using UnityEngine.SceneManagement;

public class DecompressIndex : MonoBehaviour
{
	private  int zres;
	private float t1;
	private float t;
	private string myFile;
	private UnityWebRequest www;
	/// <summary>
	/// Stays empty until a download succeeds, then holds the full path of the extracted index.xml.
	/// </summary>
	public static string indexPath=String.Empty;
    private string log;

	private byte[] fixedInBuffer = new byte[262144];
	private byte[] fixedOutBuffer = new byte[786432];

    private string ppath;
	private int[] progress = new int[1];
	private int[] progress2 = new int[1];

    private bool compressionStarted = false;
	private bool pass = false;

    private bool downloadDone = false;

	private byte[] reusableBuffer = null;
	private byte[] reusableBuffer2 = null;
	private byte[] reusableBuffer3 = null;


    private int[] progressint = null;


    private void plog(string t)
    {
        log = log + t + "\n";
    }
	// Use this for initialization
	void Start () {
        ppath= Application.persistentDataPath;

        Debug.Log(ppath);
        // A value of -1 is Unity's never-sleep setting, so the screen stays on while the download
        // runs.
        Screen.sleepTimeout = (-1);

        reusableBuffer = new byte[4096];
		reusableBuffer2 = new byte[]{}; 
		reusableBuffer3 = new byte[]{};

        Screen.sleepTimeout = (-1);

    }
	
	// Update is called once per frame
	void Update () {
		

	}


	public IEnumerator DownloadZipFile()
    {
		myFile = "testZip.zip";


        www = UnityWebRequest.Get(ConfigStatics.serverIP + "webservice2/index?user_id=" + InAppBrowserActions.userID + "&z");
		www.chunkedTransfer = (false);

				Debug.Log("Downloading zip  " + ConfigStatics.serverIP + "webservice2/index?user_id=" + InAppBrowserActions.userID + "&z");

				yield return www.SendWebRequest();


          // On a request error the zip is not written, no extraction runs and indexPath keeps its
          // previous value.
          if (www.error != null)
        {
			Debug.Log("Error " + www.error);
			
        }

        else
        {

				downloadDone = true;
				Debug.Log(downloadDone);
				File.WriteAllBytes(ppath + "/" + myFile, www.downloadHandler.data);

				if (Application.platform == RuntimePlatform.WebGLPlayer)
				{
					// In WebGL builds this asks the page to sync its file system so the zip just
					// written is kept.
					Application.ExternalEval("_JS_FileSystem_Sync();");
				}

                www.Dispose();
                www = null;


                indexPath = DoDecompression();

            
            yield return new WaitForSeconds(1);

		}
    }

    private string DoDecompression()
    {
		Debug.Log("decompressing");
        // The result code goes into zres but is not checked; the returned path is the same whether
        // or not the extraction worked.
        zres = lzip.extract_entry (ppath +"/testZip.zip", "index.xml", ppath + "/index.xml",null,progress2);
		t1 =  Time.realtimeSinceStartup - t;
        Debug.Log(" Decompressed   " + ppath + "/index.xml");
        return ppath + "/index.xml";
    }

	private void decompressFunc()
    {
    }

}
