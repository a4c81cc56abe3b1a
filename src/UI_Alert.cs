using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Yes/no style alert that hides its own GameObject in Awake, so it must start active for Awake to
/// run.
/// </summary>
public class UI_Alert : MonoBehaviour
{
    public static UI_Alert instance;
    public Button yesBtn;
    public Text headText, msgText;
    public void Awake()
    {
        instance = this;
        gameObject.SetActive(false);
    }
    public void Show(string head, string msg)
    {
        // The yes button is shared: the caller adds its own listener after Show.
        yesBtn.onClick.RemoveAllListeners();
        gameObject.SetActive(true);
        headText.text = head;
        msgText.text = msg;
    }
    public void CloseBtn()
    {
        gameObject.SetActive(false);
    }
}
