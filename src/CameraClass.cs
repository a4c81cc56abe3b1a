/*
 * Rotates its object around the Camera3D2 target. Start reads that target from camObj and looks at
 * it, so Camera3D2.Init must already have set it.
 */
using UnityEngine;

public class CameraClass : MonoBehaviour {
    public GameObject target;
    public Camera3D2 camObj;
    private Vector3 point;
    private float xPos;
    private float yPos;
    private float speedMod=20;

    private void Start()
    {
        target = camObj.target.gameObject;
        point = target.transform.position;
        transform.LookAt(point);
    }
    public void updatecameraZoom(float x,float y)
    {
        xPos = x;
        yPos = y;
        // Turns speedMod × deltaTime degrees per call around axis (x, y, 0); for example, 0.4
        // degrees at deltaTime 0.02.
        transform.RotateAround(target.transform.position, new Vector3(xPos, yPos, 0), speedMod * Time.deltaTime);
    }
}
