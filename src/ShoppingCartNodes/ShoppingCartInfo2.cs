/*
 * Maps the shopping_cart XML document onto plain classes for XmlSerializer. The root carries
 * currency, unit, design id and total and holds rooms; each room holds products, and each product
 * holds per-part material choices. The XmlElement, XmlArray and XmlArrayItem names decide which
 * tags are read and written, so property names may differ from them.
 */
using UnityEngine;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Collections.Generic;

namespace ShoppingCartNodes
{
    [System.Serializable]
    [XmlRoot("shopping_cart")]
    public class ShoppingCartRoot
    {

        /// <summary>
        /// XmlSerializer needs a public parameterless constructor on each of these types.
        /// </summary>
        public ShoppingCartRoot() { }
        
        /// <summary>
        /// A list serialises as a wrapper element with one child per item, here rooms containing
        /// room elements. When the wrapper is absent on read, the property stays null.
        /// </summary>
        [XmlArray("rooms")]
        [XmlArrayItem("room", typeof(CartRoom))]
        public List<CartRoom> cartRoom { get; set; }

        [XmlElement("currency")]
        public string currency { get; set; }
                
        /// <summary>
        /// Numbers are parsed in XML's culture-independent format, so a decimal point is expected
        /// whatever the device locale.
        /// </summary>
        [XmlElement("cart_total")]
        public float total { get; set; }

        [XmlElement("unit")]
        public string measurementUnit { get; set; }

        [XmlElement("design_id")]
        public string design_id { get; set; }
    }

    [System.Serializable]
    public class CartRoom
    {
        public CartRoom() { }

        [XmlElement("name")]
        public string _name { get; set; }

        [XmlElement("area")]
        public float area { get; set; }

        [XmlElement("unit")]
        public string measurementUnit { get; set; }

        [XmlElement("total")]
        public float total { get; set; }

        [XmlArray("products")]
        [XmlArrayItem("product", typeof(CartProduct))]
        public List<CartProduct> cartProduct { get; set; }
    }

    [System.Serializable]
    public class CartProduct
    {
        public CartProduct() { }

        [XmlElement("id")]
        public int id { get; set; }

        [XmlElement("type")]
        public string type { get; set; }

        [XmlElement("title")]
        public string title { get; set; }

        [XmlElement("price_total")]
        public float totalPrice { get; set; }

        [XmlElement("qty")]
        public int qty { get; set; }

        [XmlElement("changed_size_width")]
        public float changed_size_width { get; set; }

        [XmlElement("changed_size_height")]
        public float changed_size_height { get; set; }

        /// <summary>
        /// This is bound to the changed_size_depth element although the property is named length;
        /// the element name is what governs.
        /// </summary>
        [XmlElement("changed_size_depth")]
        public float changed_size_length { get; set; }

        [XmlElement("changed_size_measurement_format")]
        public string changed_size_measurement_format { get; set; }

        /// <summary>
        /// Kept as a string, unlike the float totals, so its content is not parsed as a number.
        /// </summary>
        [XmlElement("price_per_unit")]
        public string price_per_unit { get; set; }

        /// <summary>
        /// The wrapper tag must read matrials exactly for materials to load.
        /// </summary>
        [XmlArray("matrials")]
        [XmlArrayItem("material", typeof(CartProductMaterial))]
        public List<CartProductMaterial> cartProdMaterials { get; set; }
    }

    [System.Serializable]
    public class CartProductMaterial
    {
        public CartProductMaterial() { }


        [XmlElement("part_id")]
        public string partid { get; set; }

        [XmlElement("part_name")]
        public string partname { get; set; }

        [XmlElement("material_id")]
        public string materialId { get; set; }

        [XmlElement("material_value")]
        public string colorName { get; set; }

    }
}
