/*
 * Maps a tk2d scrollbar position to a snap spacing for the rectangular grid and shows the chosen
 * count in a text mesh. Each frame the scrollbar value is floored to a step from 0 to 10. The
 * metric or imperial rule turns that step into a count and a spacing. The grid is updated only
 * when the count or the measurement unit differs from the last applied one.
 */
using UnityEngine;
using GridFramework.Grids;
using GridFramework.Extensions;

public class GridSliderofnouse : MonoBehaviour {

	public RectGrid rectGridInch;
	public TextMesh gridSnapText;
	public int lastValue;
	int currentval;
	public float baseValue;
	string lastunit;

	// Use this for initialization
	void Awake ()
	{
		GetComponent<tk2dUIScrollbar>().Value = lastValue /10.0f;
		currentval = 5;
		SetSnapping ();
		lastunit = "in";
	}
	
	// Update is called once per frame
	void Update ()
	{
		currentval = Mathf.FloorToInt(GetComponent<tk2dUIScrollbar>().Value * 10);
		SetSnapping ();
		lastunit = productInfopannel.measurementUnit;
	}

	void SetSnapping ()
	{
		float spacing = 0;
		if (productInfopannel.measurementUnit == "mt") {
			spacing = SnapForMt ();
		} else {
			spacing = SnapForFt ();
		}
		// The SnapFor methods have already rewritten currentval, so this compares the converted
		// count; lastValue only changes inside ChangeSnap.
		if (currentval != lastValue || lastunit != productInfopannel.measurementUnit) {
			ChangeSnap (spacing);
		}
	} // end of set snapping

	float SnapForMt()
	{
		if (currentval == 0) {
			currentval = 1;
		} else if (GetComponent<tk2dUIScrollbar> ().Value < 0.15f) {
			currentval = 5;
		} else if (GetComponent<tk2dUIScrollbar> ().Value < 0.2f) {
			currentval = 10;
		} else {
			currentval = currentval * 10;
		}
		// Example: scrollbar 0.5 gives step 5, multiplied to 50, so the spacing is 50 / 15.24 ≈
		// 3.281.
		baseValue = 1.0000f/ 15.24f;
		return (currentval) * baseValue;

	} // end of snap for mt 

	float SnapForFt()
	{
		if (GetComponent<tk2dUIScrollbar>().Value > .99f) {
			currentval = 12;
		} else if (GetComponent<tk2dUIScrollbar>().Value > .95f) {
			currentval = 11;
		} else {
			currentval = currentval + 1;
		}
		baseValue = 6.0f;
		// Example: scrollbar 0.3 gives step 3, count 4, so the spacing is 4 / 6 ≈ 0.667.
		return currentval / baseValue;

	} // end of Snap for Ft

	void ChangeSnap(float spacing)
	{
		lastValue = currentval;

		// Only the x and z spacing change, each rounded to three decimals; the grid's y spacing is
		// kept.
		rectGridInch.Spacing = new Vector3 (Mathf.Round (spacing*1000)/1000 , rectGridInch.Spacing.y, Mathf.Round (spacing*1000)/1000 );
		gridSnapText.text = lastValue.ToString();
	} // end of change snap
	
} // end of gridslider for nouse
