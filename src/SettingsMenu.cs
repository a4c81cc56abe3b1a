/*
 * Handles the settings panel's UI callbacks. Most toggle handlers copy a tk2d toggle's IsOn into a
 * public static flag that other scripts read; some also apply it at once, for example to the
 * cursor, grid sprite, fullscreen mode, measurement display or room labels. Unit handling works in
 * two steps: SetUnitSystem picks inch or metric slider defaults and labels, then
 * SetActualUnitSystem chooses GridSlider.spaceUnit from both toggles and passes it to ChangeSnap.
 * It also animates the left and right panels and sets the directional light's intensity and
 * direction and the ambient colour.
 */
using System.Collections;
using System.Collections.Generic;
using GridFramework.Grids;
using UnityEngine;
using UnityEngine.UI;

public class SettingsMenu : MonoBehaviour
{
	/// <summary>
	/// These flags are static, so every instance and every other script shares one value.
	/// </summary>
	public static bool dimensionsOn = true;

	public static bool roomsLabelOn = true;

	public static bool roomsLock = false;

	public static bool unitInch = false;

	public static bool unitSnap = false;

	public static bool measureLineSnapOn = false;

	public static bool screenIconsOn = true;

	public static bool gridViewOn = true;

	public static bool wallTransperencyState = true;

	public GameObject settingsObj;

	public Transform animatingLeftObj;

	public List<Transform> leftAnimatingObj = new List<Transform>();

	/// <summary>
	/// Holds positions recorded in AnimateLeftPannel, indexed in step with leftAnimatingObj.
	/// </summary>
	private List<Vector3> orignalLocalPos = new List<Vector3>();

	/// <summary>
	/// Flipped after each left-panel animation finishes. When it is false, the next run plays
	/// forward.
	/// </summary>
	private bool animateInreverse;

	public List<GameObject> bottombarMenuContent = new List<GameObject>();

	public RectGrid mainGrid;

	public static bool printPillarOn = false;

	public static bool isAnnotDragging = false;

	public static bool fullScreenOn = false;

	public GridSlider gridSlider;

	public Animation rightToolBarAnimation;

	public GameObject settingsBlocker;

	public UITextField setWallHeight;

	public GameObject GridSpriteObject;

	public tk2dUIToggleButton unitToggle;

	public tk2dUIToggleButton unitMeasureToggle;

	public TextMesh lessUnit;

	public TextMesh moreUnit;

	public GameObject OldTextureScrollView;

	public Light mainDirectionalLight;

	public Slider DirectLightSlider;

	public Slider AmbientLightSlider;

	private Color ambientColor = new Color(1f, 1f, 1f);

	public Color unversalUiSelectionColor;

	private void Start()
	{
		// The measurement toggle is forced off first, so SetUnitSystem takes the metric branch:
		// slider lastValue 6, labels "1" and "10".
		unitMeasureToggle.IsOn = false;
		SetUnitSystem(unitMeasureToggle);
		DirectLightSlider.value = mainDirectionalLight.intensity;
		// The slider takes the green channel of the ambient sky colour. UpdateAmbientIntensity
		// writes the same value to all three channels, so green stands for the whole grey level.
		Color32 color = RenderSettings.ambientSkyColor;
		AmbientLightSlider.value = RenderSettings.ambientSkyColor.g;
	}

	private void Update()
	{
	}

	public void RoomsLockOnOff(tk2dUIToggleButton clickedButton)
	{
		roomsLock = clickedButton.IsOn;
	}

	public void PrintPillarOnOff(tk2dUIToggleButton clickedButton)
	{
		printPillarOn = clickedButton.IsOn;
	}

	public void DimensionsOnOff(tk2dUIToggleButton clickedButton)
	{
		dimensionsOn = clickedButton.IsOn;
		// Only the "build" and "2D" camera modes refresh the measurement display; in any other
		// mode only the flag changes.
		if (DrawLine76.currentCameraMode == "build")
		{
			print("call up cam");
			Camera.main.GetComponent<DrawLine76>().ApplyMearureDisplaySettingsBuild();
		}
		else if (DrawLine76.currentCameraMode == "2D")
		{
			Camera.main.GetComponent<DrawLine76>().ApplyMearureDisplaySettings2D();
		}
	}

	public void RoomLabelsOnOff(tk2dUIToggleButton clickedButton)
	{
		// The flag is updated only when CreateWallPillar.Rooms is non-null. The labels shown are
		// those of DrawLine76.roomNewList on the main camera.
		if (CreateWallPillar.Rooms != null)
		{
			roomsLabelOn = clickedButton.IsOn;
			foreach (Room_New roomNew in Camera.main.GetComponent<DrawLine76>().roomNewList)
			{
				roomNew.ShowLabel(roomsLabelOn);
			}
		}
	}

	public void ScreenIconOnOff(tk2dUIToggleButton clickedButton)
	{
		Cursor.visible = clickedButton.IsOn;
		screenIconsOn = clickedButton.IsOn;
	}

	public void displayeProductMeasureOnOff(tk2dUIToggleButton clickedButton)
	{
	}

	/// <summary>
	/// Opens the panel, sets the title to "SETTINGS", calls RemoveButtonsMenu(false) and hides the
	/// blocker.
	/// </summary>
	private void showHideSettings()
	{
		settingsObj.SetActive(true);
		mousePointer.guiCamera.GetComponent<productXmlParser>().titleBar.text = "SETTINGS";
		mousePointer.guiCamera.GetComponent<productXmlParser>().RemoveButtonsMenu(false);
		BlockSettings(activeState: false);
	}

	/// <summary>
	/// Each object in leftAnimatingObj is reparented under animatingLeftObj so it moves with the
	/// clip, and its old parent and local position are recorded. The coroutine puts the parents
	/// back once the clip has run.
	/// </summary>
	public void AnimateLeftPannel()
	{
		if (animateInreverse)
		{
			// A speed of -1 with time set to the clip length plays the clip from its end back to
			// its start.
			animatingLeftObj.GetComponent<Animation>()["leftPannetAnim"].speed = -1f;
			animatingLeftObj.GetComponent<Animation>()["leftPannetAnim"].time = animatingLeftObj.GetComponent<Animation>()["leftPannetAnim"].length;
		}
		else
		{
			animatingLeftObj.GetComponent<Animation>()["leftPannetAnim"].speed = 1f;
		}
		List<Transform> list = new List<Transform>();
		for (int i = 0; i < leftAnimatingObj.Count; i++)
		{
			Transform parent = leftAnimatingObj[i].parent;
			list.Add(parent);
			orignalLocalPos.Add(leftAnimatingObj[i].localPosition);
			leftAnimatingObj[i].parent = animatingLeftObj;
		}
		animatingLeftObj.GetComponent<Animation>().Play();
		StartCoroutine(resteAnimatingObj(list));
	}

	public void AnimateLeftPanelOut(float speed = 1f)
	{
	}

	public void AnimateLeftPanelIn()
	{
	}

	private IEnumerator resteAnimatingObj(List<Transform> incomingList)
	{
		// Waits for the length of the Animation's default clip. Parents are restored by index, so
		// the recorded list must keep the same order as leftAnimatingObj.
		yield return new WaitForSeconds(animatingLeftObj.GetComponent<Animation>().clip.length);
		for (int i = 0; i < leftAnimatingObj.Count; i++)
		{
			leftAnimatingObj[i].parent = incomingList[i];
		}
		// Local positions are restored only after a reverse run; each run then flips the direction
		// for the next call.
		if (animateInreverse)
		{
			for (int j = 0; j < leftAnimatingObj.Count; j++)
			{
				leftAnimatingObj[j].localPosition = orignalLocalPos[j];
			}
			animateInreverse = false;
		}
		else
		{
			animateInreverse = true;
		}
	}

	private void AnimateRightPannel()
	{
		// The direction comes from the current local x. Above -1.8 the clip plays backwards from
		// its end; otherwise it plays forwards.
		if (rightToolBarAnimation.transform.localPosition.x > -1.8f)
		{
			rightToolBarAnimation["rightToolbarAnim"].speed = -1f;
			rightToolBarAnimation["rightToolbarAnim"].time = rightToolBarAnimation["rightToolbarAnim"].length;
		}
		else
		{
			rightToolBarAnimation["rightToolbarAnim"].speed = 1f;
		}
		rightToolBarAnimation.Play();
	}

	public void GridToggle(tk2dUIToggleButton clickedButton)
	{
		GridSpriteObject.SetActive(clickedButton.IsOn);
		gridViewOn = clickedButton.IsOn;
	}

	/// <summary>
	/// With inches on, lastValue is 50 and the labels read "1"/"12"; otherwise lastValue is 6 and
	/// they read "1"/"10". SetActualUnitSystem then runs with the snap toggle, and ChangeSnap is
	/// called again with the resulting spaceUnit.
	/// </summary>
	public void SetUnitSystem(tk2dUIToggleButton unitToggleButton)
	{
		print("set unit system  ");
		unitInch = unitToggleButton.IsOn;
		if (unitToggleButton.IsOn)
		{
			gridSlider.lastValue = 50;
			moreUnit.text = "12";
			lessUnit.text = "1";
		}
		else
		{
			gridSlider.lastValue = 6;
			moreUnit.text = "10";
			lessUnit.text = "1";
		}
		SetActualUnitSystem(unitToggle);
		gridSlider.ChangeSnap(GridSlider.spaceUnit);
	}

	/// <summary>
	/// With snap on, the scrollbar goes to 1 and spaceUnit to 12 for inches or 10 for metric. With
	/// snap off, the scrollbar goes to 0.1 and spaceUnit to 1 in both systems. For example, inches
	/// plus snap gives spaceUnit 12.
	/// </summary>
	public void SetActualUnitSystem(tk2dUIToggleButton unitToggleButton)
	{
		unitSnap = unitToggleButton.IsOn;
		if (unitToggleButton.IsOn)
		{
			gridSlider.GetComponent<tk2dUIScrollbar>().Value = 1f;
			if (unitMeasureToggle.IsOn)
			{
				GridSlider.spaceUnit = 12f;
			}
			else
			{
				GridSlider.spaceUnit = 10f;
			}
		}
		else
		{
			gridSlider.GetComponent<tk2dUIScrollbar>().Value = 0.1f;
			if (unitMeasureToggle.IsOn)
			{
				GridSlider.spaceUnit = 1f;
			}
			else
			{
				GridSlider.spaceUnit = 1f;
			}
		}
		gridSlider.ChangeSnap(GridSlider.spaceUnit);
	}

	/// <summary>
	/// Follows the same rules as the toggle overload, but also sets unitToggle.IsOn so the button
	/// matches a change made from code.
	/// </summary>
	public void SetActualUnitSystem(bool insNapBool)
	{
		unitSnap = insNapBool;
		unitToggle.IsOn = insNapBool;
		if (insNapBool)
		{
			gridSlider.GetComponent<tk2dUIScrollbar>().Value = 1f;
			if (unitMeasureToggle.IsOn)
			{
				GridSlider.spaceUnit = 12f;
			}
			else
			{
				GridSlider.spaceUnit = 10f;
			}
		}
		else
		{
			gridSlider.GetComponent<tk2dUIScrollbar>().Value = 0.1f;
			if (unitMeasureToggle.IsOn)
			{
				GridSlider.spaceUnit = 1f;
			}
			else
			{
				GridSlider.spaceUnit = 1f;
			}
		}
		gridSlider.ChangeSnap(GridSlider.spaceUnit);
	}

	public void MeasureLineSnapOnOff(tk2dUIToggleButton clickedButton)
	{
		// Writes MeasuringTool.snapOnOff; the measureLineSnapOn field here is not changed.
		MeasuringTool.snapOnOff = clickedButton.IsOn;
	}

	public void BlockSettings(bool activeState)
	{
		settingsBlocker.SetActive(activeState);
	}

	public void HideSettingsMenu()
	{
		settingsBlocker.SetActive(value: false);
		settingsObj.SetActive(value: false);
		// Clearing the shared title bar mirrors showHideSettings, which sets it to "SETTINGS".
		mousePointer.guiCamera.GetComponent<productXmlParser>().titleBar.text = string.Empty;
	}

	public void FullScreenOOff(tk2dUIToggleButton clickedButton)
	{
		fullScreenOn = clickedButton.IsOn;
		Screen.fullScreen = fullScreenOn;
	}

	public void SetWallTransparence(tk2dUIToggleButton clickedButton)
	{
		wallTransperencyState = clickedButton.IsOn;
	}

	public void DddddisplayOldTexturesList(tk2dUIToggleButton clickedButton)
	{
		// Shows the scroll view and every old pillar from DrawLine76.AllCreatedOldPillars
		// together, following the toggle.
		OldTextureScrollView.gameObject.SetActive(clickedButton.IsOn);
		foreach (GameObject allCreatedOldPillar in mousePointer.newGlobalCam.GetComponent<DrawLine76>().AllCreatedOldPillars)
		{
			allCreatedOldPillar.SetActive(clickedButton.IsOn);
		}
	}

	public void UpdateSkyLightIntensity(Slider lightSlider)
	{
		float value = lightSlider.value;
		mainDirectionalLight.intensity = value;
	}

	public void UpdateAmbientIntensity(Slider lightSlider)
	{
		_ = lightSlider.value;
		// The slider value goes into all three channels, giving a grey. A value of 0.5 yields
		// (0.5, 0.5, 0.5).
		RenderSettings.ambientSkyColor = new Color(lightSlider.value, lightSlider.value, lightSlider.value);
	}

	/// <summary>
	/// Each dropdown index from 0 to 7 maps to fixed Euler angles, for example index 3 gives (70,
	/// 90, 0). Any other index leaves the light's rotation unchanged.
	/// </summary>
	public void UpdateLightDirection(Dropdown incomingDropDown)
	{
		if (incomingDropDown.value == 0)
		{
			mainDirectionalLight.transform.eulerAngles = new Vector3(110f, 90f, 0f);
		}
		else if (incomingDropDown.value == 1)
		{
			mainDirectionalLight.transform.eulerAngles = new Vector3(110f, 120f, 0f);
		}
		else if (incomingDropDown.value == 2)
		{
			mainDirectionalLight.transform.eulerAngles = new Vector3(110f, 60f, 0f);
		}
		else if (incomingDropDown.value == 3)
		{
			mainDirectionalLight.transform.eulerAngles = new Vector3(70f, 90f, 0f);
		}
		else if (incomingDropDown.value == 4)
		{
			mainDirectionalLight.transform.eulerAngles = new Vector3(70f, 60f, 0f);
		}
		else if (incomingDropDown.value == 5)
		{
			mainDirectionalLight.transform.eulerAngles = new Vector3(70f, 120f, 0f);
		}
		else if (incomingDropDown.value == 6)
		{
			mainDirectionalLight.transform.eulerAngles = new Vector3(120f, 180f, 0f);
		}
		else if (incomingDropDown.value == 7)
		{
			mainDirectionalLight.transform.eulerAngles = new Vector3(60f, 180f, 0f);
		}
	}
}
