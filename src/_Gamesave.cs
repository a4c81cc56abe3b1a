/*
 * Saves and loads a pillar layout as XML through a remote server. SaveGame1 scans the scene, turns
 * each pillar's position, Euler rotation and local scale into PillarItems, serializes the list
 * and, while tsave is set, posts it through save. Start calls LoadFirstXML when tryme.redo is set;
 * it fetches XML from tryme.clicked, deserializes it, appends the pillar positions to the static
 * PillarPosList and then toggles wallCreater. gotonew fetches a comma-separated file list into the
 * static split. The static fields tsave, xs, pillarList and PillarPosList are shared by every
 * instance of this component.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System.Xml.Serialization;
using System.Xml;
using System;
using System.Text;
using UnityEngine.SceneManagement;
using UnityEngine.Networking;
using System.Collections.Generic;
using SimpleJSON;

public class _Gamesave : MonoBehaviour
{
    public Rect pos;
    /// <summary>
    /// Set by filenamecatch; when the server answers sorry_no_file it keeps its previous contents.
    /// </summary>
    public static string[] split;
    private bool _ShouldSave;
    private bool _ShouldLoad;
    private bool _SwitchSave;
    private bool _SwitchLoad;
    public static bool sevetry = false;
    private List<SaveStructure.GameItems> _GameItems;
    /// <summary>
    /// Cleared and refilled on every SaveGame1 call.
    /// </summary>
    public static ArrayList pillarList = new ArrayList();
    private List<PillarSaveStructure.PillarItems> _PillarItems;
    /// <summary>
    /// LoadFirstXML appends to this list and no code here clears it, so repeated loads accumulate
    /// positions.
    /// </summary>
    public static ArrayList PillarPosList = new ArrayList();
    /// <summary>
    /// While true, SaveGame1 uploads its XML and the serializer helpers rebuild xs for the pillar
    /// list type.
    /// </summary>
    public static bool tsave = true;

   
    private GameObject[] bodies;
    private GameObject[] Loadbodies;
    public static Vector3 VPosition;
    private Vector3 VPillarPosition;
    private Vector3 Vrotation;
    private Vector3 VScale;
    private GameObject tempObj;
    string getDataURL = "http://planner-host.example/mockup/planner/web/load_player_data.php";

    private string inputStr = "save";
    string str = string.Empty;
    public ArrayList bodynew = new ArrayList();
    public ArrayList loadBody = new ArrayList();
    string _Pillardata = string.Empty;
    public GameObject wallCreater;
    /// <summary>
    /// One serializer shared by all instances; the helpers replace it only while tsave is true,
    /// otherwise the last one built is reused.
    /// </summary>
    public static XmlSerializer xs = new XmlSerializer(typeof(List<PillarSaveStructure.PillarItems>));

    /// <summary>
    /// The lists are created here so they exist before the coroutine started in Start uses them.
    /// </summary>
    void Awake()
    {
        _GameItems = new List<SaveStructure.GameItems>();
        _PillarItems = new List<PillarSaveStructure.PillarItems>();
    }
    // Use this for initialization
    void Start()
    {
        // Loading happens only when tryme.redo is set; the URL comes from tryme.clicked and
        // tryme.guicre is cleared.
        if (tryme.redo == true)
        {
            StartCoroutine(LoadFirstXML(tryme.clicked));
            tryme.guicre = false;
        }
    }
    

    /// <summary>
    /// The request is only built here; filenamecatch sends it and handles the reply.
    /// </summary>
    public void gotonew()
    {
        UnityWebRequest SavedFiles = UnityWebRequest.Get(getDataURL);
        SavedFiles.chunkedTransfer = false;
        StartCoroutine(filenamecatch(SavedFiles));
    }
    private void clicker()
    {
        UnityWebRequest SavedFiles = UnityWebRequest.Get(getDataURL);
        SavedFiles.chunkedTransfer = false;
        StartCoroutine(filenamecatch(SavedFiles));
    }

    public void SaveGame1()
    {
        try
        {

            // FindObjectsOfType returns only active objects, so inactive pillars are never saved;
            // it also scans the whole scene on every call.
            bodies = GameObject.FindObjectsOfType(typeof(GameObject)) as GameObject[];
            bodynew.Clear();
            pillarList.Clear();

            foreach (GameObject body in bodies)
            {
                if (body != null)
                {
                    // Objects tagged "5" go into bodynew unless their name contains "Rectangular
                    // Grid".
                    if (body.gameObject.tag == "5"
                        && !body.gameObject.name.Contains("Rectangular Grid"))
                    {
                        bodynew.Add(body);
                    }
                    

                    if (body.tag == "pillarTag")
                    {
                        pillarList.Add(body);
                    }
                }
            }

            _PillarItems = new List<PillarSaveStructure.PillarItems> { };
            for (int i = 0; i < pillarList.Count; i++)
            {
                GameObject saveobj = (GameObject)pillarList[i];
                PillarSaveStructure.PillarItems instance = new PillarSaveStructure.PillarItems { };
                // Name plus instance ID, e.g. "Pillar" with ID -1234 gives "Pillar_-1234".
                instance.ID = saveobj.name + "_" + saveobj.GetInstanceID();
                instance.Name = saveobj.name;

                instance.posx = saveobj.transform.position.x;
                instance.posy = saveobj.transform.position.y;
                instance.posz = saveobj.transform.position.z;

                // eulerAngles yields degrees in the range 0 to 360, and localScale leaves out any
                // parent scaling.
                instance.rotx = saveobj.transform.rotation.eulerAngles.x;
                instance.roty = saveobj.transform.rotation.eulerAngles.y;
                instance.rotz = saveobj.transform.rotation.eulerAngles.z;

                instance.scax = saveobj.transform.localScale.x;
                instance.scay = saveobj.transform.localScale.y;
                instance.scaz = saveobj.transform.localScale.z;

                _PillarItems.Add(instance);
            }
            _Pillardata = SerializeObjectPillars(_PillarItems);
            // The upload depends on tsave, but the log line below runs either way.
            if (tsave)
            {
                StartCoroutine(save(inputStr, _Pillardata));
            }
            Debug.Log("pillar Data Saved");
        }
        catch (Exception e) { Debug.LogError(e.ToString()); }
        finally
        {
        }
    }
    IEnumerator filenamecatch(UnityWebRequest filename)
    {
        yield return filename.SendWebRequest();

        // An error is logged, yet the response text is still read below.
        if (filename.error != null)
        {
            Debug.Log("WWW Error: " + filename.error);
        }
        str = filename.downloadHandler.text;

        string no_file = "sorry_no_file";
        // Only an exact match with this reply empties str; otherwise "a,b,c\n" is trimmed and
        // split into a, b and c, so the last entry has no newline.
        if (no_file == str)
        {
            str = string.Empty;
        }
        else
        {
            str = str.Trim();
            split = str.Split(',');
        }
    }

    IEnumerator LoadFirstXML(string encodedurl)
    {
        // Nothing is loaded unless the active scene is named "planner".
        if (Application.loadedLevelName == "planner")
        {
            // Forcing tsave makes DeserializeObject rebuild xs for the pillar list type.
            tsave = true; // Need to change the control for pillars

            UnityWebRequest www1 = UnityWebRequest.Get(encodedurl);
            www1.chunkedTransfer = false;
            yield return www1.SendWebRequest();

            string _info = www1.downloadHandler.text;
            _Pillardata = _info;

            // An empty response skips all deserialization and leaves wallCreater untouched.
            if ((_Pillardata).ToString() != string.Empty)
            {
                    if (tsave == true)
                    {
                    string saveInfo = _info;

                    ConfigStatics.PrintIt("_gamesave", "5254565454");
                    // Malformed XML throws here, inside the coroutine, which stops it before any
                    // positions are added.
                    _PillarItems = (List<PillarSaveStructure.PillarItems>)DeserializeObject(saveInfo);

                    for (int j = 0; j < _PillarItems.Count; j++)
                    {
                        VPillarPosition = new Vector3(_PillarItems[j].posx, _PillarItems[j].posy, _PillarItems[j].posz);
                        PillarPosList.Add(VPillarPosition);
                    }
                    // Turning it on and off in the same frame runs its components' enable and then
                    // disable callbacks, after PillarPosList has been filled.
                    wallCreater.SetActive(true);
                    wallCreater.SetActive(false);
                }
                

                if (tsave == false)
                {
                    ConfigStatics.PrintIt("_gamesave", "i am on false");
                    for (int j = 0; j < _GameItems.Count; j++)
                    {
                            _GameItems = (List<SaveStructure.GameItems>)DeserializeObject(_info);
                            ConfigStatics.PrintIt("_gamesave", _GameItems[j].Name);
                            tempObj = (GameObject)Instantiate(Resources.Load(_GameItems[j].Name));
                        VPosition = new Vector3(_GameItems[j].posx, _GameItems[j].posy, _GameItems[j].posz);

                        Vrotation = new Vector3(_GameItems[j].rotx, _GameItems[j].roty, _GameItems[j].rotz);
                        VScale = new Vector3(_GameItems[j].scax, _GameItems[j].scay, _GameItems[j].scaz);
                        tempObj.transform.position = VPosition;
                        tempObj.transform.eulerAngles = Vrotation;
                        tempObj.transform.localScale = VScale;

                    }
                }
            } 
        }
    }


    /// <summary>
    /// SaveGame1 passes inputStr as name, so its uploads always use "save"; a failed upload is only
    /// logged.
    /// </summary>
    IEnumerator save(string name, string data)
    {
        WWWForm form = new WWWForm();
        form.AddField("name", name);
        form.AddField("data", data);

        UnityWebRequest w = UnityWebRequest.Post("http://planner-host.example/mockup/planner/save_player_data.php?", form);
        w.chunkedTransfer = false;
        yield return w.SendWebRequest();

        if (w.error != null)
        {
            Debug.LogError("Save upload error: " + w.error);
        }
    }
    /// <summary>
    /// Both UTF-8 helpers let the serializers move between XML strings and in-memory byte streams.
    /// </summary>
    private string UTF8ByteArrayToString(byte[] characters)
    {
        UTF8Encoding encoding = new UTF8Encoding();
        string constructedString = encoding.GetString(characters);
        return (constructedString);
    }
    private byte[] StringToUTF8ByteArray(string pXmlString)
    {
        UTF8Encoding encoding = new UTF8Encoding();
        byte[] byteArray = encoding.GetBytes(pXmlString);
        return byteArray;
    }

    //To convert the objects into XML structure
    private string SerializeObject(object pObject)
    {
        string XmlizedString = null;
        MemoryStream memoryStream = new MemoryStream();
        if (tsave)
        {
            xs = new XmlSerializer(typeof(List<PillarSaveStructure.PillarItems>));
        }
        XmlTextWriter xmlTextWriter = new XmlTextWriter(memoryStream, Encoding.UTF8);
        xs.Serialize(xmlTextWriter, pObject);
        // BaseStream is the same MemoryStream given to the writer, so ToArray returns the
        // serialized bytes.
        memoryStream = (MemoryStream)xmlTextWriter.BaseStream;
        XmlizedString = UTF8ByteArrayToString(memoryStream.ToArray());
        return XmlizedString;
    }
    /// <summary>
    /// Same steps as SerializeObject; SaveGame1 calls this one.
    /// </summary>
    private string SerializeObjectPillars(object pObject)
    {
        string XmlizedString = null;
        MemoryStream memoryStream = new MemoryStream();
        if (tsave)
        {
            xs = new XmlSerializer(typeof(List<PillarSaveStructure.PillarItems>));
        }
        XmlTextWriter xmlTextWriter = new XmlTextWriter(memoryStream, Encoding.UTF8);
        xs.Serialize(xmlTextWriter, pObject);
        memoryStream = (MemoryStream)xmlTextWriter.BaseStream;
        XmlizedString = UTF8ByteArrayToString(memoryStream.ToArray());
        return XmlizedString;
    }

    private object DeserializeObject(string pXmlizedString)
    {
        // When tsave is false, xs keeps whatever type it was last built for, which must match the
        // XML being read.
        if (tsave)
        {
            xs = new XmlSerializer(typeof(List<PillarSaveStructure.PillarItems>));
        }
        MemoryStream memoryStream = new MemoryStream(StringToUTF8ByteArray(pXmlizedString));
        // DTDs are rejected and no resolver is set, so the reader never loads external entities.
        XmlReaderSettings settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
        using (XmlReader reader = XmlReader.Create(memoryStream, settings))
        {
            return xs.Deserialize(reader);
        }
    }

}
