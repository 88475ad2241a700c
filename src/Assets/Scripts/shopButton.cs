/*
 * Opens the Soomla storefront when the collider is tapped or clicked through UsingCamera. It first
 * moves the optional Screen and Return objects up to y 1000.
 */
using UnityEngine;
using System.Collections;

public class shopButton : MonoBehaviour {

	public Camera UsingCamera;
	public GameObject LoadingPepperShop;
	public GameObject Screen;
	public GameObject Return;


	// Use this for initialization
	void Start () {

			LoadingPepperShop = GameObject.Find("LoadingShop"); 
		if(UsingCamera==null){
			// Falls back to a camera found by name when none is assigned, since Update raycasts
			// through it.
			UsingCamera = GameObject.Find("Camera3DGUI4").GetComponent<Camera>();
		}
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
					Ray ray = UsingCamera.ScreenPointToRay(Input.GetTouch(0).position);
					if (collider.Raycast(ray,out hit,9000))
					{
						StartCoroutine(StoreLaunch());
					}
				}
			}
		}
		else
		{	
			if (Input.GetButtonDown("Fire1"))
			{
				RaycastHit hit;
				Ray ray = UsingCamera.ScreenPointToRay(Input.mousePosition);
				if (collider.Raycast(ray,out hit,9000))
				{
					StartCoroutine(StoreLaunch());
				}
			}
		}
	}
	
	public IEnumerator StoreLaunch(){
		
		
		// Sound plays only when Time.timeScale is exactly 1, not at 0 or 0.5.
		if(Time.timeScale == 1){
			audio.Play();
			
		}
	    
		if(Screen){
		Screen.transform.position = new Vector3(1,1000,1);
		}
		
		if(Return){
		Return.transform.position = new Vector3(1,1000,1);
		
		}
		
		// A zero-second wait resumes on a later frame, so the moves above take effect before the
		// store opens.
		yield return new WaitForSeconds(0f);
		
		Soomla.StorefrontController.OpenStore();
	}
}
