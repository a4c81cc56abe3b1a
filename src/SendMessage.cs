/*
 * Reports the clipped sprite under the pointer to the CommonSpriteFunctions object through
 * SetActiveSprite, and sends null when this component is disabled.
 */
using UnityEngine;

public class SendMessage : MonoBehaviour
{
	private GameObject go;

	private tk2dClippedSprite cs;

	private void Awake()
	{
		go = GameObject.Find("Script Controllers/CommonSpriteFunctions");
		cs = GetComponent<tk2dClippedSprite>();
		Debug.Log(go.name);
	}

	private void OnMouseOver()
	{
		Debug.Log(go);
		Debug.Log("sid" + cs.spriteId);
		go.SendMessage("SetActiveSprite", cs);
	}

	private void onDisable()
	{
		go.SendMessage("SetActiveSprite", null);
	}

	private void OnDisable()
	{
		onDisable();
	}
}
