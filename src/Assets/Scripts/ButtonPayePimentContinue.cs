/*
 * When its collider is hit by a touch that ends (Android, iPhone) or by a Fire1 press (other
 * platforms), sets the static PayePiment from PimentClass.PimentCount.
 */
using UnityEngine;

public class ButtonPayePimentContinue : MonoBehaviour {

	public static bool PayePiment = false;
	public Camera UsingCamera;

	// Update is called once per frame
	void Update () {
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
		{
			if (Input.touchCount > 0)
			{
				if (Input.GetTouch(0).phase == TouchPhase.Ended)
				{
					RaycastHit hit;
					Ray ray = UsingCamera.ScreenPointToRay(Input.GetTouch(0).position);
					if (collider.Raycast(ray,out hit,9000))
					{
						// A count of 1 gives false, so two or more peppers are needed for the flag
						// to be true.
						PayePiment = PimentClass.PimentCount > 1;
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
					PayePiment = PimentClass.PimentCount > 1;
				}
			}
		}
	}
}
