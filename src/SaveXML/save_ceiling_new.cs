/*
 * Ceiling data for XML saving comes in two forms. The local form keeps live objects such as a
 * Material, a Room_New and a Product. The global form keeps save records such as SaveRoomNewGlobal
 * and SaveProduct in their place. Both share element names for the texture product, ceiling
 * material and cart product list.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;
using weltaNor;

namespace SaveXML
{
  [System.Serializable]
  public class SaveCeilingNewLocal
  {

    [XmlElement("myRoom")]
    public string myRoom;
    [XmlElement("myRoomObj")]
    public Room_New myRoomObj;
    [XmlElement("myTextureProduct")]
    public Product MyTextureProduct;
    [XmlElement("ceilMaterial")]
    public Material ceilMaterial;

    [XmlElement("ceilMaterial", typeof(SaveCartProducts))]
    public SaveCartProducts ceilMaterialProduct;

    /// <summary>
    /// XmlArray writes one cartProductsList wrapper with a cartProduct child per entry, and a null
    /// list is left out of the XML.
    /// </summary>
    [XmlArray("cartProductsList")]
    [XmlArrayItem("cartProduct", typeof(SaveCartProducts))]
    public List<SaveCartProducts> cartProductsList;
  }









  [System.Serializable]
  public class SaveCeilingNewGlobal
  {

    [XmlElement("myRoom")]
    public string myRoom;
    [XmlElement("myRoomObj")]
    public SaveRoomNewGlobal myRoomObj;
    [XmlElement("myTextureProduct")]
    public SaveProduct MyTextureProduct;

    [XmlElement("ceilMaterial", typeof(SaveCartProducts))]
    public SaveCartProducts ceilMaterialProduct;

    [XmlArray("cartProductsList")]
    [XmlArrayItem("cartProduct", typeof(SaveCartProducts))]
    public List<SaveCartProducts> cartProductsList;
  }




}
