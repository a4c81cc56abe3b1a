/*
 * Calls LoadDesign on the second of two clicks within half a second; lastClick updates on every
 * click, so a triple click loads twice.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DoubleClick : MonoBehaviour, IPointerClickHandler
{
    public Panel_design_photos_prefab _loadEvent;
    float lastClick = 0f;
    float interval = 0.5f;
    public void OnPointerClick(PointerEventData eventData)
    {
        // Clicks at 1.0 s and 1.3 s pass, since 1.0 plus 0.5 is greater than 1.3.
        if (lastClick + interval > Time.time)
        {
            _loadEvent.LoadDesign();
        }
        else
        {
        }

        lastClick = Time.time;
    }
}
