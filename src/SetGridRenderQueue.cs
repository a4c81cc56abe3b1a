/*
 * When UpdateQue is called, it writes one render-queue value to the attached Renderer's shared
 * material and to every entry of its shared materials. The queue and queues fields are not read
 * here.
 */
using UnityEngine;

public class SetGridRenderQueue : MonoBehaviour
{
	public int queue = 1;

	public int[] queues;

	protected void Start()
	{
	}

	private void Update()
	{
	}

	public void UpdateQue(int updatedQue)
	{
		if ((bool)GetComponent<Renderer>() && (bool)GetComponent<Renderer>().sharedMaterial)
		{
			GetComponent<Renderer>().sharedMaterial.renderQueue = updatedQue;
			for (int i = 0; i < GetComponent<Renderer>().sharedMaterials.Length; i++)
			{
				GetComponent<Renderer>().sharedMaterials[i].renderQueue = updatedQue;
			}
		}
	}
}
