/*
 * Room data for XML saving comes in two forms. Each nests its walls, floor and ceiling and adds
 * flags, label text and position, saved points and wall measure lines. SaveRoomNewLocal nests the
 * local wall, floor and ceiling types and also keeps a live GameObject for the room label.
 * SaveRoomNewGlobal nests the global types and adds the floor texture and ceiling material as
 * SaveCartProducts.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;
namespace SaveXML
{
  [System.Serializable]
  public class SaveRoomNewLocal
  {

    [XmlElement("isClosed")]
    public bool isClosed;

    [XmlArray("cartProductsList")]

    [XmlArrayItem("cartProduct", typeof(SaveCartProducts))]
    public List<SaveCartProducts> cartProductsList;
    /// <summary>
    /// Unlike the XmlArray lists, XmlElement on a list writes each pillar as its own repeated
    /// pillars element directly inside the room, with no wrapper.
    /// </summary>
    [XmlElement("pillars")]

    public List<SavePillar> pillars;
    [XmlElement("walls")]


    public List<SaveWallNewLocal> walls;

    /// <summary>
    /// This is stored as parentRoom, not by the field name, so the element names and not the C#
    /// names must stay the same for saved rooms to load.
    /// </summary>
    [XmlElement("parentRoom")]
    public bool PARENT_ROOM;
    [XmlElement("name")]
    public string room_name;

    [XmlElement("label")]
    public string room_label;
    [XmlElement("floor")]
    public SaveFloorNewLocal floor;
    [XmlElement("ceiling")]
    public SaveCeilingNewLocal ceiling;

    /// <summary>
    /// The serializer only sets members whose elements are present, so a room saved without this
    /// element loads with the false default.
    /// </summary>
    [XmlElement("isParsed")]
    public bool isParsed = false;

    [XmlElement("isMoved")]
    public bool isMoved = false;

    [XmlElement("showLabel")]
    public bool showLabel;

    [XmlElement("showDimension")]
    public bool showDimension;

    [XmlElement("mysavedPoint")]

    public List<Vector3> mysavedPoint;

    [XmlElement("showRoomCeiling")]
    public bool showRoomCeiling;

    [XmlElement("roomLabelObject")]
    public GameObject roomlabelObject;


    [XmlArray("wallmeasureToolList")]
    [XmlArrayItem("wallmeasureTool", typeof(SaveWallMeasureLine))]
    public List<SaveWallMeasureLine> wallMeasureList;
    [XmlElement("saveLabelPos")]
    public SaveVector3 savedLabelPos;

  }



  /// <summary>
  /// Unlike the local form, saved points are a SaveVector3 array, again written as repeated
  /// elements without a wrapper.
  /// </summary>
  [System.Serializable]
  public class SaveRoomNewGlobal
  {

    [XmlElement("isClosed")]
    public bool isClosed;

    [XmlArray("cartProductsList")]

    [XmlArrayItem("cartProduct", typeof(SaveCartProducts))]
    public List<SaveCartProducts> cartProductsList;

    [XmlElement("walls")]


    public List<SaveWallNewGlobal> walls;


    [XmlElement("name")]
    public string room_name;

    [XmlElement("label")]
    public string room_label;
    [XmlElement("floor")]
    public SaveFloorNewGlobal floor;
    [XmlElement("ceiling")]
    public SaveCeilingNewGlobal ceiling;

    [XmlElement("isParsed")]
    public bool isParsed = false;

    [XmlElement("isMoved")]
    public bool isMoved = false;

    [XmlElement("showLabel")]
    public bool showLabel;

    [XmlElement("showDimension")]
    public bool showDimension;
    [XmlElement("mysavedPoint")]

    public SaveVector3[] mysavedPoint;
    [XmlElement("areCeilingsHidden")]
    public bool areCeilingsHidden = false;

    [XmlElement("floorTexture", typeof(SaveCartProducts))]
    public SaveCartProducts floorTexture;

    [XmlElement("ceilMaterial", typeof(SaveCartProducts))]
    public SaveCartProducts ceilMaterialProduct;

    [XmlArray("wallmeasureToolList")]
    [XmlArrayItem("wallmeasureTool", typeof(SaveWallMeasureLine))]
    public List<SaveWallMeasureLine> wallMeasureList;
    [XmlElement("saveLabelPos")]
    public SaveVector3 savedLabelPos;
    [XmlElement("showRoomCeiling")]
    public bool showRoomCeiling;

  }



}
