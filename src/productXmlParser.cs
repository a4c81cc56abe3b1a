/*
 * Builds the product catalogue menu and recreates saved scene products for the planner.
 * LoadPlannerXML gets the catalogue, either from a URL or from a login parser object that already
 * loaded it. It opens the root level and indexes every product for search, related products and
 * favourites. Button clicks reach CurrentClickedButton, which walks Category, supplier and range
 * lists through ParseCurrent, the method that lays out text buttons or three-column logo sprites
 * in the scroll area. For a saved design, GetProducts matches saved ids against the catalogue and
 * builds each item from an OBJ file, an asset bundle, a 2D quad or a material. Every item reports
 * to LoadScene, through ProductsLoadedCnt or directly, so LoadScene can tell when loading is
 * complete.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Security.Cryptography;
using UnityEngine.Networking;

public class productXmlParser : MonoBehaviour
{
    /// <summary>
    /// Used as the catalogue URL on non-client builds; on client builds Start overwrites it with
    /// the server web-service address plus the user id.
    /// </summary>
    public string productXmlLink;						//XML Link for Parsing, Set in inspector

    public const int MAX_BUTTON_LENGTH = 30;		   //Max length character to Show in a button
    public const int MAX_PARENT_TITLE_LENGTH = 19;      //To Trim Title

    public tk2dUIItem ProductButtonPrefab;              //prefab for product button
    public tk2dTextMesh buttonLabel;					//prefab for product Label

    public tk2dUIItem ButtonPositionHelper;             //Helper object for Button Position
    public TextMesh TextPositionHelper;                 //Helper object for Label position

    public tk2dUIScrollableArea menuScrollArea;
    public tk2dUIScrollbar menuScrollBar;
    public tk2dClippedSprite scrollThumbSprite;
    /// <summary>
    /// Declared but never read or written by any method here; the scroll length is recomputed by
    /// ReAdjustScrollArea each time a list is laid out.
    /// </summary>
    private float savedContentLength;

    public TextMesh titleBar;
    public TextMesh ProductTitleMesh;                   //Prefab for Product Label
    public tk2dSpriteFromTexture spriteClone;
    public GameObject scrollContent;

    public GameObject thumbObj;
    public GameObject ThumbParent;

    private Vector3 buttonPlaceWorld;                    //Local Pos to Place Buttons
    private Vector3 TextMeshPlaceWorld;                  //Local Pos to Place Labels

    public static object currentParent;
    public static System.Type currentParentType; //parent Type i.e Category, Supplier etc

    /// <summary>
    /// CurrentClickedButton sets this and generateSprite compares against it, so logo sprites from
    /// a list the user has already left are dropped. LoadPlannerXML needs it assigned in the
    /// inspector, because it retypes it as the root button.
    /// </summary>
    public sendmessageMain currentButton;				//Stores currently opened Button as all products are generated from this
    public sendmessageMain lastButton;					//Stores last opened Button this could be used to get previous XML

    public tk2dSpriteFromTexture LeftClippedSpriteHlp;  //Helper Object
    public tk2dSpriteFromTexture RightClippedSpriteHlp; //Helper Object
    public tk2dSpriteFromTexture MiddleClippedSpriteHlp;  //Helper Object

    public Texture2D defaultLogo;

    private static int parentCnt = 0;   //C.A used to parse Current Xml to C.A
    /// <summary>
    /// Only CreateButtons increments this counter. Nothing here resets or reads it, so it counts
    /// every text button created since the component started.
    /// </summary>
    private int into = 0;                 //Previous Parent Element @ 0, Used for Button Placement
    /// <summary>
    /// The deserialized catalogue that ParseTopCategory searches for a module whose name matches
    /// the clicked button. It is set either from the web download or from the login parser's copy.
    /// </summary>
    private weltaNor.selvitoXML iXML = null;              //holds all the information in selvitoXML
    /// <summary>
    /// Only filled by LoadScheduleParentXml. ParseTopCategory returns without building anything for
    /// the ACCESSIBILITY button while this or its Modules is null.
    /// </summary>
    private weltaNor.ScheduleRoot scheduleXml = null;
    //Stores loaded Textures for faster retreival
    private Dictionary<string, Texture2D> productimageArray;
    /// <summary>
    /// Keyed by the trimmed texture URL with spaces, not %20. CreateDecorateTexture puts a blank
    /// 195x97 placeholder here before downloading, so a second request for the same path during the
    /// download starts no new request.
    /// </summary>
    private Dictionary<string, Texture2D> decoratetextureArray;
    /// <summary>
    /// Same key form as the decorate cache. A failed download leaves a null entry, which
    /// GetManufacturerLogo turns into defaultLogo.
    /// </summary>
    public Dictionary<string, Texture2D> manufacturerLogoArray;
    private Texture2D ProductImage;                     //Stores last loaded Product Thumbnail

    //Store all the Xml Related to the Product(Category..Products)
    public ArrayList parentList = new ArrayList();
    /// <summary>
    /// Every button or logo sprite currently in the scroll list. ParseCurrent destroys or hides its
    /// entries when it starts a new list, and in append mode uses its Count as the next row index.
    /// </summary>
    public ArrayList obj = new ArrayList();

    //Stores all products as in -xmlAllProducts
    public List<weltaNor.Product> xmlAllProducts = new List<weltaNor.Product>();
    /// <summary>
    /// Keyed by product id, so adding the same product twice is ignored. ParseAllProducts fills it
    /// from the favourites feed, and IsFavourite edits it when the user toggles a heart.
    /// </summary>
    public Dictionary<int, weltaNor.Product> xmlFavouriteProducts = new Dictionary<int, weltaNor.Product>();

    public GameObject thisObj;                          //holds current created obj to send info

    //Rightside popup obj
    public GameObject productInfoObj;
    public tk2dSpriteFromTexture productImageSprite;
    public TextMesh productTitle;
    public TextMesh productDescription;
    public TextMesh productDaimensions;
    public GameObject productInfoPopuphelper;
    public GameObject emptyPrefabWithMeshRenderer;

    public tk2dUITextInput1 searchTextField;

    public ShaderVariantCollection shaderCollection;

    /// <summary>
    /// One serializer each for the catalogue and the favourites feed, created once with the
    /// component. ParseAllProducts and GetProducts reuse doc, and each clears it before loading xml
    /// again.
    /// </summary>
    private XmlSerializer serializer = new XmlSerializer(typeof(weltaNor.selvitoXML));
    private XmlDocument doc = new XmlDocument();
    private XmlSerializer serializer1 = new XmlSerializer(typeof(weltaNor.FavoriteProducts));

    /// <summary>
    /// Static, so a manifest loaded once is shared by every instance. LoadAsetBundleMainefest skips
    /// the download when it is already set, and GenerateObj and GenerateTexture read it for bundle
    /// dependencies.
    /// </summary>
    public static AssetBundleManifest GlobalManifest;
    private int bundleNo = 1;

    public GameObject backButton;

    public TextMesh pathText;

    public CreateWallPillar CreateWallPillarScript;

    /// <summary>
    /// The raw catalogue text that ParseAllProducts and GetProducts parse by element name.
    /// ParseSchedule overwrites it with the downloaded schedule XML, and later parses then read
    /// that text.
    /// </summary>
    public static string xml = string.Empty;
    public static string sdlXml = string.Empty;

    /// <summary>
    /// After GetMaskProduct finishes, this holds the last product in the favIndex.xml feed under
    /// the webgl bundle folder. It stays unset if that feed has no products.
    /// </summary>
    public static weltaNor.Product maskProduct;

    public bool allProductsLoaded = false;
    /// <summary>
    /// Running count of logo sprites placed in the current list (totalY) and the current row number
    /// (totalYSkip). ParseCurrent zeroes both at the start of every list, and generateSprite uses
    /// them to work out each sprite's row.
    /// </summary>
    private float totalY = 0;
    private float totalYSkip = 0;

    /// <summary>
    /// The most recent 2D quad and 3D object created. CreateDuplicateObject and AssignPairInfo read
    /// them straight after starting a creation, and AssignPairInfo clears them once it has linked a
    /// pair.
    /// </summary>
    GameObject lastCreated2dObjPair;
    GameObject lastCreated3dObjPair;

    public createDragetitems createDefaultScript;

    /// <summary>
    /// Button names that CurrentClickedButton sends to ManageExtraButton instead of the type
    /// switch. Matching is exact and case-sensitive.
    /// </summary>
    private string[] ExtraButtons = { "Related Products", "Basic Search", "Favourite" };

    /// <summary>
    /// Static, so the count is shared across instances. It goes up once for every item placed by
    /// AllocateObjToParent and every texture applied by ApplyTexture, whatever its layer.
    /// </summary>
    public static int ProductsLoadedCnt = 0;

    void Start()
    {
        // Warms the shader variants once, so the first product material using them does not stall
        // a frame while compiling.
        if (!shaderCollection.isWarmedUp)
            shaderCollection.WarmUp();

        // Saves the label helper's world position before hiding the helper. CreateButtons offsets
        // each new label from this point.
        TextMeshPlaceWorld = TextPositionHelper.transform.position;
        TextPositionHelper.gameObject.SetActive(false);
        ProductTitleMesh.gameObject.SetActive(true);

        if (ConfigStatics.ClientBuild)
        {
            productXmlLink = ConfigStatics.serverIP + "webservice2/index?user_id=" + InAppBrowserActions.userID;
            Debug.Log("product xml parser link  " + productXmlLink);
        }

        // Starts the catalogue load. Everything that needs iXML runs later inside LoadPlannerXML.
        callFirstXml();
    }

    public void Allshaders()
    {
        StartCoroutine(LoadDefaultBundleShader("shaders", "Standard", false, null, null));
    }

    public IEnumerator loadStreamingAsset(string fileName)
    {
        // The URL check tells apart platforms where StreamingAssets is a URL, read through WWW,
        // from those where it is a plain folder, read with File.ReadAllText. In both branches the
        // whole file text, untrimmed, becomes ConfigStatics.serverIP.
        string filePath = System.IO.Path.Combine(Application.streamingAssetsPath, fileName);
        var result = string.Empty;
        if (filePath.Contains("://") || filePath.Contains(":///"))
        {
            WWW www = new WWW(filePath);
            yield return www;
            result = www.text;
            ConfigStatics.serverIP = result;
            print("serverIP  1" + ConfigStatics.serverIP);
        }
        else
        {
            result = System.IO.File.ReadAllText(filePath);
        }

        ConfigStatics.serverIP = result;
        print("serverIP  2" + ConfigStatics.serverIP);
    }

    /// <summary>
    /// Runs on start and can run again. It clears the menu but keeps currentButton, because
    /// LoadPlannerXML retypes that button as the root and opens it.
    /// </summary>
    public void callFirstXml()
    {
        //Clean Previous button
        RemoveButtonsMenu(false);
        // Looks for a LoginProductParser object by its clone name. If one exists and its catalogue
        // has Modules, that catalogue is used and no download is made.
        GameObject temp = GameObject.Find("loginProductXmlParser(Clone)");
        if (temp != null)
        {
            Debug.Log("found " + temp.name);
        }
        else
        {
            Debug.Log("no object found");
        }
        weltaNor.selvitoXML selvitoXMLFormLogin = null;
        if (temp)
            selvitoXMLFormLogin = temp.GetComponent<LoginProductParser>().iXML;
        // The login parser's iXML is a serialized field, never null: before a login has loaded the
        // catalogue it holds no categories, and the catalogue is loaded here instead.
        if (selvitoXMLFormLogin == null || selvitoXMLFormLogin.Modules == null)
        {
            // Started and not awaited, so serverIP changes only when that coroutine finishes. Code
            // that reads serverIP before then sees the earlier value.
            StartCoroutine(loadStreamingAsset("selvito.txt"));
            if (ConfigStatics.isZipped)
            {
                // When zipped, WebGL loads from productXmlLink and the Windows and macOS editors
                // read index.xml from StreamingAssets. Other platforms start no catalogue load in
                // this branch.
                if (Application.platform == RuntimePlatform.WebGLPlayer)
                    StartCoroutine(LoadPlannerXML(null, productXmlLink));
                else if (Application.platform == RuntimePlatform.OSXEditor)
                    StartCoroutine(LoadPlannerXML(null, "file://" + Application.streamingAssetsPath + "/index.xml"));
                else if (Application.platform == RuntimePlatform.WindowsEditor)
                    StartCoroutine(LoadPlannerXML(null, "file://" + Application.streamingAssetsPath + "/index.xml"));
            }
            else
                StartCoroutine(LoadPlannerXML(null, productXmlLink));
        }
        else
            StartCoroutine(LoadPlannerXML(selvitoXMLFormLogin, null));

        //Assign Button World position required to place buttons in right postition
        buttonPlaceWorld = ButtonPositionHelper.transform.position;

        //Initilize Dictionaries
        decoratetextureArray = new Dictionary<string, Texture2D>();
        productimageArray = new Dictionary<string, Texture2D>();
        manufacturerLogoArray = new Dictionary<string, Texture2D>();


    }

    /// <summary>
    /// Loads the AssetBundleManifest that GenerateObj and GenerateTexture query for bundle
    /// dependencies. The ***folder*** placeholder becomes pc, windows_store, webgl or ios by
    /// platform. For example, a Windows editor asks for .../asset_bundles/pc/AssetBundles.
    /// </summary>
    private IEnumerator LoadAsetBundleMainefest(string bundleName)
    {
        string url = ConfigStatics.serverIP + "media/player/Raw/asset_bundles/***folder***/" + bundleName;
        string dummyUrl = ConfigStatics.serverIP + "media/player/Raw/asset_bundles/***folder***/" + bundleName;

        string PlatType = "windows_store";
        if (Application.platform == RuntimePlatform.WindowsPlayer ||
            Application.platform == RuntimePlatform.OSXPlayer ||
            Application.platform == RuntimePlatform.OSXEditor ||
            Application.platform == RuntimePlatform.WindowsEditor)
        {
            PlatType = "pc";
        }
        else if (Application.platform == RuntimePlatform.WSAPlayerX64 ||
            Application.platform == RuntimePlatform.WSAPlayerX86)
        {
            PlatType = "windows_store";
        }
        else if (Application.platform == RuntimePlatform.WebGLPlayer)
        {
            url = ConfigStatics.serverIP + "media/player/Raw/asset_bundles/***folder***/" + bundleName;
            PlatType = "webgl";
            print("bundle  " + url);
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            PlatType = "ios";
        }


        dummyUrl = url;
        dummyUrl = dummyUrl.Replace("***folder***", PlatType);
        print("Bundle url " + dummyUrl);

        // The URL is built and logged before this check, but once a manifest is loaded later calls
        // end here without any request.
        if (GlobalManifest != null)
            yield break;

        using (UnityWebRequest www = UnityWebRequestAssetBundle.GetAssetBundle(dummyUrl))
        {
            www.chunkedTransfer = false;
            yield return www.SendWebRequest();

            // A failed download throws inside the coroutine, which stops it. GlobalManifest then
            // stays null and the next call tries again.
            if (www.error != null)
                throw new System.Exception("WWW download had an error:" + www.error);

            AssetBundle bundle = DownloadHandlerAssetBundle.GetContent(www);


            AssetBundle assetBundle;

            assetBundle = bundle;

            // load bundle itself
            AssetBundleRequest request = assetBundle.LoadAssetAsync("assetbundlemanifest");
            yield return request;

            // we need AssetBundleManifest instance to get all needed bundles
            AssetBundleManifest asbm = request.asset as AssetBundleManifest;
            GlobalManifest = asbm;
            string[] allBundles = asbm.GetAllAssetBundles();

            bundleNo++;
        }
    }

    public void LoadAllBundles()
    {
        StartCoroutine(LoadAsetBundleMainefest("AssetBundles"));
    }

    /// <summary>
    /// Fills scheduleXml, the only source for the ACCESSIBILITY menu. Nothing here calls it, so it
    /// must be started from outside before that button can list anything.
    /// </summary>
    public IEnumerator LoadScheduleParentXml(string encodedurl)
    {
        UnityWebRequest www = UnityWebRequest.Get(encodedurl);
        www.chunkedTransfer = false;
        yield return www.SendWebRequest();
        sdlXml = www.downloadHandler.text;
        scheduleXml = (weltaNor.ScheduleRoot)ScheduleSerializer.Deserialize(new StringReader(sdlXml));
    }

    //Loads Xml from web location load to selvitoXML Global variable and assign to Root then start Parsing Each node
    public IEnumerator LoadPlannerXML(weltaNor.selvitoXML inXml = null, string encodedurl = null)
    {
        if (inXml == null)
        {
            pathText.text = encodedurl;
            UnityWebRequest www = UnityWebRequest.Get(encodedurl);
            www.chunkedTransfer = false;
            yield return www.SendWebRequest();

            xml = www.downloadHandler.text;
            ConfigStatics.PrintIt("productxmlparser", xml);
            //Load selvitoXML from web location
            iXML = (weltaNor.selvitoXML)serializer.Deserialize(new StringReader(xml));
        }
        else
        {
            iXML = inXml;
            xml = LoginProductParser.xml;
        }

        // A user id from the in-app browser takes precedence over the user_id in the catalogue
        // XML. The parsed value is then used in the favourites feed URL.
        if (InAppBrowserActions.userID != string.Empty)
        {
            int tUserId = 690;
            int.TryParse(InAppBrowserActions.userID, out tUserId);
            ConfigStatics.user_id = tUserId;
        }
        else
        {
            ConfigStatics.user_id = iXML.user_id;
        }

        // Retypes the current button as the catalogue root, so CurrentClickedButton sends it to
        // ParseTopCategory using the button's existing thisName.
        currentButton.thisType = typeof(weltaNor.selvitoXML);
        print(currentButton.gameObject.name);
        print(currentButton.name);
        print(currentButton.thisType.Name);
        CurrentClickedButton(currentButton);
        // Started without waiting, so search, related products and favourites may be empty until
        // it finishes.
        StartCoroutine(ParseAllProducts());
        // The manifest must be ready before GetDesignDetails, because building saved products
        // reads GlobalManifest for bundle dependencies.
        yield return StartCoroutine(LoadAsetBundleMainefest("AssetBundles"));
        yield return StartCoroutine(gameObject.GetComponent<LoadScene>().GetDesignDetails(LoadScene.currentId));

        StartCoroutine(GetMaskProduct());

    }

    /// <summary>
    /// Parses every product element anywhere in xml, whatever category or supplier it sits under,
    /// with an XmlSerializer rooted at product. Only the first element for each id is kept. The
    /// method then downloads the favourites feed and merges it into xmlFavouriteProducts, adding
    /// only ids not yet present.
    /// </summary>
    public IEnumerator ParseAllProducts()
    {
        // Every catalogue product once, for the search and related-products lists.
        doc.RemoveAll();
        doc.LoadXml(xml);
        xmlAllProducts.Clear();
        XmlSerializer productSerializer = new XmlSerializer(typeof(weltaNor.Product), new XmlRootAttribute("product"));
        foreach (XmlNode node in doc.GetElementsByTagName("product"))
        {
            weltaNor.Product product = (weltaNor.Product)productSerializer.Deserialize(new StringReader(node.OuterXml));
            // A product listed under several categories appears once per listing in the XML.
            // Exists keeps only the first copy, so search results show each id once.
            if (!xmlAllProducts.Exists(p => p.id == product.id))
                xmlAllProducts.Add(product);
        }

        // Non-client builds read favourites from favIndex.xml in StreamingAssets. Client builds
        // ask the web service for the current user's list, with spaces encoded as %20.
        string encodedurl = "file:" + Application.streamingAssetsPath + "/favIndex.xml";
        if (ConfigStatics.ClientBuild)
        {
            encodedurl = ConfigStatics.serverIP + "/webservice2/index?callback=getFavourites&user_id=" + ConfigStatics.user_id;

            Debug.Log(encodedurl + "   before");
            encodedurl = encodedurl.Trim().Replace(" ", "%20");
            print(encodedurl + "   after");
        }

        UnityWebRequest www = UnityWebRequest.Get(encodedurl);
        www.chunkedTransfer = false;
        yield return www.SendWebRequest();

        weltaNor.FavoriteProducts favpro = (weltaNor.FavoriteProducts)serializer1.Deserialize(new StringReader(www.downloadHandler.text));

        if (favpro.products != null && favpro.products.Count > 0)
        {
            foreach (weltaNor.Product pro in favpro.products)
            {
                if (!xmlFavouriteProducts.ContainsKey(pro.id))
                    xmlFavouriteProducts.Add(pro.id, pro);
            }
        }
        www.Dispose();
        www = null;
    }

    /// <summary>
    /// Reads a favourites-format feed from the webgl bundle folder. Because the loop overwrites
    /// maskProduct each time, the last product in the feed is the one kept.
    /// </summary>
    IEnumerator GetMaskProduct()
    {
        string encodedurl = ConfigStatics.serverIP + "media/player/Raw/asset_bundles/webgl/" + "favIndex.xml";
        UnityWebRequest www = UnityWebRequest.Get(encodedurl);
        www.chunkedTransfer = false;
        yield return www.SendWebRequest();
        weltaNor.FavoriteProducts favpro = (weltaNor.FavoriteProducts)serializer1.Deserialize(new StringReader(www.downloadHandler.text));

        if (favpro.products != null && favpro.products.Count > 0)
        {
            foreach (weltaNor.Product pro in favpro.products)
            {
                maskProduct = pro;
            }
        }
    }

    //Create buttons at y distance respectivly
    private sendmessageMain CreateButtons(string buttonTitle, float ydistance)
    {
        tk2dUIItem buttonToCreate = Instantiate(ProductButtonPrefab, new Vector3(buttonPlaceWorld.x, buttonPlaceWorld.y + ydistance, buttonPlaceWorld.z), Quaternion.identity) as tk2dUIItem;
        TextMesh textMeshToCreate = Instantiate(ProductTitleMesh, new Vector3(TextMeshPlaceWorld.x, TextMeshPlaceWorld.y + ydistance, TextMeshPlaceWorld.z), Quaternion.identity) as TextMesh;
        textMeshToCreate.text = TrimString(buttonTitle);
        textMeshToCreate.transform.parent = buttonToCreate.transform;
        buttonToCreate.transform.parent = scrollContent.transform;
        buttonToCreate.GetComponent<pannelButtonHover>().currentName = textMeshToCreate.text;

        obj.Add(buttonToCreate.gameObject);
        into++;
        return buttonToCreate.GetComponent<sendmessageMain>();
    }

    //Trim titles to maximum character
    string TrimString(string title, bool isParentTitle = false)
    {
        int cutLength = MAX_BUTTON_LENGTH;
        if (isParentTitle)
        {
            cutLength = MAX_PARENT_TITLE_LENGTH;
        }

        if (title.Length < cutLength)
        {
            cutLength = title.Length;
        }

        return (title.Substring(0, cutLength));
    }

    //Handles All the button @C.A Call this With every button
    private void CurrentClickedButton(sendmessageMain button1)
    {
        button1.isParent = true;
        currentButton = button1;
        SetBackButtonSprite();
        //CHECK IF IS EXTRA BUTTON
        if (IsExtraButton(button1.thisName))
        {
            ManageExtraButton(button1);
        }
        else
        {
            //parse current object and generate products or categories accordingly
            switch (button1.thisType.Name)
            {
                case "selvitoXML":
                    ParseTopCategory(button1);
                    break;
                case "Category":
                    ParseCategory(button1);
                    break;
                case "Suppliers":
                    ParseSuppliers(button1);
                    break;
                case "Selvito":
                    ParseSelvitoRange(button1);
                    break;
                case "ProductSupplier":
                    ParseSupplierRange(button1);
                    break;
                case "SupRange":
                    ParseRangeProduct(button1);
                    break;
                case "ScheduleSelvito":
                    StartCoroutine(ParseSchedule(button1));
                    break;
            }
        }

    }

    /// <summary>
    /// Exact, case-sensitive match against the three ExtraButtons names.
    /// </summary>
    bool IsExtraButton(string buttonName)
    {
        for (int i = 0; i < ExtraButtons.Length; i++)
        {
            if (buttonName == ExtraButtons[i])
                return true;
        }
        return false;
    }

    /// <summary>
    /// Each extra view sets its own icon on the back button, which also disables the back collider.
    /// A blank search clears the title and builds no list.
    /// </summary>
    void ManageExtraButton(sendmessageMain button1)
    {
        switch (button1.thisName)
        {
            case "Related Products":
                SetBackButtonSprite("Related_icon");
                // Uses the product currently shown in the info panel. Its related_products list
                // decides which catalogue entries appear.
                GetRelatedProducts(productInfopannel.displayedProduct, button1);
                break;
            case "Basic Search":
                SetBackButtonSprite("srch_icon");
                if (searchTextField.Text.Trim() != string.Empty)
                {
                    GetSearchedProducts(searchTextField.Text, button1);
                }
                else
                {
                    titleBar.gameObject.GetComponent<Title3dTrim>().setText(String.Empty, TrimString(string.Empty, false));
                }
                break;
            case "Favourite":
                SetBackButtonSprite("heart_icon");
                GetFavouriteProducts(button1);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Works out the platform bundle URL and asks AssetBundleManager for version 0 of it,
    /// downloading the bundle first if it is not cached. When downloadingDecorateMaterials is true,
    /// it copies the material named by the product's product_bundleId and applies that copy to
    /// every placement in lstinGenerateProd through ApplyTexture.
    /// </summary>
    public IEnumerator LoadDefaultBundleShader(string bundleName, string ObjectName, bool downloadingDecorateMaterials, weltaNor.Product inProduct, List<weltaNor.GenerateProductsNew> lstinGenerateProd = null)
    {
        string url = "file:" + Application.streamingAssetsPath + "/asset_bundles/***folder***/" + bundleName;
        print(" LoadAllBundles " + url);

        // Yields one frame for each already loaded bundle with this name, then carries on with the
        // same lookup.
        foreach (AssetBundle temp in AllLoadedBundle)
        {
            if (temp.name == bundleName)
            {
                yield return null;
            }
        }
        // Platforms not listed keep the StreamingAssets URL with the pc folder. The listed
        // desktop, Windows Store and WebGL platforms switch to the server's asset_bundles folder.
        string PlatType = "pc";
        if (Application.platform == RuntimePlatform.WindowsPlayer ||
          Application.platform == RuntimePlatform.OSXPlayer ||
          Application.platform == RuntimePlatform.OSXEditor ||
          Application.platform == RuntimePlatform.WindowsEditor)
        {
            url = ConfigStatics.serverIP + "media/player/Raw/asset_bundles/***folder***/" + bundleName;
            PlatType = "pc";
        }
        else if (Application.platform == RuntimePlatform.WSAPlayerX64 ||
            Application.platform == RuntimePlatform.WSAPlayerX86)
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

        int version = 0;

        AssetBundle bundle = AssetBundleManager.getAssetBundle(url, version);
        if (bundle == null)
        {
            yield return StartCoroutine(AssetBundleManager.downloadAssetBundle(url, version, bundleName));
            bundle = AssetBundleManager.getAssetBundle(url, version);
            print("bb " + bundle.name);
            print("downloadingDecorateMaterials  " + downloadingDecorateMaterials);
        }


        if (downloadingDecorateMaterials)
        {
            // The same material copy is shared by every placement in the list, so a change to it
            // shows on all of them.
            Material t_inMaterial = Instantiate(bundle.LoadAsset(inProduct.product_bundleId, typeof(Material))) as Material;
            print(t_inMaterial.name);
            foreach (weltaNor.GenerateProductsNew genProd in lstinGenerateProd)
            {
                genProd.newProduct = inProduct;
                ApplyTexture(genProd, null, t_inMaterial);
            }

        }
    }

    void ExtractMaterialForDecoration(AssetBundle assetBundle, weltaNor.Product inProduct)
    {
        Material t_inMaterial = Instantiate(assetBundle.LoadAsset("material", typeof(Material))) as Material;
    }

    /// <summary>
    /// Collects catalogue products whose id is in prod.related_products, in catalogue order. It
    /// stops once the number found equals the list length. If the list repeats an id, the count
    /// never matches and the whole catalogue is scanned. The results are shown as product logos
    /// that replace the current list.
    /// </summary>
    public void GetRelatedProducts(weltaNor.Product prod, sendmessageMain button1)
    {
        List<weltaNor.Product> RelatedProducts = new List<weltaNor.Product>();
        int cnt = 0;
        for (int i = 0; i < xmlAllProducts.Count; i++)
        {
            if (prod.related_products.Contains(xmlAllProducts[i].id))
            {
                cnt++;
                RelatedProducts.Add(xmlAllProducts[i]);
            }
            if (prod.related_products.Count == cnt)
                break;
        }
        StartCoroutine(ParseCurrent<weltaNor.Product>(button1, RelatedProducts, typeof(weltaNor.Product), true));
    }

    /// <summary>
    /// Builds one list of searchable strings per product: keywords, id, title, product code, short
    /// description, price and manufacturer name, skipping the null text fields. The product matches
    /// when any string contains text, compared in lower case by default. Searching "12" therefore
    /// also hits id 112 or a price of 12.5.
    /// </summary>
    void GetSearchedProducts(string text, sendmessageMain button1, bool caseSensitive = false)
    {
        List<weltaNor.Product> searchedProducts = new List<weltaNor.Product>();

        for (int i = 0; i < xmlAllProducts.Count; i++)
        {
            List<string> productItems = new List<string>();

            for (int j = 0; j < xmlAllProducts[i].keywords.Count; j++)
            {
                productItems.Add(xmlAllProducts[i].keywords[j]);
            }
            productItems.Add(xmlAllProducts[i].id.ToString());
            if (xmlAllProducts[i].title != null)
                productItems.Add(xmlAllProducts[i].title);
            if (xmlAllProducts[i].productCode != null)
                productItems.Add(xmlAllProducts[i].productCode);
            if (xmlAllProducts[i].short_desc != null)
                productItems.Add(xmlAllProducts[i].short_desc);
            productItems.Add(xmlAllProducts[i].price.ToString());
            if (xmlAllProducts[i].manuf_name != null)
                productItems.Add(xmlAllProducts[i].manuf_name);


            // A product is added once, at its first field that matches.
            for (int j = 0; j < productItems.Count; j++)
            {
                if (!caseSensitive)
                {
                    if (productItems[j].ToLower().Contains(text.ToLower()))
                    {
                        searchedProducts.Add(xmlAllProducts[i]);
                        break;
                    }
                }
                else
                {
                    if (productItems[j].Contains(text))
                    {
                        searchedProducts.Add(xmlAllProducts[i]);
                        break;
                    }
                }
            }
        }

        StartCoroutine(ParseCurrent<weltaNor.Product>(button1, searchedProducts, typeof(weltaNor.Product), true));

        // Runs after the list coroutine has started, so the title shows the search text instead of
        // the button name ParseCurrent wrote first.
        titleBar.gameObject.GetComponent<Title3dTrim>().setText(text, TrimString(text));
    }

    /// <summary>
    /// Sets the product's flag and keeps the dictionary in line with it. Adding an id already
    /// present and removing an absent id both leave the dictionary unchanged.
    /// </summary>
    public void IsFavourite(weltaNor.Product product, bool add = true)
    {
        product.is_favorite = add;
        if (add)
        {
            if (!xmlFavouriteProducts.ContainsKey(product.id))
                xmlFavouriteProducts.Add(product.id, product);
        }
        else
        {
            xmlFavouriteProducts.Remove(product.id);
        }
    }

    /// <summary>
    /// Lists favourites in dictionary order; ParseCurrent then sorts them by name before showing
    /// them.
    /// </summary>
    public void GetFavouriteProducts(sendmessageMain button1)
    {
        List<weltaNor.Product> FavouriteProducts = new List<weltaNor.Product>();
        foreach (KeyValuePair<int, weltaNor.Product> kvp in xmlFavouriteProducts)
        {
            FavouriteProducts.Add(kvp.Value);
        }

        StartCoroutine(ParseCurrent<weltaNor.Product>(button1, FavouriteProducts, typeof(weltaNor.Product), true));
    }

    /// <summary>
    /// Only the default back-btn icon leaves the back collider enabled. Any other icon marks an
    /// extra view, where clicking back is switched off.
    /// </summary>
    private void SetBackButtonSprite(string icon = "back-btn")
    {
        backButton.GetComponent<tk2dClippedSprite>().SetSprite(icon);
        if (icon == "back-btn")
            backButton.GetComponent<Collider>().enabled = true;
        else
            backButton.GetComponent<Collider>().enabled = false;
    }

    //parse topcategory
    void ParseTopCategory(sendmessageMain button1)
    {
        if (button1.thisName != "ACCESSIBILITY")
        {
            for (int i = 0; i < iXML.Modules.Count; i++)
            {
                if (iXML.Modules[i]._name.ToLower() == button1.thisName.ToLower())
                {
                    button1.thisRef = iXML.Modules[i];
                    ParseCategory(button1);
                    break;
                }
            }
        }
        else
        {
            if (scheduleXml == null || scheduleXml.Modules == null)
                return;
            for (int i = 0; i < scheduleXml.Modules.Count; i++)
            {
                if (scheduleXml.Modules[i].title.ToLower() == button1.thisName.ToLower())
                {
                    button1.thisRef = scheduleXml.Modules[i];
                    ParseCategory(button1);
                    break;
                }
            }
            StartCoroutine(ParseCurrent<weltaNor.ScheduleSelvito>(button1, scheduleXml.Modules, typeof(weltaNor.ScheduleSelvito)));
        }
    }						//Top Category loaded in Selvito.Name 

    /// <summary>
    /// A category with subcategories lists them as buttons. One with none falls through to its
    /// suppliers, so a leaf category shows supplier lists instead of an empty menu.
    /// </summary>
    void ParseCategory(sendmessageMain button1)
    {
        weltaNor.Category cat = (weltaNor.Category)button1.thisRef;
        if (cat.subcategory.Count == 0)
        {
            //if no category then check supplier
            ParseSuppliers(button1);
        }
        else
        {
            //if categories are present then load them
            StartCoroutine(ParseCurrent<weltaNor.Category>(button1, cat.subcategory, typeof(weltaNor.Category)));
        }
    }

    void ParseSuppliers(sendmessageMain button1)
    {
        //If categories are empty then get Suppliers
        weltaNor.Category cat = (weltaNor.Category)button1.thisRef;
        ConfigStatics.PrintIt(cat.suppliers);
        // A category with no suppliers object, or one whose supplier and selvito lists are both
        // empty, shows no new list. CreateLabel does nothing, so the previous buttons stay.
        if (cat.suppliers == null || (cat.suppliers.supplier.Count == 0 && cat.suppliers.selvito.Count == 0))
        {
            CreateLabel("Empty List");
        }
        else
        {
            // Order matters. The first call clears the list and the second appends with delObj
            // false. For non-product types ParseCurrent places every button before its first
            // yield, so the selvito buttons are already in obj when the supplier call counts them.
            StartCoroutine(ParseCurrent<weltaNor.Selvito>(button1, cat.suppliers.selvito, typeof(weltaNor.Selvito)));
            StartCoroutine(ParseCurrent<weltaNor.ProductSupplier>(button1, cat.suppliers.supplier, typeof(weltaNor.ProductSupplier), false));
        }
    }

    void CreateLabel(string msg = "No Result Found")
    {

    }
    /// <summary>
    /// When the entry has no supplier ranges, the button's reference is switched to the entry's
    /// product list and those products are shown as logos. Otherwise its ranges are listed as
    /// buttons.
    /// </summary>
    void ParseSelvitoRange(sendmessageMain button1)
    {
        weltaNor.Selvito iSup = (weltaNor.Selvito)button1.thisRef;
        if (iSup.supplierrange.Count == 0)
        {
            button1.thisRef = iSup.product;
            StartCoroutine(ParseCurrent<weltaNor.Product>(button1, iSup.product, typeof(weltaNor.Product)));
        }
        else
        {
            StartCoroutine(ParseCurrent<weltaNor.SupRange>(button1, iSup.supplierrange, typeof(weltaNor.SupRange)));
        }
    }
    /// <summary>
    /// Same rule as ParseSelvitoRange, for a ProductSupplier: ranges are listed when present,
    /// otherwise its products are.
    /// </summary>
    void ParseSupplierRange(sendmessageMain button1)
    {
        weltaNor.ProductSupplier pSup = (weltaNor.ProductSupplier)button1.thisRef;
        if (pSup.supplierrange.Count == 0)
        {
            button1.thisRef = pSup.product;
            StartCoroutine(ParseCurrent<weltaNor.Product>(button1, pSup.product, typeof(weltaNor.Product)));
        }
        else
        {
            StartCoroutine(ParseCurrent<weltaNor.SupRange>(button1, pSup.supplierrange, typeof(weltaNor.SupRange)));
        }
    }
    /// <summary>
    /// Ranges can nest: a range with child ranges lists them, and clicking one comes back here.
    /// Only a range with no children shows its products.
    /// </summary>
    void ParseRangeProduct(sendmessageMain button1)
    {
        weltaNor.SupRange pSup = (weltaNor.SupRange)button1.thisRef;
        if (pSup.supRange.Count > 0)
        {
            StartCoroutine(ParseCurrent<weltaNor.SupRange>(button1, pSup.supRange, typeof(weltaNor.SupRange)));
        }
        else
        {
            StartCoroutine(ParseCurrent<weltaNor.Product>(button1, pSup.product, typeof(weltaNor.Product)));
        }
    }

    /// <summary>
    /// Downloads the modules for one schedule id and lists them as Category buttons. The downloaded
    /// text replaces the shared xml that the product scans read.
    /// </summary>
    private IEnumerator ParseSchedule(sendmessageMain button1)
    {
        weltaNor.ScheduleSelvito scheduleObj = (weltaNor.ScheduleSelvito)button1.thisRef;
        UnityWebRequest www = UnityWebRequest.Get(ConfigStatics.serverIP + "webservice2/xml?user_id=" + InAppBrowserActions.userID + "&schedule=" + scheduleObj.scheduleId);
        www.chunkedTransfer = false;
        yield return www.SendWebRequest();

        xml = www.downloadHandler.text;
        weltaNor.MainSchedule mainScheduleObj = (weltaNor.MainSchedule)MainScheduleSerializer.Deserialize(new StringReader(xml));
        StartCoroutine(ParseCurrent<weltaNor.Category>(button1, mainScheduleObj.Modules, typeof(weltaNor.Category)));
    }

    /// <summary>
    /// Shows one level of the menu. It sorts the list by myName with nulls first, sets the title,
    /// and then either clears the current buttons or appends below them. Text buttons are placed
    /// 0.41 units apart. Published products get logo sprites in three columns, one at a time, each
    /// waiting for its logo. The scroll length is then sized from the last row used.
    /// </summary>
    private IEnumerator ParseCurrent<T>(sendmessageMain button1, List<T> curnewref, System.Type curnewtype, bool delObj = true) where T : weltaNor.ISelvito
    {
        //Generic Funtion Parses List of weltaNor.Categories, Suppliers, products and GenerateProducts in weltaNor.Product
        float ydistance = 0;
        int pos = 0;

        totalY = 0;
        totalYSkip = 0;

        // Sort list
        curnewref.Sort((T x, T y) =>
        {
            if (null == x.myName() && null == y.myName()) return 0;
            else if (null == x.myName()) return -1;
            else if (null == y.myName()) return 1;
            else return x.myName().CompareTo(y.myName());
        });

        titleBar.gameObject.GetComponent<Title3dTrim>().setText(button1.thisName, TrimString(button1.thisName, true));
        //Delete Previous Buttons
        if (delObj)
        {
            // Buttons that have been opened (isParent) are hidden and kept in parentList, so
            // GoBack can show their parent level again. All other buttons and sprites are
            // destroyed.
            for (int j = 0; j < obj.Count; j++)
            {
                if ((GameObject)obj[j] != null)
                {
                    if (!((GameObject)obj[j]).GetComponent<sendmessageMain>().isParent)
                    {
                        Destroy(((GameObject)obj[j]).gameObject);
                    }
                    else
                    {
                        parentList.Add(obj[j]);
                        ((GameObject)obj[j]).gameObject.SetActive(false);
                    }
                }
            }
            obj.Clear();
            pos = 0;
        }
        else
        {
            // Appending mode: new buttons continue below the ones already in obj. ParseSuppliers
            // depends on this to show the selvito list followed by the supplier list.
            pos = obj.Count;
        }

        // distY stays -1 if no product is published, which keeps the scroll area at its minimum.
        float distY = -1;
        int posLogo = 0;
        int spriteCreateCount = 0;
        for (int i = 0; i < curnewref.Count; i++)
        {
            object cur = curnewref[i];
            ydistance = (-0.41f * pos);

            if (curnewtype == typeof(weltaNor.Product))
            {
                weltaNor.Product p = (weltaNor.Product)cur;
                // Unpublished products are skipped without adding to spriteCreateCount or pos, so
                // published ones close up with no gap.
                if (!p.is_published) continue;

                spriteCreateCount++;

                // posLogo goes up on every third published product, so with seven products it ends
                // at 2 and distY at -1.8. That drives only the scroll length; generateSprite
                // places sprites by its own counters.
                if (spriteCreateCount % 3 == 0)
                {
                    posLogo++;
                }

                distY = -0.9f * posLogo;

                // A product's myName can carry up to three parts separated by "~~": the thumbnail
                // URL, then a decorate texture URL, then a manufacturer logo URL. Empty parts are
                // removed before indexing, so a blank middle part shifts the manufacturer URL into
                // second place.
                string[] logoText = curnewref[i].myName().Split(new string[] { "~~" }, StringSplitOptions.RemoveEmptyEntries);
                yield return StartCoroutine(CreateLogoButton(button1, cur, curnewtype, logoText[0], distY, spriteCreateCount));

                if (logoText.Length > 1)
                {
                    // These downloads only fill caches and are not awaited. The list keeps going
                    // while they run.
                    if (logoText[1].Length > 0)
                        StartCoroutine(CreateDecorateTexture(logoText[1]));
                    if (logoText.Length > 2)
                        StartCoroutine(CreateManufacturerLogo(logoText[2]));
                }
            }
            else
            {
                // Refreshes both helper positions before each button, so buttons follow the
                // helpers if they have moved since the last list.
                buttonPlaceWorld = ButtonPositionHelper.transform.position;
                TextMeshPlaceWorld = TextPositionHelper.transform.position;
                string curval = curnewref[i].myName();

                // Renames the No Supplier entry for display. The same text is stored as thisName,
                // which CurrentClickedButton later shows as the title.
                curval = curval.Replace("No Supplier", "Generic Products");
                sendmessageMain newbutton = CreateButtons((curval), ydistance);
                newbutton.thisName = curval;
                newbutton.thisType = curnewtype;
                newbutton.thisRef = cur;
                newbutton.thisParent = button1;
            }
            pos++;
        }


        if (curnewtype == typeof(weltaNor.Product))
        {
            ReAdjustScrollArea(distY);
        }
        else
        {
            // ydistance is the last button's offset, so one more 0.41 step covers its height. Five
            // buttons give -1.64 - 0.41 = -2.05.
            ReAdjustScrollArea(ydistance - 0.41f);
        }
        yield return null;
    }

    private IEnumerator CallCreateLogo(sendmessageMain button1, object curObj, System.Type currentNewType, string url, float pos, int countI)
    {
        yield return StartCoroutine(CreateLogoButton(button1, curObj, currentNewType, url, pos, countI));
    }

    /// <summary>
    /// Uses the cached thumbnail when the URL is already known, and otherwise downloads it through
    /// getLogo. The column comes from countI mod 3: 1 is left, 2 is middle and 0 is right. Products
    /// 1, 2 and 3 therefore fill one row.
    /// </summary>
    private IEnumerator CreateLogoButton(sendmessageMain button1, object curObj, System.Type currentNewType, string url, float pos, int countI)
    {
        url = url.Trim(new char[] { '\n', '\r', ' ' });

        if (productimageArray.ContainsKey(url.Trim()))
        {
            Texture2D texture = new Texture2D(195, 97);
            texture = productimageArray[url.Trim()];

            if (countI % 3 == 1)
                yield return StartCoroutine(generateSprite(LeftClippedSpriteHlp.transform.position, pos, texture, button1, url, currentNewType, curObj, countI));
            else if (countI % 3 == 2)
                yield return StartCoroutine(generateSprite(MiddleClippedSpriteHlp.transform.position, pos, texture, button1, url, currentNewType, curObj, countI));
            else if (countI % 3 == 0)
                yield return StartCoroutine(generateSprite(RightClippedSpriteHlp.transform.position, pos, texture, button1, url, currentNewType, curObj, countI));
        }
        else
        {
            yield return StartCoroutine(getLogo(button1, curObj, currentNewType, url, pos, countI));
        }
    }

    /// <summary>
    /// Downloads a thumbnail with spaces encoded as %20, or uses a Resources texture if the request
    /// fails. It caches the result under the URL with spaces restored, the key CreateLogoButton
    /// looks up. If another coroutine cached the URL during the download, that texture is used
    /// instead of the new one.
    /// </summary>
    public IEnumerator getLogo(sendmessageMain button1, object curObj, System.Type currentNewType, string logo, float pos, int countI)
    {

        Texture2D texture = new Texture2D(195, 97);
        logo = logo.Trim(new char[] { '\n', '\r', ' ' }).Trim();
        logo = logo.Replace(" ", "%20");
        UnityWebRequest www = UnityWebRequestTexture.GetTexture(logo.Trim());
        www.chunkedTransfer = false;
        yield return www.SendWebRequest();
        if (www.error != null)
        {
            texture = new Texture2D(195, 97);
            texture = Instantiate(Resources.Load("info_514")) as Texture2D;
        }
        else
            texture = ((DownloadHandlerTexture)www.downloadHandler).texture;

        logo = logo.Replace("%20", " ");
        if (!productimageArray.ContainsKey(logo))
        {
            productimageArray.Add(logo, texture);
        }
        else
        {
            texture = productimageArray[logo];
        }

        if (countI % 3 == 1)
            yield return StartCoroutine(generateSprite(LeftClippedSpriteHlp.transform.position, pos, texture, button1, logo, currentNewType, curObj, countI));
        else if (countI % 3 == 2)
            yield return StartCoroutine(generateSprite(MiddleClippedSpriteHlp.transform.position, pos, texture, button1, logo, currentNewType, curObj, countI));
        else if (countI % 3 == 0)
            yield return StartCoroutine(generateSprite(RightClippedSpriteHlp.transform.position, pos, texture, button1, logo, currentNewType, curObj, countI));
    }

    //Product logos Generator
    private ArrayList imageSpriteArray = new ArrayList();
    /// <summary>
    /// Places one logo sprite only while button is still the open menu, so logos from a list the
    /// user has left are dropped. The y argument is ignored. The row is counted from totalY:
    /// sprites 0 to 2 get row 1 (y -0.9) and sprites 3 to 5 get row 2 (y -1.8). A new
    /// sendmessageMain on the sprite carries the URL, type, product and parent button, so clicking
    /// it works like a menu button.
    /// </summary>
    public IEnumerator generateSprite(Vector3 pos, float y, Texture2D texture, sendmessageMain button, string url, System.Type currentNewType, object curObj, int count)
    {
        if (currentButton == button && currentButton != null)
        {
            y = -1;
            if (totalY % 3 == 0)
            {
                totalYSkip++;
            }
            y = -0.9f * totalYSkip;
            tk2dSpriteFromTexture copiedSprite = Instantiate(spriteClone, new Vector3(pos.x, pos.y + y, -2.798034f), Quaternion.identity) as tk2dSpriteFromTexture;
            copiedSprite.GetComponent<tk2dSprite>().scale = new Vector3(0.3348822f, 0.3348822f, 0.3348822f);
            copiedSprite.gameObject.AddComponent<sendmessageMain>();
            totalY += 1;

            weltaNor.Product pIn = (weltaNor.Product)curObj;
            // Transparent PNG products turn on the prefab's first child sprite, rebuilt with that
            // child's own texture, alongside the main image.
            if (url.Contains(".png") && pIn.is_transparent)
            {
                Texture2D tex1 = copiedSprite.transform.GetChild(0).GetComponent<tk2dSpriteFromTexture>().texture as Texture2D;
                copiedSprite.transform.GetChild(0).GetComponent<tk2dSpriteFromTexture>().texture = tex1;
                copiedSprite.transform.GetChild(0).GetComponent<tk2dSpriteFromTexture>().ForceBuildWithTexture(tex1);
                copiedSprite.transform.GetChild(0).gameObject.SetActive(true);
            }

            copiedSprite.texture = texture;
            copiedSprite.ForceBuildWithTexture(texture);
            copiedSprite.GetComponent<tk2dSprite>().SortingOrder = 2;
            //Assign Type of Response
            imageSpriteArray.Add(copiedSprite);

            obj.Add(copiedSprite.gameObject);
            copiedSprite.transform.parent = scrollContent.transform;
            copiedSprite.transform.localPosition = new Vector3(copiedSprite.transform.localPosition.x, copiedSprite.transform.localPosition.y, -2.798034f);
            sendmessageMain t_sendMessageMain_script = null;
            if (imageSpriteArray.Count != 0)
            {
                // The sprite just added is the last item in imageSpriteArray, so this gets the
                // sendmessageMain added to it above.
                t_sendMessageMain_script = ((tk2dSpriteFromTexture)imageSpriteArray[imageSpriteArray.Count - 1]).gameObject.GetComponent<sendmessageMain>();
            }
            t_sendMessageMain_script.thisName = url;
            t_sendMessageMain_script.thisType = currentNewType;
            t_sendMessageMain_script.thisRef = curObj;
            t_sendMessageMain_script.thisParent = button;
        }
        yield return null;
    }

    /// <summary>
    /// Warms the decorate cache only and returns nothing. GetTextureImage reads the cache
    /// afterwards. A failed download leaves the blank placeholder texture under the key.
    /// </summary>
    private IEnumerator CreateDecorateTexture(string logoPath)
    {
        logoPath = logoPath.Trim(new char[] { '\n', '\r', ' ' }).Trim();

        if (!decoratetextureArray.ContainsKey(logoPath))
        {
            Texture2D texture = new Texture2D(195, 97);
            string cacheKey = logoPath;
            decoratetextureArray.Add(logoPath, texture);
            logoPath = logoPath.Replace(" ", "%20");
            UnityWebRequest www = UnityWebRequestTexture.GetTexture(logoPath.Trim());
            www.chunkedTransfer = false;
            yield return www.SendWebRequest();
            if (www.error == null)
            {

                texture = ((DownloadHandlerTexture)www.downloadHandler).texture;
                decoratetextureArray[cacheKey] = texture;
                ConfigStatics.PrintIt(texture);
            }
            else
            {
                ConfigStatics.PrintIt(www.error);
            }

        }

    }

    /// <summary>
    /// Warms the manufacturer logo cache. The placeholder is replaced by the downloaded texture, or
    /// by null on failure, which GetManufacturerLogo treats as missing.
    /// </summary>
    private IEnumerator CreateManufacturerLogo(string logoPath)
    {
        logoPath = logoPath.Trim(new char[] { '\n', '\r', ' ' }).Trim();

        if (!manufacturerLogoArray.ContainsKey(logoPath))
        {
            Texture2D texture = new Texture2D(195, 97);
            string cacheKey = logoPath;
            manufacturerLogoArray.Add(logoPath, texture);
            logoPath = logoPath.Replace(" ", "%20");
            UnityWebRequest www = UnityWebRequestTexture.GetTexture(logoPath.Trim());
            www.chunkedTransfer = false;
            yield return www.SendWebRequest();
            if (www.error == null)
            {
                texture = ((DownloadHandlerTexture)www.downloadHandler).texture;
                manufacturerLogoArray[cacheKey] = texture;
            }
            else
            {
                manufacturerLogoArray[cacheKey] = null;
            }

        }
    }

    /// <summary>
    /// Downloads a thumbnail without checking for errors. It stores the result both as ProductImage
    /// and in the cache under the URL with spaces, so a later GetThumbImage call finds it.
    /// </summary>
    private IEnumerator CreateProductLogo(string logoPath)
    {
        logoPath = logoPath.Trim(new char[] { '\n', '\r', ' ' }).Trim();

        Texture2D texture = new Texture2D(195, 97);
        logoPath = logoPath.Replace(" ", "%20");
        UnityWebRequest www = UnityWebRequestTexture.GetTexture(logoPath.Trim());
        www.chunkedTransfer = false;
        yield return www.SendWebRequest();
        texture = ((DownloadHandlerTexture)www.downloadHandler).texture;
        ProductImage = texture;
        productimageArray[logoPath.Replace("%20", " ").Trim()] = texture;
    }


    //Back Button
    public void GoBack()
    {
        if (currentButton != null && currentButton.thisParent != null)
        {
            ReAdjustScrollArea(1);
            this.StopAllCoroutines();
            sendmessageMain m_currentButton_old = currentButton;
            CurrentClickedButton(currentButton.thisParent);
            parentList.Remove(m_currentButton_old.gameObject);
            Destroy(m_currentButton_old.gameObject);
        }
    }

    /// <summary>
    /// Destroys every list button and every hidden parent button and empties both lists.
    /// callFirstXml passes false to keep currentButton, which LoadPlannerXML reuses as the root.
    /// </summary>
    public void RemoveButtonsMenu(bool setCurrentNull = true)
    {
        //Delete Previous Buttons
        for (int j = 0; j < obj.Count; j++)
        {
            Destroy(((GameObject)obj[j]).gameObject);
        }
        obj.Clear();

        //Delete Parent Buttons
        for (int j = 0; j < parentList.Count; j++)
        {
            Destroy(((GameObject)parentList[j]).gameObject);
        }
        parentList.Clear();

        if (setCurrentNull)
            currentButton = null;
    }

    /// <summary>
    /// A list that fits the visible area gets the fixed length 5.8 and a full-size thumb. A longer
    /// list uses its own length and shrinks the thumb in proportion. For example, disY -11.6 gives
    /// a thumb of 5.8 / 11.6 * 5.8 = 2.9 and a thumb parent Y scale of 0.5.
    /// </summary>
    void ReAdjustScrollArea(float disY)
    {
        if (menuScrollArea.VisibleAreaLength >= Mathf.Abs(disY))
        {
            menuScrollArea.ContentLength = 5.8f; 
            menuScrollBar.thumbLength = 5.79f; 
            thumbObj.transform.localScale = new Vector3(thumbObj.transform.localScale.x, 1f, 1f);
            ThumbParent.transform.localScale = new Vector3(thumbObj.transform.localScale.x, 1f, 1f);
        }
        else
        {
            float c = 5.8f;
            menuScrollArea.ContentLength = Mathf.Abs(disY);
            menuScrollBar.thumbLength = ((c / Mathf.Abs(disY))) * c;
            ThumbParent.transform.localScale = new Vector3(thumbObj.transform.localScale.x, (c / Mathf.Abs(disY)), 1);
        }
    }

    /// <summary>
    /// Downloads a mesh from a fixed address, converts it with ObjImporter and spawns it on an
    /// empty renderer prefab at this object's position. Nothing here calls it.
    /// </summary>
    private IEnumerator ImportMesh()
    {
        string meshPath = "http://demo.example/selvito_planning/media/player/test/bed.obj";

        meshPath = meshPath.Replace(" ", "%20");
        UnityWebRequest www = UnityWebRequest.Get(meshPath);
        www.chunkedTransfer = false;
        yield return www.SendWebRequest();

        Mesh importedMesh = gameObject.GetComponent<ObjImporter>().ImportFile(www.url, www);
        GameObject spawnedPrefab = (GameObject)Instantiate(emptyPrefabWithMeshRenderer, transform.position, transform.rotation);
        spawnedPrefab.GetComponent<MeshFilter>().mesh = importedMesh;
    }
    /// <summary>
    /// Reads the decorate cache only. It returns null for URLs never requested, and the blank
    /// placeholder while a download is running or after it failed.
    /// </summary>
    public Texture2D GetTextureImage(string url)
    {
        url = url.Trim(new char[] { '\n', '\r', ' ' }).Trim();
        if (decoratetextureArray.ContainsKey(url.Trim()))
        {
            return decoratetextureArray[url.Trim()];
        }
        return null;

    }
    /// <summary>
    /// For an uncached URL, this starts a download and returns whatever ProductImage holds right
    /// now, which is the last thumbnail loaded. Once the download finishes, the same URL returns
    /// its own cached texture. The defaultLogo return is never reached, because the two checks
    /// cover both cases.
    /// </summary>
    public Texture2D GetThumbImage(string url)
    {
        url = url.Trim(new char[] { '\n', '\r', ' ' }).Trim();
        if (!productimageArray.ContainsKey(url))
        {
            StartCoroutine(CreateProductLogo(url));
            return ProductImage;
        }
        if (productimageArray.ContainsKey(url.Trim()))
        {
            return productimageArray[url.Trim()];
        }
        return defaultLogo;

    }

    /// <summary>
    /// Sets inSprite's texture from the cache, downloading it first when the trimmed path is not
    /// cached. A null path, or a path still missing after the attempt, gets defaultLogo.
    /// </summary>
    public IEnumerator GetTProducthumbImage(string logoPath, tk2dSpriteFromTexture inSprite)
    {
        if (logoPath != null)
        {
            logoPath = logoPath.Trim(new char[] { '\n', '\r', ' ' }).Trim();
            if (!productimageArray.ContainsKey(logoPath))
            {

                logoPath = logoPath.Trim(new char[] { '\n', '\r', ' ' }).Trim();

                Texture2D texture = new Texture2D(195, 97);
                logoPath = logoPath.Replace(" ", "%20");
                UnityWebRequest www = UnityWebRequestTexture.GetTexture(logoPath.Trim());
                www.chunkedTransfer = false;
                yield return www.SendWebRequest();

                texture = ((DownloadHandlerTexture)www.downloadHandler).texture;
                inSprite.texture = texture;
                inSprite.ForceBuildWithTexture(texture);
                if (!productimageArray.ContainsKey(logoPath.Trim()))
                    productimageArray.Add(logoPath.Trim(), texture);
            }

            if (productimageArray.ContainsKey(logoPath.Trim()))
            {
                inSprite.texture = productimageArray[logoPath.Trim()];
                inSprite.ForceBuildWithTexture(productimageArray[logoPath.Trim()]);
            }
            else
            {
                inSprite.texture = defaultLogo;
                inSprite.ForceBuildWithTexture(defaultLogo);
            }
        }
        else
        {
            inSprite.texture = defaultLogo;
            inSprite.ForceBuildWithTexture(defaultLogo);
        }

    }

    /// <summary>
    /// Returns defaultLogo for a URL never requested or whose download failed. Otherwise it returns
    /// the cached texture, which during a download is the blank placeholder.
    /// </summary>
    public Texture2D GetManufacturerLogo(string url)
    {

        url = url.Trim(new char[] { '\n', '\r', ' ' });
        if (!manufacturerLogoArray.ContainsKey(url) || manufacturerLogoArray[url] == null)
        {
            return defaultLogo;
        }

        return manufacturerLogoArray[url.Trim()];

    }


    /// <summary>
    /// Serializers for the schedule list and for a single schedule's modules, built once per
    /// component.
    /// </summary>
    private XmlSerializer ScheduleSerializer = new XmlSerializer(typeof(weltaNor.ScheduleRoot));
    private XmlSerializer MainScheduleSerializer = new XmlSerializer(typeof(weltaNor.MainSchedule));

    /// <summary>
    /// Only read by LoadDefaultBundleShader, which walks it when it starts. Nothing here adds to
    /// it, so that walk finds nothing.
    /// </summary>
    List<AssetBundle> AllLoadedBundle = new List<AssetBundle>();
    /// <summary>
    /// These two lists line up by index: entry i of the products list is built with entry i of the
    /// placement lists. GetProducts appends to both.
    /// </summary>
    List<List<weltaNor.GenerateProductsNew>> ToCreateProductsList = new List<List<weltaNor.GenerateProductsNew>>();
    List<weltaNor.Product> TocreateProducts = new List<weltaNor.Product>();
    public List<Floor_New> CreatedFloors = new List<Floor_New>();
    public List<Texture2D> allOldWallTextures = new List<Texture2D>();

    /// <summary>
    /// Names of dependency bundles already recorded by GenerateObj or GenerateTexture. It only
    /// decides what goes into the temporary list; each dependency is still loaded every time.
    /// </summary>
    List<string> allBundleCreated = new List<string>();

    /// <summary>
    /// Rebuilds a saved design. generateList maps product id to its saved placements. Each
    /// catalogue product whose id appears is deserialized once, even if the XML lists it several
    /// times. Ids with no placements are skipped, and the scan stops once every key has been
    /// handled. All matched products are then built in order by GenerateProductBundle.
    /// </summary>
    public IEnumerator GetProducts(Dictionary<int, List<weltaNor.GenerateProductsNew>> generateList)
    {
        doc.RemoveAll();
        //Load xml into xml document for mathching IDs in multiple location
        doc.LoadXml(xml);

        List<int> processed = new List<int>();

        //Loop through each onwnly once for each products
        foreach (XmlNode item in doc.GetElementsByTagName("product"))
        {
            // A product element without a numeric id child makes int.Parse throw, which ends this
            // coroutine.
            int idEle = int.Parse(item["id"].InnerText);

            //The Product exists in product.xml and has existing id in list generateList
            if (generateList.ContainsKey(idEle) && !processed.Contains(idEle))
            {
                XmlRootAttribute xRoot = new XmlRootAttribute("product");
                XmlSerializer xs = new XmlSerializer(typeof(weltaNor.Product), xRoot);
                StringReader reader = new StringReader(item.OuterXml);

                weltaNor.Product product = (weltaNor.Product)xs.Deserialize(reader);
                processed.Add(idEle);

                if (generateList.ContainsKey(idEle) && generateList[idEle].Count > 0)
                {
                    ToCreateProductsList.Add(generateList[idEle]);

                    TocreateProducts.Add(product);
                }
            }

            if (processed.Count == generateList.Count)
                break;
        }

        yield return StartCoroutine(GenerateProductBundle(TocreateProducts, ToCreateProductsList));
    }//end Method
    /// <summary>
    /// Builds each product in turn, waiting for each one to finish. It then tells LoadScene that
    /// loading has ended and passes the collected wall textures to the info panel. Finally it saves
    /// any pending floor, room and ceiling lists into the line-drawing camera's saved lists.
    /// </summary>
    private IEnumerator GenerateProductBundle(List<weltaNor.Product> thisProduct, List<List<weltaNor.GenerateProductsNew>> GeneratProductDicts)
    {
        int i;
        for (i = 0; i < thisProduct.Count; i++)
        {
            yield return StartCoroutine(GenerateProductThumb(thisProduct[i], GeneratProductDicts[i]));
        }

        if (i == thisProduct.Count)
        {
            print("loading Complete");
            allProductsLoaded = true;
            gameObject.GetComponent<LoadScene>().CheckLoadComplete();
            gameObject.GetComponent<LoadScene>().EndLoad();
            gameObject.GetComponent<productInfopannel>().PopulateScrollList(allOldWallTextures);
        }

        if (mousePointer.guiCamera.GetComponent<LoadScene>().tempFloorList.Count > 0)
        {
            mousePointer.newGlobalCam.GetComponent<DrawLine76>().savedFloorList = mousePointer.guiCamera.GetComponent<SaveScene>().StoreFloorNew(mousePointer.guiCamera.GetComponent<LoadScene>().tempFloorList);
        }

        if (mousePointer.guiCamera.GetComponent<LoadScene>().tempRoomList.Count > 0)
        {
            mousePointer.newGlobalCam.GetComponent<DrawLine76>().saveRoomList = mousePointer.guiCamera.GetComponent<SaveScene>().SaveRoomsNew(mousePointer.guiCamera.GetComponent<LoadScene>().tempRoomList);
        }

        if (mousePointer.guiCamera.GetComponent<LoadScene>().tempCeilingList.Count > 0)
        {
            mousePointer.newGlobalCam.GetComponent<DrawLine76>().savedCeilingList = mousePointer.guiCamera.GetComponent<SaveScene>().StoreCeilingNew(mousePointer.guiCamera.GetComponent<LoadScene>().tempCeilingList);
        }
        yield return null;
    }



    private IEnumerator GenerateProductThumb(weltaNor.Product thisProduct, List<weltaNor.GenerateProductsNew> generateProductsList)
    {
        yield return StartCoroutine(GenerateCurrentObject(thisProduct, generateProductsList));
    }

    /// <summary>
    /// Makes one more copy of a placed product from an existing scene object and returns the new
    /// object. For an obj item, the 3D copy comes from lastCreated3dObjPair. For a sprite_image2d
    /// item, the new quad reuses the selected object's texture. For sprite_image_obj, both halves
    /// are copied and paired, and whichever is active is returned. Other item types, or a
    /// sprite_image_obj without sprite details, return null.
    /// </summary>
    public GameObject CreateDuplicateObject(weltaNor.Product thisProduct, weltaNor.GenerateProductsNew geProd, GameObject selectedGo)
    {
        GameObject duplicatedObj = null;

        switch (thisProduct.itemType.Trim())
        {
            case "obj":
                geProd.newProduct = thisProduct;
                StartCoroutine(CreateObj(geProd, geProd.imagePos, thisProduct, selectedGo));
                // CreateObj sets lastCreated3dObjPair before its first yield, so it holds the new
                // copy here.
                duplicatedObj = lastCreated3dObjPair;
                break;
            case "sprite_image2d":
                geProd.newProduct = thisProduct;
                Create2DImage(geProd, geProd.imagePos, thisProduct, selectedGo.GetComponent<Renderer>().material.mainTexture, true);
                duplicatedObj = lastCreated2dObjPair;
                break;
            case "sprite_image_obj":
                geProd.newProduct = thisProduct;
                StartCoroutine(CreateObj(geProd, geProd.imagePos, thisProduct, selectedGo));
                GameObject dup3dObj = lastCreated3dObjPair;
                //duplicate its sprite2dPairObject 
                if (geProd.sprite_details != null)
                {
                    Create2DImage(geProd.sprite_details, geProd.sprite_details.imagePos, thisProduct, selectedGo.GetComponent<dragSceneItems>().sprite2dPairObject.GetComponent<Renderer>().material.mainTexture, true);
                    GameObject dup2dObj = lastCreated2dObjPair;
                    AssignPairInfo();
                    // AssignPairInfo has already shown one half and hidden the other, depending on
                    // the grid camera, so this returns the half the user can see.
                    duplicatedObj = dup3dObj.activeSelf ? dup3dObj : dup2dObj;
                }
                break;
        }
        return duplicatedObj;
    }

    /// <summary>
    /// Picks the builder by itemType. Only the 2D sprite builder is not awaited, so
    /// GenerateProductBundle moves to the next product while its texture downloads. Unknown item
    /// types build nothing.
    /// </summary>
    private IEnumerator GenerateCurrentObject(weltaNor.Product newProduct, List<weltaNor.GenerateProductsNew> generateList)
    {
        switch (newProduct.itemType.Trim())
        {
            case "obj":
                yield return StartCoroutine(GenerateObj(generateList, newProduct));
                break;
            case "sprite_image2d":
                StartCoroutine(Generate2dSprite(generateList, newProduct));
                break;
            case "sprite_image_obj":
                yield return StartCoroutine(GenerateSpriteObjCombination(generateList, newProduct));
                break;
            case "texture":
                yield return StartCoroutine(GenerateTexture(generateList, newProduct));
                break;
        }
    }

    /// <summary>
    /// Builds items that have both a 3D model and a top-down 2D image. The OBJ is converted once,
    /// and the 2D texture is taken from the shared sprite cache or downloaded into it. For each
    /// placement a 3D copy and a 2D quad are made and linked by AssignPairInfo. The converted
    /// template is destroyed after all copies exist.
    /// </summary>
    private IEnumerator GenerateSpriteObjCombination(List<weltaNor.GenerateProductsNew> generateProd, weltaNor.Product thisProduct)
    {
        //Load Obj
        string objFileName = thisProduct.filePath.Trim(new char[] { '\n', '\r', ' ' }).Trim();
        createDragetitems createDragItemsScript = ActivateTools.staticObjCreater.GetComponent<createDragetitems>();
        string mtlFilePath = string.Empty;
        string texture1 = string.Empty;
        string texturePath = string.Empty;


        if (thisProduct.mtlfilePath != null)
        {
            mtlFilePath = thisProduct.mtlfilePath.Trim(new char[] { '\n', '\r', ' ' }).Trim();
            texture1 = thisProduct.defaultTextures[0].Trim(new char[] { '\n', '\r', ' ' }).Trim();
            // The texture folder is everything up to and including the last slash of the first
            // default texture. For example, .../tex/wood.jpg gives .../tex/.
            texturePath = texture1.Substring(0, texture1.LastIndexOf("/") + 1);
        }


        ObjReader.ObjData objData2 = null;
        objData2 = createDragItemsScript.ObjReaderOBjRef.CustomConvertFileAsync(objFileName, mtlFilePath, texturePath, ConfigStatics.ClientBuild, ConfigStatics.TestUsingDummyXML, createDragItemsScript.transparentMat, false);
        // Waits until the asynchronous conversion is done, as GenerateObj does.
        while (!objData2.isDone)
        {
            yield return null;
        }

        Texture2D texture = new Texture2D(800, 800);
        string img = thisProduct.item_2D.url.Trim(new char[] { '\n', '\r', ' ' }).Trim();

        if (createDragItemsScript.objSpritesCollection.ContainsKey(img))
        {
            texture = createDragItemsScript.objSpritesCollection[img];
        }
        else
        {
            UnityWebRequest www = UnityWebRequestTexture.GetTexture(img.Replace(" ", "%20"));
            www.chunkedTransfer = false;
            yield return www.SendWebRequest();

            texture = ((DownloadHandlerTexture)www.downloadHandler).texture;

            if (!createDragItemsScript.objSpritesCollection.ContainsKey(img))
            {
                createDragItemsScript.objSpritesCollection.Add(img, texture);
            }

        }

        foreach (weltaNor.GenerateProductsNew p in generateProd)
        {
            p.newProduct = thisProduct;
            // CreateObj is not awaited. It instantiates the template and sets lastCreated3dObjPair
            // before it first yields, so AssignPairInfo below gets this placement's 3D object, and
            // the template can be destroyed after the loop.
            StartCoroutine(CreateObj(p, p.imagePos, thisProduct, objData2.gameObjects[0]));

            if (p.sprite_details != null)
            {
                Create2DImage(p.sprite_details, p.sprite_details.imagePos, thisProduct, texture, false);
                AssignPairInfo();
            }
        }
        Destroy(objData2.gameObjects[0]);
    }


    /// <summary>
    /// Links the most recent 2D and 3D objects to each other. While the grid camera is on, the 2D
    /// quad shows and the 3D object and its wall masks are hidden; otherwise the 3D object shows.
    /// Both fields are then cleared, so each pair must be created in full before this is called.
    /// </summary>
    public void AssignPairInfo()
    {
        lastCreated2dObjPair.SetActive(true);

        lastCreated2dObjPair.GetComponent<dragSceneItems>().obj3dPairdObject = lastCreated3dObjPair;
        lastCreated3dObjPair.GetComponent<dragSceneItems>().sprite2dPairObject = lastCreated2dObjPair;

        //During loading if GridCamera enabled then hide obj#
        if (mousePointer.gridCam.enabled)
        {
            lastCreated3dObjPair.SetActive(false);
            if (lastCreated3dObjPair.GetComponent<WallSnapping>())
            {
                lastCreated3dObjPair.GetComponent<WallSnapping>().ShowHideMasks(false);
            }
            lastCreated2dObjPair.SetActive(true);
        }
        else
        {
            lastCreated3dObjPair.SetActive(true);
            lastCreated2dObjPair.SetActive(false);
        }

        lastCreated2dObjPair = null;
        lastCreated3dObjPair = null;
    }

    /// <summary>
    /// Gets the item's 2D texture from the shared sprite cache, or downloads it and adds it to the
    /// cache. Every placement of the product then gets a quad that uses that texture.
    /// </summary>
    private IEnumerator Generate2dSprite(List<weltaNor.GenerateProductsNew> generateProd, weltaNor.Product newProduct)
    {
        Texture2D texture = new Texture2D(800, 800);
        string img = newProduct.item_2D.url.Trim(new char[] { '\n', '\r', ' ' }).Trim();

        createDragetitems createDragItemsScript = ActivateTools.staticObjCreater.GetComponent<createDragetitems>();
        if (createDragItemsScript.objSpritesCollection.ContainsKey(img))
        {
            texture = createDragItemsScript.objSpritesCollection[img];
        }
        else
        {
            UnityWebRequest www = UnityWebRequestTexture.GetTexture(img.Replace(" ", "%20"));
            www.chunkedTransfer = false;
            yield return www.SendWebRequest();

            texture = ((DownloadHandlerTexture)www.downloadHandler).texture;
            createDragItemsScript.objSpritesCollection.Add(img, texture);
        }
        foreach (weltaNor.GenerateProductsNew p in generateProd)
        {
            p.newProduct = newProduct;
            Create2DImage(p, p.imagePos, newProduct, texture, false);
        }

    }


    //Util function
    private void SetDragScriptFromSavedValues(weltaNor.GenerateProductsNew geProd, ref GameObject spriteObj, bool isSprite, bool isFromDuplicate = false)
    {
        dragSceneItems t_dragSceneItems = spriteObj.GetComponent<dragSceneItems>();

        if (!isSprite)
        {
            spriteObj.transform.position = new Vector3(geProd.imagePos.x, spriteObj.transform.position.y, geProd.imagePos.z);
        }
        spriteObj.transform.localEulerAngles = geProd.rotation;
        spriteObj.transform.localScale = geProd.scale;


        t_dragSceneItems.pitemHeight = geProd.itemHeightVal;
        t_dragSceneItems.drppitemHeight = geProd.itemHeightFrac;

        t_dragSceneItems.pitemLength = geProd.itemLengthVal;
        t_dragSceneItems.drppitemLength = geProd.itemLengthFrac;

        t_dragSceneItems.pitemWidth = geProd.itemWidthVal;
        t_dragSceneItems.drppitemWidth = geProd.itemWidthFrac;

        t_dragSceneItems.pitemAbvFloor = geProd.itemAboveFloorVal;
        t_dragSceneItems.drpAboveFloor = geProd.itemAboveFloorFrac;

        t_dragSceneItems.ifpadLocked = geProd.ifpadLocked;
        t_dragSceneItems.ifProductLocked = geProd.ifProductLocked;
        t_dragSceneItems.ifProductXFlipped = geProd.ifProductXFlipped;
        t_dragSceneItems.ifProductZFlipped = geProd.ifProductZFlipped;

        t_dragSceneItems.applyDefaultTetureOnce = false;
        t_dragSceneItems.canBedragged = geProd.canBedragged;
        t_dragSceneItems.iflockWarningShowdOnce = geProd.iflockWarningShowdOnce;
        t_dragSceneItems.measureUnit = geProd.measureUnit;

        t_dragSceneItems.savedTickArrayPos = geProd.savedTickArrayPos;
        t_dragSceneItems.savedTickBoolList = geProd.savedTickBoolList;
        t_dragSceneItems.ifRotated = geProd.ifRotated;

        foreach (KeyValuePair<string, string> kvp in geProd.selectedTextureList)
        {
            for (int i = 0; i < geProd.newProduct.prodMaterials.Count; i++)
            {
                weltaNor.ProductMaterial material = geProd.newProduct.prodMaterials[i];

                if (material.partid == kvp.Key)
                {
                    foreach (weltaNor.ProductTextureUrl texture in material.prodTextureUrls)
                    {
                        if (texture.materialId == kvp.Value)
                        {
                            t_dragSceneItems.selectedTextureList.Add(material, texture);
                            StartCoroutine(getTextureForMat(texture, t_dragSceneItems.gameObject));
                            break;
                        }
                    }
                    break;
                }
            }
        }

        t_dragSceneItems.ifProductFlipped = geProd.ifProductFlipped;
        t_dragSceneItems.shouldMove = geProd.shouldMove;
        t_dragSceneItems.thisProduct = geProd.newProduct;
        t_dragSceneItems.isSprite = isSprite;
    }

    //This function is for applying selected texture to selectedGO already created materials
    public IEnumerator getTextureForMat(weltaNor.ProductTextureUrl textureDetails, GameObject selectedGo)
    {
        string title = textureDetails.textureurl;
        Texture2D texture = new Texture2D(100, 100);
        string path = title.Trim(new char[] { '\n', '\r', ' ' }).Trim();
        path = path.Replace(" ", "%20");
        UnityWebRequest www = UnityWebRequestTexture.GetTexture(path.Trim());
        www.chunkedTransfer = false;
        yield return www.SendWebRequest();
        path = path.Replace("%20", " ");
        // Strips the folder and the extension from the URL, so .../oak_board.jpg gives oak_board,
        // which becomes the texture's name.
        string fileNAme1 = path.Substring(path.LastIndexOf("/") + 1);
        int indexOfDot = fileNAme1.LastIndexOf(".");
        string removeExtOfDot = fileNAme1.Substring(indexOfDot);
        int substrLenafterdot = removeExtOfDot.Length;
        int length = fileNAme1.Length;
        string fileName = fileNAme1.Substring(0, length - substrLenafterdot);
        texture.name = fileName;
        texture.Resize(100, 100);
        texture = ((DownloadHandlerTexture)www.downloadHandler).texture;
        foreach (Material mat in selectedGo.GetComponent<Renderer>().materials)
        {
            int substrLenafterdot1 = mat.name.Substring(mat.name.LastIndexOf("(")).Length;
            int length1 = mat.name.Length;
            string fileName1 = mat.name.Substring(0, length1 - substrLenafterdot1).Trim();

            if (title.Contains(fileName1))
            {
                selectedGo.GetComponent<dragSceneItems>().materialTextureList[mat] = title;
                mat.SetTexture("_MainTex", texture);
            }
        }

    }

    /// <summary>
    /// Creates a floor-level quad for a 2D product. It sets the quad's size from item_2D, its
    /// shader and its drag and collision components, and registers it as lastCreated2dObjPair. When
    /// a product is given, it then applies the saved placement values and attaches the quad to its
    /// room, ceiling or wall.
    /// </summary>
    public void Create2DImage(weltaNor.GenerateProductsNew geProd, Vector3 imagePos, weltaNor.Product thisProduct, Texture spriteTexture, bool isFromDuplicate = false)
    {
        createDragetitems createDragItemsScript = ActivateTools.staticObjCreater.GetComponent<createDragetitems>();

        GameObject spriteObj = GameObject.CreatePrimitive(PrimitiveType.Quad);
        spriteObj.name = "2dItem";

        SetSpriteTransform(ref spriteObj, geProd.rotation, imagePos, thisProduct.item_2D);
        spriteObj.GetComponent<Renderer>().material.shader = createDragItemsScript.customDiffuse;
        AddRemoveSpriteComponents(ref spriteObj, thisProduct, createDragItemsScript);

        createDragItemsScript.createdObjList.Add(spriteObj);

        lastCreated2dObjPair = spriteObj;

        if (thisProduct != null)
        {
            SetDragSceneItemsScript(ref spriteObj, thisProduct, createDragItemsScript, false);

            spriteObj.GetComponent<Renderer>().material.mainTexture = spriteTexture;

            geProd.newProduct = thisProduct;
            SetDragScriptFromSavedValues(geProd, ref spriteObj, true, isFromDuplicate);

            AllocateObjToParent(geProd, ref spriteObj);
        }

    }

    /// <summary>
    /// With no wall face, only the wall mask is set at the item's position. Otherwise the product
    /// is added to that wall and remembered as the item's last side wall.
    /// </summary>
    private void SetWallObjectValues(weltaNor.GenerateProductsNew generateProd, ref GameObject itemCreated, Transform wallFace)
    {
        Wall_New wallScript = generateProd.newGO.GetComponent<Wall_New>();
        if (wallFace == null)
        {
            itemCreated.GetComponent<WallSnapping>().SetMask(itemCreated.transform.position);
        }
        else
        {
            wallFace.GetComponent<Wall_New>().AddProduct(generateProd.newProduct, itemCreated, 0);
            itemCreated.GetComponent<WallSnapping>().lastSideWall = wallFace;
        }
    }
    #region Utils(for Obj and Sprite)

    //Neccessary Util Functions that are common in both obj and sprite
    private void AllocateObjToParent(weltaNor.GenerateProductsNew generateProd, ref GameObject itemCreated)
    {
        switch (generateProd.layer)
        {
            case "Room":
                generateProd.myRoom.AddProduct(generateProd.newProduct, itemCreated);

                itemCreated.GetComponent<dragSceneItems>().productInRoom_new = generateProd.myRoom;
                break;
            case "Ceiling":
                generateProd.myRoom.myCeiling.GetComponent<Ceiling_New>().AddProduct(generateProd.newProduct, itemCreated);
                break;
            case "WallCenterLine":
                SetWallObjectValues(generateProd, ref itemCreated, null);
                break;
            case "WallFrontCube":
                SetWallObjectValues(generateProd, ref itemCreated, generateProd.newGO.GetComponent<Wall_New>().transform);
                break;
            case "WallBackCube":
                SetWallObjectValues(generateProd, ref itemCreated, generateProd.newGO.GetComponent<Wall_New>().transform);
                break;
            case "WallFrontTexture":
                print("wallTextureessss");
                SetWallObjectValues(generateProd, ref itemCreated, generateProd.newGO.GetComponent<Wall_New>().transform);
                break;
            case "WallBackTexture":
                SetWallObjectValues(generateProd, ref itemCreated, generateProd.newGO.GetComponent<Wall>().backTexture);
                break;
            case "Outer":
                break;
        }
        ProductsLoadedCnt++;
        gameObject.GetComponent<LoadScene>().CheckLoadComplete();
    }

    private void SetSpritePosition(ref GameObject spriteObj, Vector3 itemPos)
    {
        // Puts the quad on the floor plane plus the product offset, with x and z from the saved
        // position. Any saved height is ignored here.
        spriteObj.transform.position = new Vector3(itemPos.x, ConfigStatics.FLOOR_POSITION + ConfigStatics.FLOOR_PRODUCT_OFFSET, itemPos.z);
    }

    /// <summary>
    /// Converts the 2D footprint to scene scale at 4 units per metre. For imperial sizes, val plus
    /// fraction is in inches: width 24 with fraction 0.5 is 24.5 * 0.0254 = 0.6223 m, which gives
    /// scale 2.4892. The other branch divides val by 1000 before applying the same factor of 4.
    /// </summary>
    private void SetSpriteScale(ref GameObject spriteObj, weltaNor.Item2D item)
    {
        Vector3 scale = spriteObj.transform.localScale;
        /*if BaseSize.measure_unit is in imperial (feet and inches )
               convert - to meters then * 4 ( as unity conventionally kept scale 1 to 4 m for any object)*/
        if (item.measurement_unit == "imperial")
        {
            Vector2 dim;
            dim.x = (item.width.val + item.width.fraction) * 0.0254f;

            dim.y = (item.length.val + item.length.fraction) * 0.0254f;
            scale.x = dim.x * 4f;
            scale.y = dim.y * 4f;
        }
        else
        {
            scale.x = (item.width.val / 1000) * 4f;
            scale.y = (item.length.val / 1000) * 4f;
        }
        spriteObj.transform.localScale = scale;
    }

    private void SetSpriteRotation(ref GameObject spriteObj, Vector3 itemRotation)
    {
        spriteObj.transform.localEulerAngles = new Vector3(itemRotation.x, itemRotation.y, itemRotation.z);

    }

    private void SetSpriteTransform(ref GameObject spriteObj, Vector3 itemRotation, Vector3 itemPos, weltaNor.Item2D item)
    {
        SetSpritePosition(ref spriteObj, itemPos);
        SetSpriteScale(ref spriteObj, item);
        SetSpriteRotation(ref spriteObj, itemRotation);
    }

    /// <summary>
    /// Swaps the quad's mesh collider for a box collider 8 units deep. It adds the drag,
    /// level-editor and render-queue components, using queue 4000. Products whose snapto contains
    /// "wall" also get WallSnapping. The bounding box starts disabled until the item is selected.
    /// </summary>
    private void AddRemoveSpriteComponents(ref GameObject spriteObj, weltaNor.Product thisProduct, createDragetitems createDragItemsScript)
    {
        if (spriteObj.GetComponent<MeshCollider>() != null)
            Destroy(spriteObj.GetComponent<MeshCollider>());

        spriteObj.AddComponent<dragSceneItems>();
        spriteObj.AddComponent<BoxCollider>();
        spriteObj.GetComponent<dragSceneItems>().snapTo = thisProduct.snapto;
        spriteObj.GetComponent<dragSceneItems>().thisProduct = thisProduct;
        spriteObj.GetComponent<BoxCollider>().size = new Vector3(spriteObj.GetComponent<BoxCollider>().size.x, spriteObj.GetComponent<BoxCollider>().size.y, 8);
        spriteObj.gameObject.AddComponent<LE_Object>();
        spriteObj.AddComponent<SetRenderQueue>().UpdateQue(4000);
        spriteObj.GetComponent<SetRenderQueue>().queue = 4000;
        if (thisProduct.snapto.ToLower().Contains("wall"))
        {
            spriteObj.AddComponent<WallSnapping>();
            spriteObj.GetComponent<WallSnapping>().thisProduct = thisProduct;
            spriteObj.GetComponent<WallSnapping>().Initialize();
        }

        boundingBox t_boundingObj = spriteObj.AddComponent<boundingBox>();
        t_boundingObj.lineMaterial = createDragItemsScript.boundingLineMat;
        t_boundingObj.enabled = false;



    }

    /// <summary>
    /// Numbers the item and loads the product's settings into its drag script, including the saved
    /// height above the floor when the product has one. It lifts the item to the floor offset plus
    /// that height. For sprite_image_obj items it hides the 2D half and shows the 3D half, which
    /// AssignPairInfo may change afterwards.
    /// </summary>
    private void SetDragSceneItemsScript(ref GameObject newObj, weltaNor.Product thisProduct, createDragetitems createDragItemsScript, bool isObj)
    {

        dragSceneItems dragsceneScript = newObj.GetComponent<dragSceneItems>();

        dragsceneScript.myNumber = createDragItemsScript.CreateProductNumber(newObj);

        dragsceneScript.SetDragSceneScript(thisProduct);

        newObj.layer = 14;
        if (thisProduct.product_height != null)
        {
            dragsceneScript.pitemAbvFloor = thisProduct.product_height.val;
            dragsceneScript.itemAbovefloorUnit = thisProduct.product_height.format;
            if (thisProduct.product_height.fraction != null)
                dragsceneScript.drppitemAbvFloor = float.Parse(thisProduct.product_height.fraction);
        }
        newObj.transform.position = new Vector3(newObj.transform.position.x, newObj.transform.position.y, newObj.transform.position.z);
        dragsceneScript.ResetYPosIn2D();

        float offsetUpFloor = ConfigStatics.FLOOR_POSITION + ConfigStatics.FLOOR_PRODUCT_OFFSET + mousePointer.guiCamera.GetComponent<productInfopannel>().UpdateAbvFloorPosofSelectedObj(dragsceneScript.pitemAbvFloor, dragsceneScript.drppitemAbvFloor, dragsceneScript);

        dragsceneScript.transform.position = new Vector3(dragsceneScript.transform.position.x, offsetUpFloor, dragsceneScript.transform.position.z);

        if (thisProduct.item_2D != null)
        {
            dragsceneScript.doorGizmoType = "none";
        }
        else
        {
            dragsceneScript.doorGizmoType = "none";
        }
        if (thisProduct.itemType == "sprite_image_obj" && !isObj)
        {
            newObj.SetActive(false);
        }
        else if (thisProduct.itemType == "sprite_image_obj" && isObj)
        {
            newObj.SetActive(true);
        }
    }
    #endregion

    #region Functions for applying Textures
    /// <summary>
    /// Loads every direct dependency of the product's bundle from GlobalManifest, one after
    /// another. It then loads the product's own bundle and applies the material named by
    /// product_bundleId to each placement. GlobalManifest must already be loaded, or
    /// GetDirectDependencies fails.
    /// </summary>
    private IEnumerator GenerateTexture(List<weltaNor.GenerateProductsNew> lstGenerateProd, weltaNor.Product newProduct)
    {
        print("==Generate Textures==");
        string thumbFile = newProduct.thumbnailPath.Trim(new char[] { '\n', '\r', ' ' }).Trim();
        string textureFileName = newProduct.decorate_texture_path.Trim(new char[] { '\n', '\r', ' ' }).Trim();
        Texture2D thumb = null;
        Texture2D texture = null;
        Material inMaterial = null;
        List<string> allBundleToCreate = new List<string>();
        string tempStr = newProduct.asset_bundle_name;
        string[] dependedBundles = GlobalManifest.GetDirectDependencies(newProduct.asset_bundle_name);
        if (dependedBundles.Length > 0)
        {
            allBundleToCreate = new List<string>();
            tempStr = newProduct.assetTextureBundle;
            string[] ftInch = tempStr.Trim().Split(',');

            foreach (string str in dependedBundles)
            {
                if (!allBundleCreated.Contains(str))
                {
                    allBundleToCreate.Add(str);
                    allBundleCreated.Add(str);
                }
                yield return StartCoroutine(LoadDefaultBundleShader(str, string.Empty, false, null));
            }

            allBundleToCreate.Clear();
        }

        yield return StartCoroutine(LoadDefaultBundleShader(newProduct.asset_bundle_name, string.Empty, true, newProduct, lstGenerateProd));
    }

    /// <summary>
    /// Puts the material on the placement's floor, ceiling or wall face, chosen by layer. Wall
    /// placements held by OldObjectsHolder also add the texture argument to allOldWallTextures; it
    /// is null when called from LoadDefaultBundleShader. Every call counts toward
    /// ProductsLoadedCnt, whatever the layer.
    /// </summary>
    private void ApplyTexture(weltaNor.GenerateProductsNew generateProd, Texture texture = null, Material inMat = null)
    {
        print("==Applying Texture= =");
        switch (generateProd.layer)
        {
            case "Floor":
                print("Applying Floor Mat  " + inMat.name);
                StartCoroutine(generateProd.newGO.GetComponent<Floor_New>().getThumLogoOnLoad(inMat, null, generateProd.newProduct));
                break;
            case "Ceiling":
                generateProd.newGO.GetComponent<Ceiling_New>().SetCeilingTexture(inMat, generateProd.newProduct);
                break;
            case "WallBack":
                print("Applying wall back Texture " + inMat.name);
                print(generateProd.faceIndex);
                generateProd.newGO.GetComponent<Wall_New>().SetWallTexture(inMat, generateProd.newProduct, generateProd.faceIndex);

                if (generateProd.newGO.name == "OldObjectsHolder")
                {
                    print("Adding Thumbnail List Back ");
                    allOldWallTextures.Add(texture as Texture2D);
                }
                break;
            case "WallFront":
                print("Applying wall back Texture ");
                if (generateProd.newGO.name == "OldObjectsHolder")
                {
                    print("Adding Thumbnail List Front");
                    allOldWallTextures.Add(texture as Texture2D);
                }
                break;
        }
        ProductsLoadedCnt++;
        gameObject.GetComponent<LoadScene>().CheckLoadComplete();
    }
    #endregion

    //Functions for applying Mesh and Textures
    #region functions for applying Mesh
    private IEnumerator GenerateObj(List<weltaNor.GenerateProductsNew> generateProd, weltaNor.Product thisProduct)
    {
        string objFileName = thisProduct.filePath.Trim(new char[] { '\n', '\r', ' ' }).Trim();
        createDragetitems createDragItemsScript = ActivateTools.staticObjCreater.GetComponent<createDragetitems>();
        #region for checking bundlelevels 
        if (thisProduct.product_bundleId != null && thisProduct.product_bundleId != "0")
        {
            string[] dependedBundles = GlobalManifest.GetDirectDependencies(thisProduct.asset_bundle_name);
            if (dependedBundles.Length > 0)
            {
                List<string> allBundleToCreate = new List<string>();
                string tempStr = thisProduct.assetTextureBundle;
                string[] ftInch = tempStr.Trim().Split(',');

                foreach (string str in dependedBundles)
                {
                    if (!allBundleCreated.Contains(str))
                    {
                        allBundleToCreate.Add(str);
                        allBundleCreated.Add(str);
                    }
                    yield return StartCoroutine(LoadDefaultBundleShader(str, string.Empty, false, null));


                }

                allBundleToCreate.Clear();
            }
            string url = thisProduct.bundleLink;
            string dummyUrl = ConfigStatics.serverIP + "media/product/asset_bundles/***folder***/";

            string PlatType = "windows_store";
            if (Application.platform == RuntimePlatform.WindowsPlayer ||
              Application.platform == RuntimePlatform.OSXPlayer ||
              Application.platform == RuntimePlatform.OSXEditor ||
              Application.platform == RuntimePlatform.WindowsEditor)
            {
                PlatType = "pc";
            }
            else if (Application.platform == RuntimePlatform.WSAPlayerX64 ||
                Application.platform == RuntimePlatform.WSAPlayerX86)
            {
                PlatType = "windows_store";
            }
            else if (Application.platform == RuntimePlatform.WebGLPlayer)
            {
                url = ConfigStatics.serverIP + "media/player/Raw/asset_bundles/***folder***/";
                PlatType = "webgl";

            }
            // Whatever the platform, the final URL is built from the server's product
            // asset_bundles folder with the platform name and the bundle name. For example, a
            // WebGL player gets .../media/product/asset_bundles/webgl/name.
            dummyUrl = dummyUrl.Replace("***folder***", PlatType);
            url = dummyUrl + thisProduct.asset_bundle_name;

            Debug.Log("obj Bundle url " + url);

            int version = 0;

            AssetBundle bundle = AssetBundleManager.getAssetBundle(url, version);
            if (!bundle)
            {
                yield return StartCoroutine(AssetBundleManager.downloadAssetBundle(url, version, thisProduct.asset_bundle_name));
                bundle = AssetBundleManager.getAssetBundle(url, version);
            }


            //import
            AssetBundle assetBundle;

            assetBundle = bundle;

            // load bundle itself
            AssetBundleRequest request = assetBundle.LoadAssetAsync(thisProduct.product_bundleId, typeof(GameObject));
            yield return request;

            GameObject obj = request.asset as GameObject;

            foreach (weltaNor.GenerateProductsNew p in generateProd)
            {
                p.newProduct = thisProduct;
                yield return StartCoroutine(CreateObj(p, p.imagePos, thisProduct, obj));
            }

        }
        else
        {

            string mtlFilePath = string.Empty;
            string texture1 = string.Empty;
            string texturePath = string.Empty;


            if (thisProduct.mtlfilePath != null)
            {
                mtlFilePath = thisProduct.mtlfilePath.Trim(new char[] { '\n', '\r', ' ' }).Trim();
                texture1 = thisProduct.defaultTextures[0].Trim(new char[] { '\n', '\r', ' ' }).Trim();
                texturePath = texture1.Substring(0, texture1.LastIndexOf("/") + 1);
            }


            ObjReader.ObjData objData2 = null;
            objData2 = createDragItemsScript.ObjReaderOBjRef.CustomConvertFileAsync(objFileName, mtlFilePath, texturePath, ConfigStatics.ClientBuild, ConfigStatics.TestUsingDummyXML, createDragItemsScript.transparentMat, false);
            while (!objData2.isDone)
            {
                yield return null;
            }

            foreach (weltaNor.GenerateProductsNew p in generateProd)
            {
                p.newProduct = thisProduct;
                // Saved positions below zero are raised to y 0. CreateObj then sets the real
                // height from the floor offset anyway.
                if (p.imagePos.y < 0)
                {
                    p.imagePos = new Vector3(p.imagePos.x, 0, p.imagePos.z);
                }
                yield return StartCoroutine(CreateObj(p, p.imagePos, thisProduct, objData2.gameObjects[0]));
            }
        #endregion
            Destroy(objData2.gameObjects[0]);
        }
    }

    private void AddRemoveObjComponents(ref GameObject obj)
    {
        if (obj.GetComponent<MeshCollider>() != null)
            Destroy(obj.GetComponent<MeshCollider>());
    }

    /// <summary>
    /// Creates one 3D placement from a template. It copies the template, swaps in a box collider,
    /// and for items with texture bundles replaces shaders with the standard or standard specular
    /// shader. It places the copy on the floor and adds the drag and wall-snapping components.
    /// Finally it applies the saved values, attaches the object to its parent and sets its final
    /// height above the floor.
    /// </summary>
    public IEnumerator CreateObj(weltaNor.GenerateProductsNew geProd, Vector3 imagePos, weltaNor.Product thisProduct, GameObject itemObj)
    {
        //Load OBJ file
        GameObject itemCreated = Instantiate(itemObj);
        AddRemoveObjComponents(ref itemCreated);

        createDragetitems createDragItemsScript = ActivateTools.staticObjCreater.GetComponent<createDragetitems>();
        if (thisProduct.assetTextureBundle != string.Empty && thisProduct.assetTextureBundle != null)
        {
            createDragItemsScript.UpdateMesh(itemCreated);
            Material[] tMat = itemCreated.GetComponent<Renderer>().materials;

            foreach (Material mm in tMat)
            {
                // Any material whose shader name contains "specular", in any case, gets the
                // specular standard shader; all the rest get the plain standard shader.
                if (mm.shader.name.ToLower().Contains("specular"))
                {
                    mm.shader = createDragItemsScript.standardSpecularShader;

                }
                else
                {
                    mm.shader = createDragItemsScript.standardShader;
                }
            }
        }
        createDragItemsScript.createdObjList.Add(itemCreated);

        Vector3 itemPos = imagePos;
        itemCreated.transform.position = new Vector3(itemPos.x, ConfigStatics.FLOOR_POSITION + ConfigStatics.FLOOR_PRODUCT_OFFSET, itemPos.z);

        if (itemCreated.GetComponent<dragSceneItems>() == null)
            itemCreated.AddComponent<dragSceneItems>();
        if (itemCreated.GetComponent<LE_Object>() == null)
            itemCreated.AddComponent<LE_Object>();
        if (itemCreated.GetComponent<BoxCollider>() == null)
            itemCreated.AddComponent<BoxCollider>();

        itemCreated.GetComponent<dragSceneItems>().snapTo = thisProduct.snapto;
        if (thisProduct.snapto.ToLower().Contains("wall"))
        {
            if (itemCreated.GetComponent<WallSnapping>() == null)
                itemCreated.AddComponent<WallSnapping>();
            itemCreated.GetComponent<WallSnapping>().thisProduct = thisProduct;
            itemCreated.GetComponent<WallSnapping>().Initialize();
            //These commads are just to set mask boxes inside itself..as Unity originates in the world space.
            itemCreated.GetComponent<WallSnapping>().OnMouseDownFunction();
            itemCreated.GetComponent<WallSnapping>().OnMouseDragFunction(itemCreated.GetComponent<WallSnapping>().transform.position);
            itemCreated.GetComponent<WallSnapping>().OnMouseUpFunction();
        }



        #region Set Object dimensions based on values read in xml

        dragSceneItems dragsceneScript = itemCreated.GetComponent<dragSceneItems>();
        // Works out the actual width, depth and height from the base and override sizes. The
        // results are not used further in this method.
        float itenActualWidth = dragsceneScript.updateScaleOfSelectedObj(dragsceneScript.base_size.width, dragsceneScript.override_size.width);
        float itenActualDepth = dragsceneScript.updateScaleOfSelectedObj(dragsceneScript.base_size.length, dragsceneScript.override_size.length);
        float itenActualHeight = dragsceneScript.updateScaleOfSelectedObj(dragsceneScript.base_size.height, dragsceneScript.override_size.height);
        #endregion

        itemCreated.layer = 14;
        if (itemCreated.GetComponent<boundingBox>() == null)
        {
            boundingBox t_boundingObj = itemCreated.AddComponent<boundingBox>();
            t_boundingObj.lineMaterial = createDragItemsScript.boundingLineMat;
            t_boundingObj.enabled = false;
        }

        if (thisProduct != null)
        {
            SetDragSceneItemsScript(ref itemCreated, thisProduct, createDragItemsScript, true);

            geProd.newProduct = thisProduct;
            SetDragScriptFromSavedValues(geProd, ref itemCreated, false);
            // Set before the wall mask is awaited, so callers that read it right after starting
            // CreateObj (a duplicate, a sprite pairing) get this object.
            lastCreated3dObjPair = itemCreated;
            if (thisProduct.snapto == "wall_centre_line")
            {
                // Centre-line wall items wait for their mask object before being attached, so the
                // wall receives an item that already has its mask.
                yield return StartCoroutine(createDragItemsScript.createMaskObj(itemCreated));
            }

            AllocateObjToParent(geProd, ref itemCreated);
            // Sets the height last, after attaching, so the final y is the floor offset plus the
            // above-floor value from the saved placement.
            float offsetUpFloor = ConfigStatics.FLOOR_POSITION + ConfigStatics.FLOOR_PRODUCT_OFFSET + mousePointer.guiCamera.GetComponent<productInfopannel>().UpdateAbvFloorPosofSelectedObj(dragsceneScript.pitemAbvFloor, dragsceneScript.drppitemAbvFloor, dragsceneScript);

            dragsceneScript.transform.position = new Vector3(dragsceneScript.transform.position.x, offsetUpFloor, dragsceneScript.transform.position.z);
        }
    }
    #endregion
}
