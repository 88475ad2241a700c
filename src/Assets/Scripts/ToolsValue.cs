/*
 * Drives a tappable operator tile, which holds an operation string (Value) and a multiply/divide
 * flag and pushes them into SwipeDetector's static slot for the direction its parent is named
 * after. Update raycasts a finished touch or a Fire1 click through GUICamera and the main camera,
 * and calls Behavior on a hit. Behavior branches on Captured. At 0 the tile moves into the first
 * empty slot of Emplacements. At 1 it either feeds a crafting result clone while CraftMode is
 * active, or swaps places with the tile under the ChangeTool direction. Result, ToClone,
 * NumSacrifice and PlaceReste are static and shared by all tiles.
 */
using UnityEngine;
using System.Collections;

public class ToolsValue : MonoBehaviour {

	public GameObject SwipeDetectorObject;
	public ParticleSystem ParticleTAP;
	public string Value;
	public string[] RandomAffichage;
	public string[] RandomValues;
	public bool[] RandomMultiDivide;
	public bool MultiplyDivide = false;
	/// <summary>
	/// 0 = loose in the scene, 1 = stored in an Emplacements slot, 2 = placed under a direction
	/// tool.
	/// </summary>
	public int Captured = 0;
	public GameObject[] Emplacements;
	int i;
	public Camera GUICamera;
	bool Pressed = false;
	Transform OldTool;
	public static float Result = 1000000000;
	public AudioClip TapOK;
	public bool CraftNumber = false;
	/// <summary>
	/// Static; true means the next sacrifice instantiates a fresh CRAFTRESULT copy instead of
	/// reusing the current clone.
	/// </summary>
	public static bool ToClone = true;
	/// <summary>
	/// Static count of tiles fed into the current craft; from the second one on, the clone is
	/// rerolled rather than copied.
	/// </summary>
	public static int NumSacrifice = 0;
	int Num;
	GameObject Clone;
	/// <summary>
	/// Static count of free storage places: each regular pickup decrements it and each reroll
	/// increments it.
	/// </summary>
	public static int PlaceReste = 20;
	public bool SuperRandomBonus = false;

	// Use this for initialization
	void Start () {
		
		// A loose, non-craft tile draws one random index and takes its text, value, flag and name
		// from the same position, so all three Random arrays need at least as many entries as
		// RandomAffichage.
		if (Captured == 0 && CraftNumber == false) {
			int rand = Random.Range(0, RandomAffichage.Length);
			Value = RandomValues[rand];
			GetComponent<TextMesh>().text = RandomAffichage[rand];
			MultiplyDivide = RandomMultiDivide[rand];
			name = RandomAffichage[rand];
		}

		ChangeOperatorValues();
		
	}
	
	public void ChangeOperatorValues () {
	
		// Only a parent named UpTool, DownTool, LeftTool or RightTool writes to SwipeDetector; any
		// other parent, or none, changes nothing.
		if (transform.parent) {
			if (transform.parent.name == "UpTool") {
				SwipeDetector.UpOperation = Value;
				SwipeDetector.UpMultiply = MultiplyDivide;
			} else if (transform.parent.name == "DownTool") {
				SwipeDetector.DownOperation = Value;
				SwipeDetector.DownMultiply = MultiplyDivide;
			} else if (transform.parent.name == "LeftTool") {
				SwipeDetector.LeftOperation = Value;
				SwipeDetector.LeftMultiply = MultiplyDivide;
			} else if (transform.parent.name == "RightTool") {
				SwipeDetector.RightOperation = Value;
				SwipeDetector.RightMultiply = MultiplyDivide;
			}
		}
		
	}
	
	// Update is called once per frame
	void Update () {
	
		if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android) {
			
			// Only touch 0 is checked, and only on the frame it ends.
			if (Input.touchCount > 0) {
				if (Input.GetTouch(0).phase == TouchPhase.Ended) {
					RaycastHit hit;
						
				    Ray ray = GUICamera.ScreenPointToRay(Input.GetTouch (0).position);
					Ray ray2 = Camera.main.ScreenPointToRay(Input.GetTouch (0).position);
					
				    // A hit through either camera, up to 9000 units away, counts as a tap.
				    if (collider.Raycast(ray, out hit, 9000) || collider.Raycast (ray2, out hit, 9000)) {
				       Behavior();
				    }
				    
				}
			}
		} else {
			
			if (Input.GetButtonDown("Fire1")) {
				RaycastHit hit;
					
			    Ray ray = GUICamera.ScreenPointToRay(Input.mousePosition);
				Ray ray2 = Camera.main.ScreenPointToRay(Input.mousePosition);
				
			    if (collider.Raycast(ray, out hit, 9000) || collider.Raycast (ray2, out hit, 9000)) {
			       Behavior();
			    }
			    
			}
	
		}
		
	}
	
	public void Behavior () {
		i = 0;
		Vector3 NewRot = new Vector3(0,-90,0);
	    switch(Captured) {
	    
	    	case 0 :
	    		
				if (CraftNumber == false) {
					// Each regular pickup uses up a storage place; once the count drops below
					// zero, the tile is destroyed.
					PlaceReste--;
					if (PlaceReste < 0) {
						Destroy(gameObject);
					}
				}
				
				// Tapping a CraftNumber tile starts a new craft: it resets the shared craft state
				// and calls Play on FondCrafting's CraftMode.
				if (CraftNumber) {
					ToClone = true;
					Result = 1000000000;
					CraftNumber = false;
					NumSacrifice = 0;
					CraftMode.Activated = true;
					GameObject Fond = GameObject.Find("FondCrafting");
					Fond.GetComponent<CraftMode>().Play();
				}
				
				ParticleTAP.transform.position = transform.position;
				ParticleTAP.Play();
				SwipeDetectorObject.audio.PlayOneShot(TapOK);
				
				i = 0;
				// Scans 20 slots in order, so Emplacements needs at least 20 entries. It takes the
				// first slot with no child, and setting i to 20 ends the loop after this pass. For
				// example, with slots 0 and 1 full, the tile lands in slot 2.
				while (i < 20) {
					if (Emplacements[i].transform.childCount == 0) {
						
						transform.position = Emplacements[i].transform.position;
						transform.localEulerAngles = NewRot;
						transform.parent = Emplacements[i].transform;
						Captured = 1;
						GetComponent<SphereCollider>().radius = 1.0f;
						i = 20;
						
					}
					
					if (SuperRandomBonus) {
						GameObject Fond = GameObject.Find("FondCrafting");
						Fond.GetComponent<CraftMode>().BonusAnimat.SetBool("BonusReady", false);
						CraftMode.NextBonusOK = true;
						CraftMode.Regenerated = false;
					}
					
					i++;
				}
				
	    		break;
	    
	    	case 1 :
	    		
				if (CraftMode.Activated == true && CraftNumber == false) {
					GameObject CraftResult = GameObject.Find("CRAFTRESULT");
					GameObject Repere = GameObject.Find("Repere");
					NumSacrifice++;
					
					GameObject Arrivé;
					
					// On the first sacrifice of a craft, any earlier CRAFTRESULT(Clone) is renamed
					// OldClone so that Find returns only the new copy. The new copy is created at
					// Repere, under this tile's grandparent.
					if (ToClone == true) {
						
						if (GameObject.Find("CRAFTRESULT(Clone)")) {
							GameObject PreviousClone = GameObject.Find("CRAFTRESULT(Clone)");
							PreviousClone.name = "OldClone";
						} 
						
						Arrivé = Instantiate(CraftResult, Repere.transform.position, Repere.transform.rotation) as GameObject;
						Arrivé.GetComponent<SphereCollider>().enabled = true;
						Arrivé.transform.parent = transform.parent.transform.parent;
						Arrivé.GetComponent<ToolsValue>().MultiplyDivide = MultiplyDivide;
						
						ToClone = false;
					} else {
						Arrivé = GameObject.Find("CRAFTRESULT(Clone)");
					}
					
					Clone = Arrivé;
					 
					// The first sacrifice copies this tile's text, value and flag into the clone;
					// the second and later ones start NextRandomAller instead.
					if (NumSacrifice >= 2) {
						StartCoroutine(NextRandomAller());
					} else {
						Clone.GetComponent<TextMesh>().text = GetComponent<TextMesh>().text;
						Clone.GetComponent<ToolsValue>().Value = Value;
						Clone.GetComponent<ToolsValue>().MultiplyDivide = MultiplyDivide;
						
						if (CraftNumber == false) {
							Destroy(gameObject);
						}
					}
					
					// Sets the clone to Captured 0, so a later tap on it takes the pickup branch.
					Clone.GetComponent<ToolsValue>().Captured = 0;
				}
				
				if (CraftMode.Activated == false) {
					Transform placeto;
					
					// Any DirectionChange other than UpTool, DownTool or LeftTool falls back to
					// RightTool.
					if (ChangeTool.DirectionChange == "UpTool") {
						placeto = GameObject.Find("UpTool").transform;
					} else if (ChangeTool.DirectionChange == "DownTool") {
						placeto = GameObject.Find("DownTool").transform;
					} else if (ChangeTool.DirectionChange == "LeftTool") {
						placeto = GameObject.Find("LeftTool").transform;
					} else {
						placeto = GameObject.Find("RightTool").transform;
					}
					
					// Swaps with each child of the target tool. The old tile takes this tile's
					// slot and becomes Captured 1. This tile moves to the tool, becomes Captured 2
					// with its collider off, and republishes its operator. ChangeCollider turns
					// the old tile's collider back on 0.1 s later.
					foreach (Transform Tool in placeto) {
						
							OldTool = Tool;
							OldTool.transform.position = transform.parent.position;
						
							OldTool.transform.parent = transform.parent;
							
							transform.position = placeto.transform.position;
							transform.parent = placeto.transform;
							
							GetComponent<SphereCollider>().enabled = false;
							ChangeOperatorValues();
							
							Captured = 2;
							OldTool.GetComponent<ToolsValue>().Captured = 1;
										
							StartCoroutine(ChangeCollider());
						
					}
				}
				
	    		break;
	    		
	    }
		
		if (Captured == 2) {
			ChangeOperatorValues();
		}
		
	}
	
	public IEnumerator ChangeCollider () {
		yield return new WaitForSeconds(0.1f);
		OldTool.GetComponent<SphereCollider>().enabled = true;
	}
	
	/// <summary>
	/// Gives back one storage place, then rerolls the clone ten times, playing its sound and
	/// waiting 0.08 s before each pick; this tile's mesh is hidden from the first pick on.
	/// </summary>
	public IEnumerator NextRandomAller () {
		PlaceReste++;
		for (int H = 0; H < 10; H++) {
			Clone.GetComponent<AudioSource>().Play();
			Num = Random.Range(0, Clone.GetComponent<ToolsValue>().RandomAffichage.Length);
			yield return new WaitForSeconds(0.08f);
			gameObject.GetComponent<MeshRenderer>().enabled = false;
			Clone.GetComponent<TextMesh>().text = Clone.GetComponent<ToolsValue>().RandomAffichage[Num];
			Clone.GetComponent<ToolsValue>().Value = Clone.GetComponent<ToolsValue>().RandomValues[Num];
			Clone.GetComponent<ToolsValue>().MultiplyDivide = Clone.GetComponent<ToolsValue>().RandomMultiDivide[Num];
		}
		// Regular tiles are removed once the reroll finishes; a first sacrifice is instead removed
		// at once in Behavior.
		if (CraftNumber == false) {
			Destroy(gameObject);
		}
	}
	
	/// <summary>
	/// Rerolls this tile in three slowing phases: 30 picks at 0.05 s, 15 at 0.1 s and 10 at 0.15 s,
	/// each phase lasting 1.5 s, 4.5 s in all. It stops as soon as CraftMode.NextBonusOK is true.
	/// </summary>
	public IEnumerator RandomBonus () {
		for (int H = 0; H < 30; H++) {
			if (CraftMode.NextBonusOK == false) {
				audio.Play();
				Num = Random.Range(0, RandomAffichage.Length);
				yield return new WaitForSeconds(0.05f);
				GetComponent<TextMesh>().text = RandomAffichage[Num];
				Value = RandomValues[Num];
				MultiplyDivide = RandomMultiDivide[Num];
			} else {
				break;
			}
		}
		for (int H = 0; H < 15; H++) {
			if (CraftMode.NextBonusOK == false) {
				audio.Play();
				Num = Random.Range(0, RandomAffichage.Length);
				yield return new WaitForSeconds(0.1f);
				GetComponent<TextMesh>().text = RandomAffichage[Num];
				Value = RandomValues[Num];
				MultiplyDivide = RandomMultiDivide[Num];
			} else {
				break;
			}
		}
		for (int H = 0; H < 10; H++) {
			if (CraftMode.NextBonusOK == false) {
				audio.Play();
				Num = Random.Range(0, RandomAffichage.Length);
				yield return new WaitForSeconds(0.15f);
				GetComponent<TextMesh>().text = RandomAffichage[Num];
				Value = RandomValues[Num];
				MultiplyDivide = RandomMultiDivide[Num];
			} else {
				break;
			}
		}
	}

}
