/*
 * Selects a direction tool when its collider is tapped or clicked. Behavior stores this object's
 * name in the static DirectionChange, moves the tool grid open or closed, and nudges the direction
 * HUD from its starting position toward the chosen direction. On touch platforms a tap counts only
 * if it begins and ends on the collider without drifting beyond the comfort zone.
 */
using UnityEngine;

public class ChangeTool : MonoBehaviour {

	public static string DirectionChange;
	public GameObject DirectionHUD;
	public bool CloseButton;
	public GameObject GrilleTools;
	public Camera CamUsing;
	
	/// <summary>
	/// Maximum drift in pixels on either axis before a touch stops counting as a tap; a 40-pixel
	/// move from the start exceeds 30.
	/// </summary>
	private float ConfortZone= 30;
	private Vector3 StartDirectHUDPos;
	private Vector3 StartPos;
	/// <summary>
	/// True when the current touch began off the collider or drifted too far. It starts true, so an
	/// Ended phase without a Began on the collider is ignored.
	/// </summary>
	private bool OutsideTouch =true;
	
	// Use this for initialization
	void Start () {
		StartDirectHUDPos = DirectionHUD.transform.localPosition;
		
	}
	
	// Update is called once per frame
	void Update () {
		
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.MetroPlayerARM)
		{
			if (Input.touchCount > 0){
				
				Touch touch = Input.touches[0];
				
				if(Input.GetTouch(0).phase == TouchPhase.Began){
					RaycastHit hit;
					Ray ray = CamUsing.ScreenPointToRay(Input.GetTouch(0).position);
					if(collider.Raycast(ray,out hit,9000)){
						OutsideTouch=false;
						StartPos=touch.position;
					}
					else{ 
						OutsideTouch=true;}
				}
				
				if(Input.GetTouch(0).phase == TouchPhase.Moved){
					RaycastHit hit;
					Ray ray = CamUsing.ScreenPointToRay(Input.GetTouch(0).position);
					// Drift is only checked while the finger is still over the collider.
					if(collider.Raycast(ray,out hit,9000)){
						if(Mathf.Abs(touch.position.x-StartPos.x) > ConfortZone || Mathf.Abs(touch.position.y-StartPos.y) > ConfortZone ){
							OutsideTouch=true;
						}
					}
				}
				
					if (Input.GetTouch(0).phase == TouchPhase.Ended && OutsideTouch==false)
					{
						RaycastHit hit;
						Ray ray = CamUsing.ScreenPointToRay(Input.GetTouch(0).position);
						if(collider.Raycast(ray,out hit,9000))
						{
							Behavior();
						}
					}
				}
		}
			else 
			{
				if(Input.GetButtonDown("Fire1"))
				{
					RaycastHit hit;
					Ray ray = CamUsing.ScreenPointToRay(Input.mousePosition);
				if(collider.Raycast(ray,out hit,9000))
			    	{
						Behavior();
					}
				}
			}
	}
		
	
	public void Behavior(){
		
		DirectionChange=this.name;
		// Close buttons lift the grid 10 units up; other buttons return it to its parent's origin.
		Vector3 CloseStates = new Vector3(0,10,0);
		Vector3 OpenStates = new Vector3(0,0,0);
		
		if(CloseButton){GrilleTools.transform.localPosition =CloseStates;}
			
				else {GrilleTools.transform.localPosition =OpenStates; }
		
		
		
		Vector3 DirecHUDPos = StartDirectHUDPos;
		
		if (DirectionChange=="DownTool"){
		DirecHUDPos=StartDirectHUDPos+new Vector3(0,-0.01f,0);
		DirectionHUD.transform.localPosition=DirecHUDPos;
		}
		else if (DirectionChange=="UpTool"){
		DirecHUDPos=StartDirectHUDPos+new Vector3(0,0.01f,0);
		DirectionHUD.transform.localPosition=DirecHUDPos;		
		}
		else if (DirectionChange=="LeftTool"){
		DirecHUDPos=StartDirectHUDPos+new Vector3(0f,0f,-0.01f);
		DirectionHUD.transform.localPosition=DirecHUDPos;		
		}
		else if (DirectionChange=="RightTool"){
		DirecHUDPos=StartDirectHUDPos+new Vector3(0f,0f,0.01f);
		DirectionHUD.transform.localPosition=DirecHUDPos;		
		}
		else if (DirectionChange=="Close"){
		DirecHUDPos=StartDirectHUDPos;
		DirectionHUD.transform.localPosition=DirecHUDPos;		
		}

	}
}
