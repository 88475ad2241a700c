/*
 * Locks a level behind a pepper price. Start hides this lock when the level's PlayButton.LevelStat
 * entry is below 1 or LevelsUnlocked has reached LockID; a tap or click on the collider runs Play.
 * With enough peppers, Play deducts the price through the Soomla store on Android or ARM Metro and
 * through PlayerPrefs elsewhere, then increments and saves LevelsUnlocked. It then either enables
 * the menu level button or reveals the in-game Next button. Otherwise it plays a refusal sound
 * and, in game, shows the shop buttons.
 */
using UnityEngine;
using System.Collections;

public class PayeToUnlock : MonoBehaviour {

	public int LevelToUnlock;
	public int PimentToPaye;
	public static int LevelsUnlocked = 0;
	public GameObject LevelLocked;
	public Material LevelUnlockedMat;
	public GUIText PimentsNumber;
	public int LockID;
	public AudioClip NotEnoughPiment;
	public bool InGameButton;
	public GameObject NextButton;
	public Camera UsingCamera;
	public GameObject PepperShopButton;
	public GameObject PepperPleaseButton;

			

	
	// Use this for initialization
	void Start () {
	
		if(!InGameButton){
			// The non-short-circuit | evaluates both sides; either one true deactivates the whole
			// lock. Otherwise the level button underneath gets its collider disabled and its
			// locked material.
			if(PlayButton.LevelStat[LevelToUnlock]<1|(LevelsUnlocked>=LockID)){
				transform.parent.gameObject.SetActive(false);
			}
			else{
				LevelLocked.GetComponent<MeshCollider>().enabled=false;
				LevelLocked.renderer.material = LevelLocked.GetComponent<GoToScene>().LockedMat;
				
			}
	}
		// InGameButton
	else{
			if(PlayButton.LevelStat[LevelToUnlock]<1|(LevelsUnlocked>=LockID)){
				transform.parent.gameObject.SetActive(false);
			
		}
			else if (NextButton){
				// While the lock stays in game, the Next button remains hidden until Play pays for
				// it.
				NextButton.SetActive(false);
		}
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
				Ray ray = UsingCamera.ScreenPointToRay(Input.mousePosition);
				if (collider.Raycast(ray,out hit,9000))
				{
					StartCoroutine(Play());
				}
			}
		}
	
	}

	public IEnumerator Play(){
		if(!InGameButton){
				if(PimentClass.PimentCount>=PimentToPaye){
					transform.parent.animation.Play();
					audio.Play ();
					// Charging waits until the parent's default clip, started above, has run its
					// length.
					yield return new WaitForSeconds(transform.parent.animation.clip.length);
					PimentsNumber.transform.parent.animation.Play();
					if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.MetroPlayerARM){
						
						Soomla.StoreInventory.TakeItem("currency_peppers",PimentToPaye);
						// The local count is re-read from the store balance rather than
						// subtracted, so it matches the store.
						PimentClass.PimentCount = Soomla.StoreInventory.GetItemBalance("currency_peppers");
						
					}
					else{
						PimentClass.PimentCount-=PimentToPaye;
						PlayerPrefs.SetInt("PimentsCount",PimentClass.PimentCount);
					}
					PimentsNumber.text = "x"+PimentClass.PimentCount;
					// Shared counter that each lock's Start compares with LockID; with 2 unlocked,
					// locks with LockID 0 to 2 are hidden next time.
					LevelsUnlocked++;
					PlayerPrefs.SetInt("LevelsUnlocked",LevelsUnlocked);
					LevelLocked.GetComponent<MeshCollider>().enabled = true;
					LevelLocked.renderer.material = LevelUnlockedMat;
					transform.parent.gameObject.SetActive(false);
				}
				else{
					transform.parent.animation.Play();
					audio.PlayOneShot(NotEnoughPiment);
				}
		}
		else{
			if(PimentClass.PimentCount>=PimentToPaye){
				transform.parent.animation.Play();
				audio.Play ();
				yield return new WaitForSeconds(transform.parent.animation.clip.length);
				PimentsNumber.transform.parent.animation.Play();
				if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.MetroPlayerARM){					
					Soomla.StoreInventory.TakeItem("currency_peppers",PimentToPaye);
					PimentClass.PimentCount = Soomla.StoreInventory.GetItemBalance("currency_peppers");
					}
				else{
					PimentClass.PimentCount-=PimentToPaye;
					PlayerPrefs.SetInt("PimentsCount",PimentClass.PimentCount);
				}
				PimentsNumber.text = "x"+PimentClass.PimentCount;
				LevelsUnlocked++;
				PlayerPrefs.SetInt("LevelsUnlocked",LevelsUnlocked);
				NextButton.SetActive(true);
				transform.parent.gameObject.SetActive(false);
			}
			else{
				transform.parent.animation.Play();
				yield return new WaitForSeconds(transform.parent.animation.clip.length);
				audio.PlayOneShot(NotEnoughPiment);
				PepperShopButton.SetActive(true);
				PepperPleaseButton.SetActive(true);
			}
		}
					

	}
}
