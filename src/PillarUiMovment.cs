/*
 * Turns the number typed into an InputField into a target position for the last selected sphere.
 * The offset is along x or z, picked by a direction word in the field's GameObject name.
 */
using UnityEngine;
using UnityEngine.UI;

public class PillarUiMovment : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	public void MovePillar(InputField leftInput){
		string toMove = leftInput.text;
		float toMoveFloat = 0;
		// On a parse failure TryParse leaves toMoveFloat at 0, so the target equals the current
		// position.
		float.TryParse(toMove,out toMoveFloat);
		Vector3 toMoveDir = new Vector3();

		if(productInfopannel.measurementUnit == "in"){

		}
		else{

			print("toMoveFloat  mainUi "+toMoveFloat);

			Vector3 curPos = DrawLine76.lastSelectedSphere.transform.position;
			print("Current pos  "+curPos);
			// The checks run in order, so a name containing both "left" and "up" moves left.
			if(leftInput.gameObject.name.Contains("left")){
				// Each typed unit is 0.004 world units; typing 250 into a "left" field gives x
				// minus 1.0.
				toMoveDir = new Vector3(curPos.x - toMoveFloat*0.004f,
					curPos.y, curPos.z);
			}
			else if(leftInput.gameObject.name.Contains("right")){
				toMoveDir = new Vector3(curPos.x + toMoveFloat*0.004f,
					curPos.y, curPos.z);
			}
			else if(leftInput.gameObject.name.Contains("up")){
				// "up" and "down" change z, not y.
				toMoveDir = new Vector3(curPos.x,
					curPos.y, curPos.z + toMoveFloat*0.004f);
			}
			else if(leftInput.gameObject.name.Contains("down")){
				toMoveDir = new Vector3(curPos.x,
					curPos.y, curPos.z - toMoveFloat*0.004f);
			}
			print("toMoveDir "+toMoveDir);
		}
	}
}
