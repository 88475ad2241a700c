/*
 * On desktop builds it can hide the object or swap its material, texture and TextMesh text; on
 * Android and iPhone it can only hide the object, through MobileEnabled.
 */
using UnityEngine;

public class PlatformChanges : MonoBehaviour {

	public Material Mat;
	public Texture Textr;
	public string Text;
	public bool Enabled = true;
	public bool MobileEnabled = true;

	// Use this for initialization
	void Awake () {
		
		if (Application.platform != RuntimePlatform.Android && Application.platform != RuntimePlatform.IPhonePlayer) {
			if (Enabled == false) {
				gameObject.SetActive(false);
			}
			
			if (Mat) {
				gameObject.renderer.material = Mat;
			}
			
			// Applied after Mat, so the texture goes onto the newly assigned material.
			if (Textr) {
				gameObject.renderer.material.mainTexture = Textr;
			}
			
			if (Text != string.Empty) {
				gameObject.GetComponent<TextMesh>().text = Text;
			}
		} else {
			
			if (MobileEnabled == false) {
				gameObject.SetActive(false);
			}
			
		}
			
	}
	
}
