/*
 * Holds one static list of note objects, shared by all callers.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class DataManager : MonoBehaviour {
		public static List<GameObject> allNotesObjects=new List<GameObject> ();

}
