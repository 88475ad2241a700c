/*
 * Sizes a corner pepper button from the screen size and places the count text beside it. It then
 * shows the pepper balance, which is read from the Soomla store on Android and iPhone.
 */
using UnityEngine;

public class menupimentsCount : MonoBehaviour {

	[HideInInspector]
	public Texture PlayTextNormal;
	[HideInInspector]
	public Rect GUIPimentButton;
	[HideInInspector]
	public Rect GUIPimentNumber;
	
	public GUITexture PimentButton;
	public Texture PimentAlone;
	public GUIText PimentNumber;

	// Use this for initialization
	void Start () {
	
		PlayTextNormal = PimentButton.texture;
		
		GUIPimentButton = PimentButton.pixelInset;
		// The side length is (width + height) / 18 in integer division; 1280 by 720 gives 2000 /
		// 18 = 111.
		GUIPimentButton.width = (Screen.width + Screen.height) / 18;
        GUIPimentButton.height = GUIPimentButton.width;
		GUIPimentButton.x = -GUIPimentButton.width;
		GUIPimentButton.y = -GUIPimentButton.height;
		
		float x = GUIPimentButton.x;
		// The text shares the button's x and sits 30 pixels below a scaled y; for a side of 111, y
		// is -111 / 1.7 - 30 ≈ -95.3.
		float y = GUIPimentButton.y / 1.7f - 30;
		
		PimentNumber.pixelOffset = new Vector2(x, y);
		
		PimentButton.pixelInset = GUIPimentButton;
        
        if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android) {
			PimentClass.PimentCount = Soomla.StoreInventory.GetItemBalance("currency_peppers");
		}
		
		gameObject.guiText.text = "x" + PimentClass.PimentCount;
		        
	}

}
