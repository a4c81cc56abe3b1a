/*
 * Wall data for XML saving comes in two forms that share most element names. The local form mixes
 * save records with live Unity objects such as GameObject, Material, Texture and Product. The
 * global form holds SaveDragSceneItems and SaveCartProducts in their place. Both keep state flags,
 * thickness, measured length, pillar and texture positions, transform position and scale, product
 * lists for each wall side and six texture slots.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;
using weltaNor;

namespace SaveXML
{
  /// <summary>
  /// The element names here, including the spelling of alreadyAddded, are what saved files hold, so
  /// renaming one would stop that value from loading.
  /// </summary>
  [System.Serializable]
  public class SaveWallNewLocal
  {

    //wall Data Parsed
    [XmlElement("alreadyAddded")]
    public bool alreadyAdded = false;

    [XmlElement("frontTextureMat")]
    public SaveProduct frontTextureMat;

    [XmlElement("backTextureMat")]
    public SaveProduct backTextureMat;

    [XmlElement("wall_name")]
    public string wall_name;

    [XmlElement("isMovable")]
    public bool isMovable;

    /// <summary>
    /// The false defaults on these flags stay in place whenever the matching element is absent from
    /// loaded XML.
    /// </summary>
    [XmlElement("isHidden")]
    public bool isHidden = false;

    [XmlElement("islocked")]
    public bool islocked = false;

    [XmlElement("isDefaultTopTexture")]
    public bool isDefaultTopTexture = false;

    [XmlElement("Thickness")]
    public float thickness;

    [XmlElement("wallMeasureVal")]
    public float wallMeasureVal;

    /// <summary>
    /// The two pillar positions, the texture positions, position and scale all use SaveVector3
    /// rather than Unity's Vector3.
    /// </summary>
    [XmlElement("pillarAPosition")]
    public SaveVector3 pillarAPosition;

    [XmlElement("pillarBPosition")]
    public SaveVector3 pillarBPosition;

    [XmlElement("frontTexturePosition")]
    public SaveVector3 frontTexturePosition;

    [XmlElement("backTexturePosition")]
    public SaveVector3 backTexturePosition;

    [XmlElement("position")]
    public SaveVector3 position;

    [XmlElement("scale")]
    public SaveVector3 scale;



    [XmlElement("isParsed")]
    public bool isParsed = false;
    /// <summary>
    /// Products are split into five lists: centre line, back cubes, back textures, front cubes and
    /// front textures. Each list has its own wrapper element, so the shared cartProduct item name
    /// does not mix them.
    /// </summary>
    [XmlArray("centerLineProducts")]
    [XmlArrayItem("cartProduct", typeof(SaveCartProducts))]
    public List<SaveCartProducts> centerLineProducts;

    [XmlArray("backCubeProducts")]
    [XmlArrayItem("cartProduct", typeof(SaveCartProducts))]
    public List<SaveCartProducts> backCubeProducts;


    [XmlArray("backTextureProducts")]
    [XmlArrayItem("cartProduct", typeof(SaveCartProducts))]
    public List<SaveCartProducts> backTextureProducts;


    [XmlArray("frontCubeProducts")]
    [XmlArrayItem("cartProduct", typeof(SaveCartProducts))]
    public List<SaveCartProducts> frontCubeProducts;


    [XmlArray("frontTextureProducts")]
    [XmlArrayItem("cartProduct", typeof(SaveCartProducts))]
    public List<SaveCartProducts> frontTextureProducts;

    /// <summary>
    /// This form keeps live GameObjects here, while the global form stores SaveDragSceneItems under
    /// the same allProductsOnWall name.
    /// </summary>
    [XmlArray("allProductsOnWall")]
    [XmlArrayItem("allProductsOnWall", typeof(GameObject))]
    public List<GameObject> allProductsOnWall;

    [XmlArray("allWallTextures")]
    [XmlArrayItem("cartProduct", typeof(Texture))]
    public List<Texture> saveAllWallTextures;

    [XmlArray("allWallMaterials")]
    [XmlArrayItem("allWallMats", typeof(Texture))]
    public List<Material> saveAllWallMaterials;

    [XmlArray("allWallMaterialsColors")]
    [XmlArrayItem("allWallMatColor", typeof(Color))]
    public List<Color> saveAllWallMaterialsColors;

    /// <summary>
    /// There are six texture slots, wallTexture0S through wallTexture5S, each its own element. This
    /// form holds Product objects and the global form holds SaveCartProducts under the same names.
    /// </summary>
    [XmlElement("wallTexture1", typeof(Product))]
    public Product wallTexture1S;

    [XmlElement("wallTexture2", typeof(Product))]
    public Product wallTexture2S;

    [XmlElement("wallTexture3", typeof(Product))]
    public Product wallTexture3S;

    [XmlElement("wallTexture4", typeof(Product))]
    public Product wallTexture4S;

    [XmlElement("wallTexture5", typeof(Product))]
    public Product wallTexture5S;


    [XmlElement("wallTexture0", typeof(Product))]
    public Product wallTexture0S;

    /// <summary>
    /// This field maps each Product to a list of GameObjects, and the global form has no matching
    /// field.
    /// </summary>
    [XmlArray("wallCartProducts")]
    [XmlArrayItem("wallCartProduct", typeof(Dictionary<int, SaveProduct>))]

    public Dictionary<Product, List<GameObject>> wallCartProducts;

    /// <summary>
    /// Both forms keep wall points and pillar points as Unity Vector3 values, unlike the
    /// SaveVector3 fields above.
    /// </summary>
    [XmlArray("wallPointList")]
    [XmlArrayItem("wallPoint", typeof(Vector3))]
    public List<Vector3> wallPointList;
    [XmlArray("wallPillarPointList")]
    [XmlArrayItem("wallPillarPoint", typeof(Vector3))]
    public List<Vector3> wallPillarPointList;

  }


  /// <summary>
  /// This class mirrors SaveWallNewLocal field for field but drops the texture and material lists
  /// and the product dictionary. Live objects are swapped for save records.
  /// </summary>
  [System.Serializable]
  public class SaveWallNewGlobal
  {

    //wall Data Parsed
    [XmlElement("alreadyAddded")]
    public bool alreadyAdded = false;

    [XmlElement("frontTextureMat")]
    public SaveProduct frontTextureMat;

    [XmlElement("backTextureMat")]
    public SaveProduct backTextureMat;

    [XmlElement("wall_name")]
    public string wall_name;

    [XmlElement("isMovable")]
    public bool isMovable;

    [XmlElement("isHidden")]
    public bool isHidden = false;

    [XmlElement("islocked")]
    public bool islocked = false;

    [XmlElement("isDefaultTopTexture")]
    public bool isDefaultTopTexture = false;

    [XmlElement("Thickness")]
    public float thickness;

    [XmlElement("wallMeasureVal")]
    public float wallMeasureVal;

    [XmlElement("pillarAPosition")]
    public SaveVector3 pillarAPosition;

    [XmlElement("pillarBPosition")]
    public SaveVector3 pillarBPosition;

    [XmlElement("frontTexturePosition")]
    public SaveVector3 frontTexturePosition;

    [XmlElement("backTexturePosition")]
    public SaveVector3 backTexturePosition;

    [XmlElement("position")]
    public SaveVector3 position;

    [XmlElement("scale")]
    public SaveVector3 scale;



    [XmlElement("isParsed")]
    public bool isParsed = false;
    [XmlArray("centerLineProducts")]
    [XmlArrayItem("cartProduct", typeof(SaveCartProducts))]
    public List<SaveCartProducts> centerLineProducts;

    [XmlArray("backCubeProducts")]
    [XmlArrayItem("cartProduct", typeof(SaveCartProducts))]
    public List<SaveCartProducts> backCubeProducts;


    [XmlArray("backTextureProducts")]
    [XmlArrayItem("cartProduct", typeof(SaveCartProducts))]
    public List<SaveCartProducts> backTextureProducts;


    [XmlArray("frontCubeProducts")]
    [XmlArrayItem("cartProduct", typeof(SaveCartProducts))]
    public List<SaveCartProducts> frontCubeProducts;


    [XmlArray("frontTextureProducts")]
    [XmlArrayItem("cartProduct", typeof(SaveCartProducts))]
    public List<SaveCartProducts> frontTextureProducts;

    /// <summary>
    /// Items placed on the wall are saved here as SaveDragSceneItems records in place of live
    /// GameObjects.
    /// </summary>
    [XmlArray("allProductsOnWall")]
    [XmlArrayItem("allProductsOnWall", typeof(SaveDragSceneItems))]
    public List<SaveDragSceneItems> allProductsOnWall;

    [XmlArray("allWallMaterialsColors")]
    [XmlArrayItem("allWallMatColor", typeof(Color))]
    public List<Color> saveAllWallMaterialsColors;

    /// <summary>
    /// Each slot holds a SaveCartProducts record and is left out of the XML when null, so an empty
    /// slot loads as null.
    /// </summary>
    [XmlElement("wallTexture1", typeof(SaveCartProducts))]
    public SaveCartProducts wallTexture1S;

    [XmlElement("wallTexture2", typeof(SaveCartProducts))]
    public SaveCartProducts wallTexture2S;

    [XmlElement("wallTexture3", typeof(SaveCartProducts))]
    public SaveCartProducts wallTexture3S;

    [XmlElement("wallTexture4", typeof(SaveCartProducts))]
    public SaveCartProducts wallTexture4S;

    [XmlElement("wallTexture5", typeof(SaveCartProducts))]
    public SaveCartProducts wallTexture5S;


    [XmlElement("wallTexture0", typeof(SaveCartProducts))]
    public SaveCartProducts wallTexture0S;

    [XmlArray("wallPointList")]
    [XmlArrayItem("wallPoint", typeof(Vector3))]
    public List<Vector3> wallPointList;
    [XmlArray("wallPillarPointList")]
    [XmlArrayItem("wallPillarPoint", typeof(Vector3))]
    public List<Vector3> wallPillarPointList;

  }


}
