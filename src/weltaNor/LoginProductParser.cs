/*
 * Rebuilds placed products from saved drag-scene records and loads the settings, catalogue XML,
 * favourites and asset bundles the planner needs. GenerateProducts and GenerateProductsNew copy
 * one SaveXML.SaveDragSceneItems record into plain fields, the first tied to a Room and the second
 * to a Wall_New. LoginProductParser survives scene loads. On Start it reads the server prefix from
 * StreamingAssets and, in client builds, builds productXmlLink from it. callFirstXml then hands
 * that link to LoadPlannerXML, which fills iXML and ConfigStatics.user_id. ParseAllProducts needs
 * that user_id, and the bundle coroutines put a per-platform folder into their URLs.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.Linq;
using weltaNor;
using UnityEngine.Networking;
using System.Security.Cryptography;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using System.Net.Mime;
using UnityEngine.SceneManagement;
namespace weltaNor
{
	/// <summary>
	/// Holds the state of one room-placed product copied from a saved record. Each measurement is
	/// split into a value and a fraction, exactly as the saved record stores it.
	/// </summary>
	public class GenerateProducts
	{
        
        #region Public Variables
        public GameObject newGO;
	    public string type;
	    public Product newProduct;
	    public Vector3 imagePos;
	    public Vector3 rotation;
	    public Vector3 scale;
	    public Room myRoom;
	    public string layer;
	    public float itemHeightVal;
	    public float itemHeightFrac;
	    public float itemLengthVal;
	    public float itemLengthFrac;
	    public float itemWidthVal;
	    public float itemWidthFrac;
	    public float itemAboveFloorVal;
	    public float itemAboveFloorFrac;
	    public bool ifpadLocked;
	    public bool ifProductLocked;
	    public bool applyDefaultTetureOnce;
	    public bool canBedragged;
	    public bool iflockWarningShowdOnce;
	    public bool ifProductFlipped;
	    public bool shouldMove;
	    public bool ifProductXFlipped;
	    public bool ifProductZFlipped;
		public string measureUnit;
		/// <summary>
		/// Holds Vector3 tick positions rebuilt one by one from the saved record, so they are
		/// separate values and not references into it.
		/// </summary>
		public ArrayList savedTickArrayPos;
		public List<bool> savedTickBoolList;
        public bool isSprite;
        /// <summary>
        /// A nested instance describing the product's sprite, built from the saved record's
        /// spriteDetails with the same room, layer and GameObject.
        /// </summary>
        public GenerateProducts sprite_details;

		public List<string> materialIdsList;
		/// <summary>
		/// Maps a material name to its texture URL, filled from the saved texture entries.
		/// </summary>
		public Dictionary<string,string> selectedTextureList;
		public bool ifRotated;
        #endregion
        #region Constructors
        /// <summary>
        /// Default Constructor
        /// </summary>
        public GenerateProducts()
        {
        }

        /// <summary>
        /// Copies every saved field into this instance. savedObj and its dragObj, transform,
        /// measurement and list members must be non-null, or the member accesses throw
        /// NullReferenceException.
        /// </summary>
        public GenerateProducts(Room r, string _layer, GameObject _newGo, SaveXML.SaveDragSceneItems savedObj)
		{
			this.myRoom = r;
				this.layer = _layer;
				this.newGO = _newGo;
				this.imagePos = new Vector3 (savedObj.dragObj.transform.position.x, savedObj.dragObj.transform.position.y, savedObj.dragObj.transform.position.z);
				// Only the x, y and z components of the saved rotation are kept in the Vector3.
				this.rotation = new Vector3 (savedObj.dragObj.transform.rotation.x, savedObj.dragObj.transform.rotation.y, savedObj.dragObj.transform.rotation.z);
				this.scale = new Vector3 (savedObj.dragObj.transform.scale.x, savedObj.dragObj.transform.scale.y, savedObj.dragObj.transform.scale.z);
				this.itemHeightVal = savedObj.itemHeight.value;
				this.itemHeightFrac = savedObj.itemHeight.fraction;
				this.itemLengthVal = savedObj.itemLength.value;
				this.itemLengthFrac = savedObj.itemLength.fraction;
				this.itemWidthVal = savedObj.itemWidth.value;
				this.itemWidthFrac = savedObj.itemWidth.fraction;
				this.itemAboveFloorVal = savedObj.itemAboveFloor.value;
				this.itemAboveFloorFrac = savedObj.itemAboveFloor.fraction;
				this.ifpadLocked = savedObj.ifpadLocked;
				this.ifProductLocked = savedObj.ifProductLocked;
				this.applyDefaultTetureOnce = savedObj.applyDefaultTetureOnce;
				this.canBedragged = savedObj.canBedragged;
				this.iflockWarningShowdOnce = savedObj.iflockWarningShowdOnce;
				this.measureUnit = savedObj.measureUnit;
				this.ifRotated = savedObj.ifRotated;
				savedTickArrayPos = new ArrayList ();

		// Iterates by index over the saved tick positions, and calls Count, so
		// savedObj.savedTickArrayPos must not be null.
		for (int tickCntr = 0; tickCntr < savedObj.savedTickArrayPos.Count; tickCntr++) {
			this.savedTickArrayPos.Add (new Vector3 (savedObj.savedTickArrayPos [tickCntr].x, savedObj.savedTickArrayPos [tickCntr].y, savedObj.savedTickArrayPos [tickCntr].z));
				}

				// These two lists are assigned by reference, so this instance and the saved record
				// share them, and a change through either is seen by both.
				this.savedTickBoolList = savedObj.savedTickBoolList;
				this.materialIdsList = savedObj.materialIdsList;
				this.selectedTextureList = new Dictionary<string, string> ();
				foreach (SaveXML.SaveSelectedTextureList savedTexture in savedObj.selectedTextureList) {
					// Entries with a null material name are skipped because Dictionary.Add throws
					// on a null key. Two entries with the same material name would make Add throw
					// ArgumentException.
					if (savedTexture.productMaterial != null) {


						this.selectedTextureList.Add (savedTexture.productMaterial, savedTexture.productTextureUrl);
					}
				}

				this.ifProductFlipped = savedObj.ifProductFlipped;
				this.shouldMove = savedObj.shouldMove;
                this.isSprite = savedObj.isSprite;
                // Builds the sprite details by calling this same constructor on
                // savedObj.spriteDetails. The recursion stops at the first record whose
                // spriteDetails is null.
                if (savedObj.spriteDetails != null)
                {
                    this.sprite_details = new GenerateProducts(r, _layer, _newGo, savedObj.spriteDetails);
                }
				this.ifProductXFlipped = savedObj.ifProductXFlipped;
				this.ifProductZFlipped = savedObj.ifProductZFlipped;
        }


        #endregion
    }

    /// <summary>
    /// Wall-based counterpart of GenerateProducts with the same fields, plus myWall, myRoom and
    /// faceIndex.
    /// </summary>
    public class GenerateProductsNew
    {

        #region Public Variables
        public GameObject newGO;
        public string type;
        public Product newProduct;
        public Vector3 imagePos;
        public Vector3 rotation;
        public Vector3 scale;
        public Room_New myRoom;
        public Wall_New myWall;
        public string layer;
        public int faceIndex;
        public float itemHeightVal;
        public float itemHeightFrac;
        public float itemLengthVal;
        public float itemLengthFrac;
        public float itemWidthVal;
        public float itemWidthFrac;
        public float itemAboveFloorVal;
        public float itemAboveFloorFrac;
        public bool ifpadLocked;
        public bool ifProductLocked;
        public bool applyDefaultTetureOnce;
        public bool canBedragged;
        public bool iflockWarningShowdOnce;
        public bool ifProductFlipped;
        public bool shouldMove;
        public string measureUnit;
        public ArrayList savedTickArrayPos;
        public List<bool> savedTickBoolList;
        public List<string> materialIdsList;
        public Dictionary<string, string> selectedTextureList;
        public bool ifProductXFlipped;
        public bool ifProductZFlipped;
        public bool isSprite;
        public GenerateProductsNew sprite_details;
        public bool ifRotated;
        #endregion
        #region Constructors
        /// <summary>
        /// Default Constructor
        /// </summary>
        public GenerateProductsNew()
        {
        }

        /// <summary>
        /// The first parameter is a Wall_New, despite its name r. It is stored in myWall. This
        /// constructor does not assign myRoom or faceIndex.
        /// </summary>
        public GenerateProductsNew(Wall_New r, string _layer, GameObject _newGo, SaveXML.SaveDragSceneItems savedObj)
        {
            this.myWall = r;
            this.layer = _layer;
            this.newGO = _newGo;
            this.imagePos = new Vector3(savedObj.dragObj.transform.position.x, savedObj.dragObj.transform.position.y, savedObj.dragObj.transform.position.z);
            this.rotation = new Vector3(savedObj.dragObj.transform.rotation.x, savedObj.dragObj.transform.rotation.y, savedObj.dragObj.transform.rotation.z);
            this.scale = new Vector3(savedObj.dragObj.transform.scale.x, savedObj.dragObj.transform.scale.y, savedObj.dragObj.transform.scale.z);
            this.itemHeightVal = savedObj.itemHeight.value;
            this.itemHeightFrac = savedObj.itemHeight.fraction;
            this.itemLengthVal = savedObj.itemLength.value;
            this.itemLengthFrac = savedObj.itemLength.fraction;
            this.itemWidthVal = savedObj.itemWidth.value;
            this.itemWidthFrac = savedObj.itemWidth.fraction;
            this.itemAboveFloorVal = savedObj.itemAboveFloor.value;
            this.itemAboveFloorFrac = savedObj.itemAboveFloor.fraction;
            this.ifpadLocked = savedObj.ifpadLocked;
            this.ifProductLocked = savedObj.ifProductLocked;
            this.applyDefaultTetureOnce = savedObj.applyDefaultTetureOnce;
            this.canBedragged = savedObj.canBedragged;
            this.iflockWarningShowdOnce = savedObj.iflockWarningShowdOnce;
            this.measureUnit = savedObj.measureUnit;
            this.ifRotated = savedObj.ifRotated;
            savedTickArrayPos = new ArrayList();

            // Same index loop as in GenerateProducts, so the saved tick list must be non-null.
            for (int tickCntr = 0; tickCntr < savedObj.savedTickArrayPos.Count; tickCntr++)
            {
                this.savedTickArrayPos.Add(new Vector3(savedObj.savedTickArrayPos[tickCntr].x, savedObj.savedTickArrayPos[tickCntr].y, savedObj.savedTickArrayPos[tickCntr].z));
            }

            this.savedTickBoolList = savedObj.savedTickBoolList;
            this.materialIdsList = savedObj.materialIdsList;
            this.selectedTextureList = new Dictionary<string, string>();
            foreach (SaveXML.SaveSelectedTextureList savedTexture in savedObj.selectedTextureList)
            {
                // Null material names are skipped, and duplicate names make Dictionary.Add throw,
                // as in GenerateProducts.
                if (savedTexture.productMaterial != null)
                {


                    this.selectedTextureList.Add(savedTexture.productMaterial, savedTexture.productTextureUrl);
                }
            }

            this.ifProductFlipped = savedObj.ifProductFlipped;
            this.shouldMove = savedObj.shouldMove;
            this.isSprite = savedObj.isSprite;
            if (savedObj.spriteDetails != null)
            {
                // Nested sprite details reuse the same wall, layer and GameObject and recurse
                // until spriteDetails is null.
                this.sprite_details = new GenerateProductsNew(r, _layer, _newGo, savedObj.spriteDetails);
            }
            this.ifProductXFlipped = savedObj.ifProductXFlipped;
            this.ifProductZFlipped = savedObj.ifProductZFlipped;
        }


        #endregion
    }
}

/// <summary>
/// Central class that handles the retrieval of the product XMLs and asset bundles.
/// </summary>
public class LoginProductParser : MonoBehaviour {

	#region Public Variables
    /// <summary>
    /// Stays empty until LoadXmlParsingPath finishes in a client build, so calling callFirstXml
    /// earlier requests an empty URL.
    /// </summary>
    public string productXmlLink = "";

	public const int MAX_BUTTON_LENGTH = 30;
	public const int MAX_PARENT_TITLE_LENGTH = 19;

	public ArrayList parentList = new ArrayList();
	Vector3 buttonPlaceWorld = new Vector3(100, 100, 0);
	Vector3 TextMeshPlaceWorld = new Vector3(100, 100, 0);

	public ArrayList obj = new ArrayList();
	
	public static object currentParent;
	public static Type currentParentType;
	
	static int parentCnt = 0;

    public selvitoXML iXML; 

    /// <summary>
    /// A single reusable serializer for the planner catalogue XML, used by LoadPlannerXML.
    /// </summary>
    XmlSerializer serializer = new XmlSerializer(typeof(selvitoXML));
    private ScheduleRoot scheduleXml;
    XmlDocument doc = new XmlDocument();
    /// <summary>
    /// Deserializes the favourites response in ParseAllProducts.
    /// </summary>
    XmlSerializer serializer1 = new XmlSerializer(typeof(FavoriteProducts));
    XmlSerializer ScheduleSerializer = new XmlSerializer(typeof(ScheduleRoot));
    XmlSerializer MainScheduleSerializer = new XmlSerializer(typeof(MainSchedule));
	/// <summary>
	/// This dictionary and the other two texture dictionaries are null until callFirstXml creates
	/// them.
	/// </summary>
	private Dictionary<string,Texture2D> productimageArray;

    private Dictionary<string,Texture2D> decoratetextureArray;
    private int into;

    public Dictionary<string, Texture2D> manufacturerLogoArray;
    /// <summary>
    /// Counts bundle loads, starting at 1. It goes up after each successful manifest or
    /// shader-bundle load.
    /// </summary>
    int bundleNo = 1;
    public GameObject thisObj;
    public  tk2dUITextInput1 searchTextField;

    public ShaderVariantCollection shaderCollection;
    /// <summary>
    /// Bundles loaded by LoadDefaultBundleShader. The loop there compares each bundle's name
    /// against the requested one.
    /// </summary>
    private List<AssetBundle> AllLoadedBundle = new List<AssetBundle>();
    public List<Product> xmlAllProducts = new List<Product>();
    /// <summary>
    /// Favourites keyed by product id. ParseAllProducts adds to it and never clears it.
    /// </summary>
    public Dictionary<int, Product> xmlFavouriteProducts = new Dictionary<int, Product>();
	/// <summary>
	/// Static, so the manifest is shared by every instance. Once it is set, LoadAsetBundleMainefest
	/// returns without downloading.
	/// </summary>
	public static AssetBundleManifest GlobalManifest;

    public static Product maskProduct;

    public ScreenManager screenManagerScript;
    public static int SessionInt;
    #endregion

    #region MonoBehaviour Functions
    void Awake(){
        // Keeps this object and everything it has loaded alive across scene changes.
        GameObject.DontDestroyOnLoad(transform.gameObject);
    }

	void Start() {
		
        // Reads the server prefix file first, because productXmlLink and every server URL below
        // are built from ConfigStatics.serverIP.
        StartCoroutine(LoadXmlParsingPath("selvito.txt"));
    }

    IEnumerator LoadXmlParsingPath(string fileName)
    {
        // Paths containing a URL scheme are fetched with WWW, and plain file paths are read
        // directly from disk.
        string filePath = System.IO.Path.Combine(Application.streamingAssetsPath, fileName);
        string result;
        // Android and web require WWW to read file data.
        if (filePath.Contains("://") || filePath.Contains(":///"))
        {
            WWW www = new WWW(filePath);
            yield return www;
           
             result= www.text;
            ConfigStatics.serverIP = result;
            Debug.Log("serverIP  1" + ConfigStatics.serverIP);


        }
        else
            result = System.IO.File.ReadAllText(filePath); 
        
        // The file text becomes the server prefix as it is, with no trimming. Later code appends
        // paths such as "webservice2/..." straight after it.
        ConfigStatics.serverIP = result;

        Debug.Log("serverIP  2" + ConfigStatics.serverIP);
        // InAppBrowserActions.userID is read at this moment. With a prefix ending in a slash and a
        // userID of 42, the link is that prefix followed by "webservice2/index?user_id=42".
        if (ConfigStatics.ClientBuild)
        {
            productXmlLink = ConfigStatics.serverIP + "webservice2/index?user_id=" + InAppBrowserActions.userID;
            Debug.Log(" productXmlLink    " + productXmlLink);
           

        }
        else if (ConfigStatics.TestUsingDummyXML)
        {
        }

    }

   

    void OnApplicationQuit()
	{
	}


	#endregion
    /// <summary>
    /// Starts loading the "shaders" bundle through LoadDefaultBundleShader.
    /// </summary>
    public void Allshaders()
    {
       
        StartCoroutine(LoadDefaultBundleShader("shaders","Standard"));
    }
    
    public void callFirstXml()
    {
       
        if (ConfigStatics.isZipped)
        {
            if (Application.platform == RuntimePlatform.WebGLPlayer)
            {
                StartCoroutine(LoadPlannerXML(productXmlLink));
            }
            else if (Application.platform == RuntimePlatform.OSXEditor)
            {

                StartCoroutine(LoadPlannerXML(productXmlLink));
            }
            else if (Application.platform == RuntimePlatform.WindowsEditor)
            {
                StartCoroutine(LoadPlannerXML("file://" + Application.streamingAssetsPath + "/index.xml"));
                print(productXmlLink);

            }
            else
            {
                StartCoroutine(LoadPlannerXML(productXmlLink));
            }

        }
        else
        {
            StartCoroutine(LoadPlannerXML(productXmlLink));
        }

        
        // StartCoroutine runs LoadPlannerXML only up to its first yield. These dictionaries are
        // therefore created before the planner response is handled.
        decoratetextureArray = new Dictionary<string, Texture2D>();
        productimageArray = new Dictionary<string, Texture2D>();
        manufacturerLogoArray = new Dictionary<string, Texture2D>();
    }

    /// <summary>
    /// Downloads the bundle manifest into GlobalManifest. The folder placeholder becomes "pc",
    /// "windows_store", "webgl" or "ios". Any platform not listed keeps the "windows_store"
    /// default.
    /// </summary>
    IEnumerator LoadAsetBundleMainefest(string bundleName)
	{

		string url = ConfigStatics.serverIP + "media/player/Raw/asset_bundles/***folder***/"+bundleName;
		string dummyUrl = ConfigStatics.serverIP + "media/player/Raw/asset_bundles/***folder***/"+bundleName;
		string PlatType = "windows_store";
		if (Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.OSXPlayer || Application.platform == RuntimePlatform.OSXEditor)
		{
            PlatType = "pc";
		}
		else if (Application.platform == RuntimePlatform.WSAPlayerX64 || Application.platform == RuntimePlatform.WSAPlayerX86)
		{
            PlatType = "windows_store";
		}
		else if (Application.platform == RuntimePlatform.WebGLPlayer)
		{
            url = ConfigStatics.serverIP + "media/player/Raw/asset_bundles/***folder***/"+bundleName;
            PlatType = "webgl";
            print("bundle  " + url);
		}
		else if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
            PlatType = "ios";
		}

        // For bundleName "AssetBundles" on WebGL, the final URL is serverIP +
        // "media/player/Raw/asset_bundles/webgl/AssetBundles".
        dummyUrl = url;
        dummyUrl = dummyUrl.Replace("***folder***", PlatType);
        // Only the first successful call downloads anything. Later calls stop here once the static
        // manifest is set.
        if (GlobalManifest != null)
            yield break;

        print(dummyUrl);
		using(var www = UnityWebRequestAssetBundle.GetAssetBundle(dummyUrl))
		{
			www.chunkedTransfer = false;
			yield return www.SendWebRequest();
			if (www.error != null)
			{
				// The exception ends the coroutine with GlobalManifest still null, so a later call
				// will try the download again.
				throw new Exception ("WWW download had an error:" + www.error);
			}
			AssetBundle bundle = DownloadHandlerAssetBundle.GetContent(www);

            AssetBundle bundle1 = bundle;
           
            // Loads the asset named "assetbundlemanifest". The as-cast leaves GlobalManifest null
            // if that asset is not an AssetBundleManifest.
            var request = bundle1.LoadAssetAsync("assetbundlemanifest");
            yield return request;
            var asbm = request.asset as AssetBundleManifest;
            GlobalManifest = asbm;
			bundleNo++;
		}
	}



    public void LoadAllBundles()
    {
        StartCoroutine(LoadAsetBundleMainefest("AssetBundles"));
    }

    /// <summary>
    /// Downloads the schedule XML, keeps its raw text in the static sdlXml, and deserializes it
    /// into scheduleXml.
    /// </summary>
    public IEnumerator LoadScheduleParentXml(string encodedurl)
    {
        UnityWebRequest www1 = UnityWebRequest.Get(encodedurl);
        www1.chunkedTransfer = false;
        yield return www1.SendWebRequest();

        sdlXml = www1.downloadHandler.text;
        scheduleXml = (ScheduleRoot)ScheduleSerializer.Deserialize(new StringReader(sdlXml));
    }

    /// <summary>
    /// Raw text of the last planner response. It is stored even when the request failed.
    /// </summary>
    public static string xml = string.Empty;
    public static string sdlXml = string.Empty;


    public IEnumerator LoadPlannerXML(string encodedurl)
    {
        UnityWebRequest www1 = UnityWebRequest.Get(encodedurl);
        www1.chunkedTransfer = false;
        yield return www1.SendWebRequest();
        // The response text is still stored and logged on failure. Only a successful request is
        // deserialized, so iXML keeps its previous value, which is null on the first run.
        bool requestFailed = www1.isNetworkError || www1.isHttpError;

        xml = www1.downloadHandler.text;
        ConfigStatics.PrintIt("productxmlparser", xml);
        if (!requestFailed)
            iXML = (selvitoXML)serializer.Deserialize(new StringReader(xml));
        // The loading image is hidden whatever the outcome of the request.
        screenManagerScript.staticLoadingImage.SetActive(false);
        www1.Dispose();
        www1 = null;
        // A user id from the in-app browser takes precedence over the one in the XML.
        if (InAppBrowserActions.userID != string.Empty)
        {
            int id = 690;
            // TryParse always assigns its out value, so the 690 start value never survives. The
            // text "42" gives 42, while non-numeric text such as "abc" gives 0.
            Int32.TryParse(InAppBrowserActions.userID,out id);

            ConfigStatics.user_id = id;
        }
        else if (iXML != null)
        {
            // Used only when no browser user id exists and the planner XML was deserialized.
            ConfigStatics.user_id = iXML.user_id;
        }
    }

    /// <summary>
    /// Fetches favourites into xmlFavouriteProducts, from the local favourite.xml or, in client
    /// builds, from the server.
    /// </summary>
    public IEnumerator ParseAllProducts()
    {
        string encodedurl = "file:" + Application.streamingAssetsPath + "/favourite.xml";
        if (ConfigStatics.ClientBuild)
        {
            // Uses ConfigStatics.user_id, so this should run after LoadPlannerXML has set it.
            encodedurl = ConfigStatics.serverIP + "/webservice2/index?callback=getFavourites&user_id=" + ConfigStatics.user_id;
            Debug.Log(encodedurl + "   before");
            // Trims the URL and encodes spaces as %20. For example, "a b" becomes "a%20b".
            encodedurl = encodedurl.Trim().Replace(" ", "%20");
            print(encodedurl + "   after");
        }
        UnityWebRequest www1 = UnityWebRequest.Get(encodedurl);
        www1.chunkedTransfer = false;
        yield return www1.SendWebRequest();
        FavoriteProducts favpro = (FavoriteProducts)serializer1.Deserialize(new StringReader(www1.downloadHandler.text));
        if (favpro.products != null && favpro.products.Count > 0)
        {
            foreach (Product tempProduct in favpro.products)
            {
                // The first product seen for an id wins. Later duplicates, including ones from
                // repeated calls, are ignored.
                if (!xmlFavouriteProducts.ContainsKey(tempProduct.id))
                {
                    xmlFavouriteProducts.Add(tempProduct.id, tempProduct);
                }
            }
        }
        www1.Dispose();
        www1 = null;
    }



	/// <summary>
	/// Loads a bundle and all of its assets, keeping it in AllLoadedBundle. It defaults to a
	/// StreamingAssets URL and switches to the server URL for desktop players, the OSX editor,
	/// Windows Store and WebGL.
	/// </summary>
	public IEnumerator LoadDefaultBundleShader(string bundleName,string ObjectName)
	{
        string url = "file:" + Application.streamingAssetsPath + "/asset_bundles/***folder***/" + bundleName;
		
        // A name match only waits one frame with yield return null. The loop goes on and the
        // coroutine continues afterwards.
        foreach (AssetBundle temp in AllLoadedBundle)
        {
            if (temp.name == bundleName)
            {
                yield return null;
            }
            
        }

		
        // On platforms not matched below, such as the Windows editor, the local URL is kept with
        // the "windows_store" folder.
        string PlatType = "windows_store";
        if (Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.OSXPlayer || Application.platform == RuntimePlatform.OSXEditor)
		{
            url = ConfigStatics.serverIP + "media/player/Raw/asset_bundles/***folder***/" + bundleName;
            PlatType = "pc";
		}
		else if (Application.platform == RuntimePlatform.WSAPlayerX64 || Application.platform == RuntimePlatform.WSAPlayerX86)
		{
            url = ConfigStatics.serverIP + "media/player/Raw/asset_bundles/***folder***/" + bundleName;
            PlatType = "windows_store";
		}
		else if (Application.platform == RuntimePlatform.WebGLPlayer)
		{
            url = ConfigStatics.serverIP + "media/player/Raw/asset_bundles/***folder***/" + bundleName;
            PlatType = "webgl";
		}

        url = url.Replace("***folder***", PlatType);
        Debug.Log("Bundle url " + url);
       
        // Version 0 is the key for both the cache lookup and the download, so it must stay the
        // same in all three calls.
        int version = 0;
        AssetBundle bundle = AssetBundleManager.getAssetBundle(url, version);
        // This is the check that actually prevents a second download of a bundle
        // AssetBundleManager already holds for this URL and version.
        if (bundle != null)
            yield break;
        yield return StartCoroutine(AssetBundleManager.downloadAssetBundle(url, version, bundleName));
        bundle = AssetBundleManager.getAssetBundle(url, version);
        AssetBundle bundle1 = bundle;
      
        var request = bundle1.LoadAllAssetsAsync();
        // The bundle is recorded before its asset load completes, so AllLoadedBundle lists it
        // while loading is still in progress.
        AllLoadedBundle.Add(bundle1);
        yield return request;
        bundleNo++;
	}
}
