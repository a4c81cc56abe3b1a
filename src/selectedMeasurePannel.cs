/*
 * Runs the measurement panel of the scene editor and the measuring tools it manages. There are two
 * kinds of tool: wall-distance tools and portable pillar tools. New tools are built from prefabs
 * at the camera's screen centre, or restored from saved data, and go into static lists.
 * ShowMeasurePannel records which tool is selected through the text object that was clicked. Later
 * calls (lock, rotate, resize, delete, unit switch) act on that selection, checking the wall tool
 * before the portable one. Start must run first, because it looks up the sibling panel scripts and
 * creates the info marker that other methods use.
 */
using UnityEngine;
using System.Collections.Generic;

public class selectedMeasurePannel : MonoBehaviour
{

    /// <summary>
    /// Static, so every instance shares it. UpdateMeasurePannel and SetMeasureInfoButton set it;
    /// closeMeasurePannel, HideMEasurePannel, HideAllMeasureMenu and UnselectMeasureLine clear it.
    /// </summary>
    public static MeasureLine selectedDimension;
    /// <summary>
    /// Shown and hidden as one group. UpdateMeasurePannel writes the size text into entry 0 and the
    /// line name into entry 1, so this list needs at least two entries.
    /// </summary>
    public List<Tools> measureInfoItems;
    /// <summary>
    /// Shown by ShowMEasureDimenseonMenu and hidden by every close or hide path, so the info and
    /// dimension groups are never left visible together by these methods.
    /// </summary>
    public List<Tools> measureDaimensionsItems;
    /// <summary>
    /// Entry 0 carries the dimension-menu button, whose tk2d sprite switches between
    /// "msrment_size_hvr" and "msrment_size" to show whether that menu is open.
    /// </summary>
    public List<tk2dUIItem> measureButtonItems;
    /// <summary>
    /// Sibling components on this GameObject, looked up in Start; they are null until Start has
    /// run.
    /// </summary>
    productInfopannel productinfoPannelScript;
    selectedRoomPannel roomPannelScript;
    selectedWallPannel wallPannelScript;
    public GameObject measure_buttton_container;
    /// <summary>
    /// Editable length field for a portable tool; ShowMEasureDimenseonMenu fills it from the tool's
    /// measureStr.
    /// </summary>
    public UITextField measureTextField;
    public TextMesh measureUnitTextmesh;
    tk2dClippedSprite measureLockSprite;
    /// <summary>
    /// Inches selector, shown only in the "in" unit mode; its selected text is read as a whole
    /// number of inches.
    /// </summary>
    public tk2dUIDropDownMenu measureInchDrpDown;
    public TextMesh wallDistanceMeasureText;
    public static bool ifDraggingLine = false;
    /// <summary>
    /// Each wall-distance tool created here is added to this list and DeleteSelectedLine removes
    /// it. Being static, the list outlives any one panel instance, so Start empties it.
    /// </summary>
    public static List<WallDistanceMeasureTool> wallMeasureToolList = new List<WallDistanceMeasureTool>();
    public static List<PortablePillarMeasureTool> PortableMeasureToolList = new List<PortablePillarMeasureTool>();
    /// <summary>
    /// ShowMeasurePannel sets one of these two fields and nulls the other when given a tool text,
    /// so normally at most one is set.
    /// </summary>
    WallDistanceMeasureTool selectedMeasureTool;
    PortablePillarMeasureTool selectedPortableMeasureTool;
    /// <summary>
    /// Holds "info", "measure" or empty; changeDimensionUnitSystem rebuilds the dimension menu only
    /// when this is "measure".
    /// </summary>
    private string selectedMenu = string.Empty;
    public GameObject MeasureToolPrefab;
    public GameObject MeasureToolTextPrefab;
    public GameObject MeasurePortableToolPrefab;
    public GameObject Right_ArrowPrefab;
    public GameObject Left_ArrowPrefab;
    public bool isPanelUp = false;
    public GameObject ApplyMeasureButton;
    /// <summary>
    /// Open/closed flag toggled by ShowMeasureToolOptions; it mirrors the active state of
    /// measureToolBox.
    /// </summary>
    bool isMeasureToolBoxOpen = false;
    public GameObject measureToolBox;
    public GameObject measureToolOnner;
    public GameObject measureToolOffer;
    public GameObject measureCanvas;
    public GameObject measureGroup;
    public GameObject leftUiButton;
    public GameObject rightUiButton;
    public GameObject dragLineCubePrefab;
    public UnityEngine.UI.Image lockMeasureLineButton;
    public UnityEngine.UI.Image lockMeasureTxtLockedButton;
    public Sprite padUnclocked;
    public Sprite padLocked;
    public Color greenColor;
    public Color orangeColor;
    /// <summary>
    /// Replaced in Start by a fresh instance of the "info" resource, so any value assigned in the
    /// inspector is overwritten.
    /// </summary>
    public GameObject info;
    public GameObject measureInfoPrefab;
    /// <summary>
    /// The most recently built tool of each kind; every Create call overwrites these.
    /// </summary>
    WallDistanceMeasureTool createdMeasureTool;
    PortablePillarMeasureTool createdPortableMeasureTool;

    /// <summary>
    /// Text component of the most recently built tool, wall or portable.
    /// </summary>
    WallMeasuretoolText wallMeasureToolText; 

    [System.Serializable]
    public class Tools
    {
        public string _name;
        public GameObject pageButton;
    }

    // Use this for initialization
    void Start()
    {
        // These components must be on the same GameObject; if one is missing, later calls such as
        // ShowMeasurePannel will throw.
        productinfoPannelScript = this.GetComponent<productInfopannel>();
        wallPannelScript = this.GetComponent<selectedWallPannel>();
        roomPannelScript = this.GetComponent<selectedRoomPannel>();

        // Creates the marker that SetMeasureInfoButton places above a selected line; it starts
        // hidden and gets the "info_513" texture.
        info = Instantiate(Resources.Load("info", typeof(GameObject))) as GameObject;
        info.SetActive(false);
        info.GetComponent<Renderer>().material.mainTexture = Resources.Load("info_513") as Texture;

		// Static collections keep their contents across scene loads, so they are emptied here to
		// drop references carried over from an earlier scene.
		wallMeasureToolList.Clear ();
		PortableMeasureToolList.Clear ();
		MeasuringTool.measuringLines.Clear ();
		MeasuringTool.measuringLineEnds.Clear ();
    }
    /// <summary>
    /// Raises the product panel only if it is down, closes the other panels and hides wall, room,
    /// share and product details. It then configures the panel for whichever argument is given. A
    /// MeasureLine goes through UpdateMeasurePannel. A tool text selects its wall or portable tool,
    /// reveals that tool's drag cube and arrows, and sets the padlock sprite. The method ends with
    /// ShowMEasureDimenseonMenu, which reads the selection fields, so they have to be assigned
    /// before that call.
    /// </summary>
    public void ShowMeasurePannel(MeasureLine thisLine = null, WallMeasuretoolText thisDistanceToolText = null)
    {

        if (!productinfoPannelScript.isPanelup)
            productinfoPannelScript.pannelMoveUp();

        productinfoPannelScript.CloseAllpannels();

        if (thisLine != null)
            UpdateMeasurePannel(thisLine);



        wallPannelScript.hideAllWallInfo();
        roomPannelScript.hideAllRoomInfo();

        this.gameObject.GetComponent<clicker>().HideShareMenuToStructure();

        productinfoPannelScript.removeProductAttributes();

        print("Update measure panel");
        measureCanvas.SetActive(true);
        measureGroup.SetActive(true);

        if (thisDistanceToolText != null && !thisDistanceToolText.ifLocked)
        {
        lockMeasureTxtLockedButton.color = orangeColor;
        }

        // The padlock sprite mirrors the tool's isLocked flag; the arrows become visible so the
        // tool's ends can be dragged.
        if (thisDistanceToolText != null && thisDistanceToolText.thisWallMeasureTool != null)
        {
            thisDistanceToolText.thisWallMeasureTool.createdDragCube.SetActive(true);

            if (!thisDistanceToolText.thisWallMeasureTool.isLocked)
            {
                lockMeasureLineButton.sprite = padUnclocked;
            }
            else
            {
                lockMeasureLineButton.sprite = padLocked;
            }

            thisDistanceToolText.thisWallMeasureTool.Left_Arrorw.gameObject.SetActive(true);
            thisDistanceToolText.thisWallMeasureTool.Right_Arrorw.gameObject.SetActive(true);
        }
        else if (thisDistanceToolText != null && thisDistanceToolText.thisPortableMeasureTool != null)
        {
            thisDistanceToolText.thisPortableMeasureTool.createdDragCube.SetActive(true);

            if (!thisDistanceToolText.thisPortableMeasureTool.isLocked)
            {
                lockMeasureLineButton.sprite = padUnclocked;
            }
            else
            {
                lockMeasureLineButton.sprite = padLocked;
            }

            thisDistanceToolText.thisPortableMeasureTool.left.gameObject.SetActive(true);
            thisDistanceToolText.thisPortableMeasureTool.right.gameObject.SetActive(true);
        }

        // Brings back the measure buttons that HideAllMeasureMenu deactivates.
        for (int i = 0; i < measureButtonItems.Count; i++)
        {
            measureButtonItems[i].gameObject.SetActive(true);
        }
        measure_buttton_container.SetActive(true);

        // A wall tool shows only its read-only distance text. A portable tool gets the editable
        // field, the unit label and the apply button instead.
        if (thisDistanceToolText != null)
        {
            if (thisDistanceToolText.thisWallMeasureTool != null)
            {
                wallDistanceMeasureText.gameObject.SetActive(true);
                measureTextField.gameObject.SetActive(false);
                measureInchDrpDown.gameObject.SetActive(false);
                measureUnitTextmesh.gameObject.SetActive(false);
                ApplyMeasureButton.gameObject.SetActive(false);
            }
            else
            {
                measureTextField.gameObject.SetActive(true);
                // The inches dropdown is only switched on here; for a portable tool in metric
                // mode, ShowMEasureDimenseonMenu switches it off.
                if (productInfopannel.measurementUnit == "in")
                {
                    measureInchDrpDown.gameObject.SetActive(true);
                }
                measureUnitTextmesh.gameObject.SetActive(true);
                ApplyMeasureButton.gameObject.SetActive(true);
            }

            // Copies the tool's current measurement text into the panel label and clears the other
            // selection field, keeping one selection at a time.
            if (thisDistanceToolText.thisWallMeasureTool != null)
            {
                selectedMeasureTool = thisDistanceToolText.thisWallMeasureTool;
                wallDistanceMeasureText.text = thisDistanceToolText.thisWallMeasureTool.LineMeasurementDisplay.text;
                selectedPortableMeasureTool = null;
            }
            else
            {
                selectedPortableMeasureTool = thisDistanceToolText.thisPortableMeasureTool;
                wallDistanceMeasureText.text = thisDistanceToolText.thisPortableMeasureTool.LineMeasurementDisplay.text;
                selectedMeasureTool = null;
            }

        }
        else
        {
            // Without a tool text the distance label is hidden; the tool selection fields are not
            // changed in this branch.
            wallDistanceMeasureText.gameObject.SetActive(false);
        }

        ShowMEasureDimenseonMenu();
    }
    /// <summary>
    /// Stores the line as the shared selection and opens the dimension menu. It then writes the
    /// size with a unit suffix into info item 0 and the line name into item 1. Example: lineSize
    /// 3.5 in metric mode gives "3.5 m"; in "in" mode it gives "3.5 ft". A null line does nothing.
    /// </summary>
    public void UpdateMeasurePannel(MeasureLine thisLine)
    {
        if (thisLine != null)
        {
            selectedDimension = thisLine;
            ShowMEasureDimenseonMenu();

            string unitType = string.Empty;

            if (productInfopannel.measurementUnit == "in")
            {
                unitType = "ft";
                ConfigStatics.PrintIt("selectedmeasurepannel", "Imperiel  " + selectedDimension.lineSize);
            }
            else
            {
                ConfigStatics.PrintIt("selectedmeasurepannel", "Metric  " + selectedDimension.lineSize);
                unitType = "m";
            }

            measureInfoItems[0].pageButton.GetComponent<TextMesh>().text = selectedDimension.lineSize.ToString() + " " + unitType;
            measureInfoItems[1].pageButton.GetComponent<TextMesh>().text = selectedDimension.lineName;
        }
    }

    /// <summary>
    /// The padlock follows the selected tool's isLocked flag, and the portable tool is read second,
    /// so it wins if both are set. With no selection the open-padlock sprite is used. The text lock
    /// colour follows incomingText.ifLocked, which must not be null: orange when locked, green when
    /// not.
    /// </summary>
    public void UpdateLockStatus(WallMeasuretoolText incomingText)
    {
        bool ifLocked = false;
        if (selectedMeasureTool != null)
        {
            ifLocked = selectedMeasureTool.isLocked;

        }
        if (selectedPortableMeasureTool != null)
        {
            ifLocked = selectedPortableMeasureTool.isLocked;

        }
        if (ifLocked)
        {
            lockMeasureLineButton.sprite = padLocked;

        }
        else
        {
            lockMeasureLineButton.sprite = padUnclocked;

        }


        if (incomingText.ifLocked)
        {
            lockMeasureTxtLockedButton.color = orangeColor;

        }
        else
        {
            lockMeasureTxtLockedButton.color = greenColor;
        }
    }
    /// <summary>
    /// Lowers the product panel and hides both menu groups, the buttons container and the distance
    /// label. Unlike HideMEasurePannel, it leaves the canvas, group and tool handles as they are.
    /// </summary>
    public void closeMeasurePannel()
    {
        productinfoPannelScript.PannelMoveDown();
        selectedDimension = null;
        for (int i = 0; i < measureInfoItems.Count; i++)
        {
            measureInfoItems[i].pageButton.SetActive(false);
        }

        for (int i = 0; i < measureDaimensionsItems.Count; i++)
        {
            measureDaimensionsItems[i].pageButton.SetActive(false);
        }
        measure_buttton_container.SetActive(false);
        selectedMenu = string.Empty;

        wallDistanceMeasureText.gameObject.SetActive(false);
    }
    /// <summary>
    /// Hides the same menu parts as closeMeasurePannel without moving the product panel. It also
    /// hides the selected tool's drag cube and arrows, then the canvas and measure group.
    /// </summary>
    public void HideMEasurePannel()
    {
        selectedDimension = null;
        for (int i = 0; i < measureInfoItems.Count; i++)
        {
            measureInfoItems[i].pageButton.SetActive(false);
        }

        for (int i = 0; i < measureDaimensionsItems.Count; i++)
        {
            measureDaimensionsItems[i].pageButton.SetActive(false);
        }
        measure_buttton_container.SetActive(false);
        selectedMenu = string.Empty;

        wallDistanceMeasureText.gameObject.SetActive(false);

        if (selectedMeasureTool != null)
        {
            selectedMeasureTool.createdDragCube.SetActive(false);
            selectedMeasureTool.Left_Arrorw.gameObject.SetActive(false);
            selectedMeasureTool.Right_Arrorw.gameObject.SetActive(false);
        }
        if (selectedPortableMeasureTool != null)
        {
            selectedPortableMeasureTool.createdDragCube.SetActive(false);
            selectedPortableMeasureTool.left.gameObject.SetActive(false);
            selectedPortableMeasureTool.right.gameObject.SetActive(false);
        }
        measureCanvas.SetActive(false);
        measureGroup.SetActive(false);
    }
    /// <summary>
    /// Opens the info items and closes the dimension items, so only one of the two menus is
    /// visible.
    /// </summary>
    public void ShowMEasureInfoMenu()
    {

        for (int i = 0; i < measureInfoItems.Count; i++)
        {
            measureInfoItems[i].pageButton.SetActive(true);
        }
        selectedMenu = "info";
        HideMEasureDimenseonMenu();
    }
    public void HideMEasureInfoMenu()
    {
        for (int i = 0; i < measureInfoItems.Count; i++)
        {
            measureInfoItems[i].pageButton.SetActive(false);
        }
    }
    /// <summary>
    /// Shows the dimension items and picks the unit label: "ft" in "in" mode, otherwise "mm". For a
    /// selected portable tool it also splits the tool's measureStr into the edit field and the
    /// inches dropdown. It finishes by marking "measure" as the open menu and hiding the info
    /// items.
    /// </summary>
    public void ShowMEasureDimenseonMenu()
    {



        for (int i = 0; i < measureDaimensionsItems.Count; i++)
        {
            measureDaimensionsItems[i].pageButton.SetActive(true);
        }

        string unitType = string.Empty;
        if (productInfopannel.measurementUnit == "in")
        {
            unitType = "ft";
        }
        else
        {
            unitType = "mm";
        }

        if (selectedPortableMeasureTool != null)
        {

            wallDistanceMeasureText.gameObject.SetActive(false);
            measureUnitTextmesh.gameObject.SetActive(true);
            if (productInfopannel.measurementUnit == "in")
            {
                measureInchDrpDown.gameObject.SetActive(true);
                measureTextField.Text = selectedPortableMeasureTool.measureStr;

                string checkStr = selectedPortableMeasureTool.measureStr;
                // Imperial strings take the form feet'inches". Example: 5'6" is trimmed of its
                // quote to 5'6 and split on the apostrophe into "5" for the field and "6" for the
                // dropdown.
                checkStr = checkStr.Trim("\"".ToCharArray());
                string[] splitStr = checkStr.Split('\'');
                measureTextField.Text = splitStr[0];

                int inchIndx = 0;
                // With no apostrophe only the feet value is set and the dropdown keeps its earlier
                // index. An inches part that fails to parse gives index 0.
                if (splitStr.Length > 1)
                {
                    int.TryParse(splitStr[1], out inchIndx);
                    measureInchDrpDown.Index = inchIndx;
                    measureInchDrpDown.SetSelectedItem();
                }

            }
            else
            {
                string checkStr = selectedPortableMeasureTool.measureStr;
                // Trim with the characters of "mm" strips every leading or trailing 'm'. Example:
                // "1200mm" becomes "1200".
                checkStr = checkStr.Trim("mm".ToCharArray());
                measureTextField.Text =  checkStr;
                measureInchDrpDown.gameObject.SetActive(false);
            }


        }

        // changeDimensionUnitSystem checks this marker; the hover sprite on button 0 shows this
        // menu is open.
        selectedMenu = "measure";
        measureButtonItems[0].GetComponent<tk2dClippedSprite>().SetSprite("msrment_size_hvr");
        measureUnitTextmesh.text = unitType;

        // A wall tool shows its read-only distance label instead of the edit field.
        if (selectedMeasureTool != null)
        {
            wallDistanceMeasureText.gameObject.SetActive(true);
        }
        HideMEasureInfoMenu();
    }
    public void HideMEasureDimenseonMenu()
    {
        for (int i = 0; i < measureDaimensionsItems.Count; i++)
        {
            measureDaimensionsItems[i].pageButton.SetActive(false);
        }
        measureButtonItems[0].GetComponent<tk2dClippedSprite>().SetSprite("msrment_size");
    }
    /// <summary>
    /// Resets all MeasuringTool lines and refreshes the panel for the selected line. It then has
    /// every registered tool recompute its text in the current unit. The panel label is copied only
    /// after those updates, so it shows the new unit's text. The dimension menu is rebuilt only
    /// while the panel is up and that menu is the open one.
    /// </summary>
    public void changeDimensionUnitSystem()
    {
        MeasuringTool.ResetAllLines();
        if (selectedDimension != null)
            UpdateMeasurePannel(selectedDimension);

        foreach (WallDistanceMeasureTool w_measureTool in wallMeasureToolList)
        {
            w_measureTool.UpdateToolMeasurements();
        }

        foreach (PortablePillarMeasureTool p_measureTool in PortableMeasureToolList)
        {
            p_measureTool.UpdateToolMeasurements();
        }

        if (productinfoPannelScript.isPanelup)
        {
            if (selectedMeasureTool != null)
            {
                wallDistanceMeasureText.text = selectedMeasureTool.LineMeasurementDisplay.text;
            }
            if (selectedPortableMeasureTool != null)
            {
                wallDistanceMeasureText.text = selectedPortableMeasureTool.LineMeasurementDisplay.text;

            }
            if (selectedMenu == "measure")
            {
                ShowMEasureDimenseonMenu();
            }
        }

    }

    /// <summary>
    /// Like closeMeasurePannel, but it also hides every measure button and does not move the
    /// product panel or touch the buttons container.
    /// </summary>
    public void HideAllMeasureMenu()
    {
        selectedDimension = null;
        for (int i = 0; i < measureInfoItems.Count; i++)
        {
            measureInfoItems[i].pageButton.SetActive(false);
        }

        for (int i = 0; i < measureDaimensionsItems.Count; i++)
        {
            measureDaimensionsItems[i].pageButton.SetActive(false);
        }


        for (int i = 0; i < measureButtonItems.Count; i++)
        {
            measureButtonItems[i].gameObject.SetActive(false);
        }

        wallDistanceMeasureText.gameObject.SetActive(false);
        selectedMenu = string.Empty;
    }
    /// <summary>
    /// Destroys the selected MeasureLine and hides its marker. It then deletes the selected tool,
    /// checking the wall tool first. The tool comes out of the static lists before anything is
    /// destroyed, so later passes over those lists do not meet destroyed objects. A wall tool is
    /// also removed from its floorBelow list.
    /// </summary>
    public void DeleteSelectedLine()
    {

        if (selectedDimension != null)
        {
            selectedDimension.DestroyLine();
            info.SetActive(false);
        }


        if (selectedMeasureTool != null)
        {
			wallMeasureToolList.Remove(selectedMeasureTool);
			if (selectedMeasureTool.floorBelow != null) {
				selectedMeasureTool.floorBelow.walldistaceToolList.Remove(selectedMeasureTool);
			}
            Destroy(selectedMeasureTool.LineMeasurementDisplay.gameObject);
            selectedMeasureTool.GetComponent<LE_Object>().DestroyHandle();
            Destroy(selectedMeasureTool.createdDragCube);
            Destroy(selectedMeasureTool.Left_Arrorw.gameObject);
            Destroy(selectedMeasureTool.Right_Arrorw.gameObject);
            Destroy(selectedMeasureTool.gameObject);
            closeMeasurePannel();
        }
        else if (selectedPortableMeasureTool != null)
        {
			PortableMeasureToolList.Remove(selectedPortableMeasureTool);


			Destroy(selectedPortableMeasureTool.createdDragCube);
			Destroy(selectedPortableMeasureTool.LineMeasurementDisplay.gameObject);
			selectedPortableMeasureTool.GetComponent<LE_Object>().DestroyHandle();
			// The portable tool component was found among the children of its prefab instance, so
			// the whole root object is destroyed. The arrows are destroyed separately.
			Destroy(selectedPortableMeasureTool.transform.root.gameObject);
			Destroy(selectedPortableMeasureTool.left.gameObject);
			Destroy(selectedPortableMeasureTool.right.gameObject);

			closeMeasurePannel();
		}
		measureGroup.SetActive(false);
    }
    /// <summary>
    /// Reads the field as feet (or millimetres) and, in "in" mode, adds the dropdown inches divided
    /// by 12. Example: field "5" and dropdown "6" give 5.5 feet. Text that fails to parse counts as
    /// 0.
    /// </summary>
    void changeLineMeasure()
    {
        float widthInches = 0f;
        float.TryParse(measureTextField.Text, out widthInches);

        float widthInchesFt = 0f;
        float.TryParse(measureInchDrpDown.selectedTextMesh.text, out widthInchesFt);

        if (productInfopannel.measurementUnit == "in")
        {
            widthInches = widthInches + (widthInchesFt / 12f);
        }

        ChangePortableToolSize(widthInches);
    }
	/// <summary>
	/// Flips the lock on the selected tool, wall tool first, and sets the padlock sprite to match
	/// the new state. With no selection nothing happens.
	/// </summary>
	public void LockMeasureLine()
	{
		if (selectedMeasureTool != null) {
			bool ifLocked = selectedMeasureTool.isLocked;
			if (ifLocked) {
				selectedMeasureTool.LockWallMeasureTool (false);
				lockMeasureLineButton.sprite = padUnclocked;
			} else {
				selectedMeasureTool.LockWallMeasureTool (true);
				lockMeasureLineButton.sprite = padLocked;
			}
		} else if (selectedPortableMeasureTool != null) {
			bool ifLocked = selectedPortableMeasureTool.isLocked;
			if (ifLocked) {
				selectedPortableMeasureTool.LockPortableMeasureTool (false);
				lockMeasureLineButton.sprite = padUnclocked;
			} else {
				selectedPortableMeasureTool.LockPortableMeasureTool (true);
				lockMeasureLineButton.sprite = padLocked;
			}
		}
	}
    /// <summary>
    /// Converts the size to metres: feet are divided by 3.28084 and millimetres by 1000. It then
    /// moves the left end to that distance times 4 from the right end, along the line from right to
    /// left. Example: 5.5 ft gives 1.6764, so the left end lands 6.7056 units from the right end.
    /// The right end stays put.
    /// </summary>
    void ChangePortableToolSize(float insize)
    {
        if (selectedPortableMeasureTool != null)
        {
            print("  insize  " + insize);
            float popInsize = 0f;

            if (productInfopannel.measurementUnit == "in")
            {
                popInsize = insize / 3.28084f;
            }
            else
            {
                popInsize = insize / 1000;
            }

            // If both ends sit at the same spot, the normalized direction is zero and the left end
            // moves onto the right end.
            selectedPortableMeasureTool.left.position =   (selectedPortableMeasureTool.left.position - selectedPortableMeasureTool.right.position).normalized * popInsize* 4f + selectedPortableMeasureTool.right.position;
            selectedPortableMeasureTool.UpdateToolMeasurements();
        }
    }
    public void HideAllLines()
    {
        MeasuringTool.ShowAllLines(false);

    }
    public void ShowAllLines()
    {
        MeasuringTool.ShowAllLines(true);
    }
    /// <summary>
    /// Acts only when a different line is chosen. It stores the line, places the marker above it at
    /// height 6 and links the marker's Info component to the line before showing it.
    /// </summary>
    public void SetMeasureInfoButton(MeasureLine parent)
    {
        if (selectedDimension == null || selectedDimension != parent)
        {
            selectedDimension = parent;

            info.transform.position = new Vector3(parent.mainLine.position.x, 6, parent.mainLine.position.z);

            info.GetComponent<Info>().isMeasureInfo = true;
            info.GetComponent<Info>().myParent = parent;
            info.SetActive(true);
           
            
        }

    }

    /// <summary>
    /// Moves the marker over the given line regardless of which line it is attached to.
    /// </summary>
    public void UpdateMeasureInfoPos(MeasureLine parent)
    {
        info.transform.position = new Vector3(parent.mainLine.position.x, 6, parent.mainLine.position.z);
    }

    /// <summary>
    /// Moves the marker only when it is attached to this line.
    /// </summary>
    public void SetMeasureInfoButtonPosition(MeasureLine myLine)
    {
        if (info.GetComponent<Info>().myParent == myLine)
        {
            info.transform.position = new Vector3(myLine.mainLine.position.x, 6, myLine.mainLine.position.z);
        }
    }
    /// <summary>
    /// Hides the marker, clears the line selection, turns off every tool gizmo and hides the panel
    /// along with the selected tool's handles.
    /// </summary>
    public void UnselectMeasureLine()
    {
        info.SetActive(false);
        if (selectedDimension != null)
        {
            selectedDimension = null;
        }

        HideAllGizmos();
        HideMEasurePannel();
    }
    /// <summary>
    /// Sets every registered tool of both kinds to NO_EDIT.
    /// </summary>
    public void HideAllGizmos()
    {
        foreach (WallDistanceMeasureTool w_measureTool in wallMeasureToolList)
        {
            w_measureTool.GetComponent<LE_Object>().EditMode = LE_EObjectEditMode.NO_EDIT;
        }
        foreach (PortablePillarMeasureTool p_measureTool in PortableMeasureToolList)
        {
            p_measureTool.GetComponent<LE_Object>().EditMode = LE_EObjectEditMode.NO_EDIT;
        }

    }
    /// <summary>
    /// A null save record means the new tool stays at the screen centre.
    /// </summary>
    void CreateHorizontalUi()
    {
        CreateHorizontalMeasureTool(null);
        
    }
    void CreateVerticalUi()
    {
        CreateVerticalTool(null);
        
    }
    void CreatePortableUi()
    {
        CreatePortableTool(null);
        
    }
    /// <summary>
    /// Finds the world point under the camera's pixel centre and flattens it to y = 1. It
    /// instantiates the tool body offset by (+1, -0.5), plus the text, both arrows and the drag
    /// cube, all on layer 30. It links text, cube and tool to one another and registers the tool.
    /// Then it hides the arrows, turns gizmos off, marks the text locked and computes measurements
    /// and collider. A save record, if given, overwrites the position and rotation last.
    /// </summary>
    public void CreateHorizontalMeasureTool(SaveXML.SaveWallMeasureLine toCreateTool)
    {

        Vector3 screenCenter = mousePointer.newGlobalCam.ScreenToWorldPoint(mousePointer.newGlobalCam.pixelRect.center);
        screenCenter = new Vector3(screenCenter.x, 1, screenCenter.z);

        GameObject locateTarget = Instantiate(MeasureToolPrefab, new Vector3(screenCenter.x + 1f, 1, screenCenter.z - 0.5f), Quaternion.identity) as GameObject;
        GameObject textTarget = Instantiate(MeasureToolTextPrefab, screenCenter, Quaternion.identity) as GameObject;
        GameObject LeftArrorw = Instantiate(Left_ArrowPrefab, screenCenter, Quaternion.identity) as GameObject;
        GameObject RightArrorw = Instantiate(Right_ArrowPrefab, screenCenter, Quaternion.identity) as GameObject;
        GameObject createdDragCube = Instantiate(dragLineCubePrefab, screenCenter, Quaternion.identity) as GameObject;
		// The drag cube uses render queue 4448 and the text 4445 (set below), both through
		// SetRenderQueue.
		createdDragCube.GetComponent<SetRenderQueue> ().UpdateQue (4448);
        locateTarget.layer = 30;
        createdDragCube.layer = 30;
        locateTarget.transform.GetChild(0).gameObject.layer = 30;
        textTarget.layer = 30;


        LeftArrorw.layer = 30;
        LeftArrorw.transform.GetChild(0).gameObject.layer = 30;
        RightArrorw.layer = 30;
        RightArrorw.transform.GetChild(0).gameObject.layer = 30;
        
        // Turns the text 90° about X so it lies in the floor plane.
        textTarget.transform.eulerAngles = new Vector3(90, 90, 0);
        createdMeasureTool = locateTarget.GetComponent<WallDistanceMeasureTool>();
        wallMeasureToolText = textTarget.GetComponent<WallMeasuretoolText>();
		SetRenderQueue que_Script = textTarget.AddComponent<SetRenderQueue>();

        createdMeasureTool.createdDragCube = createdDragCube;
        createdDragCube.GetComponent<DragMeasureLine>().parentMeasureTool = createdMeasureTool;
		que_Script.queue = 4445;
		que_Script.UpdateQue (4445);
        createdMeasureTool.createdDragCube = createdDragCube;
        wallMeasureToolText.thisWallMeasureTool = createdMeasureTool;
		createdMeasureTool.LineMeasurementDisplay = wallMeasureToolText.GetComponent<TextMesh>();

        wallMeasureToolList.Add(createdMeasureTool);
        createdMeasureTool.Left_Arrorw = LeftArrorw.transform;
        createdMeasureTool.Right_Arrorw = RightArrorw.transform;
        createdMeasureTool.Left_Arrorw.gameObject.SetActive(false);
        createdMeasureTool.Right_Arrorw.gameObject.SetActive(false);
        // This also covers the new tool, which is already in the list.
        HideAllGizmos();
        wallMeasureToolText.ifLocked = true;
        createdMeasureTool.UpdateToolMeasurements();
        createdMeasureTool.ResetBoxCollider();
        createdMeasureTool.GetComponent<LE_Object>().EditMode = LE_EObjectEditMode.NO_EDIT;
        if (toCreateTool != null)
        {
            CreateLoadWallmeasureTool(toCreateTool, createdMeasureTool);
        }
    }

    /// <summary>
    /// Same build steps as the horizontal tool, except the body sits at the screen centre turned
    /// 90° about Y, and the text is offset by (+1, -0.5).
    /// </summary>
    public void CreateVerticalTool(SaveXML.SaveWallMeasureLine toCreateTool)
    {


        Vector3 screenCenter = mousePointer.newGlobalCam.ScreenToWorldPoint(mousePointer.newGlobalCam.pixelRect.center);
        screenCenter = new Vector3(screenCenter.x, 1, screenCenter.z);
        HideAllGizmos();
        GameObject locateTarget = Instantiate(MeasureToolPrefab, new Vector3(screenCenter.x, 1f, screenCenter.z), new Quaternion(0, 90f, 0f, 0f)) as GameObject;
        GameObject textTarget = Instantiate(MeasureToolTextPrefab, new Vector3(screenCenter.x+1f, screenCenter.y, screenCenter.z-0.5f), new Quaternion(90f, 90f, 0f, 0f)) as GameObject;
        GameObject LeftArrorw = Instantiate(Left_ArrowPrefab, screenCenter, Quaternion.identity) as GameObject;
        GameObject RightArrorw = Instantiate(Right_ArrowPrefab, screenCenter, Quaternion.identity) as GameObject;
        GameObject createdDragCube = Instantiate(dragLineCubePrefab, screenCenter, Quaternion.identity) as GameObject;
        createdDragCube.GetComponent<SetRenderQueue>().UpdateQue(4448);
        createdDragCube.layer = 30;
        locateTarget.layer = 30;
        locateTarget.transform.GetChild(0).gameObject.layer = 30;
        textTarget.layer = 30;
        LeftArrorw.layer = 30;
        LeftArrorw.transform.GetChild(0).gameObject.layer = 30;
        RightArrorw.layer = 30;
        RightArrorw.transform.GetChild(0).gameObject.layer = 30;
        textTarget.transform.eulerAngles = new Vector3(90, 90, 0);
        locateTarget.transform.eulerAngles = new Vector3(0, 90f, 0);

        createdDragCube.GetComponent<DragMeasureLine>().parentMeasureTool = createdMeasureTool;

        createdMeasureTool = locateTarget.GetComponent<WallDistanceMeasureTool>();
        wallMeasureToolText = textTarget.GetComponent<WallMeasuretoolText>();
        SetRenderQueue que_Script = textTarget.AddComponent<SetRenderQueue>();
        que_Script.queue = 4445;
        que_Script.UpdateQue(4445);

        createdMeasureTool.createdDragCube = createdDragCube;
        createdDragCube.GetComponent<DragMeasureLine>().parentMeasureTool = createdMeasureTool;
        wallMeasureToolText.thisWallMeasureTool = createdMeasureTool;
        createdMeasureTool.LineMeasurementDisplay = wallMeasureToolText.GetComponent<TextMesh>();


        wallMeasureToolList.Add(createdMeasureTool);
        createdMeasureTool.Left_Arrorw = LeftArrorw.transform;
        createdMeasureTool.Right_Arrorw = RightArrorw.transform;
        createdMeasureTool.Left_Arrorw.gameObject.SetActive(false);
        createdMeasureTool.Right_Arrorw.gameObject.SetActive(false);
        HideAllGizmos();
        wallMeasureToolText.ifLocked = true;
        createdMeasureTool.UpdateToolMeasurements();
        createdMeasureTool.ResetBoxCollider();
        createdMeasureTool.GetComponent<LE_Object>().EditMode = LE_EObjectEditMode.NO_EDIT;
        if (toCreateTool != null)
        {
            CreateLoadWallmeasureTool(toCreateTool, createdMeasureTool);
        }
    }
    /// <summary>
    /// Builds a portable tool from its own prefab and sets the body and its child TextMeshes to
    /// layer 30. The drag cube is placed at the centre of the left line's bounds at height 13 and
    /// starts hidden. Saved positions are applied before the text is placed, so the text placement
    /// reads the left line's bounds after the load. The arrows start hidden.
    /// </summary>
    public void CreatePortableTool(SaveXML.SavePortableMeasureLine toCreateTool)
    {

        Vector3 screenCenter = mousePointer.newGlobalCam.ScreenToWorldPoint(mousePointer.newGlobalCam.pixelRect.center);
        screenCenter = new Vector3(screenCenter.x, 1, screenCenter.z);
        HideAllGizmos();

        GameObject locateTarget = Instantiate(MeasurePortableToolPrefab, new Vector3(screenCenter.x, 1f, screenCenter.z), new Quaternion(0f, 90f, 0f, 0f)) as GameObject;

        GameObject textTarget = Instantiate(MeasureToolTextPrefab, new Vector3(screenCenter.x + 1f, screenCenter.y, screenCenter.z - 0.5f), new Quaternion(90f, 90f, 0f, 0f)) as GameObject;

		locateTarget.layer = 30;
        textTarget.layer = 30;

		TextMesh[] chkTxt = locateTarget.GetComponentsInChildren<TextMesh>(); 
		foreach (TextMesh eachTxtData in chkTxt)
        {
			eachTxtData.gameObject.layer = 30;
		}

        GameObject createdDragCube = Instantiate(dragLineCubePrefab, screenCenter, Quaternion.identity) as GameObject;
		createdDragCube.GetComponent<SetRenderQueue> ().UpdateQue (4448);
		createdDragCube.layer = 30;

        textTarget.transform.eulerAngles = new Vector3(90, 90, 0);

		locateTarget.transform.eulerAngles = new Vector3(0, 0, 0);
		// The tool component can sit on a child of the instance, which is why DeleteSelectedLine
		// destroys the root.
		createdPortableMeasureTool = locateTarget.GetComponentInChildren<PortablePillarMeasureTool>();

        createdDragCube.GetComponent<DragMeasureLine>().parentPortableMeasureTool = createdPortableMeasureTool;
		createdPortableMeasureTool.line2DRender.gameObject.layer = 30;
		createdPortableMeasureTool.createdDragCube = createdDragCube;
        wallMeasureToolText = textTarget.GetComponent<WallMeasuretoolText>();

        SetRenderQueue que_Script = textTarget.AddComponent<SetRenderQueue>();



		textTarget.GetComponent<TextMesh> ().text = textTarget.GetComponent<TextMesh> ().text;
		que_Script.queue = 4445;
		que_Script.UpdateQue (4445);

		wallMeasureToolText.thisPortableMeasureTool = createdPortableMeasureTool;
		createdPortableMeasureTool.LineMeasurementDisplay = wallMeasureToolText.GetComponent<TextMesh> ();

        createdPortableMeasureTool.UpdateToolMeasurements();



        // Registered so that unit switches and gizmo resets reach this tool.
        PortableMeasureToolList.Add(createdPortableMeasureTool);
		createdDragCube.transform.position = new Vector3(createdPortableMeasureTool.leftLine.bounds.center.x, 13, createdPortableMeasureTool.leftLine.bounds.center.z);

		createdDragCube.SetActive (false);

        if (toCreateTool != null)
        {
            CreateLoadPortableMeasureTool(toCreateTool, createdPortableMeasureTool);
        }
        wallMeasureToolText.ifLocked = true;
        createdPortableMeasureTool.left.gameObject.SetActive(false);
        createdPortableMeasureTool.right.gameObject.SetActive(false);
		// Puts the text 0.4 units left of the left line's bounds centre, at the drag cube's
		// height.
		textTarget.transform.position = new Vector3(createdPortableMeasureTool.leftLine.bounds.center.x-0.4f, 13, createdPortableMeasureTool.leftLine.bounds.center.z);
        createdPortableMeasureTool.ResetBoxCollider();
    }

    /// <summary>
    /// Copies the saved position, and the saved rotation's x, y, z as Euler angles, onto the tool.
    /// </summary>
    public void CreateLoadWallmeasureTool(SaveXML.SaveWallMeasureLine toCreateTool, WallDistanceMeasureTool currentWallMeasureTool)
    {
        currentWallMeasureTool.transform.position = new Vector3(toCreateTool.measureLinePos.position.x, toCreateTool.measureLinePos.position.y, toCreateTool.measureLinePos.position.z);
        currentWallMeasureTool.transform.eulerAngles = new Vector3(toCreateTool.measureLinePos.rotation.x, toCreateTool.measureLinePos.rotation.y, toCreateTool.measureLinePos.rotation.z);
    }

    /// <summary>
    /// Restores the body, then the left arrow from frontPos and the right arrow from backPos, each
    /// with position and Euler angles.
    /// </summary>
    public void CreateLoadPortableMeasureTool(SaveXML.SavePortableMeasureLine toCreateTool, PortablePillarMeasureTool currentportableMeasureTool)
    {
        currentportableMeasureTool.transform.position = new Vector3(toCreateTool.measureLinePos.position.x, toCreateTool.measureLinePos.position.y, toCreateTool.measureLinePos.position.z);
        currentportableMeasureTool.transform.eulerAngles = new Vector3(toCreateTool.measureLinePos.rotation.x, toCreateTool.measureLinePos.rotation.y, toCreateTool.measureLinePos.rotation.z);

        currentportableMeasureTool.left.transform.position = new Vector3(toCreateTool.frontPos.position.x, toCreateTool.frontPos.position.y, toCreateTool.frontPos.position.z);
        currentportableMeasureTool.left.transform.eulerAngles = new Vector3(toCreateTool.frontPos.rotation.x, toCreateTool.frontPos.rotation.y, toCreateTool.frontPos.rotation.z);

        currentportableMeasureTool.right.transform.position = new Vector3(toCreateTool.backPos.position.x, toCreateTool.backPos.position.y, toCreateTool.backPos.position.z);
        currentportableMeasureTool.right.transform.eulerAngles = new Vector3(toCreateTool.backPos.rotation.x, toCreateTool.backPos.rotation.y, toCreateTool.backPos.rotation.z);
    }

    /// <summary>
    /// Sets the selected tool to NO_EDIT. The portable tool is used whenever no wall tool is
    /// selected, so one of the two must be set.
    /// </summary>
    public void SetMoveMeasureTool()
    {
        if (selectedMeasureTool != null)
        {
            selectedMeasureTool.GetComponent<LE_Object>().EditMode = LE_EObjectEditMode.NO_EDIT;
        }
        else
        {
            selectedPortableMeasureTool.GetComponent<LE_Object>().EditMode = LE_EObjectEditMode.NO_EDIT;
        }
    }

    /// <summary>
    /// Switches the selected tool's gizmo to rotate mode; like the other gizmo setters, it needs a
    /// selection.
    /// </summary>
    public void SetRotateMeasureTool()
    {
        if (selectedMeasureTool != null)
        {
            selectedMeasureTool.GetComponent<LE_Object>().EditMode = LE_EObjectEditMode.ROTATE;
        }
        else
        {
            selectedPortableMeasureTool.GetComponent<LE_Object>().EditMode = LE_EObjectEditMode.ROTATE;
        }
    }

    public void SetMeasureToolGizmoOff()

    {
        if (selectedMeasureTool != null)
        {
            selectedMeasureTool.GetComponent<LE_Object>().EditMode = LE_EObjectEditMode.NO_EDIT;
        }
        else
        {
            selectedPortableMeasureTool.GetComponent<LE_Object>().EditMode = LE_EObjectEditMode.NO_EDIT;
        }
    }

    /// <summary>
    /// Toggles the tool-options box and its companion object together.
    /// </summary>
    public void ShowMeasureToolOptions()
    {
        if (isMeasureToolBoxOpen)
        {
            isMeasureToolBoxOpen = false;
            measureToolBox.SetActive(false);
            measureToolOffer.SetActive(false);
        }
        else
        {

            isMeasureToolBoxOpen = true;
            measureToolBox.SetActive(true);
            measureToolOffer.SetActive(true);
        }
    }


    /// <summary>
    /// A wall tool gains 45° of yaw (30° becomes 75°), then its measurements and collider are
    /// recomputed. A portable tool's arrows are parented to its drag cube for the turn, so they
    /// swing around the cube. The arrows are unparented again after the measurements update.
    /// </summary>
    public void FixRotate()
    {
		if (selectedMeasureTool != null) {
			selectedMeasureTool.transform.eulerAngles = new Vector3 (selectedMeasureTool.transform.eulerAngles.x, selectedMeasureTool.transform.eulerAngles.y + 45f, selectedMeasureTool.transform.eulerAngles.z);
			selectedMeasureTool.UpdateToolMeasurements ();
			selectedMeasureTool.ResetBoxCollider ();
		} else {
            selectedPortableMeasureTool.left.parent = selectedPortableMeasureTool.createdDragCube.transform;
            selectedPortableMeasureTool.right.parent = selectedPortableMeasureTool.createdDragCube.transform;
            selectedPortableMeasureTool.createdDragCube.transform.eulerAngles = new Vector3(selectedPortableMeasureTool.createdDragCube.transform.eulerAngles.x, selectedPortableMeasureTool.createdDragCube.transform.eulerAngles.y + 45f, selectedPortableMeasureTool.createdDragCube.transform.eulerAngles.z);
            selectedPortableMeasureTool.UpdateToolMeasurements();
            selectedPortableMeasureTool.left.parent = null;
            selectedPortableMeasureTool.right.parent = null;
		}
    }


    /// <summary>
    /// Passes the request to the selected tool, wall tool first; with no selection nothing happens.
    /// </summary>
    public void LockMeasureTextDrag()
    {
        if (selectedMeasureTool != null)
        {
            selectedMeasureTool.LockMeasureTextDrag();
        }
        else if (selectedPortableMeasureTool != null)
        {
            selectedPortableMeasureTool.LockMeasureTextDrag();
        }
    }



}
