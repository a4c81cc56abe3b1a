using UnityEngine;

/// <summary>
/// Empty behaviour; the date checks run in ScreenManager.DateValidation.
/// </summary>
public class DateValidation : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
