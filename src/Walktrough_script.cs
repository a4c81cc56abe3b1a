/*
 * Moves the view between the orbiting 3D camera and a first-person walkthrough of the selected
 * room, and back again. Update animates the 3D camera according to whichever isToLerp flag is set,
 * and chained coroutines clear each flag, capture the new start state and start the next phase.
 * Entering places go_fpc at the room centroid, disables orbiting, and then swaps the lights,
 * activates the first-person object and turns the 3D camera off. Leaving moves the camera to the
 * first-person position, lerps it toward mid with its saved rotation over one second, then back to
 * its saved position over duration. It finally re-enables orbiting and, when asked, switches to
 * 2D.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Walktrough_script : MonoBehaviour
{

    public bool isWalktroughEnable;

    public GameObject defaultDirectional;
    public GameObject walktroughDirectional;
    public GameObject go_fpc;
    public GameObject _GridCam;
    public GameObject _3dCam;
    public GameObject _3dCamtarget;

    GameObject mid;

    Vector3 _3dCam_originalPos;
    Vector3 initPos;
    Vector3 finalPos;
    Quaternion rot;
    Quaternion rot_original;
    /// <summary>
    /// Length in seconds of the first and fourth phases. SetLerp4False waits the same amount, so
    /// its lerp has finished when that phase ends.
    /// </summary>
    float duration = 1.1f;
    float startTime;

    bool isToLerp1;
    bool isToLerp2;
    bool isToLerp3;
    bool isToLerp4;

    public DetectWall_transparent transparentWallScript;

    Transform WalkthroughLightParent;

    void Start()
    {
        go_fpc.SetActive(false);
        WalkthroughLightParent = walktroughDirectional.transform.parent;

    }

    void Update()
    {

        // Vector3.Lerp clamps t to 1, so the camera settles on the target once duration has
        // passed. At 0.55 s it is halfway.
        if (isToLerp1)
        {
            _3dCam.transform.position = Vector3.Lerp(initPos, mid.transform.position, (Time.time - startTime) / duration);
        }
        if (isToLerp3)
        {
            // mid is the marker created by the last entry into the walkthrough. Both lerps run
            // over a fixed second, which matches the one-second wait in SetLerp3False.
            _3dCam.transform.position = Vector3.Lerp(initPos, mid.transform.position, (Time.time - startTime) / 1f);
            _3dCam.transform.rotation = Quaternion.Lerp(rot, rot_original, (Time.time - startTime) / 1f);
        }
        if (isToLerp4)
        {
            _3dCam.transform.position = Vector3.Lerp(initPos, _3dCam_originalPos, (Time.time - startTime) / duration);
        }

    }

    public void setFPC_PositionToSelectedRoom()
    {
        // The grid camera is switched off before the room check, so this happens even when no room
        // is selected.
        _GridCam.GetComponent<Camera>().enabled = false;
        if (selectedRoomPannel.selectedRoom != null)
        {
            if (!_3dCam.GetComponent<Camera>().enabled)
            {

                // Called only when the 3D camera is not already enabled, so the camera switch
                // happens first.
                mousePointer.guiCamera.GetComponent<switchCamera>().switch3dCamOnTEST();
            }
            _3dCam.GetComponent<Camera>().enabled = true;
            walktroughDirectional.SetActive(false);
            // The room centroid is 2D: its x maps to world x and its y to world z, shifted by
            // -0.5, at an eye height of 1.2. A centroid of (4, 6) gives (3.5, 1.2, 5.5).
            Vector3 FPCPos = new Vector3(selectedRoomPannel.selectedRoom.centroidOfPolygon().x - 0.5f, 1.2f, selectedRoomPannel.selectedRoom.centroidOfPolygon().y - 0.5f);
            mid = new GameObject("Middle");
            // A fresh "Middle" object is created on every entry, 15 units above the first-person
            // position. Phases 1 and 3 move toward it.
            mid.transform.position = new Vector3(FPCPos.x, FPCPos.y + 15f, FPCPos.z);
            go_fpc.transform.position = FPCPos;
            _3dCam.GetComponent<MouseOrbitImproved>().enabled = false;
            initPos = _3dCam.transform.position;
            // These originals are what leaving restores: the rotation in phase 3 and the position
            // in phase 4.
            _3dCam_originalPos = _3dCam.transform.position;
            rot = _3dCam.transform.rotation;
            rot_original = _3dCam.transform.rotation;
            startTime = Time.time;
            isToLerp1 = true;
            StartCoroutine(SetLerp1False());
        }
    }

    IEnumerator SetLerp1False()
    {
        // WaitForSeconds(0) resumes on a later frame, so phase 1 runs for roughly a frame before
        // the camera state is captured.
        yield return new WaitForSeconds(0);
        isToLerp1 = false;
        initPos = _3dCam.transform.position;
        rot = _3dCam.transform.rotation;
        startTime = Time.time;
        isToLerp2 = true;
        StartCoroutine(SetLerp2False());

        foreach (Room r in CreateWallPillar.Rooms)
        {
            r.ShowHideCeiling(r.ShowRoomCiling, false);
        }

    }

    IEnumerator SetLerp2False()
    {
        yield return new WaitForSeconds(0);
        isToLerp2 = false;
        defaultDirectional.GetComponent<Light>().intensity = 0.7f;
        walktroughDirectional.SetActive(true);
        // The walkthrough light is unparented while walking. Back2_3d reattaches it to the parent
        // saved in Start.
        walktroughDirectional.transform.parent = null;
        go_fpc.SetActive(true);
        _3dCam.GetComponent<Camera>().enabled = false;
        _3dCam.GetComponent<Light>().enabled = false;
        Rigidbody gg = _3dCam.GetComponent<Rigidbody>();
        if (gg != null)
        {
            Destroy(gg);
        }
        // Passing null to Reset_WallMaterials restores the wall materials before walking starts.
        transparentWallScript.Reset_WallMaterials(null);

    }

    public void Back2_3d(string goingTo)
    {
        // Phase 3 starts from the first-person position, using the camera's current rotation as
        // the start of the rotation lerp.
        _3dCam.transform.position = go_fpc.transform.position;
        initPos = go_fpc.transform.position;
        rot = _3dCam.transform.rotation;
        startTime = Time.time;
        walktroughDirectional.SetActive(false);
        walktroughDirectional.transform.parent = WalkthroughLightParent;
        isToLerp3 = true;
        go_fpc.SetActive(false);
        StartCoroutine(SetLerp3False(goingTo));

        foreach (Room r in CreateWallPillar.Rooms)
        {
            r.ShowHideCeiling(r.ShowRoomCiling, false);
        }

    }

    IEnumerator SetLerp3False(string goingTo)
    {
        yield return new WaitForSeconds(1f);
        isToLerp3 = false;
        initPos = _3dCam.transform.position;
        startTime = Time.time;
        isToLerp4 = true;
        StartCoroutine(SetLerp4False(goingTo));
    }

    IEnumerator SetLerp4False(string goingTo)
    {
        yield return new WaitForSeconds(duration);
        isToLerp4 = false;
        go_fpc.SetActive(false);
        _3dCam.SetActive(true);
        _3dCam.GetComponent<MouseOrbitImproved>().enabled = true;
        // Only the argument "2d" goes on from the 3D view to the 2D one. Any other value stays in
        // 3D.
        if (goingTo == "2d")
        {
            moveTo2D();
        }
    }

    void moveTo2D()
    {
        mousePointer.guiCamera.GetComponent<switchCamera>().switch3dCamOff();
    }


}
