/*
 * Animates the switch between a 2D orthographic camera and a 3D camera. Camera3D_Button and
 * Camera2D_Button set a direction flag and a step code in pointer, and Update then lerps cameras
 * toward marker objects according to that code. Trigger contacts with named camera objects advance
 * the step. fix1 and fix2 finish the switch after 0.7 seconds: they swap the enabled cameras,
 * restore parenting and the slider, and clear operation_Lock.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;


public class twoDToThreeD : MonoBehaviour {

	public GameObject camera2d_Object, camera3d_Object;
	public GameObject camera2d, camera3d;
	public Camera cam2d, cam3d;
	/// <summary>
	/// operation_Lock makes the buttons ignore presses until fix1 or fix2 clears it.
	/// </summary>
	bool from_2d, from_3d, operation_Lock;
	string pointer;


	/// <summary>
	/// This is static and reset to 0 in Start. The first switch to 3D stores CamPos and sets it to
	/// 1.
	/// </summary>
	public static int firstTime = 0;
	public float speed = 0.05f;

	public Vector3 CamPos;
	public Quaternion CamRot;

	public GameObject Cam3dTarget;

	public GameObject fallBackobj;


    public tk2dUIScrollbar cameraSlider;

		public GameObject fpsControler;

		void Start()
		{
		mouseOrbitScript = gameObject.GetComponent<MouseOrbitImproved>();
		firstTime = 0;
		}

	

    void OnTriggerEnter(Collider other)
	{
		
           // Hitting GridCamera while coming from 3D finishes the switch. Camera2dObject moves to
           // step 3 when coming from 3D or step 5 when coming from 2D. Camera3dObject moves to
           // step 2 when coming from 3D, or finishes a 2D-to-3D switch.
           if(other.gameObject.name == "GridCamera")
            {

				if(from_3d == true)
				{
					StartCoroutine(fix2());
				}

            }
			else if(other.gameObject.name == "Camera2dObject")
			{

				if(from_3d == true)
				{
					pointer = "3";
				}
				if(from_2d == true)
				{
					pointer = "5";
				}
			}
			else if(other.gameObject.name == "Camera3dObject")
			{
				if(from_3d == true)
				{
					pointer = "2";
				}
				if(from_2d == true)
				{
					StartCoroutine(fix1());
				}
			}

	}

    

	
	void Update () {


		if(from_3d == true)
		{
			if(pointer == "1")
			{
				// Each frame closes 5% of the remaining gap, so a 10-unit gap becomes 9.5 and then
				// 9.025. Because the camera never quite arrives, steps advance on trigger contact.
				camera3d.transform.position = Vector3.Lerp(camera3d.transform.position, camera3d_Object.transform.position , 0.05f);
			}

			else if(pointer == "2")
			{
				camera3d.transform.rotation = Quaternion.Lerp(camera3d.transform.rotation,camera2d.transform.rotation, speed);
				camera3d.transform.position = Vector3.Lerp(camera3d.transform.position, camera2d_Object.transform.position , 0.05f);

			}

			  else if(pointer == "3"){


				transform.position = Vector3.Lerp(transform.position, camera2d.transform.position, 0.05f);
			 

			}
		}
		if(from_2d == true)
		{
			if(pointer == "4")
			{
				transform.position = Vector3.Lerp(transform.position, camera2d_Object.transform.position , 0.05f);
			}

			else if(pointer == "5")
			{

				transform.rotation = Quaternion.Lerp( transform.rotation,camera3d_Object.transform.rotation, 0.05f);
				transform.position  = Vector3.Lerp(transform.position,camera3d_Object.transform.position, 0.05f);

			}
	

            else if(pointer == "6"){

				transform.position = Vector3.Lerp(transform.position, CamPos, 0.05f);
				transform.rotation = Quaternion.Lerp( transform.rotation,camera3d_Object.transform.rotation, 0.05f);

			}

			else if(pointer == "7"){

				   Vector3 position = gameObject.GetComponent<MouseOrbitImproved>().CalculatecameraZoom();
				transform.position = Vector3.Lerp(transform.position, position, 0.05f);
			}

		}
	
		
	}
	
    public void Camera3D_Button()
	{
		if(cam2d.enabled == true && operation_Lock == false)
		{
			ConfigStatics.PrintIt("twodtothreed","moving threeD");

			operation_Lock = true;
			// The first switch to 3D detaches camera3d_Object and saves camera3d's position. Later
			// switches add a gravity-free Rigidbody to camera3d when cam3d has none.
			if(firstTime == 0)
			{
				cam3d.enabled = true;
				cam2d.enabled = false;
				camera3d_Object.transform.parent = null;
				CamPos = camera3d.transform.position;
				from_2d = true;
				pointer = "4";
				firstTime = 1;
			}

		
			else
			{

				if(cam3d.GetComponent<Rigidbody>() == null)
				{

					Rigidbody rb = camera3d.AddComponent<Rigidbody>();
					rb.useGravity = false;
				}
				cam2d.enabled = false;
				cam3d.enabled = true;
				from_2d = true;
				pointer = "4";

			}
		}

	}

    public void Camera2D_Button()
	{

		if(cam3d.enabled == true && operation_Lock == false)
		{
			// Orbit control stays off until fix1 turns it back on at the end of a later switch to
			// 3D.
			camera3d.GetComponent<MouseOrbitImproved>().enabled = false;
			Rigidbody rb = camera3d.GetComponent<Rigidbody>();
			if(rb == null)
				{

					rb = camera3d.AddComponent<Rigidbody>();
					rb.useGravity = false;
				}
			operation_Lock = true;
			camera3d_Object.transform.parent = null;
			from_3d = true;
			pointer = "1";
		}

	}     

	private MouseOrbitImproved mouseOrbitScript;
	IEnumerator fix1()
	{
		print("3D");
		yield return new WaitForSeconds(0.7f);
		camera3d_Object.transform.parent = transform;
		pointer = string.Empty;
		operation_Lock = false;
		from_2d = false;
		camera3d.GetComponent<MouseOrbitImproved>().enabled = true;
		Rigidbody rb = gameObject.GetComponent<Rigidbody>();
		Destroy(rb);
        // The slider value is the orbit distance over 85, so a distance of 42.5 gives 0.5.
        cameraSlider.Value = mouseOrbitScript.distance / 85f;
        camera2d.GetComponent<cameraZoom>().enabled = false;
     
	}


	IEnumerator fix2()
	{
		yield return new WaitForSeconds(0.7f);

		from_3d = false;
		operation_Lock = false;
		pointer = string.Empty;
		cam3d.enabled = false;
		cam2d.enabled = true;
		Rigidbody rb = gameObject.GetComponent<Rigidbody>();
        // The slider value is the orthographic size over 34.54, so a size of 17.27 gives 0.5.
        cameraSlider.Value = cam2d.orthographicSize / 34.54f;
		Destroy(rb);
         mousePointer.guiCamera.GetComponent<switchCamera>().reset2dWallsRoomsPillars();
        camera2d.GetComponent<cameraZoom>().enabled = true;


       

     // Each created object has its height reset for the 2D view, so every entry needs a
     // dragSceneItems component.
     List<GameObject> createdProductList = ActivateTools.staticObjCreater.GetComponent<createDragetitems>().createdObjList;
            
                 for(int k = 0;k < createdProductList.Count;k++)
                 {
                    createdProductList[k].GetComponent<dragSceneItems>().ResetYPosIn2D();
                 }
            
        


	}


}
