/*
 * Wall undo payload, with one constructor per kind of wall edit: pillar positions, finish,
 * thickness, size and direction, hide or lock, and height with its input controls.
 */
using UnityEngine;
using UnityEngine.UI;
using weltaNor;

public class WallInfo: ExtraInfo
{
	/// <summary>
	/// Positions of the wall's back and front pillars, filled only by the two-vector constructor.
	/// </summary>
	public Vector3 backPillarPos,frontPillarPos;
	public Texture mythumb;
	public Product myProduct;
	public bool isFront;
	public float innerThickness;
	public float outerThickness;
	public float wallSizesDifference;
	public string wallSize;
	/// <summary>
	/// oldWallSize and wallSizesDifference are set by no constructor here, so they start as null
	/// and zero.
	/// </summary>
	public string oldWallSize;
	public string selectedDirection;
	public bool isHidden;
	public bool isLocked;
	public float wallHeight;
	public UITextField wallHeightInputField;
	public tk2dUIDropDownMenu wallHeightDrpDown;
	public string wallheightFieldText;
	public int wallheightDropIndex;

	public WallInfo(){}

	public WallInfo (Vector3 beforeMouseDownPositionBack, Vector3 beforeMouseDownPositionFront)
	{
		backPillarPos = beforeMouseDownPositionBack;
		frontPillarPos = beforeMouseDownPositionFront;
	}

	public WallInfo(Texture thumb, Product thisProduct, bool front)
	{
		mythumb = thumb;
		myProduct = thisProduct;
		isFront = front;
	}

	public WallInfo(float innerbackThickness, float outerfrontThickness)
	{
		innerThickness = innerbackThickness;
		outerThickness = outerfrontThickness;
	}

	public WallInfo(string size, string direction)
	{
		wallSize = size;
		selectedDirection = direction;
	}

	public WallInfo(bool onOff, bool isFromHide)
	{
		// onOff goes to isHidden when isFromHide is true, otherwise to isLocked; the other flag
		// stays false.
		if (isFromHide) {
			isHidden = onOff;
		} else {
			isLocked = onOff;
		}
	}

	public WallInfo(float height, UITextField wallHeightTextBox, tk2dUIDropDownMenu wallHeightInchDrpdwn, string inWallHeightString, int inWallHeightDropIndex)
	{
		wallHeight = height;
		wallHeightInputField = wallHeightTextBox;
		wallHeightDrpDown = wallHeightInchDrpdwn;
		wallheightFieldText = inWallHeightString;
		wallheightDropIndex = inWallHeightDropIndex;
	}
}
