/*
 * Highlights a note's hover sprite while the pointer is over its collider and sets it back to
 * white on exit. A click selects the note through addNoteScript.
 */
using UnityEngine;

public class note_info_script : MonoBehaviour
{
    public AddNotesPopup_script addNoteScript;
    public SpriteRenderer hoverSprite;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    void OnMouseEnter()
    {
        
        if(hoverSprite)
        {
            hoverSprite.color = new Color32(0xFF, 0xA5, 0x00, 0xFF);
        }
    }
    void OnMouseOver()
    {
        // Re-applied on every frame the pointer stays over, so any colour set in the meantime is
        // overwritten.
        if (hoverSprite)
        {
            hoverSprite.color = new Color32(0xFF, 0xA5, 0x00, 0xFF);
        }
    }
    void OnMouseExit()
    {
        if (hoverSprite)
        {
            hoverSprite.color = Color.white;
        }
    }
    void OnMouseDown()
    {
        addNoteScript.SelectNote();
    }
}
