using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.Networking;
using System.Xml;
using System.Xml.Serialization;

/// <summary>
/// product xml parser.
/// This is the main Class for parsing productxml.
/// this class has a nujber of functions.
/// </summary>
public class productXmlParserBackup : MonoBehaviour
{
    //initiallizing all the fields.

    /// <summary>
    /// The product xml link.PRODUCT DETAILS ARE R BEING PARSED FROM THERE
    /// </summary>
    public  string productXmlLink;

    /// <summary>
    /// The MAX BUTTON length
    /// </summary>
    public const int MAX_BUTTON_LENGTH = 30;

    /// <summary>
    /// The MAX PARENT TITLE length
    /// </summary>
    public const int MAX_PARENT_TITLE_LENGTH = 19;
    /// <summary>
    /// The product button prefab for holding textmesh prefab and tk2dspritefromtexture
    /// </summary>
    public tk2dUIItem ProductButtonPrefab;

    /// <summary>
    /// The button label.
    /// </summary>
    public tk2dTextMesh buttonLabel;

    /// <summary>
    /// The button position helper. this is used as a reference point for button
    /// </summary>
    public tk2dUIItem ButtonPositionHelper;

    /// <summary>
    /// The text position helper. this is used as a reference point for button title textmesh
    /// </summary>
    public TextMesh TextPositionHelper;

    /// <summary>
    /// The horizontal product button scroll tk2d area.
    /// </summary>
    public tk2dUIScrollableArea menuScrollArea;

    /// <summary>
    /// The menu scroll bar.
    /// </summary>
    public tk2dUIScrollbar menuScrollBar;

    /// <summary>
    /// The scroll thumb sprite.
    /// </summary>
    public tk2dClippedSprite scrollThumbSprite;

    /// <summary>
    /// The saved content length.
    /// </summary>
    private float savedContentLength;

    /// <summary>
    /// The title bar.REFERNCE TO TITLE OIN THE UI PANEL
    /// </summary>
    public TextMesh titleBar;

    /// <summary>
    /// The product title mesh.
    /// </summary>
    public TextMesh ProductTitleMesh;

    /// <summary>
    /// The sprite clone.
    /// </summary>
    public tk2dSpriteFromTexture spriteClone;


    /// <summary>
    /// The scroll content.
    /// </summary>
    public GameObject scrollContent;

    /// <summary>
    /// The thumb obj.
    /// </summary>
    public GameObject thumbObj;

    /// <summary>
    /// The thumb parent.
    /// </summary>
    public GameObject ThumbParent;

    /// <summary>
    /// The button place world.
    /// </summary>
    private Vector3 buttonPlaceWorld;

    /// <summary>
    /// The text mesh place world.
    /// </summary>
    private Vector3 TextMeshPlaceWorld;

    /// <summary>
    /// The current parent.
    /// </summary>
    public static object currentParent = null;

    /// <summary>
    /// The type of the current parent.
    /// </summary>
    public static Type currentParentType = null;

    /// <summary>
    /// The current button.MOST RECENT PRESSED BUTTON 
    /// </summary>
    public sendmessageMain currentButton;

    /// <summary>
    /// The last button.PREVIOUSLY PRESSED BUTTON
    /// </summary>
    public sendmessageMain lastButton;

    /// <summary>
    /// The left clipped sprite helper reference.
    /// </summary>
    public tk2dSpriteFromTexture LeftClippedSpriteHlp;

    /// <summary>
    /// The right clipped sprite helper reference.
    /// </summary>
    public tk2dSpriteFromTexture RightClippedSpriteHlp;

    /// <summary>
    /// The middle clipped sprite helper reference.
    /// </summary>
    public tk2dSpriteFromTexture MiddleClippedSpriteHlp;

    /// <summary>
    /// The default image.used when no image is found for the product or supplier.
    /// </summary>
    public Texture2D defaultLogo;
    /// <summary>
    /// The parent count.
    /// </summary>
    static int parentCnt = 0;

    /// <summary>
    /// The into.NO K NOW WHAT IS THIS
    /// </summary>
    private int into = 0;

    /// <summary>
    /// The i xml.this holds the whole xml file.NOT SURE
    /// </summary>
    private weltaNor.selvitoXML iXML;

    /// <summary>
    /// The product images link array:USED FOR HOLDING IMAGES OF PRODUCTS TO AVIOD LOADING MULTIPLE.
    /// </summary>
    private Dictionary<string, Texture2D> productimageArray = null;

    /// <summary>
    /// The manufacturer logo array:USED FOR HOLDING MANUFACTURER LOGOS SO AS TO AVIOD LOADING MULTIPLE.
    /// </summary>
    public Dictionary<string, Texture2D> manufacturerLogoArray = null;

    /// <summary>
    /// my own reference
    /// </summary>
    public GameObject thisObj;

    /// <summary>
    /// The product info object.
    /// </summary>
    public GameObject productInfoObj;

    /// <summary>
    /// The product image sprite.to update PRICE inside product info panel
    /// </summary>
    public tk2dSpriteFromTexture productImageSprite;

    /// <summary>
    /// The product title.to display Product title in the product info
    /// </summary>
    public TextMesh productTitle;

    /// <summary>
    /// The product description.to display Product description in the product info
    /// </summary>
    public TextMesh productDescription;

    /// <summary>
    /// The product daimensions.to display Product dimensions in the product info
    /// </summary>
    public TextMesh productDaimensions;

    /// <summary>
    /// The product info popuphelper.for positioning the product info POPup>
    /// </summary>
    public GameObject productInfoPopuphelper;

    /// <summary>
    /// The empty prefab with mesh renderer.
    /// </summary>
    public GameObject emptyPrefabWithMeshRenderer;

    /// <summary>
    /// The search text field.
    /// </summary>
    public tk2dUITextInput1 searchTextField;

    /// <summary>
    /// The back button.
    /// </summary>
    public GameObject backButton;

    /// <summary>
    /// The create default script.
    /// </summary>
    public createDragetitems createDefaultScript;

    /// <summary>
    /// The parent list.
    /// </summary>
    public ArrayList parentList = new ArrayList();

    /// <summary>
    /// The object.
    /// </summary>
    public ArrayList obj = new ArrayList();

    /// <summary>
    /// The selvito xml product lists.
    /// </summary>
    public List<weltaNor.Product> xmlAllProducts = new List<weltaNor.Product>();

    /// <summary>
    /// The xml favourite products.
    /// </summary>
    public Dictionary<int, weltaNor.Product> xmlFavouriteProducts = new Dictionary<int, weltaNor.Product>();

    /// <summary>
    /// The extra buttons.
    /// </summary>
    private string[] ExtraButtons = { "Related Products", "Basic Search", "Favourite" };

    /// <summary>
    /// The image sprite array.stores each texture for each product in the scroll
    /// </summary>
    private ArrayList imageSpriteArray = new ArrayList();

    /// <summary>
    /// The load textures.holds loaded textures, as opposed to productimageArray, productimageArray holds images as well as manufacturer logos
    /// </summary>
    private Dictionary<string, Texture2D> loadTextures = new Dictionary<string, Texture2D>();

    // Use this for initialization
    /// <summary>
    /// Start this instance.
    /// set the url for link
    /// </summary>
    void Start()
    {
        TextMeshPlaceWorld = TextPositionHelper.transform.position;

        TextPositionHelper.gameObject.SetActive(false);

        ProductTitleMesh.gameObject.SetActive(true);

        //Reads XML from studio and sets the URL
        if (ConfigStatics.ClientBuild)
        {
            productXmlLink = ConfigStatics.url[ConfigStatics.apiLink] + "index";
        }
        else if (ConfigStatics.TestUsingDummyXML)
        {
            productXmlLink = ConfigStatics.serverIP + "media/player/web/demoProductXml.xml";

        }
        else
        {
            productXmlLink = ConfigStatics.url[ConfigStatics.apiLink] + "index";
        }

        callFirstXml();

    }

    public void callFirstXml()
    {
        //for removing buttons from last time this was run.
        RemoveButtonsMenu(false);

        //entry point for parsing
        StartCoroutine(LoadPlannerXML(productXmlLink));

        //assignment m btntransform in the world coordinate.
        //Which in this case is used to position menu buttons.
        buttonPlaceWorld = ButtonPositionHelper.transform.position;

        // The caches are recreated after the coroutine has started. This is fine because the
        // coroutine yields on the request before it reads them.
        productimageArray = new Dictionary<string, Texture2D>();
        manufacturerLogoArray = new Dictionary<string, Texture2D>();
    }

    /// <summary>
    /// /*this is the entry point of the Product xml parser.all primary xml processing is done here*/
    /// </summary>
    /// <returns>The planner xml.</returns>
    /// <param name="encodedurl">Encoded URL.</param>
    public IEnumerator LoadPlannerXML(string encodedurl)
    {
        UnityWebRequest www = UnityWebRequest.Get(encodedurl);

        // Chunked transfer is turned off for every request in this class.
        www.chunkedTransfer = false;

        yield return www.SendWebRequest();

        XmlSerializer serializer = new XmlSerializer(typeof(weltaNor.selvitoXML));

        // The raw text is kept in the static xml field, because ParseAllProducts and GetProducts
        // load it again with XmlDocument.
        xml = www.downloadHandler.text;

        iXML = (weltaNor.selvitoXML)serializer.Deserialize(new StringReader(www.downloadHandler.text));

        currentParentType = typeof(weltaNor.selvitoXML);

        currentParent = iXML;


        // A hidden root button holds the whole document. Its type sends the first click to
        // ParseTopCategory, and with no thisParent, GoBack stops here.
        sendmessageMain parents = CreateButtons("parent", 0);

        parents.thisParent = null;

        parents.thisName = "iXML";

        parents.thisRef = iXML;

        parents.thisType = typeof(weltaNor.selvitoXML);

        parents.isParent = true;
        parents.gameObject.SetActive(false);

        // currentButton is not set by this method, so it must already be assigned before this
        // call.
        CurrentClickedButton(currentButton);

        // The product list and favourites are built before the design is loaded. Placing the
        // design calls GetProducts, which needs xml.
        ParseAllProducts();
        yield return StartCoroutine(gameObject.GetComponent<LoadScene>().GetDesignDetails(LoadScene.currentId));
    }


    public void ParseAllProducts()
    {
        XmlDocument document = new XmlDocument();
        // With the resolver set to null, the document never fetches external DTDs or entities.
        document.XmlResolver = null;
        document.LoadXml(xml);

        List<int> addedProducts = new List<int>();
        int pId = 0;

        xmlAllProducts.Clear();
        xmlFavouriteProducts.Clear();

        foreach (XmlNode node in document.GetElementsByTagName("product"))
        {
            //Hacky fix for duplicate Products being present in XML LINE-900
            pId = int.Parse(node["id"].InnerText);
            if (!addedProducts.Contains(pId))
            {
                addedProducts.Add(pId);

                XmlRootAttribute xroot = new XmlRootAttribute("product");
                XmlSerializer serializer = new XmlSerializer(typeof(weltaNor.Product), xroot);

                StringReader reader = new StringReader(node.OuterXml);

                weltaNor.Product product = (weltaNor.Product)serializer.Deserialize(reader);

                if (product.is_favorite)
                {
                    // Dictionary.Add would throw on a repeated id, but the check above already
                    // lets each id through only once.
                    xmlFavouriteProducts.Add(product.id, product);
                }
                else
                {
                    //No Action
                }

                xmlAllProducts.Add(product);
            }
        }
    }

    /// <summary>
    /// Creates the buttons.
    /// </summary>
    /// <returns>The buttons.</returns>
    /// <param name="buttonTitle">Button title.</param>
    private sendmessageMain CreateButtons(string buttonTitle, float ydistance)
    {
        tk2dUIItem tempButton = Instantiate(ProductButtonPrefab, new Vector3(
                buttonPlaceWorld.x, buttonPlaceWorld.y + ydistance,
                buttonPlaceWorld.z), Quaternion.identity);

        TextMesh tempTitle = Instantiate(ProductTitleMesh, new Vector3(
                TextMeshPlaceWorld.x, TextMeshPlaceWorld.y + ydistance,
                TextMeshPlaceWorld.z), Quaternion.identity);


        // Button labels are cut to 30 characters.
        tempTitle.text = TrimString(buttonTitle, false);

        tempTitle.transform.parent = tempButton.transform;

        tempButton.transform.parent = scrollContent.transform;
        tempButton.GetComponent<pannelButtonHover>().currentName = tempTitle.text;

        obj.Add(tempButton.gameObject);



        into++;


        return tempButton.GetComponent<sendmessageMain>();

    }

    /// <summary>
    /// Trims to limit button string length.
    /// </summary>
    /// <returns>The string.</returns>
    /// <param name="title">Title.</param>
    /// <param name="isParentTitle">If set to <c>true</c> is parent title.</param>
    private string TrimString(string title, bool isParentTitle = false)
    {
        int length = MAX_BUTTON_LENGTH;

        if (isParentTitle)
        {
            length = MAX_PARENT_TITLE_LENGTH;
        }

        // Titles shorter than the limit are kept whole. For example, a 45-character title becomes
        // 30 characters, or 19 for a parent title.
        if (title.Length < length)
        {
            length = title.Length;
        }
        return title.Substring(0, length);
    }

    /// <summary>
    /// Determines what to do when one of the main buttons is clicked.
    /// </summary>
    /// <param name="button1">Button1.</param>
    private void CurrentClickedButton(sendmessageMain button1)
    {
        print(button1.gameObject.name);

        button1.isParent = true;

        currentButton = button1;

        // The back icon is reset on every click. The extra buttons then swap it for their own
        // icon, which also disables the back collider.
        SetBackButtonSprite("back-btn");
        if (IsExtraButton(button1.thisName))
        {
            ManageExtraButton(button1);
        }
        else
        {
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
            }
        }
    }

    /// <summary>
    /// Determines whether this instance is extra button the specified buttonName.
    /// </summary>
    /// <returns><c>true</c> if this instance is extra button the specified buttonName; otherwise, <c>false</c>.</returns>
    /// <param name="buttonName">Button name.</param>
    private bool IsExtraButton(string buttonName)
    {
        for (int i = 0; i < ExtraButtons.Length; i++)
        {
            if (buttonName == ExtraButtons[i])
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Manages the extra button.
    /// </summary>
    /// <param name="button1">Button1.</param>
    private void ManageExtraButton(sendmessageMain button1)
    {
        switch (button1.thisName)
        {
            case "Related Products":
                SetBackButtonSprite("Related_icon");
                GetRelatedProducts(productInfopannel.displayedProduct, button1);
                break;
            case "Basic Search":
                // A search that is empty or only whitespace does nothing and leaves the current
                // list showing.
                if (searchTextField.Text.Trim() != string.Empty)
                {
                    SetBackButtonSprite("srch_icon");
                    GetSearchedProducts(searchTextField.Text, button1, false);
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
    /// Sets the back button sprite.
    /// </summary>
    /// <param name="icon">Icon.</param>
    private void SetBackButtonSprite(string icon = "back-btn")
    {
        backButton.GetComponent<tk2dClippedSprite>().SetSprite(icon);

        if (icon == "back-btn")
        {
            backButton.GetComponent<Collider>().enabled = true;
        }
        else
        {
            backButton.GetComponent<Collider>().enabled = false;
        }
    }

    /// <summary>
    /// Parses the top category to find newRef and call other functions.
    /// </summary>
    /// <param name="button1">Button1.</param>
    private void ParseTopCategory(sendmessageMain button1)
    {
        for (int i = 0; i < iXML.Modules.Count; i++)
        {
            // Module names are matched without regard to case, and the first match wins.
            if (iXML.Modules[i]._name.ToLower() == button1.thisName.ToLower())
            {
                button1.thisRef = iXML.Modules[i];
                ParseCategory(button1);
                break;
            }
        }
    }

    /// <summary>
    /// Parses the category to find newRef and process.
    /// </summary>
    /// <param name="button1">Button1.</param>
    private void ParseCategory(sendmessageMain button1)
    {
        weltaNor.Category tempModule = (weltaNor.Category)button1.thisRef;
        // A category with no subcategories shows its suppliers directly.
        if (tempModule.subcategory.Count == 0)
        {
            ParseSuppliers(button1);
        }
        else
        {
            ParseCurrent(button1, tempModule.subcategory, typeof(weltaNor.Category));
        }
    }

    /// <summary>
    /// Parses the suppliers.
    /// </summary>
    /// <param name="button1">Button1.</param>
    private void ParseSuppliers(sendmessageMain button1)
    {
        weltaNor.Category tempCategory = (weltaNor.Category)button1.thisRef;
        // Selvito entries clear the old list first. Suppliers are then added below them with
        // delObj false, so both appear in one column.
        ParseCurrent(button1, tempCategory.suppliers.selvito, typeof(weltaNor.Selvito));
        ParseCurrent(button1, tempCategory.suppliers.supplier, typeof(weltaNor.ProductSupplier), false);
        if (tempCategory.suppliers.supplier.Count == 0 && tempCategory.suppliers.selvito.Count == 0)
        {
            // This is called only when both supplier lists are empty.
            CreateLabel("Empty List");
        }
    }

    /// <param name="msg">Message.</param>
    private void CreateLabel(string msg = "No Result Found")
    {
    }

    /// <summary>
    /// Parses the range product.
    /// </summary>
    /// <param name="button1">Button1.</param>
    private void ParseSelvitoRange(sendmessageMain button1)
    {
        weltaNor.Selvito tempSelvito = (weltaNor.Selvito)button1.thisRef;
        if (tempSelvito.supplierrange.Count == 0)
        {
            // The reference is replaced by the product list, so it no longer holds the range
            // object.
            button1.thisRef = tempSelvito.product;
            ParseCurrent(button1, tempSelvito.product, typeof(weltaNor.Product));
        }
        else
        {
            ParseCurrent(button1, tempSelvito.supplierrange, typeof(weltaNor.SupRange));
        }
    }


    /// <summary>
    /// Parses the supplier range.
    /// </summary>
    /// <param name="button1">Button1.</param>
    private void ParseSupplierRange(sendmessageMain button1)
    {
        weltaNor.ProductSupplier tempidaptRange = (weltaNor.ProductSupplier)button1.thisRef;
        if (tempidaptRange.supplierrange.Count == 0)
        {
            button1.thisRef = tempidaptRange.product;
            ParseCurrent(button1, tempidaptRange.product, typeof(weltaNor.Product));
        }
        else
        {
            ParseCurrent(button1, tempidaptRange.supplierrange, typeof(weltaNor.SupRange));
        }
    }

    /// <summary>
    /// Parses the range product.
    /// </summary>
    /// <param name="button1">Button1.</param>
    private void ParseRangeProduct(sendmessageMain button1)
    {
        weltaNor.SupRange tempcategory = (weltaNor.SupRange)button1.thisRef;
        // Nested ranges take priority. Products are listed only when there are no sub-ranges.
        if (tempcategory.supRange.Count > 0)
        {
            ParseCurrent(button1, tempcategory.supRange, typeof(weltaNor.SupRange));
        }
        else
        {
            if (tempcategory.product.Count == 0)
            {
            }

            ParseCurrent(button1, tempcategory.product, typeof(weltaNor.Product));
        }
    }

    /// <summary>
    /// Parses the current.
    /// </summary>
    /// <param name="button1">Button1.</param>
    /// <param name="curnewref">Curnewref.</param>
    /// <param name="curnewtype">Curnewtype.</param>
    /// <param name="delObj">If set to <c>true</c> del object.</param>
    private void ParseCurrent<T>(sendmessageMain button1, List<T> curnewref, Type curnewtype, bool delObj = true) where T : weltaNor.ISelvito
    {
        // Starts at zero so that, with an empty list, the scroll area is sized from -0.41 alone,
        // which is a single row.
        float ydistance = -0.41f * 0;
        int count = 0;

        titleBar.gameObject.GetComponent<Title3dTrim>().setText(button1.thisName, TrimString(button1.thisName, true), true, true);

        if (delObj)
        {
            for (int i = 0; i < obj.Count; i++)
            {
                if ((GameObject)obj[i] != null)
                {

                    // Buttons marked isParent are only hidden, not destroyed, because they are
                    // still referenced as thisParent by the next level and GoBack uses them.
                    if (!((GameObject)obj[i]).GetComponent<sendmessageMain>().isParent)
                    {
                        Destroy(((GameObject)obj[i]).gameObject);
                    }
                    else
                    {
                        //Because we may need it later so don't delete it instead disable it.
                        parentList.Add(obj[i]);
                        ((GameObject)obj[i]).gameObject.SetActive(false);
                    }

                }

            }

            //Removes all children
            obj.Clear();

            count = 0;
        }
        else
        {
            count = obj.Count;
        }

        float prodYDistance = -1f;

        int cntProd = 0;

        for (int i = 0; i < curnewref.Count; i++)
        {
            object objToPass = curnewref[i];

            // Each text button sits 0.41 lower than the one before it. When delObj is false, count
            // starts at the number of existing buttons, so the new buttons follow on below them.
            // For example, after 3 buttons the next one is placed at -1.23.
            ydistance = -0.41f * count;

            if (curnewtype == typeof(weltaNor.Product))
            {
                // Products are laid out three per row. cntProd goes up at i = 0, 3, 6 and so on,
                // so items 0 to 2 sit at -0.9 and items 3 to 5 sit at -1.8.
                if (i % 3 == 0)
                {
                    //We are generating products dynamically. Logic: Every 3rd Product has a single Product above it.
                    //Hence this technique should work.LINE-900
                    cntProd++;
                }

                prodYDistance = -0.9f * cntProd;

                // A product name is split on "~~". The first part is the thumbnail URL and the
                // optional second part is the manufacturer logo path. Empty parts are dropped, so
                // myNames[0] needs a non-empty name.
                string[] myNames = curnewref[i].myName().Split(new string[] { "~~" }, StringSplitOptions.RemoveEmptyEntries);

                // The index i picks the column inside CreateLogoButton: i % 3 gives left, middle
                // or right.
                CreateLogoButton(button1, objToPass, curnewtype, myNames[0], prodYDistance, i);

                //Create MAnufacturer Logos;
                if (myNames.Length > 1)
                {
                    StartCoroutine(CreateManufacturerLogo(myNames[1]));
                }
            }
            else
            {

                //resets the label positioning after every button is logo added.
                buttonPlaceWorld = ButtonPositionHelper.transform.position;
                TextMeshPlaceWorld = TextPositionHelper.transform.position;

                //CreateButtons buttons
                sendmessageMain temp = CreateButtons(curnewref[i].myName(), ydistance);

                //Setting Values to Sendmessage
                temp.thisName = curnewref[i].myName();
                temp.thisType = curnewtype;
                temp.thisRef = objToPass;
                temp.thisParent = button1;
            }
            count++;
        }

        //ReAdjust the scroll on the bases of number of childrens in the list(Keep the  number of children always on top)
        if (curnewtype == typeof(weltaNor.Product))
        {
            // The product list length is the depth of the last row. For example, 7 products make 3
            // rows, so the length is -2.7.
            ReAdjustScrollArea(prodYDistance);
        }
        else
        {
            // The length reaches one row below the last button. For example, 10 buttons put the
            // last one at -3.69, so the length is -4.1.
            ReAdjustScrollArea((ydistance - 0.41f));
        }

    }


    /// <summary>
    /// Creates the logo button.
    /// </summary>
    /// <param name="button1">Button1.</param>
    /// <param name="curnewref">Curnewref.</param>
    /// <param name="curnewtype">Curnewtype.</param>
    /// <param name="url">URL.</param>
    /// <param name="pos">Position.</param>
    /// <param name="countI">Count i.</param>
    private void CreateLogoButton(sendmessageMain button1, object curObj, Type currentNewType, string url, float pos, int countI)
    {
        url = url.Trim(new char[] { '\n', '\r', ' ' });

        // The placeholder texture is replaced whenever the URL is already cached. Otherwise
        // getLogo downloads it.
        Texture2D tempTex = new Texture2D(195, 97);

        if (productimageArray.ContainsKey(url.Trim()))
        {
            tempTex = productimageArray[url.Trim()] as Texture2D;
            if (countI % 3 == 0)
            {
                StartCoroutine(generateSprite(LeftClippedSpriteHlp.transform.position, pos, tempTex, button1, url, currentNewType, curObj));
            }
            else if (countI % 3 == 1)
            {
                StartCoroutine(generateSprite(MiddleClippedSpriteHlp.transform.position, pos, tempTex, button1, url, currentNewType, curObj));
            }
            else if (countI % 3 == 2)
            {
                StartCoroutine(generateSprite(RightClippedSpriteHlp.transform.position, pos, tempTex, button1, url, currentNewType, curObj));
            }
        }
        else
        {
            StartCoroutine(getLogo(button1, curObj, currentNewType, url, pos, countI));
        }
    }

    /// <summary>
    /// Getsthe logo.used only for product logos in the scroll.
    /// </summary>
    /// <returns>The logo.</returns>
    /// <param name="logo">Logo.</param>
    public IEnumerator getLogo(sendmessageMain button1, object curObj, Type currentNewType, string logo, float pos, int countI)
    {
        Texture2D texture = new Texture2D(195, 97);

        logo = logo.Trim(new char[] { '\n', '\r', ' ' }).Trim();
        UnityWebRequest www = UnityWebRequestTexture.GetTexture(logo.Trim());

        www.chunkedTransfer = false;

        yield return www.SendWebRequest();

        texture = ((DownloadHandlerTexture)www.downloadHandler).texture;

        // Another coroutine may have cached the same URL while this one was waiting. In that case
        // the cached texture is used, so every button for a URL shares one texture.
        if(!productimageArray.ContainsKey(logo))
        {
            productimageArray.Add(logo, texture);
        }
        else
        {
            texture = productimageArray[logo] as Texture2D;
        }

        if (countI % 3 == 0)
        {
            StartCoroutine(generateSprite(LeftClippedSpriteHlp.transform.position, pos, texture, button1, logo, currentNewType, curObj));
        }
        else if (countI % 3 == 1)
        {
            StartCoroutine(generateSprite(MiddleClippedSpriteHlp.transform.position, pos, texture, button1, logo, currentNewType, curObj));
        }
        else if (countI % 3 == 2)
        {
            StartCoroutine(generateSprite(RightClippedSpriteHlp.transform.position, pos, texture, button1, logo, currentNewType, curObj));
        }
    }

    /// <summary>
    /// Generates the sprite.
    /// </summary>
    /// <returns>The sprite.</returns>
    /// <param name="pos">Position.</param>
    /// <param name="y">The y coordinate.</param>
    /// <param name="texture">Texture.</param>
    /// <param name="button">Button.</param>
    /// <param name="url">URL.</param>
    /// <param name="currentNewType">Current new type.</param>
    /// <param name="curObj">Current object.</param>
    public IEnumerator generateSprite(Vector3 pos, float y, Texture2D texture, sendmessageMain button, string url, Type currentNewType, object curObj)
    {
        // A thumbnail is only built if its menu button is still the current one. A download that
        // finishes after the user has moved on is dropped, so it cannot land in the new list.
        if (currentButton == button && currentButton != null)
        {
            // The z value is fixed, and the y value is the row offset added to the helper position
            // for this column.
            tk2dSpriteFromTexture sprite = Instantiate(spriteClone, 
                    new Vector3(
                        pos.x, pos.y + y, -2.798034F), Quaternion.identity);

            sprite.GetComponent<tk2dSprite>().scale = new Vector3(0.3348822F, 0.3348822F, 0.3348822F);
            sprite.gameObject.AddComponent<sendmessageMain>();

            sprite.texture = texture;

            sprite.ForceBuildWithTexture(texture);


            sprite.GetComponent<tk2dSprite>().SortingOrder = 2;

            imageSpriteArray.Add(sprite);

            obj.Add(sprite.gameObject);

            sprite.transform.parent = scrollContent.transform;

            sendmessageMain temp = null;

            // The sprite added just above is the last entry, so temp is this sprite's own
            // sendmessageMain.
            if (imageSpriteArray.Count != 0)
            {
                temp = ((tk2dSpriteFromTexture)imageSpriteArray[imageSpriteArray.Count - 1]).gameObject.GetComponent<sendmessageMain>();
            }

            temp.thisName = url;
            temp.thisType = currentNewType;
            temp.thisRef = curObj;
            temp.thisParent = button;
        }

        yield return null;
    }

    /// <summary>
    /// Raets the manufacturer logo.
    /// </summary>
    /// <returns>The manufacturer logo.</returns>
    /// <param name="logoPath">Logo path.</param>
    private IEnumerator CreateManufacturerLogo(string logoPath)
    {
        // An entry is added before the download starts, so a repeat call for the same path during
        // the wait does not start a second request.
        if (!manufacturerLogoArray.ContainsKey(logoPath))
        {
            Texture2D texture = new Texture2D(195, 97);

            //newly added to the manufacturer logo array
            manufacturerLogoArray.Add(logoPath, texture);

            logoPath = logoPath.Trim(new char[] { '\n', '\r', ' ' });

            UnityWebRequest www = UnityWebRequestTexture.GetTexture(logoPath.Trim());

            www.chunkedTransfer = false;

            yield return www.SendWebRequest();

            texture = ((DownloadHandlerTexture)www.downloadHandler).texture;
            manufacturerLogoArray[logoPath] = texture;
        }
    }

    /// <summary>
    /// Goes the back.
    /// </summary>
    public void GoBack()
    {
        if (currentButton != null && currentButton.thisParent != null)
        {
            // The scroll area is reset to its full length before the parent's list is rebuilt.
            ReAdjustScrollArea(1f);

            // Stopping all coroutines cancels pending thumbnail and logo downloads for the list
            // being left.
            StopAllCoroutines();
            sendmessageMain lastItem = currentButton;



            // The parent list is rebuilt first. Only after that is the button being left removed
            // from parentList and destroyed.
            CurrentClickedButton(currentButton.thisParent);

            parentList.Remove(lastItem.gameObject);
            Destroy(lastItem.gameObject);
        }
    }

    /// <summary>
    /// Removes the buttons menu.
    /// </summary>
    /// <param name="setCurrentNull">If set to <c>true</c> set current null.</param>
    public void RemoveButtonsMenu(bool setCurrentNull = true)
    {
        // Every entry in obj and parentList is destroyed. currentButton is cleared unless the
        // caller passes false, which callFirstXml does when it reloads.
        for (int i = 0; i < obj.Count; i++)
        {
            Destroy(((GameObject)obj[i]).gameObject);
        }
        obj.Clear();
        for (int i = 0; i < parentList.Count; i++)
        {
            Destroy(((GameObject)parentList[i]).gameObject);
        }
        parentList.Clear();

        if (setCurrentNull)
        {
            currentButton = null;
        }
    }

    /// <summary>
    /// Res the adjust scroll area.This is necesary to the reposition the contents of the product lists as it grows.
    /// </summary>
    /// <param name="disY">Dis y.</param>
    private void ReAdjustScrollArea(float disY)
    {
        // If the visible area already holds the whole content, the content and the scroll thumb
        // are set to the fixed full length of 5.8.
        if (menuScrollArea.VisibleAreaLength >= Mathf.Abs(disY))
        {
            menuScrollArea.ContentLength = 5.8f;
            menuScrollBar.thumbLength = 5.79f;

            thumbObj.transform.localScale = new Vector3(thumbObj.transform.localScale.x,1, 1);
            ThumbParent.transform.localScale = new Vector3(thumbObj.transform.localScale.x, 1, 1);
        }
        else
        {
            float Length = 5.8f;

            menuScrollArea.ContentLength = Mathf.Abs(disY);
            // The thumb shrinks in proportion to how much content is visible. For example, content
            // of 11.6 gives a thumb of 5.8 / 11.6 * 5.8 = 2.9 and a y scale of 0.5.
            menuScrollBar.thumbLength = Length / Mathf.Abs(disY) * Length;

            ThumbParent.transform.localScale = new Vector3(thumbObj.transform.localScale.x, Length / Mathf.Abs(disY), 1);
        }
    }

    /// <summary>
    /// Imports the mesh for importing mesh in the product planner scene.
    /// </summary>
    /// <returns>The mesh.</returns>
    private IEnumerator ImportMesh()
    {
        print("importing mesh");

        String meshPath = "http://demo.example/planner/media/player/test/bed.obj";
        
        UnityWebRequest www = UnityWebRequest.Get(meshPath);

        www.chunkedTransfer = false;

        yield return www.SendWebRequest();

        Mesh importedMesh = gameObject.GetComponent<ObjImporter>().ImportFile(www.url, www);

        GameObject spawnedPrefab = Instantiate(emptyPrefabWithMeshRenderer, transform.position, transform.rotation) as GameObject;
        spawnedPrefab.GetComponent<MeshFilter>().mesh = importedMesh;
    }

    /// <summary>
    /// Gets the thumb image.
    /// </summary>
    /// <returns>The thumb image.</returns>
    /// <param name="url">URL.</param>
    public Texture2D GetThumbImage(string url)
    {
        url = url.Trim(new char[] { '\n', '\r', ' ' });
        // The trimmed URL must already be in the cache, or the indexer throws.
        return productimageArray[url.Trim()];
    }
    /// <summary>
    /// Gets the manufacturer logo.
    /// </summary>
    /// <returns>The manufacturer logo.</returns>
    /// <param name="url">URL.</param>
    public Texture2D GetManufacturerLogo(string url)
    {
        url = url.Trim(new char[] { '\n', '\r', ' ' });
        // The key must exist. An entry whose value is null is given defaultLogo instead.
        if (manufacturerLogoArray[url] == null)
        {
            return defaultLogo;
        }
        return manufacturerLogoArray[url.Trim()];
    }

    /// <summary>
    /// Gets the products.
    /// </summary>
    /// <returns>The products.</returns>
    /// <param name="generateList">Generate list.</param>
    public void GetProducts(Dictionary<int, List<weltaNor.GenerateProducts>> generateList)
    {
        XmlDocument document = new XmlDocument();
        document.XmlResolver = null;
        document.LoadXml(xml);
        List<int> addedProducts = new List<int>();

        foreach (XmlNode node in document.GetElementsByTagName("product"))
        {
            int pId = int.Parse(node["id"].InnerText);
            // Ids that were not requested, or have already been handled, are skipped. Each id is
            // deserialised only once, even if it appears more than once.
            if (generateList.ContainsKey(pId) && !addedProducts.Contains(pId))
            {

                XmlRootAttribute xroot = new XmlRootAttribute("product");
                XmlSerializer serializer = new XmlSerializer(typeof(weltaNor.Product), xroot);

                StringReader reader = new StringReader(node.OuterXml);

                weltaNor.Product product = (weltaNor.Product)serializer.Deserialize(reader);

                addedProducts.Add(pId);

                // One parsed product is shared by every placement that asks for this id.
                foreach (weltaNor.GenerateProducts genProduct in generateList[pId])
                {
                    genProduct.newProduct = product;
                    // Only the item type "obj" is loaded as a model. Every other value is applied
                    // as a texture.
                    if (product.itemType == "obj")
                    {
                        StartCoroutine(GenerateObj(genProduct));
                    }
                    else
                    {
                        StartCoroutine(GenerateTexture(genProduct));
                    }
                }
            }

            // The scan stops as soon as every requested id has been found. An id that never
            // appears means the whole document is scanned.
            if (addedProducts.Count == generateList.Count)
            {
                break;
            }
        }
    }

    /// <summary>
    /// Generates the object.
    /// </summary>
    /// <returns>The object.</returns>
    /// <param name="generateProd">Generate product.</param>
    private IEnumerator GenerateObj(weltaNor.GenerateProducts generateProd)
    {
        string objFileName = generateProd.newProduct.filePath.Trim(new char[] { '\n', '\r', ' ' }).Trim();

        if (createDefaultScript.ObjReaderOBjRef != null)
        {
            ObjReader.ObjData objData = createDefaultScript.ObjReaderOBjRef.ConvertFileAsync(objFileName);

            // Waits until the conversion is done before the created objects are read.
            while (!objData.isDone)
            {
                yield return null;
            }
            Vector3 itemPos = Vector3.zero;

            GameObject itemCreated = objData.gameObjects[0];

            itemPos = generateProd.imagePos;
            // The height is fixed. Only x and z come from the saved position.
            itemCreated.transform.position = new Vector3(itemPos.x, -13.34337F, itemPos.z);

            itemCreated.AddComponent<dragSceneItems>();
            itemCreated.AddComponent<BoxCollider>();

            dragSceneItems dragsceneScript = itemCreated.GetComponent<dragSceneItems>();

            if (generateProd.newProduct != null)
            {
                weltaNor.Product product = generateProd.newProduct;
                // Each size value is multiplied by 0.065, and height goes on x while width goes on
                // y. For example, a height of 100 gives an x scale of 6.5.
                itemCreated.transform.localScale = new Vector3(product.product_size.size_height.val * 0.065f, product.product_size.size_Width.val * 0.065f, product.product_size.size_length.val * 0.065f);

                dragsceneScript.SetDragSceneScript(product);

                //Set the OBJ layer to GridItems, to stop objects from being passed through the floor.
                itemCreated.layer = 9;
            }

            dragsceneScript.productInRoom = generateProd.myRoom;
            generateProd.myRoom.AddProduct(dragsceneScript.thisProduct, itemCreated);

            createDefaultScript.createdObjList.Add(itemCreated);
        }
    }

    /// <summary>
    /// Generates the texture for the metarial U2D Sprites.
    /// </summary>
    /// <returns>The texture.</returns>
    /// <param name="generateProd">Generate product.</param>
    private IEnumerator GenerateTexture(weltaNor.GenerateProducts generateProd)
    {
        string thumbFile = generateProd.newProduct.thumbnailPath.Trim(new char[] { '\n', '\r', ' ' }).Trim();
        Texture2D tex = null;
        // Textures are cached by their trimmed path, so several floors or walls that use the same
        // product download it only once.
        if (!loadTextures.ContainsKey(thumbFile.Trim()))
        {
            tex = new Texture2D(195, 97);
            UnityWebRequest www = UnityWebRequestTexture.GetTexture(thumbFile.Trim());

            www.chunkedTransfer = false;

            yield return www.SendWebRequest();

            tex = ((DownloadHandlerTexture)www.downloadHandler).texture;

            // This checks again after the wait, because another GenerateTexture call for the same
            // file may have added it already. Dictionary.Add would throw on a duplicate key.
            if (!loadTextures.ContainsKey(thumbFile.Trim()))
            {
                loadTextures.Add(thumbFile.Trim(), tex);
            }

            ApplyTexture(generateProd, tex);
        }
        else
        {
            tex = loadTextures[thumbFile.Trim()];
            ApplyTexture(generateProd, tex);
        }
    }

    /// <summary>
    /// Applies the texture.
    /// </summary>
    /// <param name="tex">Tex.</param>
    private void ApplyTexture(weltaNor.GenerateProducts generateProd, Texture tex)
    {
        // Layers other than Floor, WallBack and WallFront leave the texture unapplied.
        switch (generateProd.layer)
        {
            case "Floor":
                generateProd.newGO.GetComponent<Floor>().SetFloorTexture(tex, generateProd.newProduct);
                break;
            case "WallBack":
                generateProd.newGO.GetComponent<Wall>().SetWallTexture(tex, generateProd.newProduct, false);
                break;
            case "WallFront":
                generateProd.newGO.GetComponent<Wall>().SetWallTexture(tex, generateProd.newProduct, true);
                break;
        }
    }

    /// <summary>
    /// Gets the related products.
    /// </summary>
    /// <param name="prod">Prod.</param>
    /// <param name="button1">Button1.</param>
    public void GetRelatedProducts(weltaNor.Product prod, sendmessageMain button1)
    {
        List<weltaNor.Product> searchProds = new List<weltaNor.Product>();

        int i = 0;
        for (int j = 0; j < xmlAllProducts.Count; j++)
        {
            // The loop stops once as many matches as related ids have been found. Products are
            // listed in catalogue order, not in the order of the related list.
            if (prod.related_products.Contains(xmlAllProducts[j].id))
            {
                i++;
                searchProds.Add(xmlAllProducts[j]);
            }
            if (prod.related_products.Count == i)
            {
                break;
            }
        }

        ParseCurrent(button1, searchProds, typeof(weltaNor.Product));
    }

    /// <summary>
    /// Gets the searched products.
    /// </summary>
    /// <param name="text">Text.</param>
    /// <param name="button1">Button1.</param>
    /// <param name="caseSensitive">If set to <c>true</c> case sensitive.</param>
    private void GetSearchedProducts(string text, sendmessageMain button1, bool caseSensitive = false)
    {
        List<weltaNor.Product> searchProds = new List<weltaNor.Product>();

        for (int j = 0; j < xmlAllProducts.Count; j++)
        {
            // Keywords, text fields, the price as text and the manufacturer name are all searched.
            // This means a numeric query can match a price. A product is added once, at its first
            // matching field.
            List<string> searchRefStrings = new List<string>();
            for (int k = 0; k < xmlAllProducts[j].keywords.Count; k++)
            {
                searchRefStrings.Add(xmlAllProducts[j].keywords[k]);
            }
            if (xmlAllProducts[j].title != null)
            {
                searchRefStrings.Add(xmlAllProducts[j].title);
            }
            if (xmlAllProducts[j].productCode != null)
            {
                searchRefStrings.Add(xmlAllProducts[j].productCode);
            }
            if (xmlAllProducts[j].short_desc != null)
            {
                searchRefStrings.Add(xmlAllProducts[j].short_desc);
            }
            if (xmlAllProducts[j].long_desc != null)
            {
                searchRefStrings.Add(xmlAllProducts[j].long_desc);
            }
            searchRefStrings.Add(xmlAllProducts[j].price.ToString());
            if (xmlAllProducts[j].manuf_name != null)
            {
                searchRefStrings.Add(xmlAllProducts[j].manuf_name);
            }

            for (int k = 0; k < searchRefStrings.Count; k++)
            {
                if (!caseSensitive)
                {
                    // By default both sides are lower-cased, so the match ignores case.
                    if (searchRefStrings[k].ToLower().Contains(text.ToLower()))
                    {
                        searchProds.Add(xmlAllProducts[j]);
                        break;
                    }
                }
                else
                {
                    if (searchRefStrings[k].Contains(text))
                    {
                        searchProds.Add(xmlAllProducts[j]);
                        break;
                    }
                }

            }
        }

        if (searchProds.Count == 0)
        {
        }

        ParseCurrent(button1, searchProds, typeof(weltaNor.Product));
        // The title set by ParseCurrent is replaced with the query text.
        titleBar.gameObject.GetComponent<Title3dTrim>().setText(text, TrimString(text, false), true, true);
    }

    /// <summary>
    /// Sets or clears the favourite flag of the specified product.
    /// </summary>
    /// <param name="product">Product.</param>
    /// <param name="add">If set to <c>true</c> add.</param>
    public void IsFavourite(weltaNor.Product product, bool add = true)
    {
        print("setting favorite");
        // The flag is always set, even when the dictionary already matches it. Removing an id that
        // is not present does nothing.
        product.is_favorite = add;
        if (add)
        {
            if (!xmlFavouriteProducts.ContainsKey(product.id))
            {
                xmlFavouriteProducts.Add(product.id, product);
            }
        }
        else
        {
            xmlFavouriteProducts.Remove(product.id);
        }
    }

    /// <summary>
    /// Gets the favourite products.
    /// </summary>
    /// <param name="button1">Button1.</param>
    public void GetFavouriteProducts(sendmessageMain button1)
    {
        List<weltaNor.Product> searchProds = new List<weltaNor.Product>();
        foreach (KeyValuePair<int, weltaNor.Product> prod in xmlFavouriteProducts)
        {
            searchProds.Add(prod.Value);
        }

        ParseCurrent(button1, searchProds, typeof(weltaNor.Product));
    }

    /// <summary>
    /// The downloaded product XML text.
    /// </summary>
    public static string xml = string.Empty;
}
