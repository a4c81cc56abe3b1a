/*
 * Sets render-queue values on the attached Renderer's materials. Start writes queue to the first
 * shared material and queues[i] to the matching material slots. It then keeps the resulting
 * first-slot value in queue and starts a coroutine that reapplies it several times. UpdateQue
 * replaces queue and writes it to both the shared and the per-renderer materials. UpdateCurrentQue
 * reapplies the stored queue to the shared materials only.
 */
using System.Collections;
using UnityEngine;

[AddComponentMenu("Effects/SetRenderQueue")]
[RequireComponent(typeof(Renderer))]
public class SetRenderQueue : MonoBehaviour
{
	public int queue = 1;

	public int[] queues;

	private int updateOnStartCount;

	protected void Start()
	{
		// If queues is null, Start changes nothing and no coroutine runs.
		if ((bool)GetComponent<Renderer>() && (bool)GetComponent<Renderer>().sharedMaterial && queues != null)
		{
			GetComponent<Renderer>().sharedMaterial.renderQueue = queue;
			// The loop is bounded by both lengths, so surplus entries are ignored. With 3 queues
			// and 2 materials, only slots 0 and 1 are written.
			for (int i = 0; i < queues.Length && i < GetComponent<Renderer>().sharedMaterials.Length; i++)
			{
				GetComponent<Renderer>().sharedMaterials[i].renderQueue = queues[i];
			}
			// sharedMaterial is slot 0 of sharedMaterials, so when queues is non-empty, queue ends
			// up equal to queues[0] rather than its Inspector value.
			queue = GetComponent<Renderer>().sharedMaterial.renderQueue;
			StartCoroutine("UpdateQueOnStart");
		}
	}

	public void UpdateQue(int updatedQue)
	{
		if ((bool)GetComponent<Renderer>() && (bool)GetComponent<Renderer>().sharedMaterial)
		{
			queue = updatedQue;
			GetComponent<Renderer>().sharedMaterial.renderQueue = updatedQue;
			for (int i = 0; i < GetComponent<Renderer>().sharedMaterials.Length; i++)
			{
				GetComponent<Renderer>().sharedMaterials[i].renderQueue = updatedQue;
			}
			// Renderer.materials gives per-renderer material instances, so this also changes
			// copies that the shared-material loop above does not reach.
			for (int j = 0; j < GetComponent<Renderer>().materials.Length; j++)
			{
				GetComponent<Renderer>().materials[j].renderQueue = updatedQue;
			}
		}
	}

	public void UpdateCurrentQue()
	{
		if ((bool)GetComponent<Renderer>() && (bool)GetComponent<Renderer>().sharedMaterial)
		{
			GetComponent<Renderer>().sharedMaterial.renderQueue = queue;
			for (int i = 0; i < GetComponent<Renderer>().sharedMaterials.Length; i++)
			{
				GetComponent<Renderer>().sharedMaterials[i].renderQueue = queue;
			}
		}
	}

	/// <summary>
	/// Each run waits one second, reapplies queue, increments the counter and starts a fresh run.
	/// Once the counter reaches 4, the next run stops, so the value is reapplied four times, at
	/// about 1, 2, 3 and 4 seconds after Start.
	/// </summary>
	private IEnumerator UpdateQueOnStart()
	{
		if (updateOnStartCount < 4)
		{
			yield return new WaitForSeconds(1f);
			UpdateCurrentQue();
			updateOnStartCount++;
			StartCoroutine("UpdateQueOnStart");
		}
		else
		{
			StopCoroutine("UpdateQueOnStart");
		}
		yield return null;
	}
}
