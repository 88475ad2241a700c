/*
 * Opens the options screen when this object's collider is tapped or clicked through the main
 * camera. It sets GoChoice 2 for MenuBack and plays the button animation and sound. After half a
 * second it shows Screen3 and plays the root's OptionsGo animation.
 */
using UnityEngine;
using System.Collections;

public class Options : MonoBehaviour {

	public GameObject Screen3;
	public GUITexture ReturnButton;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.MetroPlayerARM)
		{
			if (Input.touchCount > 0)
			{
				if (Input.GetTouch(0).phase == TouchPhase.Ended)
				{
					RaycastHit hit;
					Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
					if (collider.Raycast(ray,out hit,9000))
					{
						StartCoroutine(Play());
					}
				}
			}
		}
		else
		{	
			if (Input.GetButtonDown("Fire1"))
			{
				RaycastHit hit;
				Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
				if (collider.Raycast(ray,out hit,9000))
				{
					StartCoroutine(Play());

				}
			}
		}

	
	}

	public IEnumerator Play(){
		MenuBack.GoChoice = 2;
		transform.parent.animation.Play ();
		audio.Play ();
		yield return new WaitForSeconds(0.5f);
		Screen3.SetActive (true);
		transform.root.animation.Play("OptionsGo");
		// Waits for the length of the root Animation's default clip before the return button is
		// enabled.
		yield return new WaitForSeconds(transform.root.animation.clip.length);
		ReturnButton.enabled = true;

	}
}
