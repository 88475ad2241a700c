/*
 * Shows the how-to-play screen when this object's collider is tapped (touch end on Android or ARM
 * Metro) or clicked. It hides the other menu buttons and shows the return button. MenuBack.Return
 * later reverses this when GoChoice is 3.
 */
using UnityEngine;

public class HowTo : MonoBehaviour {

	public GUITexture ReturnButton;
	public GameObject HowToPlayScreen;
	public GameObject OtherButtons;
	public Camera RelativeCam;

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
					Ray ray = RelativeCam.ScreenPointToRay(Input.GetTouch(0).position);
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
				Ray ray = RelativeCam.ScreenPointToRay(Input.mousePosition);
				if (collider.Raycast(ray,out hit,9000))
				{
					Play();
				}
			}
		}
	}

	public void Play()
	{
			// Tells MenuBack.Return which screen to close; 3 selects the how-to branch that
			// restores OtherButtons.
			MenuBack.GoChoice = 3;
			MenuSceneTouch.DragOn = true;
			audio.Play ();
			HowToPlayScreen.SetActive(true);
			OtherButtons.SetActive(false);
			ReturnButton.guiTexture.enabled = true;
	}
}
