/*
 * Drives a popup that edits scene notes: it collects text, color, font size, bold/italic and an
 * on-screen/off-screen toggle, and on OK creates, updates or converts a note GameObject. An
 * on-screen note is two instances of a 3D text prefab, a visible one plus a masked child named
 * "notes clone"; an off-screen note is a Resources prefab with "text" and "number" children. Each
 * note's popup state is kept in notesSettingsList, keyed by the note object, and
 * onScreenNotes/offScreenNotes record its kind. SelectNote loads the static selectedNote back into
 * the popup through SetNotesPopup, and Reset restores defaultSettings after every OK.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;


public class AddNotesPopup_script : MonoBehaviour
{
    /// <summary>
    /// kg_Popup_Note is the popup root that is shown and hidden; go_TextInput carries a TextMesh
    /// that mirrors the typed text; _prefab3dText is instantiated twice for each on-screen note.
    /// </summary>
    public GameObject kg_Popup_Note, go_TextInput, _prefab3dText;
    public tk2dUIToggleButton  buttonNotesTypeToggle;
   
    /// <summary>
    /// Static, so it is shared by every instance; DragGameObject_Mouse sets it on mouse down, and
    /// SelectNote, the Update/Delete methods and NotesTypeOnOff act on it.
    /// </summary>
    public static GameObject selectedNote = null;
  
    private Camera myCamera1;
    private string selectedStyle;
    private int colorIndex;
    /// <summary>
    /// Holds the label of the last dropdown item picked in FontSize; ModifyTextMeshes parses it,
    /// and until it is set that parse yields 0.
    /// </summary>
    private string fontSize;
    /// <summary>
    /// Current bold/italic toggle state, mirrored by the select_B and select_I markers.
    /// </summary>
    private bool selectedStyle_B, selectedStyle_I;
    public GameObject select_B, select_I, noteInfo, _NoteListParent; // set in inspector.
    public rotateGizmoOfff rotateGizmoOffScript;// set in inspector.
    /// <summary>
    /// Filled in Awake from popupColors, keyed by name; ColorPicker looks colors up by the clicked
    /// item's name, so item names must match these keys.
    /// </summary>
    public Dictionary<string, Color> allColors = new Dictionary<string, Color>();
    /// <summary>
    /// AddNotesToList keeps a note in at most one of these lists and moves it when its kind
    /// changes.
    /// </summary>
    public List<GameObject> onScreenNotes = new List<GameObject>(), offScreenNotes = new List<GameObject>();
    public Color32 color1 = new Color32(0, 0, 0, 255), color2 = new Color32(181, 49, 40, 255), color3 = new Color32(50, 82, 143, 255), color4 = new Color32(154, 199, 232, 255), color5 = new Color32(149, 168, 138, 255), color6 = new Color32(160, 160, 170, 255);
    public TextMesh inputText;// set in inspector.
    public UnityEngine.Material maskedMat; // set in inspector.
    public tk2dUITextInput1 txtOffScreenNoteNumber; // set in inspector.
    /// <summary>
    /// Number proposed for the next off-screen note; it starts at 1 and is bumped each time a note
    /// enters offScreenNotes.
    /// </summary>
    private int offScreenNotesCnt = 1;
    /// <summary>
    /// True after SelectNote and false after Reset; Ok_notesPopup uses it to choose between
    /// creating a note and updating the selected one.
    /// </summary>
    bool selectingOldNote = false;
    public SpriteText Ariel_Normal, Ariel_Bold, Ariel_Bold_Italic, Ariel_Italic;
    SpriteText selectedFontStyle;
    /// <summary>
    /// Alternative SpriteText renderings of the input box; the code hides all of them and then
    /// shows only the chosen one.
    /// </summary>
    public List<SpriteText> fontStyleList = new List<SpriteText>();
    public int currentFontSize = 12;
    public SpriteText defaultTextStyleSprite;


    /// <summary>
    /// Snapshot of one note's popup state, restored by SetNotesPopup when the note is selected
    /// again.
    /// </summary>
    [SerializeField]
    public class notesSettings
    {
        public FontStyle fontStyle;
        public SpriteText defaultTextStyle;
        public Color color = Color.black;
        public int fontSize = 12;
        public string content = string.Empty;
        public bool isOnScreen = true;
    }

    // This is the popUp defult setting, i.e. when oppend fresh.
   notesSettings defaultSettings = new notesSettings();
    public Dictionary<GameObject, notesSettings> notesSettingsList = new Dictionary<GameObject, notesSettings>();

    /// <summary>
    /// Dictionary.Add throws on a duplicate name, so every popupColors entry needs a distinct name.
    /// </summary>
    void Awake()
    {
        // add default color.
        foreach(colors c in popupColors)
        {
            allColors.Add(c.name, c.color);
        }
        // Gives the defaults the inspector-assigned sprite, which SetPopupTextMesh also falls back
        // to when a setting has none.
        defaultSettings.defaultTextStyle = defaultTextStyleSprite;
    }
    void Start()
    {
        // The grid camera becomes the drag camera that ModifyTextMeshes assigns to on-screen
        // notes.
        myCamera1 = mousePointer.gridCam;
        select_B.SetActive(false);
        select_I.SetActive(false);
        selectedFontStyle = addNoteField.spriteText;
    }
    public void getFocusOnText()
    {
        noteTextInput.Select();
    }
    void Update()
    {
    }
    [System.Serializable]   
    public class colors
    {
        public string name; public Color color;
    }
    public List<colors> popupColors;

    public void Reset()
    {
        // The text is cleared first, and SetNotesPopup then writes defaultSettings.content into
        // the same field again.
        noteTextInput.text = string.Empty;
        // Passing the defaultSettings instance itself triggers the default-only branch in
        // SetPopupTextMesh, which compares by reference.
        SetNotesPopup(defaultSettings);
        noteInfo.SetActive(false);
        selectingOldNote = false;
    }
    /// <summary>
    /// Show notes popup
    /// </summary>
    public void ShowNotesPopup()
    {
        kg_Popup_Note.SetActive(true);
        ConfigStatics.PrintIt("addnotespopup_script", "offset " + offset);
        RefreshCaret(); 
    }
    /// <summary>
    /// Close notes popup
    /// </summary>
    void Close_notesPopup()
    {
        kg_Popup_Note.SetActive(false);
    }
    bool isOnScreenNote(GameObject selectedNote)
    {
        if (onScreenNotes.Contains(selectedNote))
            return true;
        else
            return false;
    }
    /// <summary>
    /// World position for new notes; the notes take its x and z with y fixed at 50, while the mask
    /// child is moved to offset itself.
    /// </summary>
    public Vector3 offset;
    public void CreateOnScreenNote()
    {
        // Both copies get the same rotation that DragGameObject_Mouse.Start also applies.
        GameObject newNoteObject = (GameObject)Instantiate(_prefab3dText, new Vector3(offset.x, 50, offset.z), Quaternion.Euler(90, 90, 0));
        GameObject newNoteMask = (GameObject)Instantiate(_prefab3dText, new Vector3(offset.x, 50, offset.z), Quaternion.Euler(90, 90, 0));

        // Only the visible note is registered in DataManager.allNotesObjects; the mask reaches the
        // scene only as its child.
        DataManager.allNotesObjects.Add(newNoteObject);
        newNoteObject.name = "Created Note";
        newNoteMask.GetComponent<Renderer>().material = maskedMat;
        newNoteMask.transform.parent = newNoteObject.transform;
        // The name "notes clone" makes ModifyTextMeshes skip scaling, collider sizing and list
        // tracking for the mask.
        newNoteMask.name = "notes clone"; 
        newNoteMask.transform.position = offset;
        newNoteMask.AddComponent<Testmesh_child_mask>();
        // The mask's collider is removed so only the parent is hit by mouse clicks and dragging.
        Destroy(newNoteMask.GetComponent<BoxCollider>());
        // The parent goes first: it gets scaled to 0.25 and parented under _NoteListParent, and
        // the already-attached mask inherits that transform. The mask call still passes through
        // ApplyTextStyles, which gives the mask its own notesSettingsList entry.
        ModifyTextMeshes(newNoteObject, true) ;
        ModifyTextMeshes(newNoteMask, true);
        newNoteObject.AddComponent<TextSizeChange>().updateText();
        newNoteMask.AddComponent<TextSizeChange>().updateText();
        // ModifyTextMeshes has already sized this collider from the text bounds; it is removed
        // here and AddBoxToRenderer is attached in its place.
        Destroy(newNoteObject.GetComponent<BoxCollider>());
        newNoteObject.AddComponent<AddBoxToRenderer>();
        AddBoxToRenderer getScriptt = newNoteObject.gameObject.GetComponent<AddBoxToRenderer>();
        getScriptt.boxBorder = 0.1f;
        getScriptt.boxBorder = 0.1f;
    }
    /// <summary>
    /// Creates a new note (if note is not old)
    /// </summary>
    public void CreateOffScreenNote()
    {
        GameObject newNote = Instantiate(Resources.Load("OffScreenNotes")) as GameObject;
        DataManager.allNotesObjects.Add(newNote);
        // Off-screen notes are placed at the same x/z as on-screen ones, at height 50.
        newNote.transform.position = new Vector3(offset.x, 50, offset.z);
        ModifyTextMeshes(newNote,false);
    }
    /// <summary>
    /// Updates the note if note is old.
    /// </summary>
    public void UpdateOnScreenNote()
    {
        ConfigStatics.PrintIt("addnotespopup_script", "Updating Note");
        GameObject newNote = selectedNote;
        // Finds the mask through the Testmesh_child_mask component added in CreateOnScreenNote;
        // the parent has no such component, so the child is returned.
        GameObject newMask = selectedNote.GetComponentInChildren<Testmesh_child_mask>().gameObject;

        ConfigStatics.PrintIt("addnotespopup_script", "parent name  " + newNote.name + "  child name " + newMask.name);
        ModifyTextMeshes(newNote, true);
        ModifyTextMeshes(newMask, true);
        newNote.GetComponent<TextSizeChange>().updateText();
        newMask.GetComponent<TextSizeChange>().updateText();
    }

    public void UpdateOffScreenNote()
    {
        // Re-applying with isOnScreen false also rewrites the "number" child from
        // txtOffScreenNoteNumber.
        GameObject newNote = selectedNote;
        ModifyTextMeshes(newNote, false);
    }
    /// <summary>
    /// Converting destroys the selected note and builds a new one of the other kind at offset, not
    /// at the old note's position; the new note's settings come from the current popup values.
    /// </summary>
    void ConvertOnToOffScreen()
    {
        DeleteNoteWithoutReset();
        CreateOffScreenNote();
    }

    void ConvertOffToOnScreen()
    {
        DeleteNoteWithoutReset();
        CreateOnScreenNote();
    }

    
    /// <summary>
    /// Save notes and Close notes popup
    /// </summary>
    void Ok_notesPopup()
    {
        
        ConfigStatics.PrintIt("addnotespopup_script", "oking");
        // Copies the typed text into go_TextInput's TextMesh before any note is built.
        enteredEzTextMesh = addNoteField.spriteText;
        enteredText = go_TextInput.GetComponent<TextMesh>();
        enteredText.text = noteTextInput.text;
        // With empty text nothing is created or changed, but the popup is still hidden and reset
        // below.
        if (noteTextInput.text.Length != 0)
        {
            if (selectingOldNote == false)
            {
                ConfigStatics.PrintIt("addnotespopup_script", " ==creating note==");
                if (buttonNotesTypeToggle.IsOn == true)
                {
                    CreateOnScreenNote();
                }
                else
                {
                    CreateOffScreenNote();
                }
            }
            else // old note selected.
            {
                // The note's current kind comes from list membership and the wanted kind from the
                // toggle; a match updates in place, a mismatch converts.
                if (isOnScreenNote(selectedNote))
                {
                    if (buttonNotesTypeToggle.IsOn == true)
                    {
                        UpdateOnScreenNote();
                    }
                    else
                    {
                        ConvertOnToOffScreen();
                    }
                }
                else
                {
                    if (buttonNotesTypeToggle.IsOn == false)
                    {
                        UpdateOffScreenNote();
                    }
                    else
                    {
                        ConvertOffToOnScreen();
                    }
                }
            }
        }
        // Runs for every outcome, so the popup always closes in its default state with the size
        // list collapsed.
        kg_Popup_Note.SetActive(false);
        Reset();
        fontSizeDropdown.CollapseList();
    }
   
    /// <summary>
    /// The number field is shown only while the toggle is off (off-screen). A new or on-screen note
    /// is offered offScreenNotesCnt, and an existing off-screen note keeps the number on its
    /// "number" child.
    /// </summary>
    public void NotesTypeOnOff(tk2dUIToggleButton clickedButton)
    {
        txtOffScreenNoteNumber.gameObject.SetActive(!clickedButton.IsOn);
        if (clickedButton.IsOn == false)
        {
            if (selectedNote == null || notesSettingsList[selectedNote].isOnScreen == true)
                txtOffScreenNoteNumber.Text = offScreenNotesCnt.ToString();
            else // This is an old note. 
                txtOffScreenNoteNumber.Text = selectedNote.transform.Find("number").GetComponent<TextMesh>().text;
        }
    }

    /// <summary>
    /// Sets the toggle and the number field's visibility without proposing a number; SetNotesType
    /// uses this overload.
    /// </summary>
    public void NotesTypeOnOff(bool isOnScreen)
    {
        buttonNotesTypeToggle.IsOn = isOnScreen;
        txtOffScreenNoteNumber.gameObject.SetActive(!isOnScreen);
    }
    public SpriteText enteredEzTextMesh;
    public TextMesh enteredText;
    public UITextField addNoteField;
    /// <summary>
    /// Creates a settings entry for a note seen for the first time, then overwrites every field
    /// from the popup, so an update always replaces the old values.
    /// </summary>
    void ApplyTextStyles(GameObject notesObj, TextMesh newtext)
    {
        notesSettings newSetting = null;
        // Check if new note or not.
        if (!notesSettingsList.ContainsKey(notesObj))
        {
            newSetting = new notesSettings();
            notesSettingsList.Add(notesObj, newSetting);
        }
        // Save all parameters
        newSetting = notesSettingsList[notesObj];
        newSetting.color = noteTextInput.textComponent.color;
        newSetting.content = noteTextInput.textComponent.text;
        newSetting.fontSize = currentFontSize;
        newSetting.fontStyle = noteTextInput.textComponent.fontStyle;
        // Stores the toggle state, so the entry records the kind the note is becoming.
        newSetting.isOnScreen = buttonNotesTypeToggle.IsOn;
        newSetting.defaultTextStyle = addNoteField.spriteText;   //Set the addnotefield font style as the default spriteText
        // This second assignment takes the InputField's own text, which is the value that remains
        // stored.
        newSetting.content = noteTextInput.text;
        // Apply parameters to the 3d text.
        newtext.text = noteTextInput.text;
        newtext.color = noteTextInput.textComponent.color; ;
        newtext.fontStyle = noteTextInput.textComponent.fontStyle;
    }
    
    /// <summary>
    /// This method creates notes object. Applies the style We created.
    /// </summary>
    /// <param name="incoming3DMesh"></param>
    /// <param name="isOnScreen"></param>
    void ModifyTextMeshes(GameObject incoming3DMesh, bool isOnScreen)
    {
        if (isOnScreen)
        {
            if (incoming3DMesh.name != "notes clone")
            {
                incoming3DMesh.transform.localScale = new Vector3(.25f, .25f, .25f);
                incoming3DMesh.transform.parent = _NoteListParent.transform;
                incoming3DMesh.GetComponent<DragGameObject_Mouse>().myCamera = myCamera1;
            }
            TextMesh parent3DTextComp = incoming3DMesh.GetComponent<TextMesh>();
            ApplyTextStyles(incoming3DMesh, parent3DTextComp);
            // The stored label is doubled, for example "14" gives fontSize 28; an unset label
            // parses to 0.
            int.TryParse(fontSize, out int value);
            parent3DTextComp.fontSize = value * 2;

            if (incoming3DMesh.name != "notes clone")
            {
                UnityEngine.Vector3 centerTemp = incoming3DMesh.GetComponent<BoxCollider>().center;
                UnityEngine.Vector3 sizeTemp = incoming3DMesh.GetComponent<BoxCollider>().size;
                // The collider axes are swapped relative to the world-space renderer bounds to
                // match the note's 90/90 rotation. For bounds size (4, 0, 1) the collider becomes
                // size (2, 8, 0) with center (1, -4, 0).
                Bounds coliderBounds = parent3DTextComp.GetComponent<Renderer>().bounds;
                Vector3 newSize = coliderBounds.size;


                sizeTemp.x = newSize.z * 2f;
                sizeTemp.y = newSize.x * 2f ;
                sizeTemp.z = newSize.y * 2f;
                incoming3DMesh.GetComponent<BoxCollider>().size = sizeTemp;

                centerTemp.x = newSize.z;
                centerTemp.y = -newSize.x;
                centerTemp.z = newSize.y;
               
                incoming3DMesh.GetComponent<BoxCollider>().center = centerTemp;
            }
        }
        else
        {
            // Off-screen notes are dragged with newGlobalCam, take their number from the popup
            // field and have their style applied to the "text" child.
            incoming3DMesh.transform.parent = _NoteListParent.transform;
            incoming3DMesh.GetComponent<DragGameObject_Mouse>().myCamera = mousePointer.newGlobalCam;
            incoming3DMesh.transform.Find("number").GetComponent<TextMesh>().text = txtOffScreenNoteNumber.Text;
            TextMesh parent3DTextComp = incoming3DMesh.transform.Find("text").GetComponent<TextMesh>();
            ApplyTextStyles( incoming3DMesh, parent3DTextComp);
        }
        // The mask is left out so each list holds one object per note.
        if (incoming3DMesh.name != "notes clone"){
            AddNotesToList(incoming3DMesh, isOnScreen);
        }
    }
    /// <summary>
    /// The counter rises only when a note first enters offScreenNotes: updating an off-screen note
    /// keeps it, converting into one increments it. The first off-screen note shows "1" and leaves
    /// the counter at 2.
    /// </summary>
    void AddNotesToList(GameObject go, bool isOnScreen)
    {
        if (isOnScreen)
        {
            if (!onScreenNotes.Contains(go))
            {
                offScreenNotes.Remove(go);
                onScreenNotes.Add(go);
            }
        }
        else
        {
            if (!offScreenNotes.Contains(go))
            {
                onScreenNotes.Remove(go);
                offScreenNotes.Add(go);
                offScreenNotesCnt++;
            }
        }
    }
    /// <summary>
    /// Fontstyle is used for writng the notes.
    /// </summary>
    void Fontstyle(tk2dUIItem item)
    {
        foreach(SpriteText t in fontStyleList)
        {
            // Each variant first takes the current style's color and size, so the switch keeps the
            // same look.
            t.SetColor(selectedFontStyle.Color);
            t.SetCharacterSize(selectedFontStyle.characterSize);
            t.gameObject.SetActive(false);
        }
        //Turn off all possible fonts

        enteredText = go_TextInput.GetComponent<TextMesh>();
        enteredEzTextMesh = addNoteField.spriteText;
        selectedFontStyle = addNoteField.spriteText;        //Make the default spriteText selected font style

        if (item.name == "Italic")
        {
            selectedStyle_I = !selectedStyle_I;    //toggles italic
            select_I.SetActive(selectedStyle_I);

            selectedFontStyle = Ariel_Italic;
            noteTextInput.textComponent.fontStyle = FontStyle.Italic;
  
            
        }
        if (item.name == "Bold")
        {
            selectedStyle_B = !selectedStyle_B;    //toggles bold
            select_B.SetActive(selectedStyle_B);
          
            selectedFontStyle = Ariel_Bold;
            noteTextInput.textComponent.fontStyle = FontStyle.Bold;

        }


        // Set all the variations of font styles.
        if (selectedStyle_I && selectedStyle_B)
        {
            enteredText.fontStyle = FontStyle.BoldAndItalic;
            selectedFontStyle = Ariel_Bold_Italic;
            noteTextInput.textComponent.fontStyle = FontStyle.BoldAndItalic;
        }
        else if (selectedStyle_I)
        {
            enteredText.fontStyle = FontStyle.Italic;
            selectedFontStyle = Ariel_Italic;
            noteTextInput.textComponent.fontStyle = FontStyle.Italic;
        }
        else if (selectedStyle_B)
        {
            enteredText.fontStyle = FontStyle.Bold;
            selectedFontStyle = Ariel_Bold;
            noteTextInput.textComponent.fontStyle = FontStyle.Bold;
        }
        else if (!selectedStyle_I && !selectedStyle_B)
        {        
            enteredText.fontStyle = FontStyle.Normal;
            selectedFontStyle = Ariel_Normal;
            noteTextInput.textComponent.fontStyle = FontStyle.Normal;
        }

        // Copies the current input text into every variant so the newly shown one displays what
        // was typed.
        foreach(SpriteText sText in fontStyleList)
        {
            //to match the new style to text in addNoteField
            sText.Text = addNoteField.Text;
            sText.gameObject.SetActive(false);
        }
        selectedFontStyle.gameObject.SetActive(true);
        addNoteField.spriteText = selectedFontStyle;
    }

    /// <summary>
    /// A dropdown item's label sets the TextMesh and InputField sizes and a sprite character size
    /// of size*0.44/24, so 12 gives 0.22 and 24 gives 0.44. A null item applies size 12 to the
    /// sprite and currentFontSize only.
    /// </summary>
    void FontSize(tk2dUIItem item)
    {
        SpriteText _curfontStyle = addNoteField.spriteText;
        if (item != null)
        {
            if (item.name == "DropDownItem")
            {
                fontSize = item.GetComponent<tk2dUIDropDownItem1>().GetComponentInChildren<TextMesh>(true).text;
                int.TryParse(fontSize, out int mysize);
                go_TextInput.GetComponent<TextMesh>().fontSize = mysize;
                _curfontStyle.SetCharacterSize(mysize * 0.44f / 24.0f);

                currentFontSize = mysize;
                noteTextInput.textComponent.fontSize = mysize;

            }
        }
        else
        {
            int mysize = 12;
            _curfontStyle.SetCharacterSize(mysize * 0.44f / 24.0f);
            currentFontSize = mysize;
        }
    }
    /// <summary>
    /// The clicked item's name is the key into allColors; a name with no entry throws
    /// KeyNotFoundException.
    /// </summary>
    void ColorPicker(tk2dUIItem item)
    {
        ConfigStatics.PrintIt("addnotespopup_script", "Picking color");
        enteredEzTextMesh = addNoteField.spriteText; 
        enteredEzTextMesh.SetColor(allColors[item.name]);
        selectedFontStyle.SetColor(allColors[item.name]);
        noteTextInput.textComponent.color = allColors[item.name];
    }

    /// <summary>
    /// Writes the text of each note of the requested kind to the debug log.
    /// </summary>
    void getNotesList(bool isOnScreen)
    {
        List<GameObject> _notesList = onScreenNotes;
        if (isOnScreen == false)
        {
            _notesList = offScreenNotes;
        }
        foreach (GameObject _note in _notesList)
        {
            ConfigStatics.PrintIt("addnotespopup_script", "????  " + _note.GetComponent<TextMesh>().text);
        }
    }
    /// <summary>
    /// Select note object and edit
    /// </summary>
    public void SelectNote()
    {
        // Edit mode is switched on even when no note is selected.
        selectingOldNote = true;
        ConfigStatics.PrintIt("addnotespopup_script", "selecting note");
        if (selectedNote != null)
        {
            // The indexer throws if the selected note has no entry, so the note must have passed
            // through ApplyTextStyles.
            notesSettings selectedNoteSettings = notesSettingsList[selectedNote];
            SetNotesPopup(selectedNoteSettings);

            if (selectedNoteSettings.isOnScreen )
            {
                print("text set  "+ selectedNote.GetComponent<TextMesh>().text);
                // After the stored settings are loaded, the text is read back from the note's own
                // TextMesh, which sits on the "text" child for off-screen notes.
                popupTextInput.Text = selectedNote.GetComponent<TextMesh>().text;
                noteTextInput.text = selectedNote.GetComponent<TextMesh>().text;
            }
            else
            {
                popupTextInput.Text = selectedNote.transform.Find("text").GetComponent<TextMesh>().text;
                noteTextInput.text = selectedNote.transform.Find("text").GetComponent<TextMesh>().text;
                txtOffScreenNoteNumber.Text = selectedNote.transform.Find("number").GetComponent<TextMesh>().text;
            }
           rotateGizmoOffScript.ShowNotesPopup(false);
        }
    }

    public Material caretMat;
    public static bool isDraggingNote;
    public UnityEngine.UI.InputField noteTextInput;
    public tk2dUITextInput1 popupTextInput;
    public tk2dUIDropDownMenu1 fontSizeDropdown;


    /// <summary>
    /// Used by the conversions: unlike DeleteNote it does not reset the popup, so the current
    /// values are still there to build the replacement note.
    /// </summary>
    public void DeleteNoteWithoutReset()
    {
        kg_Popup_Note.SetActive(false);
        if (selectedNote  != null)
        {
            // The note is removed from the dictionary and both lists before Destroy, so nothing
            // tracks a destroyed object.
            notesSettingsList.Remove(selectedNote);
            onScreenNotes.Remove(selectedNote);
            offScreenNotes.Remove(selectedNote);
            Destroy(selectedNote);
        }
    }

    public void DeleteNote()
    {
        kg_Popup_Note.SetActive(false);
        // Reset runs before the destroy, so the popup is already back at the defaults.
        Reset();
        if (selectedNote != null)
        {
            notesSettingsList.Remove(selectedNote);
            onScreenNotes.Remove(selectedNote);
            offScreenNotes.Remove(selectedNote);
            Destroy(selectedNote);
        }
    }
    /// <summary>
    /// Text and style come first, then SetFontStyle syncs the bold/italic flags, SetFontSize picks
    /// the dropdown entry and sizes, and SetNotesType sets the toggle.
    /// </summary>
    public void SetNotesPopup(notesSettings currentSettings)
    {
        SetPopupTextMesh(currentSettings);
        SetFontStyle(currentSettings);
        SetFontSize(currentSettings);
        SetNotesType(currentSettings);
    }
    /// <summary>
    /// Apply the given settings to the popup's text fields.
    /// </summary>
    void SetPopupTextMesh(notesSettings currentSettings)
    {
        noteTextInput.text = currentSettings.content;
        addNoteField.spriteText = currentSettings.defaultTextStyle;

        // enteredText stays null until Ok_notesPopup or Fontstyle assigns it, so the style is
        // copied here only after one of them has run.
        if (enteredText != null)
        {
            enteredText.fontStyle = currentSettings.fontStyle;
            noteTextInput.textComponent.fontStyle = currentSettings.fontStyle;
        }
        go_TextInput.GetComponent<TextMesh>().color = currentSettings.color;
        go_TextInput.GetComponent<TextMesh>().fontStyle = currentSettings.fontStyle;
        go_TextInput.GetComponent<TextMesh>().fontSize = currentSettings.fontSize;
        go_TextInput.GetComponent<TextMesh>().text = currentSettings.content;
        
        noteTextInput.textComponent.color = currentSettings.color;
        noteTextInput.textComponent.fontStyle = currentSettings.fontStyle;
        noteTextInput.textComponent.fontSize = currentSettings.fontSize;
        noteTextInput.text = currentSettings.content;
        noteTextInput.textComponent.text = currentSettings.content;
        addNoteField.Text = currentSettings.content;
        // Settings saved with no sprite style fall back to the inspector default, and that
        // fallback is written back into the settings object.
        if (currentSettings.defaultTextStyle == null)
        {
            currentSettings.defaultTextStyle = defaultTextStyleSprite;   //Default style for the textbox's spriteText.
        }
        addNoteField.spriteText = currentSettings.defaultTextStyle;
        addNoteField.spriteText.SetColor(currentSettings.color);
        // The input box's sprite uses a fixed 0.33 size, unlike the variants below, whose size
        // scales with fontSize.
        addNoteField.spriteText.SetCharacterSize(0.33f);
        addNoteField.spriteText.text = currentSettings.content;
        foreach (SpriteText sText in fontStyleList)
        {
            sText.SetColor(currentSettings.color);
            sText.SetCharacterSize(currentSettings.fontSize *0.44f /24.0f);
            sText.Text = currentSettings.content;
            sText.gameObject.SetActive(false);
        }
        addNoteField.spriteText.gameObject.SetActive(true);    //Set the fontStyle of add notes to the chosen style

        // Reference comparison: only the defaultSettings instance itself takes this branch, not a
        // copy with equal values. It forces Ariel_Normal, plain style and 0.22, the size FontSize
        // gives for 12.
        if (currentSettings == defaultSettings)
        {
            addNoteField.spriteText = Ariel_Normal;
            noteTextInput.textComponent.fontStyle = FontStyle.Normal;
            foreach(SpriteText sText in fontStyleList)
            {
                sText.SetColor(currentSettings.color);
                sText.SetCharacterSize(0.22f);
                sText.gameObject.SetActive(false);
            }
            noteTextInput.textComponent.color = currentSettings.color;
            noteTextInput.textComponent.fontSize = currentSettings.fontSize;

            Ariel_Normal.gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// Maps the stored FontStyle onto the two flags so the next Fontstyle toggle starts from this
    /// note's state.
    /// </summary>
    void SetFontStyle(notesSettings currentSettings)
    {
        selectedStyle_I = false;
        selectedStyle_B = false;
        switch (currentSettings.fontStyle)
        {
            case FontStyle.Normal:
                break;
            case FontStyle.Italic:
                selectedStyle_I = true;
                break;
            case FontStyle.Bold:
                selectedStyle_B = true;
                break;
            case FontStyle.BoldAndItalic:
                selectedStyle_I = true;
                selectedStyle_B = true;
                break;
        }
        select_I.SetActive(selectedStyle_I);
        select_B.SetActive(selectedStyle_B);
    }

    void SetFontSize(notesSettings currentSettings)
    {
        // The dropdown is found by the child name "Fontsize_DropDown" under the popup root.
        tk2dUIDropDownMenu1 _fontSize_PopUp = kg_Popup_Note.transform.Find("Fontsize_DropDown").GetComponent<tk2dUIDropDownMenu1>();
        List<string> _items = _fontSize_PopUp.ItemList;
        int i = 0, index = 0;
        // Linear search for the label that equals the stored size; with items "10","12","14" and
        // size 14, index becomes 2. With no match, index stays 0, so the first item's size is
        // applied.
        for (i = 0; i < _items.Count; i++)
        {
            if (_items[i] == currentSettings.fontSize.ToString())
            {
                index = i;
                break;
            }
        }
        _fontSize_PopUp.Index = i;
        _fontSize_PopUp.SetSelectedItem();
        if (_fontSize_PopUp.dropDownItems.Count > 0)
            FontSize(_fontSize_PopUp.dropDownItems[index].GetComponent<tk2dUIItem>());
        else
            FontSize(null);
    }

    void SetNotesType(notesSettings currentSettings)
    {
         NotesTypeOnOff(currentSettings.isOnScreen);
    }

    public void RefreshCaret()
    {
        // The caret material is set only if addNoteField has an AutoSprite child.
        if (addNoteField.GetComponentInChildren<AutoSprite>() != null)
        {
            addNoteField.GetComponentInChildren<AutoSprite>().SetMaterial(caretMat);
        }
    }
}
