/*
 * Defines the XmlSerializer data model for catalog, schedule, print and favourite XML documents.
 * Categories nest categories and hold suppliers and ranges. Suppliers and ranges hold products,
 * and each product carries sizes, textures, material parts and asset bundle details. Several root
 * classes each map one kind of document, and some share a root name, so the type handed to the
 * serializer decides the reading. Most catalog types derive from ISelvito and override myName to
 * give a display string. Missing elements leave properties at their defaults.
 */
using System;
using System.Xml.Serialization;
using System.Xml;
using System.Collections.Generic;
using UnityEngine;

namespace weltaNor
{
    /// <summary>
    /// Maps a response holding a user id, the category tree, a result flag, a message and a login
    /// link.
    /// </summary>
    [Serializable]
    [XmlRoot("response")]
    public class selvitoXML
    {
        [XmlElement("user_id")]
        public int user_id { get; set; }

        /// <summary>
        /// The categories element is a wrapper whose repeated category children each become a
        /// Category.
        /// </summary>
        [SerializeField]
        [XmlArray("categories")]
        [XmlArrayItem("category", typeof(Category))]
        public List<Category> Modules { get; set; }

        [XmlElement("result")]
        public bool result { get; set; }
        [XmlElement("msg")]
        public string message { get; set; }

        [XmlElement("login_link")]
        public string login_link { get; set; }
    }

    [Serializable]
    [XmlRoot("root")]
    public class ScheduleRoot
    {
        /// <summary>
        /// Modules starts as an empty list, so a ScheduleRoot built in code can take schedules at
        /// once.
        /// </summary>
        public ScheduleRoot()
        {
            Modules = new List<ScheduleSelvito>();
        }

        [XmlElement("userid")]
        public int user_id { get; set; }

        /// <summary>
        /// With XmlElement on a list and no XmlArray, schedule elements repeat directly under the
        /// root with no wrapper.
        /// </summary>
        [XmlElement("schedule", typeof(ScheduleSelvito))]
        public List<ScheduleSelvito> Modules { get; set; }
    }

    /// <summary>
    /// Uses the same root name as ScheduleRoot but holds one schedule, plus a bundle path and the
    /// category tree.
    /// </summary>
    [Serializable]
    [XmlRoot("root")]
    public class MainSchedule
    {

        [XmlElement("userid")]
        public int user_id { get; set; }

        [XmlElement("schedule", typeof(ScheduleSelvito))]
        public ScheduleSelvito ActualSchedule { get; set; }

        [XmlElement("asset_bundle_path")]
        public string bundleLink { get; set; }

        [SerializeField]
        [XmlArray("categories")]
        [XmlArrayItem("category", typeof(Category))]
        public List<Category> Modules { get; set; }
    }

    /// <summary>
    /// Category is recursive. Its own categories element nests more categories to any depth, and
    /// each level may also carry suppliers and ranges.
    /// </summary>
    [SerializeField]
    public class Category : ISelvito
    {
        [XmlElement("id")]
        public int id { get; set; }
        [XmlElement("name")]
        public string _name { get; set; }
        [XmlElement("desc")]
        public string Catdesc { get; set; }

        [XmlArray("categories")]
        [XmlArrayItem("category", typeof(Category))]
        public List<Category> subcategory { get; set; }

        [SerializeField]
        [XmlElement("suppliers")]
        public Suppliers suppliers { get; set; }

        [XmlArray("ranges")]
        [XmlArrayItem("range", typeof(SupRange))]
        public List<SupRange> supplierrange { get; set; }

        /// <summary>
        /// Returns the name element's text, or null when there is none.
        /// </summary>
        public override string myName()
        {
            return this._name;
        }
    }

    [SerializeField]
    public class Suppliers
    {
       
        /// <summary>
        /// Both lists are read as repeated elements straight under suppliers, so an selvito element
        /// and a supplier element fill separate lists.
        /// </summary>
        [XmlElement("selvito")]
        public List<Selvito> selvito { get; set; }

        [XmlElement("supplier")]
        public List<ProductSupplier> supplier { get; set; }
    }



    /// <summary>
    /// Holds a supplier's ranges and products, each under its own wrapper element.
    /// </summary>
    [Serializable]
    public class ProductSupplier : ISelvito
    {
        [XmlElement("id")]
        public int id { get; set; }
        [XmlElement("name")]
        public string _name { get; set; }

        [XmlArray("ranges")]
        [XmlArrayItem("range", typeof(SupRange))]
        public List<SupRange> supplierrange { get; set; }

        [XmlArray("products")]
        [XmlArrayItem("product", typeof(Product))]
        public List<Product> product { get; set; }
        
       
        public override string myName()
        {
            // Without a name element the label falls back to "Supplier".
            if(_name == null)
            { return "Supplier"; }
            return this._name;
        }
    }


    /// <summary>
    /// Has the same shape as ProductSupplier but is filled from selvito elements.
    /// </summary>
    [Serializable]
    public class Selvito : ISelvito
    {
        [XmlElement("id")]
        public int id { get; set; }
        [XmlElement("name")]
        public string _name { get; set; }

        [XmlArray("ranges")]
        [XmlArrayItem("range", typeof(SupRange))]
        public List<SupRange> supplierrange { get; set; }

        [XmlArray("products")]
        [XmlArrayItem("product", typeof(Product))]
        public List<Product> product { get; set; }

        /// <summary>
        /// Always returns "No Supplier", whatever _name holds.
        /// </summary>
        public override string myName()
        {
            return "No Supplier";
        }
    }

    /// <summary>
    /// Ranges nest inside ranges through their own ranges element, and each level can list
    /// products.
    /// </summary>
    [Serializable]
    public class SupRange : ISelvito
    {
        [XmlElement("id")]
        public int id { get; set; }
        [XmlElement("name")]
        public string _name { get; set; }

        [XmlArray("products")]
        [XmlArrayItem("product", typeof(Product))]
        public List<Product> product { get; set; }

        [XmlArray("ranges")]
        [XmlArrayItem("range", typeof(SupRange))]
        public List<SupRange> supRange { get; set; }


        public override string myName()
        {
            return this._name;
        }
    }

    //Product Class
    [Serializable]
    public class Product : ISelvito
    {
        /// <summary>
        /// The many fields and properties each read one child element of a product element.
        /// </summary>
        [XmlElement("id")]
        public int id { get; set; }
        [XmlElement("title")]
        public string title { get; set; }
        [XmlElement("thumbnail")]
        public string thumbnailPath { get; set; }
        [XmlElement("code_first")]
        public string productCode { get; set; }
        [XmlElement("short_desc")]
        public string short_desc { get; set; }
        [XmlElement("long_desc")]
        public string long_desc { get; set; }
        [XmlElement("price")]
        public float price { get; set; }
        /// <summary>
        /// The initializer makes a product with no published element count as published, since the
        /// serializer sets this only when the element is present.
        /// </summary>
        [XmlElement("published")]
        public bool is_published = true;
        /// <summary>
        /// Reads the type attribute and the text of the currency element.
        /// </summary>
        [XmlElement("currency")]
        public Currency currency { get; set; }
        [XmlElement("priceunit")]
        public string pricePerUnit { get; set; }
        [XmlElement("snapto")]
        public string snapto { get; set; }
        [XmlElement("file")]
        public string filePath { get; set; }
        [XmlElement("item_type")]
        public string shoppingCartType { get; set; }

        [XmlElement("product_height", typeof(ProductHeight))]
        public ProductHeight product_height { get; set; }

        [XmlElement("product_size", typeof(ProductSize))]
        public ProductSize product_size { get; set; }
        /// <summary>
        /// Shares the ProductSize shape with product_size. The isSizeOverride flag below defaults
        /// to false when its element is missing.
        /// </summary>
        [XmlElement("product_override_size", typeof(ProductSize))]
        public ProductSize product_override_size { get; set; }
        [XmlElement("isSizeOverride")]
        public bool isSizeOverride = false;

        /// <summary>
        /// Holds texture_path strings inside a default_texture wrapper.
        /// </summary>
        [XmlArray("default_texture")]
        [XmlArrayItem("texture_path", typeof(string))]
        public List<string> defaultTextures;

        [XmlElement("decorate_texture")]
        public string decorate_texture_path;

        [XmlElement("item_2D", typeof(Item2D))]
        public Item2D item_2D;


        [XmlElement("is_transparent")]
        public bool is_transparent;

        [XmlElement("more_info")]
        public string more_info { get; set; }

        [XmlElement("manuf_logo")]
        public string manuf_logo { get; set; }

        [XmlElement("permanent_lock")]
        public bool permanent_lock;

        [XmlElement("lock_by_default")]
        public bool islocked;

        /// <summary>
        /// Here the supplier element is read as plain text, unlike the supplier elements under
        /// suppliers, which become ProductSupplier objects.
        /// </summary>
        [XmlElement("supplier")]
        public string manuf_name { get; set; }

        [XmlElement("favouriteProducts")]
        public bool is_favorite { get; set; }

        [XmlElement("type")]
        public string itemType { get; set; }

        [XmlArray("attributes")]
        [XmlArrayItem("attr", typeof(ProductMaterial))]
        public List<ProductMaterial> prodMaterials { get; set; }

        /// <summary>
        /// Reads related product ids as integers from repeated id children.
        /// </summary>
        [XmlArray("related_products")]
        [XmlArrayItem("id", typeof(int))]
        public List<int> related_products { get; set; }

        /// <summary>
        /// The wrapper and each item are both named colorList.
        /// </summary>
        [XmlArray("colorList")]
        [XmlArrayItem("colorList", typeof(string))]
        public List<string> preDefinedColorList;


        [XmlArray("keywords")]
        [XmlArrayItem("keyword", typeof(string))]
        public List<string> keywords { get; set; }

        [XmlElement("mtl")]
        public string mtlfilePath { get; set; }

        [XmlElement("colorType")]
        public string textureType { get; set; }

        [XmlElement("backendColor")]
        public string backEndColor { get; set; }

        [XmlElement("asset_bundle_path")]
        public string bundleLink { get; set; }

        [XmlElement("asset_bundle")]
        public string asset_bundle_name { get; set; }

        [XmlElement("asset_bundle_id")]
        public string product_bundleId { get; set; }

        [XmlElement("asset_bundle_texture")]
        public string assetTextureBundle { get; set; }

        /// <summary>
        /// The wrapper and each item are both named asset_bundle_attributes.
        /// </summary>
        [XmlArray("asset_bundle_attributes")]
        [XmlArrayItem("asset_bundle_attributes", typeof(AssetBundleAttribute))]
        public List<AssetBundleAttribute> AssetBundleAttributeList;

        /// <summary>
        /// Joins three paths with "~~". A missing value adds nothing, so a product without a
        /// decorate texture gives "thumb~~~~logo"-style text.
        /// </summary>
        public override string myName()
        {
            return this.thumbnailPath + "~~" + this.decorate_texture_path + "~~" + this.manuf_logo;
        }
    }
    [Serializable]
    public class AssetBundleAttribute
    {
        [XmlElement("id")]
        public int id { get; set; }

        [XmlElement("title")]
        public string title { get; set; }

        [XmlElement("attribute_type")]
        public int attributeType { get; set; }

        [XmlElement("material_name")]
        public string materialName { get; set; }

        [XmlElement("albedo_texture_asset_bundle")]
        public string albedoTextureAssetBundle { get; set; }

        [XmlElement("albedo_texture_asset_bundle_id")]
        public string albedoTextureAssetBundleId { get; set; }

        /// <summary>
        /// Color is a Unity struct whose public fields r, g, b and a are read as child elements of
        /// albedo_colour.
        /// </summary>
        [XmlElement("albedo_colour")]
        public Color AlbedoColour { get; set; }

        [XmlElement("thumbnail_type")]
        public string ThumbnailType { get; set; }

        /// <summary>
        /// The hide flags are read as integers, not booleans.
        /// </summary>
        [XmlElement("hide_2d")]
        public int hide2d { get; set; }

        [XmlElement("hide_3d")]
        public int hide3d { get; set; }

        [XmlElement("hide_floorplan")]
        public int hideFloorplan { get; set; }

        [XmlElement("hide_material")]
        public int hide_material { get; set; }

        [XmlElement("animation_name")]
        public string animationName { get; set; }

        [XmlElement("animation_trigger")]
        public string animationTrigger { get; set; }

        [XmlElement("colourPalette_available")]
        public int colour_palette_available { get; set; }
    }
    [Serializable]
    public class Item2D
    {
        [XmlElement("url")]
        public string url { get; set; }

        [XmlElement("measurement_format")]
        public string measurement_unit { get; set; }

        [XmlElement("width", typeof(SizeFloat))]
        public SizeFloat width { get; set; }

        [XmlElement("length", typeof(SizeFloat))]
        public SizeFloat length { get; set; }
    }

    [Serializable]
    public class Currency
    {
        [XmlAttribute("type")]
        public string type { get; set; }

        /// <summary>
        /// XmlText takes the element's text content, while the type attribute above goes to type.
        /// </summary>
        [XmlText(typeof(string))]
        public string _name { get; set; }
    }

    [Serializable]
    public class ProductHeight
    {
        [XmlElement("format")]
        public string format { get; set; }

        /// <summary>
        /// This holds a number, while format, fraction and direction are read as text.
        /// </summary>
        [XmlElement("val")]
        public float val { get; set; }

        [XmlElement("fraction")]
        public string fraction { get; set; }

        [XmlElement("direction")]
        public string direction { get; set; }
    }

    [Serializable]
    public class ProductSize
    {
        [XmlElement("size_measurement_format")]
        public string size_measurement_format { get; set; }

        [XmlElement("size_width", typeof(Size))]
        public Size size_Width { get; set; }

        /// <summary>
        /// The size_depth element fills a property named size_length.
        /// </summary>
        [XmlElement("size_depth", typeof(Size))]
        public Size size_length { get; set; }

        [XmlElement("size_height", typeof(Size))]
        public Size size_height { get; set; }

        /// <summary>
        /// A plain float, unlike width, depth and height, which each carry a val and a fraction.
        /// </summary>
        [XmlElement("size_heightAbvFloor")]
        public float heightAbvFloor { get; set; }
    }
    [Serializable]
    public class Size
    {
        [XmlElement("val")]
        public float val { get; set; }

        [XmlElement("fraction")]
        public string fraction { get; set; }
    }

    [Serializable]
    public class SizeFloat
    {
        /// <summary>
        /// SizeFloat reads fraction as a float, while Size reads it as a string.
        /// </summary>
        [XmlElement("val")]
        public float val { get; set; }

        [XmlElement("fraction")]
        public float fraction { get; set; }
    }

    //Product materials class
    [Serializable]
    public class ProductMaterial
    {
        [XmlElement("partname")]
        public string partname { get; set; }

        /// <summary>
        /// Texture is the wrapper, and each changetexture child becomes one ProductTextureUrl.
        /// </summary>
        [XmlArray("Texture")]
        [XmlArrayItem("changetexture", typeof(ProductTextureUrl))]
        public List<ProductTextureUrl> prodTextureUrls { get; set; }

        [XmlElement("part_id")]
        public string partid { get; set; }
    }

    [Serializable]
    public class ProductTextureUrl
    {
        [XmlElement("thumburl")]
        public string thumburl { get; set; }

        [XmlElement("textureurl")]
        public string textureurl { get; set; }

        [XmlElement("colorname")]
        public string colorName { get; set; }

        /// <summary>
        /// The texture_id element fills materialId.
        /// </summary>
        [XmlElement("texture_id")]
        public string materialId { get; set; }
    }

    [Serializable]
    public class ScheduleSelvito : ISelvito
    {
        [XmlElement("user_id")]
        public int user_id { get; set; }

        [XmlElement("id")]
        public int scheduleId { get; set; }

        [XmlElement("title")]
        public string title { get; set; }

        [XmlElement("url")]
        public string url { get; set; }

        /// <summary>
        /// A schedule is labelled by its title.
        /// </summary>
        public override string myName()
        {
            return this.title;
        }
    }

    /// <summary>
    /// Maps print settings under a print root element.
    /// </summary>
    [Serializable]
    [XmlRoot("print")]
    public class PrintRootSettings
    {
        [XmlElement("unit")]
        public string unit { get; set; }

        [XmlElement("paper_size")]
        public string paperSize { get; set; }

        [XmlElement("paper_scale")]
        public string paperScale { get; set; }

        /// <summary>
        /// The paper_orientation element fills a property named url.
        /// </summary>
        [XmlElement("paper_orientation")]
        public string url { get; set; }

        [XmlElement("image_width")]
        public int imageWidth { get; set; }

        [XmlElement("image_height")]
        public int imageHeight { get; set; }

        [XmlElement("plan_id")]
        public int planId { get; set; }
    }
}



namespace weltaNor
{
    /// <summary>
    /// Abstract base for catalog and schedule types; each subclass supplies its display string
    /// through myName.
    /// </summary>
    public abstract class ISelvito : IMyInterface
    {
        public abstract string myName();
        public void ShowName()
        {

            string delllll = myName();
        }
    }

    /// <summary>
    /// Favourites lists product elements directly under the root, with no wrapper.
    /// </summary>
    [Serializable]
    [XmlRoot("Favourites")]
    public class FavoriteProducts
    {
        [XmlElement("product", typeof(Product))]
        public List<Product> products { get; set; }
    }
}
