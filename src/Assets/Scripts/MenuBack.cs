/*
 * Drives a shared return button. Play methods elsewhere set the static GoChoice and enable the
 * button's GUI texture. A tap or click on that texture runs Return, which plays the closing
 * animation and sound for the chosen screen, deactivates it and resets GoChoice to 0.
 */
using UnityEngine;
using System.Collections;

public class MenuBack : MonoBehaviour {

	public GameObject Screen2Inside;
	public GameObject Screen2;
	public GameObject Screen3;
	public GameObject HowToPlayScreen;
	public static GUITexture Myself;
	public GameObject OtherButtons;
	public static int GoChoice = 0; //1=Screen2 2=Screen3 3=HowToPlayScreen
	public static bool PushBack;

	private Rect GUIReturnButton;
	private GUITexture ReturnButton;

	void Awake()
	{
		guiTexture.enabled = false;
		Myself = gameObject.guiTexture;
	}
	
	// Use this for initialization
	void Start () {
		ReturnButton = guiTexture;
		GUIReturnButton = ReturnButton.pixelInset;
		// Square size comes from the screen: 1280+720 gives 2000/22 = 90 pixels by integer
		// division. It is placed an eighth of its width from the left and just over its height
		// below the anchor.
		GUIReturnButton.width = (Screen.width + Screen.height) / 22;
		GUIReturnButton.height = GUIReturnButton.width;
		GUIReturnButton.x = GUIReturnButton.width/8;
		GUIReturnButton.y = -GUIReturnButton.height*1.1f;
		ReturnButton.pixelInset = GUIReturnButton;
	}
	
	// Update is called once per frame
	void Update () {
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.MetroPlayerARM){
			
			if(Input.touchCount > 0){
				Touch touch = Input.touches[0];
				if(touch.phase == TouchPhase.Ended && guiTexture.HitTest(touch.position)){
						PushBack=true;
						StartCoroutine(Return());
					}
				}
			}else{
				if(Input.GetButtonDown("Fire1") && guiTexture.HitTest(Input.mousePosition)){
				PushBack=true;	
				StartCoroutine(Return());
			}
		}
	}

	public IEnumerator Return(){

		guiTexture.enabled = false;
		if(GoChoice==1){
			if(Screen2!=null){
			Screen2.transform.root.animation.Play("Return");
			} 
			MenuSceneTouch.DragOn = false;
			transform.audio.Play ();
			// Gives the Return animation a quarter second before the panels are hidden.
			yield return new WaitForSeconds(0.25f);
			if(Screen2Inside!=null){
			Screen2Inside.SetActive(false);
			}
			Screen2.SetActive(false);
		}
		else if(GoChoice==2){
			if(Screen3!=null){
			Screen3.transform.root.animation.Play("OptionsReturn");
			}
			MenuSceneTouch.DragOn=false;
			transform.audio.Play();
			yield return new WaitForSeconds(1f);
			if(Screen3!=null){
			Screen3.SetActive(false); 
			}
		}
		else if (GoChoice==3) {
			HowToPlayScreen.SetActive(false);
			OtherButtons.SetActive(true);
			MenuSceneTouch.DragOn=false;
		}
		// Reset after every branch, so a further Return without a new GoChoice only hides the
		// button.
		GoChoice = 0; 
		PushBack = false;
	
		
	}
}
