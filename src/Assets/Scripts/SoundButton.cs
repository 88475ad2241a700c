/*
 * Toggles all game audio by pausing AudioListener when the collider is tapped or clicked. It swaps
 * the button texture to match and saves the state under the Sound preference as 1 or 0.
 */
using UnityEngine;

public class SoundButton : MonoBehaviour {

	public Camera RelativeCamera;
	public Texture SoundOn;
	public Texture SoundOff;
	
	/// <summary>
	/// Sound is on unless a saved Sound value other than 1 says otherwise.
	/// </summary>
	private bool SoundStat = true;

	void Awake()
	{
		if(PlayerPrefs.HasKey("Sound")){
			SoundStat = PlayerPrefs.GetInt("Sound")==1;
		}
		
		if(!SoundStat){
			renderer.material.mainTexture = SoundOff;
			AudioListener.pause = true;
		}
		else{ 
			renderer.material.mainTexture = SoundOn;
			AudioListener.pause = false;
		}
	}
	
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
						Ray ray = RelativeCamera.ScreenPointToRay(Input.GetTouch(0).position);
						if (collider.Raycast(ray,out hit,9000))
						{
							Play();
						}
					}
				}
			}
			else
			{	
				if (Input.GetButtonDown("Fire1"))
				{
					RaycastHit hit;
					Ray ray = RelativeCamera.ScreenPointToRay(Input.mousePosition);
					if (collider.Raycast(ray,out hit,9000))
					{
						Play();
					}
				}
			}
	}

	public void Play(){
		if(SoundStat){
			renderer.material.mainTexture = SoundOff;
			AudioListener.pause = true;
			SoundStat=false;
		}
		else{
			renderer.material.mainTexture = SoundOn;
			AudioListener.pause = false;
			SoundStat=true;
		}
		// Saved on each toggle, so Awake restores both the texture and the pause state the next
		// time it runs.
		PlayerPrefs.SetInt("Sound",SoundStat ? 1 : 0);
	}
}
