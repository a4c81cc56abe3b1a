/*
 * Lets a user spawn, drag, resize and close annotation bubbles built from sprite prefabs.
 * AnnotStyle_Info sits on a bubble icon. The first time its Onmousedowneffect runs, it
 * instantiates the annotation prefab picked by prefab_number and keeps it in gg and
 * linkedAnnotation. After that, a press on that annotation drags the icon and the annotation
 * together. CloseAnnot, on the annotation, copies the entered text and the current scale back into
 * the icon's AnnotStyle_Info and then destroys both. DragMe_Annot and EditMe_script_arrows are
 * scale handles that turn horizontal mouse movement into sprite scale and reposition the close and
 * scale tools, and Testing_EzGUI_Expanding grows or shrinks a UITextField in fixed steps.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AnnotStyle_Info : MonoBehaviour
{
	/// <summary>
	/// Index into the parent's AnnotLists.prefabAnnotList that picks the prefab to spawn; the
	/// values 4, 5 and 6 also turn on the text field.
	/// </summary>
	public int prefab_number;
	public Color32 prefab_color;
	public bool alreadyClicked;
	public GameObject linkedAnnotation;
	public string annotation_text;
	/// <summary>
	/// Scale given to a newly spawned annotation unless it is Vector3.zero; Start reads it from
	/// linkedAnnotation and CloseAnnot writes it back.
	/// </summary>
	public Vector3 annotLastScale;
	/// <summary>
	/// Layers hit by the raycast in Update; the spawned annotation must be on one of them for a
	/// press to start a drag.
	/// </summary>
	public LayerMask dragMoveAnnotationLayerMask;
	/// <summary>
	/// The spawned annotation; it stays null until Onmousedowneffect creates it, so a new
	/// annotation is only built while this is null.
	/// </summary>
	public GameObject gg;
	Vector3 bubbleCurentPos;
	Vector3 bubbleScreenpos;
	Vector3 mouseCurrentPos;
	/// <summary>
	/// Screen-space gap between the icon and the mouse at press time, added back while dragging so
	/// the icon keeps its grab point.
	/// </summary>
	Vector3 offset;
	Vector3 mouseRunningPos;
	public int selectedColorIndex;
	Vector3 gametoPositioned_screen;
	AnnotationsController annotControllerRef;
	bool moveAnnot;
	/// <summary>
	/// Used as the annotation's local Euler angles when non-zero; otherwise the fixed 90-degree X
	/// tilt stays.
	/// </summary>
	public Vector3 annotRotation = Vector3.zero;

	// Use this for initialization
	void Start()
	{
		// linkedAnnotation must be assigned and carry a tk2dClippedSprite before Start runs.
		annotLastScale = linkedAnnotation.GetComponent<tk2dClippedSprite>().scale;
	}

	// Update is called once per frame
	void Update()
	{
		RaycastHit hitinfo2;
		// Ray from the mouse through newGlobalCam, limited to the mask and to 10000 units; a miss
		// leaves hitinfo2.collider null, and the check below handles that.
		var ray = mousePointer.newGlobalCam.ScreenPointToRay(Input.mousePosition);
		Physics.Raycast(ray, out hitinfo2, 10000f, dragMoveAnnotationLayerMask);
		// A press starts a drag only when the hit object is the spawned annotation itself, so
		// nothing happens here while gg is still null.
		if (hitinfo2.collider != null && hitinfo2.collider.gameObject == gg)
		{
			print("aaa");
			if (Input.GetMouseButtonDown(0))
			{
				// Passing null keeps the stored controller, and because gg already exists this
				// call only records the grab offset.
				Onmousedowneffect(null);
				moveAnnot = true;
				print("bbb");
			}
		}
		if (moveAnnot)
		{
			OnMouseDragEffect();
		}
		// A release anywhere ends the drag and clears the shared flag that is set on every drag
		// frame.
		if (Input.GetMouseButtonUp(0))
		{
			moveAnnot = false;
			SettingsMenu.isAnnotDragging = false;
		}
	}

	void OnMouseDragEffect()
	{
		SettingsMenu.isAnnotDragging = true;

		mouseRunningPos = Input.mousePosition;
		// Mouse plus offset, turned back into world space by the camera that made the offset;
		// Input.mousePosition has z 0, so the offset's z keeps the icon at its original depth.
		gametoPositioned_screen = mouseRunningPos + offset;
		this.transform.position = mousePointer.newGlobalCam.ScreenToWorldPoint(gametoPositioned_screen);
		print("ccccc");

		// The annotation trails the icon at a fixed +2 world units on X.
		Vector3 go_GuiPos = new Vector3(this.transform.position.x + 2f, this.transform.position.y, this.transform.position.z);
		if (gg != null)
		{
			gg.transform.position = go_GuiPos;
		}
	}

	void OnMouseDown()
	{
		
	}
	/// <summary>
	/// Records the grab offset on every call and builds the annotation only when gg is null;
	/// annotController is stored only when non-null, so later null calls keep the earlier
	/// reference.
	/// </summary>
	public void Onmousedowneffect(AnnotationsController annotController)
	{
		print("aaa");
		if (annotController != null)
		{
			annotControllerRef = annotController;
		}
		bubbleCurentPos = this.transform.position;
		bubbleScreenpos = mousePointer.newGlobalCam.WorldToScreenPoint(bubbleCurentPos);
		mouseCurrentPos = Input.mousePosition;
		offset = bubbleScreenpos - mouseCurrentPos;

		if (gg == null)
		{
			print("bbb");

			// The icon's parent must carry AnnotLists with a prefab at index prefab_number; the
			// copy starts 3 units right of the icon.
			gg = Instantiate(this.transform.parent.GetComponent<AnnotLists>().prefabAnnotList[prefab_number],
				 new Vector3(this.transform.position.x + 3, this.transform.position.y, this.transform.position.z), Quaternion.identity)
				 as GameObject;

			gg.transform.eulerAngles = new Vector3(90, 0, 0);

			gg.transform.parent = this.transform.parent.GetComponent<AnnotLists>().go_annotationsParent;
			gg.GetComponent<tk2dClippedSprite>().color = prefab_color;
			gg.GetComponent<select_annotation>().CheckForRaycast = true;

			// give reset rotation value to copied copiedAnnotation
			foreach (Transform aqw in this.transform.parent.GetComponent<AnnotLists>().prefabAnnotList[prefab_number].GetComponentInChildren<RotateAnnotations>().resetAfterRotateList)
			{
				// Example: if the clone's list already holds 3 entries and the prefab's holds 3,
				// it reaches 6 here, and the RemoveRange below keeps only the first 3.
				gg.GetComponentInChildren<RotateAnnotations>().resetAfterRotateList.Add(aqw);
			}

			print("==  " + gg.GetComponentInChildren<RotateAnnotations>().resetAfterRotateList.Count);
			if (gg.GetComponentInChildren<RotateAnnotations>().resetAfterRotateList.Count > 3)
			{
				gg.GetComponentInChildren<RotateAnnotations>().resetAfterRotateList.RemoveRange(3, gg.GetComponentInChildren<RotateAnnotations>().resetAfterRotateList.Count - 3);
			}
			print("== after   " + gg.GetComponentInChildren<RotateAnnotations>().resetAfterRotateList.Count);

			
			// A zero vector means no saved scale, so the prefab's own scale stays.
			if (annotLastScale != Vector3.zero)
			{
				gg.GetComponent<tk2dClippedSprite>().scale = annotLastScale;
			}

			if (annotRotation != Vector3.zero)
			{
				gg.transform.localEulerAngles = annotRotation;
			}

				// Gives the close button a link back to this icon, so it can save state into it
				// and destroy it.
				gg.GetComponentInChildren<CloseAnnot>().myBuubleIcon = this.transform.gameObject;

			#region USER TEXT, USER BUBBLE
			// Only prefab numbers 4, 5 and 6 show the text field and refill it with saved text.
			if (prefab_number == 4 || prefab_number == 5 || prefab_number == 6)
			{
				gg.GetComponentInChildren<CloseAnnot>().textAlreadyEntered.gameObject.SetActive(true);
				gg.GetComponentInChildren<UITextField>().Text = annotation_text;
			}
		#endregion

			linkedAnnotation = gg;
			// CloseAnnot uses this to unregister the icon, so the call that spawns the annotation
			// must pass a non-null controller.
			gg.GetComponentInChildren<CloseAnnot>().annotationControler = annotControllerRef;

			// Registers this icon in the annotation's interactable list, capped at 5 entries.
			if (gg.GetComponent<select_annotation>().intrectableAnnotChldrn.Count < 5)
			{
				gg.GetComponent<select_annotation>().intrectableAnnotChldrn.Add(this.gameObject);
			}


			// Places the scale and close tools around the new sprite's bounds.
			gg.GetComponentInChildren<EditMe_script_arrows>().Positioning_Scaletool();


			// after putting the new scale , the boxcolider should get the new value
			BoxCollider gg_BoxColl = gg.GetComponent<BoxCollider>();
			// Unity sizes a newly added BoxCollider to the current renderer bounds, so replacing
			// the collider makes it match the scale applied above.
			if (gg_BoxColl != null)
			{
				Destroy(gg_BoxColl);
				gg_BoxColl = gg.AddComponent<BoxCollider>();
			}
		}

	}
	/// <summary>
	/// Turns the icon's world position into a screen point with newGlobalCam, then into a world
	/// point of guiCamera, which gives where the icon sits in GUI space.
	/// </summary>
	Vector3 popup_Pos_Annotated()
	{
		Vector3 spriteCurrentPos = this.transform.position;
		Vector3 spriteScreenpos = mousePointer.newGlobalCam.WorldToScreenPoint(spriteCurrentPos);
		// using gui cam
		Vector3 Gui_ScreenPoint = mousePointer.guiCamera.ScreenToWorldPoint(spriteScreenpos);

		return Gui_ScreenPoint;
	}
	public void UpdateAnnotPos()
	{
		if (gg != null)
		{
		}
	}
}

/// <summary>
/// Close button on an annotation; its parent is the annotation sprite, and myBuubleIcon and
/// annotationControler must be set before it is clicked.
/// </summary>
public class CloseAnnot : MonoBehaviour {

    public UITextField textAlreadyEntered;
    public GameObject myBuubleIcon;
    public AnnotationsController annotationControler;

	// Use this for initialization
	void Start ()
    {
	    
	}
	
    void OnMouseDown()
    {
        MouseDown_Minimzes();
    }

    /// <summary>
    /// Saves state into the icon's AnnotStyle_Info, then unregisters and destroys both the icon and
    /// the annotation; Destroy takes effect at the end of the frame, so the reads above still see
    /// live objects.
    /// </summary>
    public void MouseDown_Minimzes()
    {

        #region USER TEXT 
        //save text
        if (myBuubleIcon.GetComponent<AnnotStyle_Info>().prefab_number == 4 || myBuubleIcon.GetComponent<AnnotStyle_Info>().prefab_number == 5 ||
          myBuubleIcon.GetComponent<AnnotStyle_Info>().prefab_number == 6 )
        {
            // Only the text-capable prefabs 4, 5 and 6 copy the field's text back.
            myBuubleIcon.GetComponent<AnnotStyle_Info>().annotation_text = textAlreadyEntered.Text;
        }
        #endregion

        // store the scale value
        myBuubleIcon.GetComponent<AnnotStyle_Info>().annotLastScale = this.gameObject.transform.parent.GetComponent<tk2dClippedSprite>().scale;
        // annotationControler must be non-null here.
        annotationControler.createdBubbleList.Remove(myBuubleIcon);
        Destroy(myBuubleIcon);
        // Destroying the parent removes the whole annotation, this close button included.
        Destroy(this.gameObject.transform.parent.gameObject);
    }
}

/// <summary>
/// Scale handle for an annotation with a text field: a horizontal drag scales the sprite by 0.0077
/// per pixel with a floor of 1 and widens the field by 0.018 per pixel.
/// </summary>
public class DragMe_Annot : MonoBehaviour
{
    public GameObject closeTool;
    public GameObject scale_tool;
    public GameObject annotParent;
    private Vector3 startPos;
    Vector3 delta = Vector3.zero;


    public UITextField myUItextfield;
    /// <summary>
    /// Field size captured in Start and restored by ExpandingReset.
    /// </summary>
    float initUItextfield_width;
    float initUItextfield_height;

    // Use this for initialization
    void Start()
    {
        // The tools are placed first, then this handle moves onto the scale tool's position.
        Positioning_Scaletool();

        this.gameObject.transform.position = new Vector3(scale_tool.transform.position.x, scale_tool.transform.position.y,
                                                   scale_tool.transform.position.z);
        scale_tool.transform.position = new Vector3(scale_tool.transform.position.x, scale_tool.transform.position.y,
                                                    scale_tool.transform.position.z);

        initUItextfield_width = myUItextfield.width;
        initUItextfield_height = myUItextfield.height;
    }

    /// <summary>
    /// Puts the scale tool past the sprite's right and bottom edges, a full bounds size away plus
    /// the tool's half extent, and puts the close tool at the same X but at the sprite's Y; both
    /// use z equal to the parent's z plus the bounds depth.
    /// </summary>
    void Positioning_Scaletool()
    {
        #region //Position the scale tool
        Vector3 scaleTool_posiiton;
        Vector3 objectExtends = annotParent.GetComponent<Renderer>().bounds.size;


        // -----------
        scaleTool_posiiton = new Vector3(annotParent.transform.position.x + objectExtends.x + scale_tool.GetComponent<Renderer>().bounds.extents.x,
         annotParent.transform.position.y - objectExtends.y - scale_tool.GetComponent<Renderer>().bounds.extents.y,

              annotParent.transform.position.z + objectExtends.z); 
        scale_tool.transform.position = scaleTool_posiiton;

        // Copies the scale tool's local position, so the two only line up in world space when they
        // share a parent.
        this.transform.localPosition = scale_tool.transform.localPosition;

        // -----------

        Vector3 closeTool_posiiton = new Vector3(annotParent.transform.position.x + objectExtends.x + closeTool.GetComponent<Renderer>().bounds.extents.x,
         annotParent.transform.position.y ,

              annotParent.transform.position.z + objectExtends.z);
        closeTool.transform.position = closeTool_posiiton;
        #endregion
    }

    void OnMouseDown()
    {
        // Starting point for the per-frame delta.
        startPos = Input.mousePosition;
    }

    void OnMouseUp()
    {
        // On release the handle snaps back onto the scale tool.
        this.transform.position = scale_tool.transform.position;

        #region colll update
        // Assigns the unchanged text again and commits, so the field refreshes.
        myUItextfield.Text += string.Empty;
        myUItextfield.Commit();
        #endregion
    }

    void OnMouseDrag()
    {

        Positioning_Scaletool();
        // Mouse in world space through gridCam; the handle follows it on X and Z only.
        Vector3 gameScreen = mousePointer.gridCam.ScreenToWorldPoint(Input.mousePosition);

        delta = Input.mousePosition - startPos;
        float scaleValueX = annotParent.GetComponent<tk2dClippedSprite>().scale.x;
        float scaleValueY = annotParent.GetComponent<tk2dClippedSprite>().scale.y;
        float scaleValueZ = annotParent.GetComponent<tk2dClippedSprite>().scale.z;

         // The floor check uses the scale from before this frame's change. Example: scale 1.02
         // with delta.x of -10 gives 0.943, which fails the inner check, so nothing is applied and
         // the sprite stays at 1.02.
         if (scaleValueX >= 1)
         {
            this.transform.position = new Vector3(gameScreen.x, this.transform.position.y, gameScreen.z);


        // Only delta.x drives all three axes, so the scale stays uniform; 10 pixels to the right
        // adds 0.077.
        scaleValueX += delta.x * (.0077f);
        scaleValueY += delta.x * (.0077f);
        scaleValueZ += delta.x * (.0077f);

            if (scaleValueX >= 1)
            {
                annotParent.GetComponent<tk2dClippedSprite>().scale = new Vector3(scaleValueX, scaleValueY, scaleValueZ);

                #region might be not require  // if i use this , boxcolider size is changing .. ezgui interference


                // get the new bound size and update the boxocllder attached to an object
                float k = annotParent.GetComponent<tk2dClippedSprite>().GetComponent<Renderer>().bounds.size.x;
                float l = annotParent.GetComponent<tk2dClippedSprite>().GetComponent<Renderer>().bounds.size.y;
                float m = annotParent.GetComponent<tk2dClippedSprite>().GetComponent<Renderer>().bounds.size.z;

                // The collider takes the new render size, and its center is offset by half that
                // size, positive on X and Z and negative on Y.
                annotParent.GetComponent<BoxCollider>().size = new Vector3(k, l, m);
                annotParent.GetComponent<BoxCollider>().center = new Vector3(k / 2, -(l / 2), m / 2);
                #endregion


                // The field grows at 0.018 per pixel, so 10 pixels adds 0.18 to both width and
                // height.
                ExpandingMe(delta.x * (.018f));
           }


        }
        else if(scaleValueX < 1)
        {
            // Reached only when the scale was already below 1 at the start of the frame; the scale
            // is clamped to 1 and the field goes back to its initial size.
            annotParent.GetComponent<tk2dClippedSprite>().scale = new Vector3(1, 1, 1);
            float k = annotParent.GetComponent<tk2dClippedSprite>().GetComponent<Renderer>().bounds.size.x;
            float l = annotParent.GetComponent<tk2dClippedSprite>().GetComponent<Renderer>().bounds.size.y;
            float m = annotParent.GetComponent<tk2dClippedSprite>().GetComponent<Renderer>().bounds.size.z;
            annotParent.GetComponent<BoxCollider>().size = new Vector3(m, k, l);
            annotParent.GetComponent<BoxCollider>().center = new Vector3(m / 2, -(k / 2), l / 2);
            ExpandingReset();
        }


        #region coll update
        myUItextfield.Text += string.Empty;

        #endregion


        // Resetting here makes the next delta count only the movement since this frame.
        startPos = Input.mousePosition;
    }
    #region Expander


    #region expander
    /// <summary>
    /// Grows width and height by the same factor (a negative factor shrinks them), sets the size
    /// again with the field's own margins, appends a space and commits so the text redraws, then
    /// refits the field's BoxCollider from its top-left corner.
    /// </summary>
    void ExpandingMe(float scaleValueFactor)
    {
        myUItextfield.height += scaleValueFactor;
        myUItextfield.width += scaleValueFactor;

        myUItextfield.SetSize(myUItextfield.width, myUItextfield.height);

        // Specify new margins
        UITextField textFld = (UITextField)myUItextfield.GetComponent<SpriteRoot>();
        myUItextfield.SetMargins(textFld.margins);

        #region update
        myUItextfield.Text += ' ';
        myUItextfield.Commit();
        #endregion


        // updating the boxCollider
        #region collider updatde
        myUItextfield.GetComponent<BoxCollider>().size = new Vector2(myUItextfield.width, myUItextfield.height);
        myUItextfield.GetComponent<BoxCollider>().center = new Vector2(myUItextfield.width / 2, -(myUItextfield.height / 2));
        #endregion

    }

    /// <summary>
    /// Restores the size captured in Start; like ExpandingMe, it appends a space to the text on
    /// each call.
    /// </summary>
    void ExpandingReset()
    {
        myUItextfield.height = initUItextfield_height;
        myUItextfield.width = initUItextfield_width;

        myUItextfield.SetSize(myUItextfield.width, myUItextfield.height);

        // Specify new margins
        UITextField textFld = (UITextField)myUItextfield.GetComponent<SpriteRoot>();
        myUItextfield.SetMargins(textFld.margins);

        #region update
        myUItextfield.Text += ' ';
        myUItextfield.Commit();
        #endregion
    }
    #endregion

    

    #endregion
}

/// <summary>
/// Scale handle for annotations without text: it uses the same drag rule of 0.0077 per pixel with a
/// floor of 0.5 and rebuilds the sprite's BoxCollider after each change.
/// </summary>
public class EditMe_script_arrows : MonoBehaviour
{

    public GameObject closeTool;
    public GameObject scale_tool;
    public GameObject annotParent;
    private Vector3 startPos;
    Vector3 delta = Vector3.zero;
    Vector3 boxcollderSize;

    // Use this for initialization
    void Start()
    {
        this.gameObject.transform.position = new Vector3(scale_tool.transform.position.x, scale_tool.transform.position.y,
                                                   scale_tool.transform.position.z);

    }

    /// <summary>
    /// The scale tool goes just past the sprite's right edge (bounds center plus half width plus
    /// the tool's half width), one bounds height above the parent's Y and past the near Z edge; the
    /// close tool sits 4 units to its left.
    /// </summary>
    public void Positioning_Scaletool()
    {
        #region //Position the scale tool
        Vector3 scaleTool_posiiton;
        Vector3 objectExtends = annotParent.GetComponent<Renderer>().bounds.size;

        scaleTool_posiiton = new Vector3(annotParent.GetComponent<Renderer>().bounds.center.x + objectExtends.x / 2 + scale_tool.GetComponent<Renderer>().bounds.extents.x,
            annotParent.transform.position.y + (objectExtends.y),
        annotParent.GetComponent<Renderer>().bounds.center.z - objectExtends.z / 2 - scale_tool.GetComponent<Renderer>().bounds.extents.z);
        scale_tool.transform.position = scaleTool_posiiton;
        Vector3 closeTool_posiiton2 = new Vector3(scale_tool.transform.position.x - 4,
                                                 scale_tool.transform.position.y,
                                                 scale_tool.transform.position.z);
        closeTool.transform.position = closeTool_posiiton2;

        this.transform.localPosition = scale_tool.transform.localPosition;
        #endregion
    }

    void OnMouseDown()
    {
        startPos = Input.mousePosition;
        boxcollderSize = annotParent.GetComponent<BoxCollider>().size;
    }

    void OnMouseUp()
    {
        this.gameObject.transform.position = new Vector3(scale_tool.transform.position.x, scale_tool.transform.position.y,
                                                   scale_tool.transform.position.z);

        // Rebuilding fits the collider to the final sprite bounds.
        Destroy(annotParent.GetComponent<BoxCollider>());
        annotParent.AddComponent<BoxCollider>();
    }

    void OnMouseDrag()
    {
        Positioning_Scaletool();

        Vector3 gameScreen = mousePointer.gridCam.ScreenToWorldPoint(Input.mousePosition);

        delta = Input.mousePosition - startPos;
        float scaleValueX = annotParent.GetComponent<tk2dClippedSprite>().scale.x;
        float scaleValueY = annotParent.GetComponent<tk2dClippedSprite>().scale.y;
        float scaleValueZ = annotParent.GetComponent<tk2dClippedSprite>().scale.z;


        // Same start-of-frame floor check as DragMe_Annot with a minimum of 0.5; a step that would
        // end below 0.5 is dropped rather than clamped.
        if (scaleValueX >= 0.5f)
        {
            this.transform.position = new Vector3(gameScreen.x, this.transform.position.y, gameScreen.z);


            scaleValueX += delta.x * (.0077f);
            scaleValueY += delta.x * (.0077f);
            scaleValueZ += delta.x * (.0077f);

            if (scaleValueX >= 0.5f)
            {
                annotParent.GetComponent<tk2dClippedSprite>().scale = new Vector3(scaleValueX, scaleValueY, scaleValueZ);

                // A fresh collider is made on every drag frame in which the scale changes.
                Destroy(annotParent.GetComponent<BoxCollider>());
                annotParent.AddComponent<BoxCollider>();

            }
        }

        startPos = Input.mousePosition;
    }
}

public class Testing_EzGUI_Expanding : MonoBehaviour
{

    UITextField myUItextfield;
    // Use this for initialization
    void Start()
    {
          // Start must run before any resize method, since they all use this field.
          myUItextfield =  GetComponent<UITextField>();
    }

    #region expander
    void ExpandingMe()
    {
        myUItextfield.height += 2f;
        myUItextfield.width += 2f;

        myUItextfield.SetSize(myUItextfield.width, myUItextfield.height);

        // Specify new margins
        UITextField textFld = (UITextField)myUItextfield.GetComponent<SpriteRoot>();
        myUItextfield.SetMargins(textFld.margins);

        #region update
        // Appending a space and committing makes the field redraw, and adds one trailing space per
        // call.
        myUItextfield.Text += ' ';
        myUItextfield.Commit();
        #endregion
    }
    void ShrinkingMe()
    {
        myUItextfield.height -= 2f;
        myUItextfield.width -= 2f;

        myUItextfield.SetSize(myUItextfield.width, myUItextfield.height);

        // Specify new margins
        UITextField textFld = (UITextField)myUItextfield.GetComponent<SpriteRoot>();
        myUItextfield.SetMargins(textFld.margins);
    }

    /// <summary>
    /// Coroutine that waits 3 seconds, then grows the field by 2 units without committing the text.
    /// </summary>
    IEnumerator Expanding_Me()
    {
        yield return new WaitForSeconds(3f);
        myUItextfield.height += 2f;
        myUItextfield.width += 2f;

        myUItextfield.SetSize(myUItextfield.width, myUItextfield.height);

        // Specify new margins
        UITextField textFld = (UITextField)myUItextfield.GetComponent<SpriteRoot>();
        myUItextfield.SetMargins(textFld.margins);

    }

    private void Update()
    {
        
    }
    #endregion

    
}
