/*
 * Adds two empty handlers to this object's Button in Start and lets a mouse press on the object
 * invoke that button's click listeners.
 */
using UnityEngine;
using UnityEngine.UI;
using Text = UnityEngine.UI.Text;

public class UiIntraction : MonoBehaviour
{
    public Button m_YourButton;
    public Button m_YourSecondButton;

    void Start()
    {
        // Replaces any inspector value with the Button on this object.
        m_YourButton = GetComponent<Button>();

        //You subscribe the button to a function using this syntax
        m_YourButton.onClick.AddListener(TaskOnClick);
        m_YourButton.onClick.AddListener(() => { TaskWithParameters("Hello"); });
    }

    void TaskOnClick()
    {
    }

    void TaskWithParameters(string message)
    {
    }

    void OnMouseDown()
    {
        m_YourButton.onClick.Invoke();
    }
}
