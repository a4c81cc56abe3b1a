/*
 * Loads the scene at build index zero when LoadUIScene is called.
 */
using UnityEngine;

public class Test_BackToUI : MonoBehaviour
{
    public void LoadUIScene()
    {
        Application.LoadLevel(0);
    }
}
