using UnityEngine;

public class SwitchCam : MonoBehaviour {

	public GameObject[] MesCameras;
	public GameObject TextObject;
	public GameObject CameraSubtitles;

	// Use this for initialization
	public void Start () {
		for (int CameraOFF = 0; CameraOFF < MesCameras.Length; CameraOFF++)
	    {
	       MesCameras[CameraOFF].camera.enabled = false;
	    }
	    // This comes after the loop, so this camera stays on even when it is listed in MesCameras.
	    gameObject.camera.enabled = true;
	}
	
	public void Switch (int CameraON) {
	    // Désactiver toutes les cameras
		
		foreach(Camera Cam in Camera.allCameras) {
			Cam.enabled = false;
		}
		
	    // Activer la camera visée par le bouton
	    MesCameras[CameraON].GetComponent<Camera>().enabled = true;
		// Re-enabled after the sweep, so subtitles show over every view.
		CameraSubtitles.GetComponent<Camera>().enabled = true;
	}
}
