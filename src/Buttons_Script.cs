/*
 * Forwards "Undo" and "Redo" requests to an Undo_Redo_Recorder that is created in Awake.
 */
using UnityEngine;

public class Buttons_Script : MonoBehaviour {

public string Button_Val;
Undo_Redo_Recorder uRR;
public Material mat;

	void Awake () {
		
		uRR = new Undo_Redo_Recorder();
	}

	void Undo()
	{
		uRR.Redo_Undo_Button("Undo");
	}
	void Redo()
	{
		uRR.Redo_Undo_Button("Redo");
	}
}
