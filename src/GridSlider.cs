/*
 * Keeps a rectangular grid's spacing and a snap label in step with a scrollbar value and the
 * measurement unit. Awake and every Update call SetSnapping. SetSnapping calls ChangeSnap with
 * spaceUnit only when currentval differs from lastValue or the unit has changed since the last
 * frame.
 */
using UnityEngine;

public class GridSlider : MonoBehaviour
{
	public GridFramework.Grids.RectGrid rectGridInch;
	public TextMesh gridSnapText;
	public int lastValue;

	int currentval;
	public float baseValue;
	string lastunit;
	public static float spaceUnit = 12f;
	public static int snapVal;

	void Awake ()
	{
		SetSnapping ();
	}

	void Update ()
	{
		SetSnapping ();
		// Recorded after SetSnapping, so a unit change causes one ChangeSnap in the next Update.
		lastunit = productInfopannel.measurementUnit;
	}

	public void InitializeGridSnap ()
	{
		gameObject.GetComponent<tk2dUIScrollbar> ().Value = baseValue;
		// currentval becomes the floored scrollbar value times ten, so 0.5 gives 5; lastunit is
		// then set to "in".
		currentval = Mathf.FloorToInt (gameObject.GetComponent<tk2dUIScrollbar> ().Value * 10);
		SetSnapping ();
		lastunit = "in";
	}

	void SetSnapping ()
	{
		float spacing = 0;

		spacing = spaceUnit;
		if ((currentval != lastValue) || (lastunit != productInfopannel.measurementUnit)) {
			ChangeSnap (spacing);
		}
	}

	float SnapForMt ()
	{		
		currentval = (Mathf.RoundToInt (gameObject.GetComponent<tk2dUIScrollbar> ().Value * 10));
		if (currentval == 0) {
			currentval = 1;
		}
		if (currentval <= 5) {
			currentval = 1;
		} else if (currentval > 5) {
			currentval = 10;
		}
		snapVal = currentval;
		baseValue = 50f;
		return currentval;
	}

	float SnapForFt ()
	{
		if (gameObject.GetComponent<tk2dUIScrollbar> ().Value > 0.99f) {
			currentval = 12;
		} else if (gameObject.GetComponent<tk2dUIScrollbar> ().Value > 0.95f) {
			currentval = 11;
		} else {
			float myvalue = (float)System.Math.Round (gameObject.GetComponent<tk2dUIScrollbar> ().Value, 1, System.MidpointRounding.AwayFromZero) * 10;
			currentval = Mathf.RoundToInt (myvalue);
		}
		currentval = Mathf.Clamp (currentval, 1, 12);
		baseValue = 1;

		return currentval;
	}

	public void ChangeSnap (float spacing)
	{
		lastValue = currentval;
		// With spaceUnit 12, the X and Z spacing is 12*4/1000 = 0.048, or 12*101.6/1000 = 1.2192
		// when the unit is "in". Y spacing is kept, and the label shows currentval.
		rectGridInch.Spacing = new Vector3 (Mathf.Round (spacing) * 4 / 1000, rectGridInch.Spacing.y, Mathf.Round (spacing) * 4 / 1000);
		if (productInfopannel.measurementUnit == "in") {
			rectGridInch.Spacing = new Vector3 (spacing * 101.6f / 1000, rectGridInch.Spacing.y, spacing * 101.6f / 1000);
		}
		gridSnapText.text = lastValue.ToString ();
	}
}
