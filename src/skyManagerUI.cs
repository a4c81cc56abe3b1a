/*
 * Keeps a sky manager's time of day in step with a UI slider and shows it as an hour label,
 * starting at 13:00.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkyManagerUI : MonoBehaviour {

	public uSkyManager skymanager;
	public Slider  TimeSlider;
	public Text currentDisplayTime;


	void Start ()
	{
		TimeSlider.value = 13;
		skymanager.Timeline = TimeSlider.value;
		currentDisplayTime.text = skymanager.Timeline + ":00";
	} // end of start


	public void UpdateTime()
	{
		skymanager.Timeline = TimeSlider.value;
		// The label appends ":00" to the timeline value as it stands, so a fractional slider value
		// shows its decimals before it.
		currentDisplayTime.text = skymanager.Timeline + ":00";
	} // end of updateTime


} // end of class
