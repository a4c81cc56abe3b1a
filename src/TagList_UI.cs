/*
 * Shows one tag: Apply stores id, title and type and shows the title; each click flips the
 * background fill and stores the id as ScreenManager's tag for a new design, while Reset clears
 * the fill.
 */
using UnityEngine;
using UnityEngine.UI;

public class TagList_UI : MonoBehaviour
{
    public string _id, _title, _tag_type;
    public Text titleText;
    public Image _bgImageFill;
    public void Apply(string id, string title, string type)
    {
        _id = id;
        _title = title;

        _tag_type = type;
        titleText.text = _title;
    }
    public void OnClicked()
    {
        _bgImageFill.fillCenter = !_bgImageFill.fillCenter;
        ScreenManager._screenManagerInstance.tagID_SelectedForNewDesign = _id;
    }
    public void Reset()
    {
        _bgImageFill.fillCenter = false;
    }
}
