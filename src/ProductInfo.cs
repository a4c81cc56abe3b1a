/*
 * Payload classes derived from ExtraInfo, the type Floor passes to UndoScene.RecordEvent, each
 * holding the state of one edit to a product, wall opening, opening end or pillar. Each
 * constructor fills only the fields its edit uses and leaves the rest at their defaults, so
 * readers must know which constructor built an instance.
 */
using System.Collections.Generic;
using UnityEngine;
using weltaNor;


public class ProductInfo : ExtraInfo
{
	public Vector3 objPos;
	public Vector3 localScale;
	public Vector2 width;
	public Vector2 height;
	public Vector2 length;
	public Vector2 aboveFloor;
	public bool isFlippedHorizontal;
	public bool isFlippedVertical;
	public Product myProduct;
	public Room productRoom;
	public Wall productWall;
	public Transform productWallFace;
	public Vector3 objRotation;

	public bool isLocked;
	public bool isMovable;

	public string attributeTexturePath;
	public List<Material> matTexturelst = new List<Material>();
	/// <summary>
	/// Stays the zero vector unless the attribute constructor supplies a saved tick position.
	/// </summary>
	public Vector3 lastTickPosition = Vector3.zero;
	public bool lastTickBool;
	public int attributeDrpDwnIndex;
	public GameObject attributeDrpDownObj;

	public ProductInfo ()
	{
	}

	public ProductInfo (Vector3 plocalScale, bool flipped, bool fromHorizontalFlip)
	{
		localScale = plocalScale;

		// The single flipped value goes to the horizontal or the vertical flag; the other flag
		// stays false.
		if (fromHorizontalFlip) {
			isFlippedHorizontal = flipped;
		} else {
			isFlippedVertical = flipped;
		}
	}

	public ProductInfo (Vector3 beforeMouseDownPosition, Vector3 beforeMouseDownRotation, Product thisProduct, Room productInRoom, Wall productInWall, Transform productInWallFace)
	{
		objPos = beforeMouseDownPosition;
		objRotation = beforeMouseDownRotation;
		myProduct = thisProduct;
		productRoom = productInRoom;
		productWall = productInWall;
		productWallFace = productInWallFace;
	}

	public ProductInfo (Vector3 plocalScale, Vector2 pwidth, Vector2 pheight, Vector2 plength, Vector2 paboveFloor)
	{
		localScale = plocalScale;
		width = pwidth;
		height = pheight;
		length = plength;
		aboveFloor = paboveFloor;
	}

	public ProductInfo (bool ifProductLocked, bool shouldMove)
	{
		isLocked = ifProductLocked;
		isMovable = shouldMove;
	}

	public ProductInfo (string texturePath, List<Material> lstMatChanged, Vector3 savedTickPos, bool savedTickBool, int drpDownIndex, GameObject drpDownObj)
	{
		attributeTexturePath = texturePath;
		lastTickPosition = savedTickPos;
		lastTickBool = savedTickBool;
		attributeDrpDwnIndex = drpDownIndex;
		attributeDrpDownObj = drpDownObj;

		// Copies the material references into this instance's own list, so later changes to the
		// caller's list do not affect it; a null list throws.
		foreach (Material str in lstMatChanged) {
			matTexturelst.Add (str);
		}
	}

	#region constructors from snapping events

	/// <summary>
	/// Takes rotation before position, the reverse of the product-move constructor; any fromEvent
	/// other than "rotate" leaves both vectors zero.
	/// </summary>
	public ProductInfo (Vector3 beforeMouseDownRotation, Vector3 beforeMouseDownPosition, string fromEvent)
	{
		if (fromEvent == "rotate") {
			objRotation = beforeMouseDownRotation;
			objPos = beforeMouseDownPosition;
		}
	}

	#endregion
}

public class WallOpeningEndInfo : ExtraInfo
{
	public Vector3 objPos;

	public WallOpeningEndInfo ()
	{

	}

	public WallOpeningEndInfo (Vector3 pos)
	{
		objPos = pos;
	}
}


public class WallOpeningInfo : ExtraInfo
{
	public Vector3 objPos;
	public Wall myParentWall;

	public WallOpeningInfo ()
	{

	}

	public WallOpeningInfo (Wall parentWall, Vector3 offset)
	{
		myParentWall = parentWall;
		objPos = offset;
	}
}

public class PillarInfo : ExtraInfo
{
	public Vector3 objPos;

	public PillarInfo ()
	{

	}

	public PillarInfo (Vector3 pos)
	{
		{
			objPos = pos;
		}
	}
}
