/*
 * At Start, sets render queue values on the renderer's shared materials, so every object using
 * those materials is affected.
 */
using UnityEngine;

[AddComponentMenu("Effects/SetRenderQueue")]
[RequireComponent(typeof(Renderer))]
public class SetRenderQueue : MonoBehaviour {

	public int queue = 1;
	public int[] queues;

	protected void Start() {
		if(!GetComponent<Renderer>() || !GetComponent<Renderer>().sharedMaterial || queues == null) {
			return;
		}
		GetComponent<Renderer>().sharedMaterial.renderQueue = queue;
		// Pairs queues with materials by index and stops at the shorter of the two arrays.
		for(int i = 0; i < queues.Length && i < GetComponent<Renderer>().sharedMaterials.Length; i++) {
			GetComponent<Renderer>().sharedMaterials[i].renderQueue = queues[i];
		}
	}

}
