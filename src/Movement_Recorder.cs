/*
 * Records edits to objects picked through the grid camera so that they can be undone. While the
 * static currentObject is set, a left press that hits a layer-9 object not tagged GridTag stores
 * that object's position, Euler rotation and scale in static fields. The release compares those
 * values with the new ones and passes one change to an Undo_Redo_Recorder. del reuses the stored
 * start position when it records a deletion.
 */
using UnityEngine;

public class Movement_Recorder : MonoBehaviour{

public Camera GridCam;
public static Transform currentObject;
public static Vector3 currentPos, currentScale, finalPos, finalScale;
public static Vector3 currentRot, finalRot;
bool isclick;
Ray ray;
RaycastHit hit;

Undo_Redo_Recorder uRR;

	void Start () {

	GridCam = GameObject.Find("GridCamera").GetComponent<Camera>();

	uRR = new Undo_Redo_Recorder();

		

	}
	

	void Update () {

		// Nothing is recorded until currentObject is non-null, and because it is public and static
		// it can be set from outside this class.
		if(currentObject != null)
		{
			if(Input.GetMouseButtonDown(0)){

			ray = GridCam.ScreenPointToRay(Input.mousePosition);

			if(Physics.Raycast(ray, out hit))
				{	if(hit.transform.gameObject.layer == 9  && hit.transform.tag != "GridTag")
					{
						ConfigStatics.PrintIt("movement_recorder","recording" +hit.transform.gameObject);

						currentObject = hit.transform;
						currentPos = currentObject.transform.position;
						currentRot = currentObject.transform.eulerAngles;
						currentScale = currentObject.transform.localScale;
						isclick = true;
					}

				}		
			}

			if(Input.GetMouseButtonUp(0) && isclick)
			{
					finalPos = currentObject.transform.position;
					finalRot = currentObject.transform.eulerAngles;
					finalScale = currentObject.transform.localScale;

				

					// A release records at most one change, checked in the order position,
					// rotation, scale. If a drag both moved and rotated an object, only the
					// position entry is passed on.
					if((currentPos - finalPos) != Vector3.zero)
					{
						uRR.Undo_Redo_Inspector(currentObject, currentPos, finalPos, "Position");
					}
					else if((currentRot - finalRot) != Vector3.zero)
					{
						uRR.Undo_Redo_Inspector(currentObject, currentRot, finalRot, "Rotation");
					}

					else if((currentScale - finalScale) != Vector3.zero)
					{
						uRR.Undo_Redo_Inspector(currentObject, currentScale, finalScale, "Scale");
					}
					else
					{
						ConfigStatics.PrintIt("movement_recorder","no change");
					}


				

				isclick = false;
			}
		}

	}

	public void del()
	{
		currentObject.gameObject.SetActive(false);
		uRR.Undo_Redo_Inspector(currentObject, currentPos, currentPos, "Delete");
	}

public void MatChange(Material mat)
{

}

}
