/*
 * Defines the object graph that XmlSerializer writes and reads for a saved plan, with Save as the
 * single root element. Save holds tool settings, counters and flags, rooms with their walls,
 * pillars, floors and ceilings, and placed products. It also holds wall openings, measure lines,
 * notes, annotations, the backscan and the plan's text fields. Every class is a plain holder of
 * public fields whose XML element names come from the attributes rather than the field names, so
 * renaming an attribute string changes the file format. Objects point at one another through name
 * strings, not references: walls name their pillars, openings name their wall and floors name
 * their room. Data nests as room, wall, SaveCartProducts, SaveProduct plus SaveDragSceneItems,
 * SaveObjects, SaveTransform and finally SaveVector3.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;
using System.Linq;
using System.Xml.Serialization;
using weltaNor;

namespace SaveXML{
	/// <summary>
	/// Root of the saved document, written as a save element. The rooms list and the rooms_new,
	/// floor_new, ceiling_new and AllwallList lists are separate elements and are filled
	/// independently. A list left null is simply omitted from the XML, and reading a file without
	/// it leaves the field null rather than empty.
	/// </summary>
	[Serializable]
	[XmlRoot("save")]
	public class Save{
		[XmlElement("settings")]
		public SaveSettings settings;
        [XmlElement("roomStatics")]
        public SaveRoomStatics roomStatics;

        [XmlElement("wallStatics")]
        public SaveWallStatics wallStatics;

        [XmlElement("detectStatics")]
        public SaveDetectWallStatics detectStatics;

        [XmlElement("createWPStatics")]
        public SaveCreateWallPillarStatics createWPStatics;

        [XmlElement("productInfoPannelStatics")]
        public SaveProductInfoPannelStatics productInfoPannelStatics;

        [XmlElement("wallOpeningStatics")]
        public SaveWallOpeningStatics wallOpeningStatics;

        [XmlElement("measureLineStatics")]
        public SaveMeasureLineStatics measureLineStatics;

        /// <summary>
        /// XmlArray gives a wrapper element (rooms) whose children are each named by XmlArrayItem
        /// (room). The other list fields below follow the same two-level pattern.
        /// </summary>
        [XmlArray("rooms")]
        [XmlArrayItem("room", typeof(SaveRoom))]
        public List<SaveRoom> room;

        [XmlArray("rooms_new")]
        [XmlArrayItem("room_new", typeof(SaveRoomNewGlobal))]
        public List<SaveRoomNewGlobal> room_new_Global;

        /// <summary>
        /// Wrapper and item share the name floor_new, so the XML holds floor_new elements nested
        /// inside a floor_new element. The ceiling_new and pointList lists below follow the same
        /// pattern.
        /// </summary>
        [XmlArray("floor_new")]
        [XmlArrayItem("floor_new", typeof(SaveFloorNewGlobal))]
        public List<SaveFloorNewGlobal> saveFloorGlobal;

        [XmlArray("ceiling_new")]
        [XmlArrayItem("ceiling_new", typeof(SaveCeilingNewGlobal))]
        public List<SaveCeilingNewGlobal> saveCeilingGlobal;

        [XmlArray("products")]
        [XmlArrayItem("product",typeof(SaveOtherProducts))]
        public List<SaveOtherProducts> outerProducts;

        [XmlArray("wallOpenings")]
        [XmlArrayItem("wallOpening", typeof(SaveWallOpening))]
        public List<SaveWallOpening> wallOpenings;

        [XmlArray("measureLines")]
        [XmlArrayItem("measureLine", typeof(SaveMeasureLine))]
        public List<SaveMeasureLine> measureLines;

        [XmlArray("wallMeasureLines")]
        [XmlArrayItem("wallMeasureLine", typeof(SaveWallMeasureLine))]
        public List<SaveWallMeasureLine> wallMeasureLines;

        /// <summary>
        /// The blank line does not detach these attributes; they still apply to
        /// portableMeasureLines.
        /// </summary>
        [XmlArray("portableMeasureLines")]
        [XmlArrayItem("portableMeasureLine", typeof(SavePortableMeasureLine))]

        public List<SavePortableMeasureLine> portableMeasureLines;

        [XmlArray("notes")]
        [XmlArrayItem("note", typeof(SaveNote))]
        public List<SaveNote> notes;
        
        [XmlArray("annotations")]
        [XmlArrayItem("annotation",typeof(SaveAnnotation))]
        public List<SaveAnnotation> annotations;
		
		[XmlElement("backscan")]
		public SaveBackscan backscan;

        /// <summary>
        /// The element name saveSettings holds the plan's text fields (StoreFieldValues), not the
        /// tool switches, which live under the settings element.
        /// </summary>
        [XmlElement("saveSettings")]
        public StoreFieldValues storeSceneValues;



		/// <summary>
		/// Stored as bare x, y, z coordinates rather than full transforms.
		/// </summary>
		[XmlArray("pointList")]
		[XmlArrayItem("pointList", typeof(SaveVector3))]
		public List<SaveVector3> pointListComplete;

        [XmlArray("AllwallList")]
        [XmlArrayItem("wall_new_Saved", typeof(SaveWallNewGlobal))]
        public List<SaveWallNewGlobal> allSavedWall;
    }



	/// <summary>
	/// Display and snapping switches plus two UI values, restored as a group when a save is loaded.
	/// </summary>
	[Serializable]
	public class SaveSettings{
		[XmlElement("roomsLock")]
		public bool roomsLock;
		[XmlElement("dimensionsOn")]
		public bool dimensionsOn;
		[XmlElement("roomsLabelOn")]
		public bool roomsLabelOn;
        [XmlElement("screenIconsOn")]
        public bool screenIconsOn;
		[XmlElement("gridViewOn")]
		public bool gridViewOn;
		[XmlElement("unitInch")]
		public bool unitInch;
		[XmlElement("unitSnap")]
		public bool unitSnap;
		[XmlElement("measureLineSnapOn")]
		public bool measureLineSnapOn;
		[XmlElement("printPillarOn")]
		public bool printPillarOn;
        /// <summary>
        /// The XML name is gridSlideValue while the field is gridSliderValue. The attribute string
        /// decides what is read and written, so existing files depend on that spelling.
        /// </summary>
        [XmlElement("gridSlideValue")]
        public int gridSliderValue;
        [XmlElement("cameraZoomScroll")]
        public float cameraZoomScrollValue;

    }


	[Serializable]
	public class SaveWallStatics{
        [XmlElement("posY")]
        public float posY;
    }

    [Serializable]
    public class SaveDetectWallStatics
    {
        [XmlElement("wallsplittool")]
        public bool wallsplittool;
        [XmlElement("wallopeningtool")]
        public bool wallopeningtool;
    }

    [Serializable]
    public class SaveRoomStatics
	{
		[XmlElement("createRoomOnOff")]
		public bool createRoomOnOff;
		[XmlElement("pillarJustCreated")]
		public bool pillarJustCreated;
	}
	/// <summary>
	/// Counters plus the name lists of rooms and pillars that the wall and pillar tool keeps.
	/// </summary>
	[Serializable]
	public class SaveCreateWallPillarStatics{
		[XmlElement("pillarCnt")]
		public int pillarCnt;
		[XmlElement("wallCnt")]
		public int wallCnt;
		[XmlElement("roomCnt")]
		public int roomCnt;
		[XmlElement("snapOnOff")]
		public bool snapOnOff;
		/// <summary>
		/// These lists use XmlElement, not XmlArray, so each string is written as its own repeated
		/// rooms element directly under this object, with no wrapper. An empty list and a null list
		/// both produce no elements.
		/// </summary>
		[XmlElement("rooms")]
		public List<string> rooms;

        [XmlElement("openRooms")]
		public List<string> openRooms;
        [XmlElement("deletedRooms")]
        public List<string> deletedRooms;
        [XmlElement("roomsMaster")]
        public List<string> roomsMaster;
        [XmlElement("pillarsMaster")]
        public List<string> pillarsMaster;
    }

    [Serializable]
    public class SaveProductInfoPannelStatics
    {
        [XmlElement("measurementUnit")]
        public string measurementUnit;
    }

    [Serializable]
    public class SaveWallOpeningStatics
    {
        [XmlElement("openingCnt")]
        public int openingCnt;
        [XmlElement("openingEndCnt")]
        public int openingEndCnt;
    }

    [Serializable]
    public class SaveMeasureLineStatics
    {
        [XmlElement("lineCnt")]
        public int lineCnt;
        [XmlElement("lineEndCnt")]
        public int lineEndCnt;
    }

    /// <summary>
    /// A room as stored in the rooms list. Its pillars and walls are written as repeated elements,
    /// while cartProductsList and wallMeasureList are wrapped arrays. Which room contains it is
    /// given only by the liesinRoom name string.
    /// </summary>
    [Serializable]
    public class SaveRoom{
		[XmlElement("isClosed")]
		public bool isClosed;
		[XmlArray("cartProductsList")]
		[XmlArrayItem("cartProduct",typeof(SaveCartProducts))]
		public List<SaveCartProducts> cartProductsList;	//these are the products which the contractor saves
                                                        
		[XmlElement("pillars")]
		public List<SavePillar> pillars;
		[XmlElement("walls")]
		public List<SaveWall> walls;//walls in the room
		/// <summary>
		/// Field and element names differ (PARENT_ROOM versus parentRoom). Only the element name
		/// matters for the file.
		/// </summary>
		[XmlElement("parentRoom")]
		public bool PARENT_ROOM;
		[XmlElement("name")]
		public string room_name;
		[XmlElement("label")]
		public string room_label;
		/// <summary>
		/// Only the label's transform is kept, through SaveObjects.
		/// </summary>
		[XmlElement("labelObject")]
		public SaveObjects labelTextMesh;
		[XmlElement("isConnectedRoom")]
		public bool isConnectedRoom;
		[XmlElement("floor")]
		public SaveFloor floor;
		[XmlElement("ceiling")]
		public SaveCeiling ceiling;
		[XmlElement("isJustSplitted")]
		public bool isJustSplitted;
		[XmlElement("isParsed")]
		public bool isParsed;
		[XmlElement("isMoved")]
		public bool isMoved;

		[XmlElement("liesCompletelyInside")]
		public bool liesCompletelyInside;
		[XmlElement("liesinRoom")]
		public string liesinRoom;
		[XmlElement("showLabel")]
		public bool showLabel;
		[XmlElement("showDimension")]
		public bool showDimension;

        [XmlArray("wallmeasureToolList")]
        [XmlArrayItem("wallmeasureTool", typeof(SaveWallMeasureLine))]
        public List<SaveWallMeasureLine> wallMeasureList;
    }

	/// <summary>
	/// Pairs one catalogue product reference with every scene instance placed from it, so a single
	/// product can appear in the scene several times.
	/// </summary>
	[Serializable]
	public class SaveCartProducts{
		[XmlElement("product")]
		public SaveProduct product;
		[XmlArray("objects")]
		[XmlArrayItem("object", typeof(SaveDragSceneItems))]
		public List<SaveDragSceneItems> gameobjects;
    }

    /// <summary>
    /// Same shape and element names as SaveCartProducts, so XML written by one of the two types can
    /// be read by the other.
    /// </summary>
    [Serializable]
    public class SaveMeasureToolList
    {
        [XmlElement("product")]
        public SaveProduct product;
        [XmlArray("objects")]
        [XmlArrayItem("object", typeof(SaveDragSceneItems))]
        public List<SaveDragSceneItems> gameobjects;
    }


    /// <summary>
    /// Unlike SaveCartProducts, one product here maps to a single scene object.
    /// </summary>
    [Serializable]
	public class SaveOtherProducts{
		[XmlElement("product")]
		public SaveProduct product;
		[XmlElement("object")]
		public SaveDragSceneItems gameobject;
    }


	/// <summary>
	/// A product is identified only by its numeric id and a face index. The same type also records
	/// the wall and floor texture choices.
	/// </summary>
	[Serializable]
	public class SaveProduct{
		[XmlElement("id")]
		public int id;
        [XmlElement("faceIndex")]
        public int faceIndex;
    }

	//  an extended game object from scene's products being saved
	[Serializable]
	public class SaveDragSceneItems{
		[XmlElement("dragObj")]
		public SaveObjects dragObj;
		[XmlElement("height")]
		public SaveFrac itemHeight;
		[XmlElement("width")]
		public SaveFrac itemWidth;
		[XmlElement("depth")]
		public SaveFrac itemLength;
		[XmlElement("aboveFloor")]
		public SaveFrac itemAboveFloor;
		[XmlElement("ifProductLocked")]
		public bool ifProductLocked;    //current state of the products lock condition
		[XmlElement("ifProductFlipped")]
		public bool ifProductFlipped;   //current state of the products flip condition
		[XmlElement("thisProduct")]
		public SaveProduct thisProduct;
		[XmlElement("ifpadLocked")]
		public bool ifpadLocked;
		[XmlElement("shouldMove")]
		public bool shouldMove;
		[XmlElement("canBedragged")]
		public bool canBedragged;
		[XmlElement("applyDefaultTetureOnce")]
		public bool applyDefaultTetureOnce;
		[XmlElement("savedTickArrayPos")]
		public List<SaveVector3> savedTickArrayPos;
		[XmlElement("savedTickBoolList")]
		public List<bool> savedTickBoolList;
		[XmlElement("materialIdsList")]
		public List<string> materialIdsList;	// list containing materials of checkBox of products availabale
		[XmlElement("iflockWarningShowdOnce")]
		public bool iflockWarningShowdOnce;
		[XmlElement("savedProductRotation")]
		public SaveVector3 savedProductRotation;
		[XmlElement("productInRoom")]
		public string productInRoom;
		[XmlElement("selectedTextureList")]
		public List<SaveSelectedTextureList> selectedTextureList;
		[XmlElement("isSprite")]
		public bool isSprite;
		/// <summary>
		/// Uses the same type it is declared in, so a sprite's details nest one level deeper. A
		/// null value is simply not written.
		/// </summary>
		[XmlElement("sprite_details")]
		public SaveDragSceneItems spriteDetails;
		[XmlElement("ifProductXFlipped")]
		public bool ifProductXFlipped;
		[XmlElement("ifProductZFlipped")]
		public bool ifProductZFlipped;
		[XmlElement("ifRotated")]
		public bool ifRotated;
		[XmlElement("measureUnit")]
		public string measureUnit = String.Empty;
    }

	/// <summary>
	/// Two floats stored side by side. Nothing in this type combines them into one number.
	/// </summary>
	[Serializable]
	public  class SaveFrac{
		[XmlElement("val")]
		public float value;
		[XmlElement("frac")]
		public float fraction;
     
    }

	[Serializable]
	public class SaveObjects{
		[XmlElement("transform")]
		public SaveTransform transform;
	}

	[Serializable]
	public class SaveTransform{
		[XmlElement("position")]
		public SaveVector3 position;
		[XmlElement("rotation")]
		public SaveVector3 rotation;
		[XmlElement("scale")]
		public SaveVector3 scale;
	}

	/// <summary>
	/// Plain x, y, z holder for positions, rotations and scales.
	/// </summary>
	[Serializable]
	public class SaveVector3
	{
		[XmlElement("x")]
		public float x;
		[XmlElement("y")]
		public float y;
		[XmlElement("z")]
		public float z;

		/// <summary>
		/// XmlSerializer needs a public parameterless constructor to build the object before
		/// filling fields. This one leaves all three components at 0.
		/// </summary>
		public SaveVector3()
		{
		}

		/// <summary>
		/// Copies the three values as given. For example, new SaveVector3(1, 2, 3) is written as x
		/// 1, y 2, z 3.
		/// </summary>
		public SaveVector3(float _x, float _y, float _z)
		{
			x = _x;
			y = _y;
			z = _z;
		}
	}

	/// <summary>
	/// A pillar records the names of its walls and rooms, not references to them, so it is resolved
	/// by name on load.
	/// </summary>
	[Serializable]
	public class SavePillar{
		[XmlElement("wallObj")]
		public List<string> wallObj;
		[XmlElement("rooms")]
		public List<string> rooms;
		/// <summary>
		/// The element is named iLocked while the field is islocked.
		/// </summary>
		[XmlElement("iLocked")]
		public bool islocked;
		[XmlElement("isSnapped")]
		public bool isSnapped;
		[XmlElement("pillarName")]
		public string pillar_name;
		[XmlElement("pillarTransform")]
		public SaveTransform transform;
	}

	//  an extended wall
	[Serializable]
	public class SaveWall{
		[XmlElement("alreadyAddded")]
		public bool alreadyAdded;
		[XmlElement("frontTextureMat")]
		public SaveProduct frontTextureMat;
		[XmlElement("backTextureMat")]
		public SaveProduct backTextureMat;
		[XmlElement("wall_name")]
		public string wall_name;

		[XmlElement("isMovable")]
		public bool isMovable;

		[XmlElement("isHidden")]
		public bool isHidden;
		[XmlElement("islocked")]
		public bool islocked;

		[XmlElement("frontPillar")]
		public string frontPillar;

		[XmlElement("backPillar")]
		public string backPillar;

		[XmlElement("innerThickness")]
		public float innerthickness;

		[XmlElement("outerThickness")]
		public float outerthickness;

		[XmlElement("frontCubePosition")]
		public SaveVector3 frontCubePosition;

		[XmlElement("backCubePosition")]
		public SaveVector3 backCubePosition;

		[XmlElement("frontTexturePosition")]
		public SaveVector3 frontTexturePosition;

		[XmlElement("backTexturePosition")]
		public SaveVector3 backTexturePosition;

		[XmlElement("position")]
		public SaveVector3 position;

		[XmlElement("scale")]
		public SaveVector3 scale;
		/// <summary>
		/// Products are kept in five separate wrapped lists, one per wall region: centre line, back
		/// cube, back texture, front cube and front texture. Each list uses cartProduct as its item
		/// name.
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

	}

	/// <summary>
	/// Collision state of a wall, with overlapping and colliding walls listed by name.
	/// </summary>
	[Serializable]
	public class SaveDetectWallCollision
	{
		[XmlElement("isColliding")]
		public bool isColliding;

		[XmlElement("overLapping")]
		public List<string> overLapping;

		[XmlElement("collidesWith")]
		public List<string> collidesWith;

		[XmlElement("isdragging")]
		public bool isdragging;
	}


	[Serializable]
	public class SaveFloor{
		[XmlElement("myRoom")]
		public string myRoom;

		[XmlElement("myTextureProduct")]
		public SaveProduct MyTextureProduct;
		[XmlElement("islocked")]
		public bool islocked;
	}

	/// <summary>
	/// Unlike the other types, this one holds live engine objects (weltaNor.Product, Texture,
	/// Material) instead of plain values, and Save has no field of this type.
	/// </summary>
	[Serializable]
	public class SaveFloorNewLocal{
		[XmlElement("myRoom")]
		public string myRoom;

		[XmlElement("myTextureProduct")]
		public weltaNor.Product MyTextureProduct;
		[XmlElement("islocked")]
		public bool islocked;

        [XmlElement("floorTextureImage")]
        public Texture textureImage;

        [XmlElement("floorMaterial")]
        public Material floorMaterial;
    }

    /// <summary>
    /// Floor entry for the floor_new list. It adds the texture as a full SaveCartProducts record
    /// next to the plain product reference.
    /// </summary>
    [Serializable]
    public class SaveFloorNewGlobal
    {
        [XmlElement("myRoom")]
        public string myRoom;

        [XmlElement("myTextureProduct")]
        public SaveProduct MyTextureProduct;
        [XmlElement("islocked")]
        public bool islocked;

        /// <summary>
        /// The type argument names the expected type explicitly; it matches the declared field
        /// type.
        /// </summary>
        [XmlElement("floorTexture",typeof(SaveCartProducts))]
		public SaveCartProducts floorTexture;
    }
    /// <summary>
    /// Ceiling for one room, named by myRoom, carrying its own texture and any products attached to
    /// it.
    /// </summary>
    [Serializable]
	public class SaveCeiling{
		[XmlElement("myRoom")]
		public string myRoom;

		[XmlElement("myTextureProduct")]
		public SaveProduct MyTextureProduct;
		
		[XmlArray("cartProductsList")]
		[XmlArrayItem("cartProduct", typeof(SaveCartProducts))]
		public List<SaveCartProducts> cartProductsList;
	}

	/// <summary>
	/// One material name and texture URL pair chosen for a product.
	/// </summary>
	[Serializable]
	public class SaveSelectedTextureList {
		[XmlElement("productMaterial")]
		public string productMaterial;
		[XmlElement("productTextureUrl")]
		public string productTextureUrl;
	}

	/// <summary>
	/// An opening names its parent wall by string and keeps separate transforms for both ends and
	/// for its body, plus a single float size.
	/// </summary>
	[Serializable]
	public class SaveWallOpening
	{
		[XmlElement("wallOpeningName")]
		public string wallOpeningName;
		[XmlElement("parentWallName")]
		public string parentWallName;
		[XmlElement("frontEndPos")]
		public SaveTransform frontPos;
		[XmlElement("backEndPos")]
		public SaveTransform backPos;
		[XmlElement("wallOpeningPos")]
		public SaveTransform wallOpeningPos;
		[XmlElement("wallOpeningSize")]
		public float wallOpeningSize;
	}

	/// <summary>
	/// Free-standing measure line. Its size is stored as text, not as a number, so it is saved as
	/// shown.
	/// </summary>
	[Serializable]
	public class SaveMeasureLine
	{
		[XmlElement("lineName")]
		public string measureLineName;
		[XmlElement("frontEndPos")]
		public SaveTransform frontPos;
		[XmlElement("backEndPos")]
		public SaveTransform backPos;
		[XmlElement("measureLinePos")]
		public SaveTransform measureLinePos;
		[XmlElement("measureLineSize")]
		public string measureLineSize;
	}

    /// <summary>
    /// Same fields as SaveMeasureLine but with wall-prefixed element names, so the two cannot read
    /// each other's XML.
    /// </summary>
    [Serializable]
    public class SaveWallMeasureLine
    {
        [XmlElement("walllineName")]
        public string measureLineName;
        [XmlElement("wallfrontEndPos")]
        public SaveTransform frontPos;
        [XmlElement("wallbackEndPos")]
        public SaveTransform backPos;
        [XmlElement("wallmeasureLinePos")]
        public SaveTransform measureLinePos;
        [XmlElement("wallmeasureLineSize")]
        public string measureLineSize;
    }


    /// <summary>
    /// Same fields again with portable-prefixed element names, which keep this list's elements
    /// distinct in the file.
    /// </summary>
    [Serializable]
    public class SavePortableMeasureLine
    {
        [XmlElement("portableLineName")]
        public string measureLineName;
        [XmlElement("portableFrontEndPos")]
        public SaveTransform frontPos;
        [XmlElement("portableBackEndPos")]
        public SaveTransform backPos;
        [XmlElement("portableMeasureLinePos")]
        public SaveTransform measureLinePos;
        [XmlElement("portableMasureLineSize")]
        public string measureLineSize;
    }

    /// <summary>
    /// A note keeps its transform, its text and style settings, and an off-screen number stored as
    /// a string.
    /// </summary>
    [Serializable]
	public class SaveNote
	{
		[XmlElement("noteTransform")]
		public SaveTransform noteTransform;
		[XmlElement("noteSettings")]
		public SaveNoteSettings noteSettings;
		[XmlElement("offScreenNoteNumber")]
		public string offScreenNoteNumber;
	}

	[Serializable]
	public class SaveNoteSettings
	{
		[XmlElement("color")]
		public SaveColor color;
		[XmlElement("fontStyle")]
		public string fontStyle;
		[XmlElement("fontSize")]
		public int fontSize;
		[XmlElement("content")]
		public string content;
		/// <summary>
		/// The initializer runs when XmlSerializer constructs the object, so a file without
		/// isOnScreenNote loads with true, not false.
		/// </summary>
		[XmlElement("isOnScreenNote")]
		public bool isOnScreen = true;
	}

	/// <summary>
	/// Annotations record which prefab to create by number and which colour index was selected,
	/// alongside the actual colour values.
	/// </summary>
	[Serializable]
	public class SaveAnnotation
	{
		[XmlElement("annotationTransform")]
		public SaveTransform annotationTransform;
		[XmlElement("color")]
		public SaveColor color;
		[XmlElement("prefabNumber")]
		public int prefabNumber;
		[XmlElement("selectedColorIndex")]
		public int selectedColorIndex;
	}

	/// <summary>
	/// Backscan placement and size, with its lock and active flags and the unit its size was
	/// entered in.
	/// </summary>
	[Serializable]
	public class SaveBackscan
	{
		[XmlElement("backscanTransform")]
		public SaveTransform backscanTransform;
		[XmlElement("width")]
		public SaveFrac width;
		[XmlElement("height")]
		public SaveFrac height;
		[XmlElement("isLocked")]
		public bool isLocked;
		[XmlElement("isActive")]
		public bool isActive;
		[XmlElement("measureUnit")]
		public string measureUnit;
	}

	/// <summary>
	/// Colour stored as four floats; the fourth is written as alpha rather than a.
	/// </summary>
	[Serializable]
	public class SaveColor{
		[XmlElement("r")]
		public float r;
		[XmlElement("g")]
		public float g;
		[XmlElement("b")]
		public float b;
		[XmlElement("alpha")]
		public float alpha;

		/// <summary>
		/// Parameterless constructor kept for XmlSerializer; it leaves every component at 0.
		/// </summary>
		public SaveColor()
		{
		}

		/// <summary>
		/// Copies each component unchanged. For example, (1, 0, 0, 0.5) is saved as r 1, g 0, b 0,
		/// alpha 0.5.
		/// </summary>
		public SaveColor(float _r, float _g, float _b, float _alpha)
		{
			r = _r;
			g = _g;
			b = _b;
			alpha = _alpha;
		}
	}

    /// <summary>
    /// Text fields for the plan's title block, each kept as a plain string, including the page
    /// count.
    /// </summary>
    [Serializable]
    public class StoreFieldValues
    {
        [XmlElement("plan_Title")]
        public string planTitle;
        [XmlElement("client_Name")]
        public string clientName;
        [XmlElement("designer_Name")]
        public string designerName;
        [XmlElement("site_Address")]
        public string siteAddress;
        [XmlElement("plan_Number")]
        public string planNumber;
        [XmlElement("pages")]
        public string pages;
        [XmlElement("checked_By")]
        public string checkedBy;
        [XmlElement("approved_By")]
        public string approvedBy;
        [XmlElement("revision")]
        public string revision;
    }
}
