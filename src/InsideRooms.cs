/*
 * Decides which room of CreateWallPillar.Rooms encloses another by treating a room's pillar
 * positions as a polygon in the x-z plane and running a winding-number test on points. A child
 * counts as inside a parent when all its pillars not shared with the parent fall inside. If the
 * parent holds every child pillar, the midpoints of the child's unshared walls are tested instead.
 * No2PillarsExist splits candidate parents by pillar sharing, giving the two searches that
 * OpenRoomInsideAnotherRoom and ConnectedToInnerRoom combine. The DummyRooms overloads repeat the
 * tests for that parent type, and two helpers check wall contact through collider bounds.
 */
using System.Collections.Generic;
using UnityEngine;

public class InsideRooms
{
    public InsideRooms()
    {

    }

    /// <summary>
    /// bigRoom0 comes from the search for parents that share no pillar except FirstPillar, bigRoom
    /// from the search for parents that do share others. bigRoom wins only when it is itself inside
    /// some further room; otherwise the result is bigRoom0, which may be null.
    /// </summary>
    public Room OpenRoomInsideAnotherRoom(Room childRoom)
    {
        Room bigRoom0 = CheckRoomCompletelyInsideAnotherRoom(childRoom);
        
        Room bigRoom = InsideAnotherRoom(childRoom);
        if (bigRoom != null)
        {
            Room bigRoom1 = CheckRoomCompletelyInsideAnotherRoom(bigRoom);

            if (bigRoom1 != null)
                return bigRoom;

            else
                return bigRoom0;

        }
        else
            return bigRoom0;
    }

    public Room CheckRoomCompletelyInsideAnotherRoom(Room childRoom)
    {
        // Returns the first match in CreateWallPillar.Rooms order, or null if none. The child room
        // itself is skipped.
        foreach (Room parentRoom in CreateWallPillar.Rooms)
        {
            if ((parentRoom != childRoom) && No2PillarsExist(parentRoom, childRoom) && (InsideRoom(parentRoom, childRoom) == true))
            {
                return parentRoom;
            }
        }

        return null;
    }

    /// <summary>
    /// True when the parent holds no child pillar other than FirstPillar. Example: child A,B,C with
    /// FirstPillar A; parent holding A only gives true, parent holding A and C gives false. If
    /// FirstPillar equals lastPillar and the parent holds it, true is returned before the loop
    /// runs.
    /// </summary>
    public bool No2PillarsExist(Room parentRoom, Room childRoom)
    {

        if (parentRoom.pillars.Contains(childRoom.FirstPillar()) && childRoom.FirstPillar() == childRoom.lastPillar())
            return true;

        foreach (Pillar p in childRoom.pillars)
        {
            if (p == childRoom.FirstPillar())
                continue;

            if (parentRoom.pillars.Contains(p))
            {

                return false;

            }
        }
        return true;
    }

    public Room InsideAnotherRoom(Room childRoom)
    {
        foreach (Room parentRoom in CreateWallPillar.Rooms)
        {
            // Mirror of the search above with the sharing test negated, so a parent qualifies only
            // if it shares some child pillar besides FirstPillar.
            if ((parentRoom != childRoom) && !No2PillarsExist(parentRoom, childRoom) && (InsideRoom(parentRoom, childRoom) == true))
            {
                return parentRoom;
            }
        }

        return null;
    }

    /// <summary>
    /// Cross product of P0→P1 and P0→P2 in x-z: positive means P2 is left of the edge, negative
    /// right. Rounding to an int turns small values to zero, e.g. 0.4 becomes 0, so such a point
    /// counts as on the line and adds no crossing.
    /// </summary>
    private int isLeft(Vector3 P0, Vector3 P1, Vector3 P2)
    {
        
        return Mathf.RoundToInt((P1.x - P0.x) * (P2.z - P0.z) - (P2.x - P0.x) * (P1.z - P0.z));
    }

    /// <summary>
    /// Uses z as the vertical axis; a nonzero result means inside. Because V[i + 1] is read up to i
    /// = n - 1, V needs at least n + 1 entries, with V[n] closing the outline. Callers pass
    /// walls.Count as n and the pillar positions as V.
    /// </summary>
    private int wn_PnPoly(Vector3 P, List<Vector3> V, int n)
    {
        int wn = 0;    // the  winding number counter

        // loop through all edges of the polygon
        for (int i = 0; i < n; i++)      // edge from V[i] to  V[i+1]
        {
            if (V[i].z <= P.z)
            {         // start y <= P.y
                if (V[i + 1].z > P.z)     // an upward crossing
                {
                    if (isLeft(V[i], V[i + 1], P) > 0)  // P left of  edge
                        ++wn;            // have  a valid up intersect
                }
            }

            else
            {                       // start y > P.y (no test needed)
                if (V[i + 1].z <= P.z)     // a downward crossing
                {
                    if (isLeft(V[i], V[i + 1], P) < 0)  // P right of  edge
                        --wn;            // have  a valid down intersect
                }
            }
        }
        return wn;
    }

    /// <summary>
    /// Pillars the child shares with the parent lie on the parent's boundary, where the winding
    /// test is unreliable. So when every child pillar is shared, wall midpoints are tested instead.
    /// </summary>
    public bool InsideRoom(Room parentRoom, Room childRoom)
    {
        if (ContainsAllPillars(parentRoom, childRoom))
            return CheckMidPointRoom(parentRoom, childRoom);

        return CheckRoom(parentRoom, childRoom);
    }

    /// <summary>
    /// Each unshared child pillar must have a nonzero winding number; the first one outside returns
    /// false.
    /// </summary>
    public bool CheckRoom(Room parentRoom, Room childRoom)
    {
        List<Vector3> pillars = new List<Vector3>();
        foreach (Pillar pillar in parentRoom.pillars)
        {
            pillars.Add(pillar.transform.position);
        }
        foreach (Pillar p in childRoom.pillars)
        {
            if (parentRoom.pillars.Contains(p))
                continue;


            if (wn_PnPoly(p.transform.position, pillars, parentRoom.walls.Count) == 0)
            {

                return false;
            }
        }

        return true;
    }

    private bool ContainsAllPillars(Room parentRoom, Room childRoom)
    {
        foreach (Pillar p in childRoom.pillars)
        {
            if (!parentRoom.pillars.Contains(p))
            {

                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Only child walls absent from the parent are tested. If every child wall is also a parent
    /// wall, no midpoint is checked and the result is true.
    /// </summary>
    private bool CheckMidPointRoom(Room parentRoom, Room childRoom)
    {
        List<Vector3> parentRoof = new List<Vector3>();
        List<Wall> wallInAnotherRoom = new List<Wall>();
        List<Vector3> walls = new List<Vector3>();

        foreach (Wall p in childRoom.walls)
        {
            if (parentRoom.walls.Contains(p))
                continue;

            wallInAnotherRoom.Add(p);
            walls.Add(p.Midpoint());
        }

        foreach (Pillar pillar in parentRoom.pillars)
        {
            parentRoof.Add(pillar.transform.position);

        }

        int index = 0;

        foreach (var midpoint in walls)
        {
            if (wn_PnPoly(midpoint, parentRoof, parentRoom.walls.Count) == 0)
            {

                return false;
            }
            index++;
        }

        return true;
    }

    /// <summary>
    /// Same pillar-or-midpoint choice as the Room overload, using a DummyRooms parent's pillars and
    /// walls.
    /// </summary>
    public bool InsideRoom(DummyRooms parentRoom, Room childRoom)
    {
        if (ContainsAllPillars(parentRoom, childRoom))
            return CheckMidPointRoom(parentRoom, childRoom);

        return CheckRoom(parentRoom, childRoom);
    }

    public bool CheckRoom(DummyRooms parentRoom, Room childRoom)
    {
        List<Vector3> pillars = new List<Vector3>();
        foreach (Pillar pillar in parentRoom.pillars)
        {
            pillars.Add(pillar.transform.position);
        }
        foreach (Pillar p in childRoom.pillars)
        {
            if (parentRoom.pillars.Contains(p))
                continue;


            if (wn_PnPoly(p.transform.position, pillars, parentRoom.walls.Count) == 0)
            {

                return false;
            }
        }

        return true;
    }

    private bool ContainsAllPillars(DummyRooms parentRoom, Room childRoom)
    {
        foreach (Pillar p in childRoom.pillars)
        {
            if (!parentRoom.pillars.Contains(p))
            {

                return false;
            }
        }

        return true;
    }

    private bool CheckMidPointRoom(DummyRooms parentRoom, Room childRoom)
    {

        List<Vector3> parentRoof = new List<Vector3>();
        List<Wall> wallInAnotherRoom = new List<Wall>();
        List<Vector3> walls = new List<Vector3>();

        foreach (Wall p in childRoom.walls)
        {
            if (parentRoom.walls.Contains(p))
                continue;

            wallInAnotherRoom.Add(p);
            walls.Add(p.Midpoint());
        }

        foreach (Pillar pillar in parentRoom.pillars)
        {
            parentRoof.Add(pillar.transform.position);

        }

        int index = 0;

        foreach (var midpoint in walls)
        {
            if (wn_PnPoly(midpoint, parentRoof, parentRoom.walls.Count) == 0)
            {

                return false;
            }
            index++;
        }

        return true;
    }

    /// <summary>
    /// Collects, in CreateWallPillar.Rooms order, every other room that InsideRoom places inside
    /// parentRoom.
    /// </summary>
    private List<Room> GetInnerRoomsOf(Room parentRoom)
    {
        List<Room> innerRooms = new List<Room>();
        foreach (Room room in CreateWallPillar.Rooms)
        {
            if ((room != parentRoom) && InsideRoom(parentRoom, room))
            {
                innerRooms.Add(room);
            }
        }

        return innerRooms;
    }


    /// <summary>
    /// Finds the room that completely contains thisR, then returns that container once any room in
    /// its inner list shares a pillar with thisR. It returns null when there is no container or no
    /// pillar is shared.
    /// </summary>
    public Room ConnectedToInnerRoom(Room thisR)
    {
        Room roomContainingThisRoom = CheckRoomCompletelyInsideAnotherRoom(thisR);
        if (roomContainingThisRoom == null)
        {
            return null;
        }

        List<Room> innerRoomsOfThisRoom = GetInnerRoomsOf(roomContainingThisRoom);
        foreach (Room innerRoom in innerRoomsOfThisRoom)
        {
            foreach (Pillar p in thisR.pillars)
            {
                if (innerRoom.pillars.Contains(p))
                {
                    return roomContainingThisRoom;
                }
            }
        }

        return null;
    }

    public bool isPointInsideRoom(Room r, Vector3 point)
    {
        List<Vector3> pillars = new List<Vector3>();
        foreach (Pillar pillar in r.pillars)
        {
            pillars.Add(pillar.transform.position);
        }
        if (wn_PnPoly(point, pillars, r.walls.Count) != 0)
            return true;

        return false;
    }
    public bool isPointOnAWall(Room r, Pillar p)
    {
        foreach (Wall w in r.walls)
        {
            // Collider.bounds are world axis-aligned boxes, so for a rotated wall the box is
            // larger than the wall and nearby pillars can also register.
            if (w.MainWall.GetComponent<Collider>().bounds.Intersects(p.GetComponent<Collider>().bounds))
                return true;
        }

        return false;
    }

    /// <summary>
    /// Moves the shared probe object to the point and activates it before reading bounds, since a
    /// disabled collider reports empty bounds. It deactivates on both exits but leaves the probe at
    /// the point.
    /// </summary>
    public bool isPointOnAWall(Room r, Vector3 point)
    {
        GameObject goTeserPos = CreateWallPillar.goObjToDetectCollision;
        goTeserPos.transform.position = point;
        goTeserPos.SetActive(true);
        foreach (Wall w in r.walls)
        {
            if (w.MainWall.GetComponent<Collider>().bounds.Intersects(goTeserPos.GetComponent<Collider>().bounds))
            {
                goTeserPos.SetActive(false);
                return true;

            }
        }

        goTeserPos.SetActive(false);
        return false;
    }
}
