/*
 * Lets a note be dragged with the mouse at a constant screen depth and, on press, marks it as
 * AddNotesPopup_script.selectedNote while moving the popup's noteInfo panel above it. Start finds
 * the popup script through the grid camera's ActivateTools. The static isDraggingNote flag stays
 * true from press or drag until release.
 */
using UnityEngine;


public class DragGameObject_Mouse : MonoBehaviour
{
    public Camera myCamera;
    private Vector3 scanPos, screenPoint, offset, curScreenPoint, curPosition;
    AddNotesPopup_script addNoteScript;
    // Use this for initialization
    void Start()
    {
        myCamera = mousePointer.newGlobalCam;
        addNoteScript = mousePointer.gridCam.GetComponent<ActivateTools>().notesController.GetComponent<AddNotesPopup_script>();
        gameObject.transform.eulerAngles = new Vector3(90, 90, 0);
    }
    private void OnMouseDown()
    {
        myCamera = mousePointer.newGlobalCam;
        AddNotesPopup_script.isDraggingNote = true;
        scanPos = transform.position;
        screenPoint = myCamera.WorldToScreenPoint(scanPos);
        // The gap between the object and the cursor's world point at the object's depth is kept,
        // so the note does not jump to the cursor when dragging starts.
        offset = scanPos - myCamera.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z));
        // Selection happens only while ActivateTools.notesOn is false.
        if (mousePointer.gridCam.GetComponent<ActivateTools>().notesOn == false)
        {
            addNoteScript.noteInfo.SetActive(true);
            addNoteScript.noteInfo.transform.position = new Vector3(transform.position.x, transform.position.y + 50 + 5, transform.position.z + 1);
            AddNotesPopup_script.selectedNote = gameObject;
        }
    }
    void OnMouseDrag()
    {
        AddNotesPopup_script.isDraggingNote = true;
        curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z);
        curPosition = myCamera.ScreenToWorldPoint(curScreenPoint) + offset;
        transform.position = new Vector3(curPosition.x, curPosition.y, curPosition.z);
        // noteInfo follows the note at 55 units above it and 1 unit further in z, the same
        // placement as on mouse down.
        addNoteScript.noteInfo.transform.position = new Vector3(transform.position.x, transform.position.y + 50 + 5, transform.position.z + 1);
    }

    void OnMouseUp()
    {
        AddNotesPopup_script.isDraggingNote = false;
    }
}
