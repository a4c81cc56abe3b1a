/*
 * Holds one menu-tree node: ids, parent id, indent depth, a Transform, children and open flag.
 */
using System.Collections;
using UnityEngine; 

public class GUIEntry
{
	public int menuId;
	public string name;
	public int parentId;
	public int indent;
    public Transform trans;
    public System.Collections.ArrayList childrenList = new System.Collections.ArrayList();
    public bool open;
}
