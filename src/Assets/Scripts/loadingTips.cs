/*
 * Shows one random entry of TexteTips in the TextMesh at Start.
 */
using UnityEngine;

public class loadingTips : MonoBehaviour {
	
	public string[] TexteTips;
	
	// Use this for initialization
	void Start () {

		int rand = Random.Range(0, TexteTips.Length);
		
		GetComponent<TextMesh>().text = TexteTips[rand];

					
	}
	
}
