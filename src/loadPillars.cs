using UnityEngine;

/// <summary>
/// Its only method is an empty Start, so attaching it changes nothing at runtime.
/// </summary>
public class loadPillars : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
       
    }
}
