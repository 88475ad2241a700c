/*
 * Main-menu play button and loader of saved progress. Awake loads level stats, the pepper count
 * and the unlock counters; on Android and ARM Metro the pepper count is instead set in Start from
 * the Soomla balance after the store is initialized. Start also loads ThreeStarsAchieved. Tapping
 * or clicking the collider runs Play, which animates into Screen2, refreshes level stats, and
 * enables the return button and dragging. Escape quits.
 */
using UnityEngine;
using System.Collections;

public class PlayButton : MonoBehaviour {

	/// <summary>
	/// Indexed by level number; a new save clears slots 1 to 34 and starts levels 1, 31 and 32 at
	/// 1. PayeToUnlock deactivates its lock when an entry is below 1.
	/// </summary>
	public static int[] LevelStat = new int[100];
	public static int ThreeStarsAchieved;

	public GameObject Screen2;
	public GameObject Screen2Inside;
	public GUITexture ReturnButton;
	public Material LockedMat;
	public GUIText PimentNumber;

	void Awake()
	{
		Screen2Inside.SetActive(false);
		CheckLevels();
		if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.MetroPlayerARM){
		
		}
		else if(PlayerPrefs.HasKey("PimentsCount")){
			PimentClass.PimentCount = PlayerPrefs.GetInt("PimentsCount");
		}
		else
		{
			
			// Starting pepper count on other platforms when nothing is saved yet.
			PimentClass.PimentCount = 15;
			
		}
		
		if(PlayerPrefs.HasKey("UnlockID")){
			SwipeDetector.UnlockID = PlayerPrefs.GetInt("UnlockID");
			
		}
		
		if(PlayerPrefs.HasKey("LevelsUnlocked"))
		{
			PayeToUnlock.LevelsUnlocked = PlayerPrefs.GetInt("LevelsUnlocked");
			
		}
	}

	// Use this for initialization
	void Start () {
		Screen2.SetActive (false);
		
		if(PlayerPrefs.HasKey("ThreeStarsAchieved")){
		ThreeStarsAchieved = PlayerPrefs.GetInt("ThreeStarsAchieved");
		}
		else{
			ThreeStarsAchieved = 0;
		}
		
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.MetroPlayerARM){
	
			Soomla.Example.ExampleLocalStoreInfo.Init();
			PimentClass.PimentCount = Soomla.StoreInventory.GetItemBalance("currency_peppers");

		}
	}
	
	// Update is called once per frame
	void Update () {
		
		if(Input.GetKeyDown(KeyCode.Escape)){
			Application.Quit();
			
		}
		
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
	
	void OnApplicationQuit(){
		PlayerPrefs.Save();
		
	}

	public IEnumerator Play(){
		MenuBack.GoChoice = 1;
		transform.parent.animation.Play ();
		audio.Play ();
		yield return new WaitForSeconds(0.5f);
		transform.root.animation.Play("Go");
		Screen2.SetActive (true);
		// Waits 0.3 seconds beyond the root's default clip length before refreshing stats and
		// showing the inner screen.
		yield return new WaitForSeconds(transform.root.animation.clip.length+0.3f);
		CheckLevels(); 
		Screen2Inside.SetActive (true);
		ReturnButton.enabled = true;
		MenuSceneTouch.DragOn = true;
	}

	public void CheckLevels(){
	
		if (!PlayerPrefs.HasKey("Scores"))
		{
			for (int i=1;i<35;i++)
			{
				LevelStat[i] = 0;
			}
		LevelStat[1]=1;
		LevelStat[31]=1;
		LevelStat[32]=1;
		}
		else
		{
			LevelStat = PlayerPrefsX.GetIntArray("Scores");
		}
		// Written back in both cases, so the first run creates the Scores key that later calls
		// load.
		PlayerPrefsX.SetIntArray("Scores",LevelStat);
			
		
	}
}
