using UnityEngine;


/// <summary>
/// Marks a product that snaps to walls of the new plan model. createDragetitems adds it beside
/// WallSnapping to every product whose snapto names a wall; WallSnapping does the snapping onto
/// the Wall_New meshes, and nothing calls into this component.
/// </summary>
public class WallSnapping_New : MonoBehaviour {

}
