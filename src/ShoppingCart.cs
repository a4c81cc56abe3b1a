/*
 * Builds a scrollable on-screen shopping list of the products placed in each room, and alongside
 * it an XML cart tree that is posted to a web API. CreateShoppingCart walks the rooms of both plan
 * kinds. For each room it lays out a header row, then product rows each followed by their material
 * rows, then a room total, moving a world-space y cursor down from roomDetailsStartPos and adding
 * every row height to a shared content length through ref parameters. Each spawned row goes into
 * createdCartButtons so DeleteCartButtons can destroy it. Checkout always deletes and rebuilds the
 * list before serializing myCart. Wall parse flags are cleared before and after each build so a
 * wall face's products are listed under one room only.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Linq;
using UnityEngine.Networking;


/// <summary>
/// MonoBehaviour that owns the cart popup: it lays out rows, totals and notes inside the scroll
/// area and sends the serialized cart to the print and save endpoints.
/// </summary>
public class ShoppingCart : MonoBehaviour {

    public int quantity;
    /// <summary>
    /// Popup root: ShowShoppingCart activates it and CloseShoppingCart hides it. Its children
    /// itemCountBG/itemCount and ShoppingCartColumns are looked up by name during a build.
    /// </summary>
    public GameObject cartPopup;
    /// <summary>
    /// Anchor for the whole list: its x and z are reused for almost every row, and its y is where
    /// the first room header goes.
    /// </summary>
    public GameObject roomDetailsStartPos;
    /// <summary>
    /// Holds the tk2dUIScrollableArea whose ContentLength is set from the summed row heights at the
    /// end of CreateShoppingCart.
    /// </summary>
    public GameObject scrollArea;
    /// <summary>
    /// Every spawned row is parented here before its world position is set, so the rows scroll as
    /// one block.
    /// </summary>
    public GameObject parent;
    /// <summary>
    /// Every object spawned for the list, so DeleteCartButtons can destroy them all before the next
    /// build.
    /// </summary>
    public List<GameObject> createdCartButtons;
    /// <summary>
    /// Cart tree filled during CreateShoppingCart. DeleteCartButtons sets it to null, and Checkout
    /// serializes it.
    /// </summary>
    private ShoppingCartNodes.ShoppingCartRoot myCart;
    /// <summary>
    /// Empty until the first product row is built. It then takes that product's currency name and
    /// keeps it for the room totals, the grand total and the cart's currency field.
    /// </summary>
    private string currency = string.Empty;

    void Start()
    {
        // Created here, so rows can only be recorded once Start has run.
        createdCartButtons = new List<GameObject>();
        if (Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.OSXPlayer
                || Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WSAPlayerX64
               || Application.platform == RuntimePlatform.WSAPlayerX86)
        {
            GameObject brObj = GameObject.FindGameObjectWithTag("Browser");
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Shows the popup and then rebuilds the list and posts it through ViewShoppingCart.
    /// </summary>
    public void ShowShoppingCart()
    {
        cartPopup.SetActive(true);
        this.ViewShoppingCart();
    }


    /// <summary>
    /// Checkout rebuilds the list and returns the cart XML, which is sent as the form fields xml
    /// and user_id to the printcart endpoint of the active API base URL.
    /// </summary>
    public void ViewShoppingCart()
    {
        string _cartXml = this.Checkout();
        WWWForm viewShoppingCartForm = new WWWForm();
        viewShoppingCartForm.AddField("xml", _cartXml);
        viewShoppingCartForm.AddField("user_id", ConfigStatics.user_id);
        ConfigStatics.PrintIt("print : " + _cartXml);
        UnityWebRequest viewShoppingCart_www = UnityWebRequest.Post(ConfigStatics.url[ConfigStatics.apiLink] + "printcart?post", viewShoppingCartForm);
        // Turns off chunked transfer encoding, so the form body is sent in one piece.
        viewShoppingCart_www.chunkedTransfer = false;
        print(ConfigStatics.url[ConfigStatics.apiLink] + "printcart?post");
        // RunApi only waits for the request, so nothing here reacts to the server's reply.
        StartCoroutine(RunApi(viewShoppingCart_www, "print"));
    }
    /// <summary>
    /// Plain ordinal string comparison over the array. An empty array gives false.
    /// </summary>
    private bool ListContains(string childTname, string[] childsIncluded)
    {
        for (int i = 0; i < childsIncluded.Length; i++)
        {
            if (childsIncluded[i] == childTname)
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Adds up the world-space renderer heights of the direct children of lastContent whose names
    /// are listed. Children without a Renderer are skipped. Heights are simply added, not merged by
    /// overlap. For example, title 0.3 plus thumb 0.5 returns 0.8 and also adds 0.8 to
    /// contentLength, so the caller gets both the row height and the running scroll length.
    /// </summary>
    public float GetCurrentPos(GameObject lastContent, ref float contentLength, string[] childsIncluded)
    {
        float lastcontentBoundY = 0;
        foreach (Transform child in lastContent.transform)
        {
            if (child.GetComponent<Renderer>() != null)
            {
                if (ListContains(child.name, childsIncluded))
                {
                    lastcontentBoundY += child.GetComponent<Renderer>().bounds.size.y;
                }
            }
        }
        contentLength = contentLength + lastcontentBoundY;
        return lastcontentBoundY;
    }
    /// <summary>
    /// Rebuilds the whole list and myCart from the current scene. Callers delete the old rows
    /// first; Checkout and SaveShoppingCart do this through DeleteCartButtons.
    /// </summary>
    public void CreateShoppingCart()
    {
        GameObject lastContent = null;
        float currentroomPrice = 0;
        float netTotal = 0;
        bool addEmpty = true;
        // World-space y cursor. Each row is placed at it, and it then moves down by that row's
        // height.
        float currentPos = roomDetailsStartPos.transform.position.y;
        float lastcontentBoundY = 0;
        // Padding added after the notes. noMaterialBoundY is the alternative amount used when
        // addEmpty is false.
        float NotesBoundY = 0.2f;
        float noMaterialBoundY = 1;
        // Total of row heights plus padding, which becomes the scroll area's content length.
        float contentLength = 0;
        // Count of product rows actually built, shown in the item count label.
        float icnt = 0;
        // Rows are positioned in world space against roomDetailsStartPos, so the parent goes back
        // to its local origin first, otherwise new rows would be offset by its current scroll.
        parent.transform.localPosition = Vector3.zero;
        // Clears the per-wall flags so that AddWallProducts in this build starts with every wall
        // face unclaimed.
        ResetAllWallParseBool();
        // When Rooms is null, neither room loop runs and myCart is not assigned. Only the item
        // count and scroll length below are updated.
        if (CreateWallPillar.Rooms != null)
        {
            myCart = new ShoppingCartNodes.ShoppingCartRoot();
            myCart.design_id = LoadScene.currentId.ToString();
            myCart.cartRoom = new List<ShoppingCartNodes.CartRoom>();
            foreach (Room r in CreateWallPillar.Rooms)
            {
                ConfigStatics.PrintIt("-----" + r.cartProductsList.Count);
                float roomArea;
                string roomAreaMeasurement;
                // Header row with the room name and area. Its height comes back in
                // lastcontentBoundY and its area in roomArea.
                lastContent = CreateRoomContent(r, currentPos, out lastcontentBoundY, ref contentLength, out roomArea, out roomAreaMeasurement);
                ShoppingCartNodes.CartRoom myCartRoom = this.CreateCartRoom(r, roomArea, roomAreaMeasurement);
                myCart.cartRoom.Add(myCartRoom);
                // Created after the room is added to the cart. AddProducts fills it through the
                // ref parameter.
                myCartRoom.cartProduct = new List<ShoppingCartNodes.CartProduct>();
                // Moves the cursor below the header before the first product row.
                currentPos -= lastcontentBoundY;
                createdCartButtons.Add(lastContent);

                // The order of these three calls is the display order: floor products, then
                // ceiling products, then wall products.
                this.AddProducts(r.cartProductsList, ref lastContent, ref currentPos, ref currentroomPrice, ref contentLength, ref myCartRoom, ref icnt, ref lastcontentBoundY);
                this.AddProducts(r.ceiling.GetComponent<Ceiling>().cartProductsList, ref lastContent, ref currentPos, ref currentroomPrice, ref contentLength, ref myCartRoom, ref icnt, ref lastcontentBoundY);
                AddWallProducts(r, ref lastContent, ref currentPos, ref currentroomPrice, ref contentLength, ref myCartRoom, ref icnt, ref lastcontentBoundY);


                // Uses whatever currency has been set by this point, so it stays empty if no
                // product row has been built yet.
                string roomTotal = currency + currentroomPrice.ToString();
                myCartRoom.total = currentroomPrice;
                CreateRoomTotal(roomTotal, currentPos, out lastcontentBoundY, ref contentLength);
                currentPos = currentPos - lastcontentBoundY;
                netTotal += currentroomPrice;
                // Per-room accumulator. It must be cleared here, or the next room's total would
                // include this one's.
                currentroomPrice = 0;
            }
            // The rooms of the plan DrawLine76 builds (Room_New): their floors' products, their
            // ceilings' and the products on their walls, a wall shared by two rooms listed once.
            List<Wall_New> listedWalls = new List<Wall_New>();
            foreach (Room_New r in Camera.main.GetComponent<DrawLine76>().roomNewList)
            {
                float roomArea;
                string roomAreaMeasurement;
                // Same header as for Room, built from the label and polygon area of the Room_New.
                lastContent = CreateRoomContent(r.room_label, r.PolygonArea(), currentPos, out lastcontentBoundY, ref contentLength, out roomArea, out roomAreaMeasurement);
                ShoppingCartNodes.CartRoom myCartRoom = this.CreateCartRoom(r.room_label, roomArea, roomAreaMeasurement);
                myCart.cartRoom.Add(myCartRoom);
                myCartRoom.cartProduct = new List<ShoppingCartNodes.CartProduct>();
                currentPos -= lastcontentBoundY;
                createdCartButtons.Add(lastContent);
                this.AddProducts(r.cartProductsList, ref lastContent, ref currentPos, ref currentroomPrice, ref contentLength, ref myCartRoom, ref icnt, ref lastcontentBoundY);
                // A Room_New may have no ceiling, so its products are only added when one exists.
                if (r.myCeiling != null)
                    this.AddProducts(r.myCeiling.cartProductsList, ref lastContent, ref currentPos, ref currentroomPrice, ref contentLength, ref myCartRoom, ref icnt, ref lastcontentBoundY);
                foreach (Wall_New w in r.walls)
                {
                    // The wall is listed under the first room in roomNewList that contains it.
                    if (!listedWalls.Contains(w))
                    {
                        listedWalls.Add(w);
                        this.AddProducts(w.cartProductsList, ref lastContent, ref currentPos, ref currentroomPrice, ref contentLength, ref myCartRoom, ref icnt, ref lastcontentBoundY);
                    }
                }
                myCartRoom.total = currentroomPrice;
                CreateRoomTotal(currency + currentroomPrice.ToString(), currentPos, out lastcontentBoundY, ref contentLength);
                currentPos = currentPos - lastcontentBoundY;
                netTotal += currentroomPrice;
                currentroomPrice = 0;
            }
            // The cart-level fields are filled only after both room loops, so total is the sum of
            // every room total.
            myCart.currency = this.currency;
            myCart.total = netTotal;
            myCart.measurementUnit = productInfopannel.measurementUnit;
            this.CreateGrandTotal(currentPos, netTotal, out lastcontentBoundY, ref contentLength);
            currentPos = currentPos - lastcontentBoundY;
            // AddShoppingCartNotes does not touch contentLength itself; it returns the notes'
            // height, which is added here.
            contentLength = contentLength + this.AddShoppingCartNotes(currentPos);
        }
        if (!addEmpty)
        {
            contentLength = contentLength + noMaterialBoundY;
        }
        else
        {
            contentLength = contentLength + NotesBoundY;
        }

        // icnt is a float, so its ToString gives a plain number for whole counts, for example 3
        // gives "3 items(s)".
        cartPopup.transform.Find("itemCountBG").transform.Find("itemCount").GetComponent<TextMesh>().text = icnt.ToString() + " items(s)";
        // Gives the scroll area the summed height minus a 0.25 trim.
        scrollArea.GetComponent<tk2dUIScrollableArea>().ContentLength = (contentLength - 0.25f);
        // Resets the scroll bar to its start for the new content.
        scrollArea.GetComponent<tk2dUIScrollableArea>().scrollBar.Value = 0;
        // Clears the wall flags again, so they are not left set after this build.
        this.ResetAllWallParseBool();
    }
    /// <summary>
    /// Returns the price for one placed object. x is width, y is length and z is height, as
    /// CreateProductContent builds the vector. Metric values are millimetres and imperial values
    /// are inches. qty matters only for the item, number and unknown units.
    /// </summary>
    private float CalculatePricePerUnit(string priceUnit, float price, Vector3 dimension, Vector3 fraction, int qty, string convertFrom)
    {
        float pricePerUnit = 0.0f;
        string convertTo = string.Empty;
        
        switch (priceUnit)
        {
            case "per_linear_meter":
                convertTo = "mt";
                // convertAllDimensions expects "imperial" or "metric" as the source name, so the
                // short unit code is renamed first. For example, 40 in becomes 1016 mm.
                if (convertFrom == "in")
                {
                    convertFrom = "imperial";
                    dimension = this.convertAllDimensions(convertFrom, convertTo, dimension, fraction);
                }
                // Metric dimensions are in millimetres, the unit convertUnit works in, so each is
                // divided by 1000 to give metres before it is multiplied by price.
                pricePerUnit = price * (dimension.x / 1000f);
                break;
            case "per_square_meter":
                convertTo = "mt";
                if (convertFrom == "in")
                {
                    convertFrom = "imperial";
                    dimension = this.convertAllDimensions(convertFrom, convertTo, dimension, fraction);
                }
                // Example: price 20, width 2000 and length 1500 mm gives 20 × 2 × 1.5 = 60.
                pricePerUnit = price * (dimension.x / 1000f) * (dimension.y / 1000f);
                break;
            case "per_item":
                pricePerUnit = price * qty;
                break;
            case "per_number":
                pricePerUnit = price * qty;
                break;
            case "per_square_foot":
                // Foot-based prices need inches, so metric sizes are converted and then divided by
                // 12.
                convertTo = "in";
                if (convertFrom == "mt")
                {
                    convertFrom = "metric";
                    dimension = this.convertAllDimensions(convertFrom, convertTo, dimension, fraction);
                }
                // Example: price 5, width 24 in and length 36 in gives 5 × 2 × 3 = 30.
                pricePerUnit = price * (dimension.x / 12) * (dimension.y / 12);
                break;
            case "per_linear_foot":
                convertTo = "in";
                if (convertFrom == "mt")
                {
                    convertFrom = "metric";
                    dimension = this.convertAllDimensions(convertFrom, convertTo, dimension, fraction);
                }
                pricePerUnit = price * (dimension.x / 12);
                break;
            // Any unit not listed is priced per quantity, like per_item.
            default:
                pricePerUnit = price * qty;
                break;
        }
        return pricePerUnit;
    }
    /// <summary>
    /// Maps a price-unit code to the short label shown in brackets next to the price. Unknown codes
    /// are shown as they are.
    /// </summary>
    private string ShortPricePerUnit(string priceUnit)
    {
        string shortPricePerUnit = string.Empty;
        switch (priceUnit)
        {
            case "per_linear_meter":
                shortPricePerUnit = "PER METER";
                break;
            case "per_square_meter":
                shortPricePerUnit = "SQ. METER";
                break;
            case "per_item":
                shortPricePerUnit = "ITEM";
                break;
            case "per_number":
                shortPricePerUnit = "NUMBER";
                break;
            case "per_square_foot":
                shortPricePerUnit = "SQ. FOOT";
                break;
            case "per_linear_foot":
                shortPricePerUnit = "PER FOOT";
                break;
            default:
                shortPricePerUnit = priceUnit;
                break;
        }
        return shortPricePerUnit;
    }
    /// <summary>
    /// Rounds to a number of decimals by scaling. For example, RoundIt(3.14159, 2) uses p = 100,
    /// rounds 314.159 to 314 and returns 3.14.
    /// </summary>
    private float RoundIt(float num, int decimalDigits)
    {
        float p = Mathf.Pow(10, decimalDigits);
        return Mathf.Round(num * p) / p;
    }

    /// <summary>
    /// Overload for Room that passes its label and polygon area to the shared header builder.
    /// </summary>
    public GameObject CreateRoomContent(Room r, float butPosY, out float lastcontentBoundY, ref float contentLength, out float roomArea, out string roomAreaMeasurement)
    {
        return CreateRoomContent(r.room_label, r.PolygonArea(), butPosY, out lastcontentBoundY, ref contentLength, out roomArea, out roomAreaMeasurement);
    }

    /// <summary>
    /// Builds a RoomDetails header row. polygonArea / 16 is treated as square metres. When the
    /// display unit is "in", it is multiplied by 10.76391 square feet per square metre. For
    /// example, 320 gives 20 sq mt, or 215.278 sq ft once rounded to three decimals for the label.
    /// The row height is the RoomName renderer plus 0.1 padding, and both are added to
    /// contentLength.
    /// </summary>
    GameObject CreateRoomContent(string room_label, float polygonArea, float butPosY, out float lastcontentBoundY, ref float contentLength, out float roomArea, out string roomAreaMeasurement)
    {
        GameObject go = (GameObject)Instantiate(Resources.Load("RoomDetails"));
        float localRoomArea = polygonArea / 16;
        roomArea = 0f;
        roomAreaMeasurement = string.Empty;
        if (productInfopannel.measurementUnit == "in")
        {
            roomArea = localRoomArea * 10.76391f;
            roomAreaMeasurement = "sq ft";
        }
        else
        {
            roomArea = localRoomArea;
            roomAreaMeasurement = "sq mt";
        }
        go.transform.Find("RoomName").GetComponent<TextMesh>().text = room_label + "\n\r" + Mathf.Round(roomArea * 1000f) / 1000f + " " + roomAreaMeasurement;
        float lastContentLength = 0;
        lastContentLength = GetCurrentPos(go, ref contentLength, new string[] { "RoomName" });
        lastContentLength = lastContentLength + 0.1f;
        contentLength = contentLength + 0.1f;
       
       
        // The parent is set before the world position, so the row keeps the world position given
        // on the next line.
        go.transform.parent = parent.transform;
        go.transform.position = new Vector3(roomDetailsStartPos.transform.position.x, butPosY, roomDetailsStartPos.transform.position.z);
        lastcontentBoundY = lastContentLength;
        return go;
    }
    /// <summary>
    /// Reuses the RoomDetails prefab with an empty name, so only the RoomTotal text gives it
    /// height, plus 0.1 padding. Unlike the room header, it adds itself to createdCartButtons.
    /// </summary>
    public void CreateGrandTotal(float butPosY, float total, out float lastcontentBoundY, ref float contentLength)
    {
        GameObject go = (GameObject)Instantiate(Resources.Load("RoomDetails"));
        go.transform.Find("RoomName").GetComponent<TextMesh>().text = string.Empty;
        go.transform.Find("RoomTotal").GetComponent<TextMesh>().text = "GRAND TOTAL : " + currency + total;
        float lastContentLength = 0;
        lastContentLength = GetCurrentPos(go, ref contentLength, new string[] { "RoomTotal" });
        lastContentLength = lastContentLength + 0.1f;
        contentLength = contentLength + 0.1f;
       
       
        go.transform.parent = parent.transform;
        go.transform.position = new Vector3(roomDetailsStartPos.transform.position.x, butPosY, roomDetailsStartPos.transform.position.z);
        createdCartButtons.Add(go);
        lastcontentBoundY = lastContentLength;
    }
    /// <summary>
    /// Room total row. Its x comes from ShoppingCartColumns rather than the start anchor, so it
    /// lines up with the price column. It has 0.3 padding below.
    /// </summary>
    private void CreateRoomTotal(string roomTotal, float butPosY, out float lastcontentBoundY, ref float contentLength)
    {
        GameObject go = (GameObject)Instantiate(Resources.Load("RoomTotal"));
        go.transform.Find("total").GetComponent<TextMesh>().text = roomTotal;
        float lastContentLength = 0;
        lastContentLength = GetCurrentPos(go, ref contentLength, new string[] { "total" });
        lastContentLength = lastContentLength + 0.3f;
        contentLength = contentLength + 0.3f;
       
       
        go.transform.parent = parent.transform;
        go.transform.position = new Vector3(cartPopup.transform.Find("ShoppingCartColumns").position.x, butPosY, roomDetailsStartPos.transform.position.z);
        createdCartButtons.Add(go);
        lastcontentBoundY = lastContentLength;
    }
    /// <summary>
    /// Adds one row under a product for each part/material pair chosen on the object. The rows
    /// stack down from the product row's ProductAttributes child, so the product row must already
    /// be placed. It returns the stacked height plus padding and the matching cart material
    /// entries.
    /// </summary>
    private void CreateProductAttributes(GameObject currentProductObject, GameObject ProductDetails, out float lastcontentBoundY, ref float contentLength, out List<ShoppingCartNodes.CartProductMaterial> currentProductMaterials)
    {
        currentProductMaterials = new List<ShoppingCartNodes.CartProductMaterial>();
        dragSceneItems ds = currentProductObject.GetComponent<dragSceneItems>();
        Vector3 atrPos = ProductDetails.transform.Find("ProductAttributes").transform.position;
        float my = atrPos.y;
        float totalAttributeHeight = 0;
        float currentAtrHeight = 0;
        // Objects without dragSceneItems, such as texture surfaces, get a fixed 0.425 height and
        // an empty material list. They add nothing to contentLength.
        if(ds == null){
            
            lastcontentBoundY = 0.425f;
            return;
        }
        foreach (KeyValuePair<weltaNor.ProductMaterial, weltaNor.ProductTextureUrl> pm in ds.selectedTextureList)
        {
            ShoppingCartNodes.CartProductMaterial cartprodMat = new ShoppingCartNodes.CartProductMaterial();
            GameObject atrGO = (GameObject)Instantiate(Resources.Load("ProductAttributes"));
            ConfigStatics.PrintIt(pm.Key.partname);
            atrGO.transform.Find("partName").GetComponent<TextMesh>().text = pm.Key.partname;
            atrGO.transform.Find("materialName").GetComponent<TextMesh>().text = pm.Value.colorName;
            // Only the variationthumb child sets each material row's height.
            currentAtrHeight = GetCurrentPos(atrGO, ref contentLength, new string[] { "variationthumb" });
            
          
            atrGO.transform.parent = parent.transform;
            atrGO.transform.position = new Vector3(atrPos.x, my, roomDetailsStartPos.transform.position.z);
            // Moves the local cursor down so the next material row sits below this one.
            my = my - currentAtrHeight;
            totalAttributeHeight += currentAtrHeight;
            createdCartButtons.Add(atrGO);
            cartprodMat.materialId = pm.Value.materialId;
            cartprodMat.partid = pm.Key.partid;
            cartprodMat.partname = pm.Key.partname;
            // Keeps the text after the last "/" in the thumbnail URL, for example
            // ".../tiles/oak.png" gives "oak.png". With no "/", LastIndexOf returns -1, so the
            // whole string is kept.
            cartprodMat.colorName = pm.Value.thumburl.Substring(pm.Value.thumburl.LastIndexOf("/")+1);
            currentProductMaterials.Add(cartprodMat);
        }
        // With no materials, the placeholder child is shown and a 0.45 height is used instead of
        // the 0.425 padding.
        if (ds.selectedTextureList.Count == 0)
        {
            ProductDetails.transform.Find("ProductAttributesNone").gameObject.SetActive(true);
            totalAttributeHeight = 0.45f;
            contentLength = contentLength + 0.45f;
        }
        else
        {
            totalAttributeHeight = totalAttributeHeight + 0.425f;
            contentLength = contentLength + 0.425f;
        }
        lastcontentBoundY = totalAttributeHeight;
    }

    /// <summary>
    /// Builds the row for a placed 3D object from its dragSceneItems product. The shown size is
    /// converted to the display unit. The price comes from CalculatePricePerUnit with a quantity of
    /// 1, and the matching cart entry is filled. The row height comes from its title, thumb and
    /// attribute children.
    /// </summary>
    public GameObject CreateProductContent(GameObject go, float butPosY, out float lastcontentBoundY, ref float contentLength, out float price, out ShoppingCartNodes.CartProduct currentCartProduct)
    {
        ConfigStatics.PrintIt("create product content : ");
        weltaNor.Product _product = go.GetComponent<dragSceneItems>().thisProduct;
        currentCartProduct = new ShoppingCartNodes.CartProduct();
        GameObject ProductDetails = (GameObject)Instantiate(Resources.Load("ProductDetails"));
        ProductDetails.transform.Find("title").GetComponent<TextMesh>().text = _product.title;
        ProductDetails.transform.Find("manufacture_name").GetComponent<TextMesh>().text = _product.manuf_name;
        ConfigStatics.PrintIt("MANUFF NAME : " + _product.manuf_name);
        // setText receives both the full name and a version cut to its first 16 characters.
        string temp = (_product.manuf_name.Length > 16) ? _product.manuf_name.Substring(0, 16) : _product.manuf_name;
        ProductDetails.transform.Find("manufacture_name").GetComponent<Title3dTrim>().setText(_product.manuf_name, temp, false, false);
        
       
        // Product codes are shown only for products priced per item.
        if (_product.pricePerUnit == "per_item")
        {
            ProductDetails.transform.Find("productCode").GetComponent<TextMesh>().text = _product.productCode;
        }
        ProductDetails.transform.Find("price").GetComponent<TextMesh>().text = _product.currency._name + " " + _product.price.ToString();
        ProductDetails.transform.Find("priceUnit").GetComponent<TextMesh>().text = "(" + this.ShortPricePerUnit(_product.pricePerUnit) + ")";
        ProductDetails.transform.Find("currency").GetComponent<TextMesh>().text = string.Empty;
        if (currency == string.Empty)
        {
            currency = _product.currency._name;//price currency
        }
        // The catalog's unit as a short code, compared with the display unit below.
        string dimMes = "mt";
        if (_product.product_size.size_measurement_format == "imperial")
        {
            dimMes = "in";
        }
        dragSceneItems ds = go.GetComponent<dragSceneItems>();
        Vector3 _dimension = new Vector3(ds.pitemWidth, ds.pitemLength, ds.pitemHeight);
        // convertUnit converts only imperial to mt or metric to in. Any other pair, including
        // matching units, just takes absolute values. Every value is rounded to three decimals,
        // for example 10 inches becomes 254 mm.
        _dimension = this.convertAllDimensions(ds.measureUnit, productInfopannel.measurementUnit, _dimension, Vector3.zero);


        // Exact float equality. The star stays hidden only when all three sizes and the unit match
        // the catalog entry.
        if (_product.product_size.size_Width.val == _dimension.x
            && _product.product_size.size_length.val == _dimension.y
            && _product.product_size.size_height.val == _dimension.z
            && dimMes == productInfopannel.measurementUnit)
        {
            ProductDetails.transform.Find("dimension_star").gameObject.SetActive(false);
        }
        else
        {
            ProductDetails.transform.Find("dimension_star").gameObject.SetActive(true);
        }
        ProductDetails.transform.Find("dimension").GetComponent<TextMesh>().text = _dimension.x + " x " + _dimension.y + " x " + _dimension.z + " " + productInfopannel.measurementUnit;
        float _pricePerUnit = this.CalculatePricePerUnit(_product.pricePerUnit, _product.price, _dimension, Vector3.zero, 1, productInfopannel.measurementUnit);
        ProductDetails.transform.Find("totalPrice").GetComponent<TextMesh>().text = _product.currency._name + (_pricePerUnit).ToString();//total Price
        if (_product.manuf_logo != null)
        {
            Texture2D manufAlogo = this.gameObject.GetComponent<productXmlParser>().GetManufacturerLogo(_product.manuf_logo);
        }
        var tHumb = ProductDetails.transform.Find("thumb").GetComponent<tk2dSpriteFromTexture>();
        // The thumbnail is loaded by a coroutine on productXmlParser into the thumb sprite, apart
        // from this build.
        StartCoroutine(this.gameObject.GetComponent<productXmlParser>().GetTProducthumbImage(_product.thumbnailPath, tHumb));
        float lastContentLength = 0;
        lastContentLength = GetCurrentPos(ProductDetails, ref contentLength, new string[] { "title", "thumb", "attribute" });
        
       
        ProductDetails.transform.parent = parent.transform;
        ProductDetails.transform.position = new Vector3(roomDetailsStartPos.transform.position.x, butPosY, roomDetailsStartPos.transform.position.z);
        price = _pricePerUnit;
        lastcontentBoundY = lastContentLength;
        currentCartProduct.changed_size_width = _dimension.x;
        currentCartProduct.changed_size_length = _dimension.y;
        currentCartProduct.changed_size_height = _dimension.z;

        
        // The changed sizes are recorded in the display unit, so the format name follows that
        // unit.
        string changed_size_measurement_format = "imperial";
        if (productInfopannel.measurementUnit == "mt")
        {
            changed_size_measurement_format = "metric";
        }
        currentCartProduct.changed_size_measurement_format = changed_size_measurement_format;


        
        currentCartProduct.title = _product.title;
        currentCartProduct.id = _product.id;
        currentCartProduct.totalPrice = _pricePerUnit;
        currentCartProduct.price_per_unit = _product.pricePerUnit;
        ConfigStatics.PrintIt(_product.shoppingCartType);
        currentCartProduct.type = _product.shoppingCartType;
        // Each placed object becomes its own line, so the quantity is always 1.
        currentCartProduct.qty = 1;
        return ProductDetails;
    }
    /// <summary>
    /// Builds the row for a texture product applied to a surface. textureSnap decides whether the
    /// product is looked up on the floor's room, the ceiling's room or the wall face. When nothing
    /// is found, it returns null with zero outputs, and AddProducts skips the object.
    /// </summary>
    public GameObject CreateProductContent(GameObject go, float butPosY, out float lastcontentBoundY, ref float contentLength, out float price, out ShoppingCartNodes.CartProduct currentCartProduct, string textureSnap, float roomArea)
    {
        weltaNor.Product _product = null;
        if (textureSnap == "floor")
        {
            if (go != null)
            {
                if (go.GetComponent<Floor>() != null)
                {
                    if (go.GetComponent<Floor>().myRoom != null)
                    {
                        if (go.GetComponent<Floor>().myRoom.MyFloorTextureProduct != null)
                        {
                            _product = go.GetComponent<Floor>().myRoom.MyFloorTextureProduct;
                        }
                    }
                }
            }
        }
        else if (textureSnap == "ceiling")
        {
            if (go != null)
            {
                if (go.GetComponent<Ceiling>() != null)
                {
                    if (go.GetComponent<Ceiling>().myRoom != null)
                    {
                        if (go.GetComponent<Ceiling>().myRoom.MyCeilTextureProduct != null)
                        {
                            _product = go.GetComponent<Ceiling>().myRoom.MyCeilTextureProduct;
                        }
                    }
                }
            }
        }
        else if (textureSnap == "wall_face")
        {
            if (go != null)
            {
                if (go.GetComponent<DetectInnerOuterCollision>() != null)
                {
                    if (go.GetComponent<DetectInnerOuterCollision>().MyParentWall != null)
                    {
                        Wall _wall = go.GetComponent<DetectInnerOuterCollision>().MyParentWall;
                        // A wall face object is matched against the wall's backTexture to choose
                        // between the back and front product.
                        if (_wall.backTexture == go.transform)
                        {
                            _product = _wall.backProduct;
                        }
                        else
                        {
                            _product = _wall.frontProduct;
                        }
                    }
                }
            }
        }
        // The new plan's floors and ceilings hold their texture product themselves.
        if (_product == null && go != null && go.GetComponent<Floor_New>() != null)
        {
            _product = go.GetComponent<Floor_New>().MyTextureProduct;
        }
        else if (_product == null && go != null && go.GetComponent<Ceiling_New>() != null)
        {
            _product = go.GetComponent<Ceiling_New>().myCeilingProduct;
        }
        if (_product == null)
        {
            currentCartProduct = null;
            lastcontentBoundY = 0;
            price = 0f;
            return null;
        }
        currentCartProduct = new ShoppingCartNodes.CartProduct();
        GameObject ProductDetails = (GameObject)Instantiate(Resources.Load("ProductDetails"));

        ProductDetails.transform.Find("title").GetComponent<TextMesh>().text = _product.title;
        ProductDetails.transform.Find("manufacture_name").GetComponent<TextMesh>().text = _product.manuf_name;
        ConfigStatics.PrintIt("MANUFF NAME : " + _product.manuf_name);
        string temp = (_product.manuf_name.Length > 16) ? _product.manuf_name.Substring(0, 16) : _product.manuf_name;
        ProductDetails.transform.Find("manufacture_name").GetComponent<Title3dTrim>().setText(_product.manuf_name, temp, false, false);

     

        if (_product.pricePerUnit == "per_item")
        {
            ProductDetails.transform.Find("productCode").GetComponent<TextMesh>().text = _product.productCode;
        }
        
        ProductDetails.transform.Find("price").GetComponent<TextMesh>().text = _product.currency._name + " " + _product.price.ToString();
        ProductDetails.transform.Find("priceUnit").GetComponent<TextMesh>().text = "(" + this.ShortPricePerUnit(_product.pricePerUnit) + ")";
        ProductDetails.transform.Find("currency").GetComponent<TextMesh>().text = string.Empty;
        if (currency == string.Empty)
        {
            currency = _product.currency._name;//price currency
        }

        if (_product.product_size.size_measurement_format == "imperial")
        {
            // The dimension text is hidden for products whose catalog size is imperial.
            ProductDetails.transform.Find("dimension").gameObject.SetActive(false);
        }

       

        // Texture rows carry a price of 0, so they add nothing to room or grand totals.
        float _pricePerUnit = 0;
        ProductDetails.transform.Find("totalPrice").GetComponent<TextMesh>().text = _product.currency._name + (_pricePerUnit).ToString();//total Price
        if (_product.manuf_logo != null)
        {
            Texture2D manufAlogo = this.gameObject.GetComponent<productXmlParser>().GetManufacturerLogo(_product.manuf_logo);
        }
        // Unlike the object overload, the thumbnail is fetched and built into the sprite right
        // here.
        Texture2D productImage = this.gameObject.GetComponent<productXmlParser>().GetThumbImage(_product.thumbnailPath);
        tk2dSpriteFromTexture thumb = ProductDetails.transform.Find("thumb").GetComponent<tk2dSpriteFromTexture>();
        thumb.texture = productImage;
        thumb.ForceBuildWithTexture(productImage);
        float lastContentLength = 0;
        lastContentLength = GetCurrentPos(ProductDetails, ref contentLength, new string[] { "title", "thumb", "attribute" });
        
       
        ProductDetails.transform.parent = parent.transform;
        ProductDetails.transform.position = new Vector3(roomDetailsStartPos.transform.position.x, butPosY, roomDetailsStartPos.transform.position.z);
        price = _pricePerUnit;
        lastcontentBoundY = lastContentLength;
        // Texture products record no changed size.
        currentCartProduct.changed_size_width = 0f;
        currentCartProduct.changed_size_length = 0f;
        currentCartProduct.changed_size_height = 0f;
        string changed_size_measurement_format = "imperial";
        if (productInfopannel.measurementUnit == "mt")
        {
            changed_size_measurement_format = "metric";
        }

        currentCartProduct.changed_size_measurement_format = changed_size_measurement_format;

        currentCartProduct.title = _product.title;
        currentCartProduct.id = _product.id;
        currentCartProduct.totalPrice = _pricePerUnit;
        ConfigStatics.PrintIt(_product.shoppingCartType);
        currentCartProduct.type = _product.shoppingCartType;
        currentCartProduct.qty = 1;
        return ProductDetails;
    }

    /// <summary>
    /// Adds the fixed notes block below the grand total, one SimpleTextMesh per string, justified
    /// by TextSizeChange. Each block is placed at butPosY, which then moves down by its height. It
    /// returns the total height without adding it to contentLength.
    /// </summary>
    public float AddShoppingCartNotes(float butPosY)
    {
        string[] notes = {"<b>Shopping List Notes</b>"
                            ,"   * The product dimensions have been changed from the standard size and the user should check with the supplier whether this option is available."
                            ,"  ** The quantities for room decorations and floor decorations (or any other item calculated by reference to a square metre/foot price) are taken from the area in the design used for that item and rounded to the nearest whole square metre/foot. The user is responsible for checking these calculations are correct and should adjust to allow for wastage (if appropriate). "
                            ," *** Prices shown on the shopping list are the recommended retail prices specified by the supplier when the products were uploaded into selvito planner 3D or an individual price negotiated by a customer.  The prices are editable by the user so they might not reflect the retail price but rather a specially negotiated price or to reflect a supply and fit cost. The associated product information was correct at the time of including the product in selvito planner 3D.  Both the price and product information are subject to change and the user is advised to check the current retail price and associated information before making a decision to purchase any products. "
                            ,"**** If you have changed any information on the shopping list then please save a copy to your local computer because a copy will not be saved on selvito planner 3D. "};
        float lastcontentBoundY = 0;
        float totalNotesSize = 0;
        for (int i = 0; i < notes.Length; i++)
        {
            GameObject notesGO = (GameObject)Instantiate(Resources.Load("SimpleTextMesh"));
            notesGO.GetComponent<TextMesh>().text = notesGO.GetComponent<TextSizeChange>().JustifyAlign(notes[i]);
            // The height is measured after the justified text is set, so it follows the wrapped
            // line count.
            lastcontentBoundY = notesGO.GetComponent<TextMesh>().GetComponent<Renderer>().bounds.size.y;

            totalNotesSize = totalNotesSize + lastcontentBoundY;

            
           
            notesGO.transform.parent = parent.transform;
            notesGO.transform.position = new Vector3(roomDetailsStartPos.transform.position.x, butPosY, roomDetailsStartPos.transform.position.z);
            createdCartButtons.Add(notesGO);
            butPosY = butPosY - lastcontentBoundY;
        }
        return totalNotesSize;
    }

    /// <summary>
    /// Overload for Room that passes only its label.
    /// </summary>
    private ShoppingCartNodes.CartRoom CreateCartRoom(Room r, float roomArea, string roomAreaMeasurement)
    {
        return CreateCartRoom(r.room_label, roomArea, roomAreaMeasurement);
    }

    /// <summary>
    /// Creates the cart entry for a room. Its product list and total are filled by
    /// CreateShoppingCart.
    /// </summary>
    private ShoppingCartNodes.CartRoom CreateCartRoom(string room_label, float roomArea, string roomAreaMeasurement)
    {
        ShoppingCartNodes.CartRoom myCartRoom = new ShoppingCartNodes.CartRoom();
        myCartRoom.area = roomArea;
        myCartRoom.measurementUnit = roomAreaMeasurement;
        myCartRoom._name = room_label;
        return myCartRoom;
    }

    /// <summary>
    /// Destroys every recorded row and drops the cart tree, so a new build is needed before myCart
    /// can be serialized.
    /// </summary>
    public void DeleteCartButtons()
    {
        foreach (GameObject go in createdCartButtons)
        {
            Destroy(go);
        }
        myCart = null;
    }
    public void CloseShoppingCart()
    {
        cartPopup.SetActive(false);
        DeleteCartButtons();
    }
    /// <summary>
    /// convertUnit takes the target unit before the source, so the arguments are swapped here on
    /// purpose. Each axis is converted the same way.
    /// </summary>
    public Vector3 convertAllDimensions(string convertFrom, string convertTo, Vector3 dimensions, Vector3 fractions)
    {
        dimensions.x = this.convertUnit(dimensions.x, convertTo, convertFrom, fractions.x);
        dimensions.y = this.convertUnit(dimensions.y, convertTo, convertFrom, fractions.y);
        dimensions.z = this.convertUnit(dimensions.z, convertTo, convertFrom, fractions.z);
        return dimensions;
    }
    /// <summary>
    /// Converts between inches and millimetres only for the pairs imperial→mt and metric→in. Every
    /// result is made positive and rounded to three decimals. For example, 12 imperial→mt gives
    /// 304.8, and 100 metric→in gives 3.937007, which rounds to 3.937.
    /// </summary>
    public float convertUnit(float DragUnit, string convertTo, string convertFrom, float dropUnit = 0)
    {
        float convertedUnit = Mathf.Abs(DragUnit);
        if (convertFrom == "imperial" && convertTo == "mt")
        {
            convertedUnit = Mathf.Abs(DragUnit * 25.4f); //(  1 inch = 25.4 mm )
        }
        else if (convertFrom == "metric" && convertTo == "in")
        {
            convertedUnit = Mathf.Abs(DragUnit / 25.4f);           //(  1 mm = 1/25.4 inch )
        }
        convertedUnit = Mathf.Round((convertedUnit) * 1000f) / 1000f;
        return convertedUnit;
    }
    /// <summary>
    /// Sends the freshly rebuilt cart XML to the printcart endpoint, the same request
    /// ViewShoppingCart makes.
    /// </summary>
    public void PrintShoppingCart()
    {
        string _cartXml = this.Checkout();
        WWWForm viewShoppingCartForm = new WWWForm();
        viewShoppingCartForm.AddField("xml", _cartXml);
        viewShoppingCartForm.AddField("user_id", ConfigStatics.user_id);
        ConfigStatics.PrintIt("print : " + _cartXml);
        UnityWebRequest viewShoppingCart_www = UnityWebRequest.Post(ConfigStatics.url[ConfigStatics.apiLink] + "printcart?post", viewShoppingCartForm);
        viewShoppingCart_www.chunkedTransfer = false;
        StartCoroutine(RunApi(viewShoppingCart_www, "print"));
    }
    /// <summary>
    /// Yields until the request finishes and then ends, so callers get no result from it.
    /// </summary>
    IEnumerator RunApi(UnityWebRequest addPath, string eventName = "")
    {
        yield return addPath.SendWebRequest();
    }
    /// <summary>
    /// Sends the rebuilt cart XML to the savecart endpoint.
    /// </summary>
    public void EditShoppingCart()
    {
        string _cartXml = this.Checkout();
        WWWForm viewShoppingCartForm = new WWWForm();
        viewShoppingCartForm.AddField("xml", _cartXml);
        viewShoppingCartForm.AddField("user_id", ConfigStatics.user_id);
        ConfigStatics.PrintIt(_cartXml);
        UnityWebRequest viewShoppingCart_www = UnityWebRequest.Post(ConfigStatics.url[ConfigStatics.apiLink] + "savecart?post", viewShoppingCartForm);
        viewShoppingCart_www.chunkedTransfer = false;
        StartCoroutine(RunApi(viewShoppingCart_www, "edit"));
    }
    public void SaveShoppingCart()
    {
        // Checkout below also deletes and rebuilds before serializing, so the XML matches the list
        // as it stands at that moment.
        this.DeleteCartButtons();
        this.CreateShoppingCart();
        string _cartXml = this.Checkout();
        WWWForm saveShoppingCart = new WWWForm();
        saveShoppingCart.AddField("xml", _cartXml);
        saveShoppingCart.AddField("user_id", ConfigStatics.user_id);
        UnityWebRequest saveShoppingCart_www = UnityWebRequest.Post(ConfigStatics.url[ConfigStatics.apiLink] + "savecart?post", saveShoppingCart);
        StartCoroutine(RunApi(saveShoppingCart_www));
    }
    /// <summary>
    /// Rebuilds the list so myCart reflects the current scene, then serializes it with
    /// XmlSerializer into a string. CreateShoppingCart assigns myCart only when
    /// CreateWallPillar.Rooms is not null, and this serialization relies on that.
    /// </summary>
    public string Checkout()
    {
        this.DeleteCartButtons();
        this.CreateShoppingCart();
        var serializer = new XmlSerializer(myCart.GetType());
        using (var sw = new System.IO.StringWriter())
        {
            serializer.Serialize(sw, myCart);
            return sw.ToString();
        }
    }
    /// <summary>
    /// For each product and each of its placed objects, this adds a product row and its material
    /// rows at the cursor. It adds the price to the room total, counts the item and appends the
    /// cart entry to the room. All running values are shared with the caller through ref
    /// parameters.
    /// </summary>
    private void AddProducts(Dictionary<weltaNor.Product, List<GameObject>> lstCartProducts, ref GameObject lastContent, ref float butPosY, ref float currentRoomPrice, ref float contentLength, ref ShoppingCartNodes.CartRoom currentCartRoom, ref float icnt, ref float lastcontentBoundY)
    {
        foreach (KeyValuePair<weltaNor.Product, List<GameObject>> cartProducts in lstCartProducts)
        {
            ConfigStatics.PrintIt("shopping cart product :  " + cartProducts.Key);
            // Client builds leave out accessibility products and products whose supplier is "No
            // Supplier".
            if (ConfigStatics.ClientBuild)
            {
                if (cartProducts.Key.shoppingCartType.Trim() == "accessibility")
                {
                    continue;
                }
                if (cartProducts.Key.manuf_name.Trim() == "No Supplier")
                {
                    continue;
                }
            }
            foreach (GameObject go in cartProducts.Value)
            {
                float cartProductPrice;
                ShoppingCartNodes.CartProduct currentCartProduct;
                if (cartProducts.Key.itemType == "texture")
                {
                    // Texture products use the surface overload, which may find no product. Such
                    // objects are skipped without moving the cursor.
                    lastContent = CreateProductContent(go, butPosY, out lastcontentBoundY, ref contentLength, out cartProductPrice, out currentCartProduct, cartProducts.Key.snapto, currentCartRoom.area);
                    if (lastContent == null)
                    {
                        ConfigStatics.PrintIt("----------- null");
                        continue;
                    }
                }
                else
                {
                    if (go.GetComponent<dragSceneItems>() != null && cartProducts.Key.itemType == "sprite_image_obj")
                    {
                        // Objects of type sprite_image_obj marked as sprites are left off the
                        // list.
                        if (go.GetComponent<dragSceneItems>().isSprite == true)
                        {
                            continue;
                        }
                    }
                    lastContent = CreateProductContent(go, butPosY, out lastcontentBoundY, ref contentLength, out cartProductPrice, out currentCartProduct);
                }
                // The cursor moves past the product row before the material rows, which are laid
                // out from the row's own anchor.
                butPosY = butPosY - lastcontentBoundY;
                currentRoomPrice += cartProductPrice;
                createdCartButtons.Add(lastContent);


                List<ShoppingCartNodes.CartProductMaterial> currentProdMaterials;
                CreateProductAttributes(go, lastContent, out lastcontentBoundY, ref contentLength, out currentProdMaterials);
                // The cursor then moves past the material rows, so the next product starts below
                // them.
                butPosY = butPosY - lastcontentBoundY;

                icnt = icnt + 1;
                currentCartProduct.cartProdMaterials = currentProdMaterials;
                currentCartRoom.cartProduct.Add(currentCartProduct);

            }
        }
    }
    /// <summary>
    /// Lists a Room's wall products. A wall's own products go to the first room that reaches it in
    /// this build, through isParsed. Each face, cube and texture together, goes to the first room
    /// that claims it. A room claims a face when the wall closes only one room, or when
    /// CheckCubeLiesInRoom places the face's products in it.
    /// </summary>
    private void AddWallProducts(Room r, ref GameObject lastContent, ref float butPosY, ref float currentRoomPrice, ref float contentLength, ref ShoppingCartNodes.CartRoom currentCartRoom, ref float icnt, ref float lastcontentBoundY)
    {
        foreach (Wall w in r.walls)
        {
            bool hasOnlyOneRoomAttached = false;
            if (w.isParsed == false)
            {
                w.isParsed = true;
                this.AddProducts(w.cartProductsList, ref lastContent, ref butPosY, ref currentRoomPrice, ref contentLength, ref currentCartRoom, ref icnt, ref lastcontentBoundY);
            }
            // When the wall closes exactly one room, both faces belong to the room being processed
            // without any check.
            if (w.ClosedRoomsList() == 1)
            {
                hasOnlyOneRoomAttached = true;
            }
            // The back flag is set only when this room claims the face, so another room can still
            // claim it later in the same build.
            if (w.isBackCubeParsed == false)
            {
                bool addWall = false;
                if (hasOnlyOneRoomAttached == true)
                {
                    addWall = true;
                }
                else
                {
                    addWall = this.CheckCubeLiesInRoom(r, w, true);
                }
                if (addWall == true)
                {
                    w.isBackCubeParsed = true;
                    this.AddProducts(w.BackCube.GetComponent<DetectInnerOuterCollision>().cartProductsList, ref lastContent, ref butPosY, ref currentRoomPrice, ref contentLength, ref currentCartRoom, ref icnt, ref lastcontentBoundY);
                    this.AddProducts(w.backTexture.GetComponent<DetectInnerOuterCollision>().cartProductsList, ref lastContent, ref butPosY, ref currentRoomPrice, ref contentLength, ref currentCartRoom, ref icnt, ref lastcontentBoundY);

                }
            }
            if (w.isFrontCubeParsed == false)
            {
                bool addWall = false;
                if (hasOnlyOneRoomAttached == true)
                {
                    addWall = true;
                }
                else
                {
                    addWall = this.CheckCubeLiesInRoom(r, w, false);
                }
                if (addWall == true)
                {
                    w.isFrontCubeParsed = true;
                    this.AddProducts(w.FrontCube.GetComponent<DetectInnerOuterCollision>().cartProductsList, ref lastContent, ref butPosY, ref currentRoomPrice, ref contentLength, ref currentCartRoom, ref icnt, ref lastcontentBoundY);
                    this.AddProducts(w.frontTexture.GetComponent<DetectInnerOuterCollision>().cartProductsList, ref lastContent, ref butPosY, ref currentRoomPrice, ref contentLength, ref currentCartRoom, ref icnt, ref lastcontentBoundY);

                }
            }
        }
    }
    /// <summary>
    /// Decides whether one face of a wall belongs to room r. A face with no products on its cube or
    /// texture is accepted at once. Otherwise the cube's list is used if it is not empty, or else
    /// the texture's list. Only the first object of the first product decides, through a downward
    /// raycast.
    /// </summary>
    private bool CheckCubeLiesInRoom(Room r, Wall w, bool isBackCube)
    {
        DetectInnerOuterCollision innerFaceCollision = null;
        DetectInnerOuterCollision outerFaceCollision = null;
        bool addWall = false;
        if (isBackCube)
        {
            innerFaceCollision = w.BackCube.GetComponent<DetectInnerOuterCollision>();
            outerFaceCollision = w.backTexture.GetComponent<DetectInnerOuterCollision>();
        }
        else
        {
            innerFaceCollision = w.FrontCube.GetComponent<DetectInnerOuterCollision>();
            outerFaceCollision = w.frontTexture.GetComponent<DetectInnerOuterCollision>();
        }
        if (innerFaceCollision.cartProductsList.Count == 0 && outerFaceCollision.cartProductsList.Count == 0)
        {
            addWall = true;
        }
        else
        {
            DetectInnerOuterCollision dno = (innerFaceCollision.cartProductsList.Count > 0) ? innerFaceCollision : outerFaceCollision;

            foreach (KeyValuePair<weltaNor.Product, List<GameObject>> lstCartProducts in dno.cartProductsList)
            {
                // Only the first entry is checked; the loop breaks straight after.
                addWall = this.CheckWallProductInRoom(lstCartProducts.Value[0], r);
                break;
            }
        }
        return addWall;
    }
    private void AddWallTextureToRoom()
    {

    }
    /// <summary>
    /// Clears all three flags on every wall from CreateWallPillar, so the next build starts with
    /// every wall and face unclaimed.
    /// </summary>
    private void ResetAllWallParseBool()
    {
        List<Wall> _walls = CreateWallPillar.GetAllWalls();
        foreach (Wall w in _walls)
        {
            w.isParsed = false;
            w.isBackCubeParsed = false;
            w.isFrontCubeParsed = false;
        }
    }
    /// <summary>
    /// Casts a ray straight down the product's local up axis, against layer 12 only (mask 1
    /// &lt;&lt; 12). It returns true when any hit is tagged "floor" and is room r's floor object.
    /// Every hit is checked, so the distance sort does not change the result.
    /// </summary>
    private bool CheckWallProductInRoom(GameObject productObj, Room r)
    {
        bool isInside = false;
        RaycastHit[] hit1 = Physics.RaycastAll(productObj.transform.position, -productObj.transform.up, Mathf.Infinity, 1 << 12).OrderBy(h => h.distance).ToArray();
        foreach (RaycastHit hit in hit1)
        {
            if (hit.collider.tag == "floor" && hit.collider.gameObject == r.floor)
            {
                isInside = true;
            }
        }
        return isInside;
    }
}
