using UnityEngine;

/// <summary>
/// Start and Update have no body, so attaching this does nothing.
/// </summary>
public class Assign_ItemClient : MonoBehaviour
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
