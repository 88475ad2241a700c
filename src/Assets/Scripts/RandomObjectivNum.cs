/*
 * A coroutine that shows ten random picks from Nombres in the TextMesh, one every 0.08 seconds,
 * and leaves the last pick shown.
 */
using UnityEngine;
using System.Collections;

public class RandomObjectivNum : MonoBehaviour {

	public int[] Nombres;

	public IEnumerator NextRandom () {
		for (int H = 0; H < 10; H++) {
			GetComponent<TextMesh>().text = "" + Nombres[Random.Range(0, Nombres.Length)];
			yield return new WaitForSeconds(0.08f);
		}
	}

}
