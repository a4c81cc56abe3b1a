/*
 * Room undo payload. Floor builds it from the drag start and release positions; the other
 * constructors fill only the floor or ceiling finish, the lock or dimension flag, or a room
 * reference.
 */
using UnityEngine;
using UnityEngine.UI;
using weltaNor;

public class RoomInfo: ExtraInfo
{
	public Vector3 floorLastPos;
	public Vector3 floorLastRotateAngles;
	public Vector3 floorCurrentPos;
	public Texture floorThumb;
	public Product floorProduct;
	public Texture ceilingThumb;
	public Product ceilingProduct;
	public bool hideRoomDimension;
	public bool lockRoom;
	public Room templateRoom2;

	public RoomInfo(){}

	#region constructors from snapping events

	/// <summary>
	/// Only fromEvent "rotate" stores anything; other values leave both vectors zero.
	/// </summary>
	public RoomInfo(Vector3 floorlastRotation, Vector3 floorlastPosition, string fromEvent)
	{
		if (fromEvent == "rotate") {
			floorLastRotateAngles = floorlastRotation;
			floorLastPos = floorlastPosition;
		} 
	}

	public RoomInfo(Vector3 posBeforeMove, Vector3 currentPos)
	{
		floorLastPos = posBeforeMove;
		floorCurrentPos = currentPos;
	}

	#endregion constructors from snapping events end here

	public RoomInfo(Texture thumb, Product thisProduct, bool isFloor)
	{
		// isFloor decides whether the thumbnail and product go to the floor fields or the ceiling
		// fields.
		if (isFloor) {
			floorThumb = thumb;
			floorProduct = thisProduct;
		} else {
			ceilingThumb = thumb;
			ceilingProduct = thisProduct;
		}
	}

	public RoomInfo(bool onOff, bool fromLockRoom)
	{
		if (fromLockRoom) {
			lockRoom = onOff;
		} else {
			hideRoomDimension = onOff;
		}

	}

	public RoomInfo(Room newlycreated2)
	{
		templateRoom2 = newlycreated2;
	}
}
