/*
 * A level button. Start turns off its mesh collider and applies LockedMat when
 * PlayButton.LevelStat for its level is below 1. Update loads LevelToLoad when a touch that ends
 * (Android, Metro ARM) or a Fire1 click hits its own collider.
 */
using UnityEngine;

public class GoToScene : MonoBehaviour {

	public Material LockedMat;
	public int LevelToLoad;
	public Camera UsingCamera;

	// Use this for initialization
	void Start () {
		// LevelStat is indexed by the scene number, so LevelToLoad must lie within its length.
		if(PlayButton.LevelStat[LevelToLoad]<1){
			GetComponent<MeshCollider>().enabled=false;
			renderer.material = LockedMat;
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
						Application.LoadLevel(LevelToLoad);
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
					Application.LoadLevel(LevelToLoad);
				}
			}
		}
	}
}
