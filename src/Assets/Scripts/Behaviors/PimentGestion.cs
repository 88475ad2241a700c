/*
 * Groups the pepper button, its count text and its textures; the static PimentCount is one count
 * shared by every instance.
 */
using UnityEngine;


[System.Serializable]
public class PimentClass
{
	public static int PimentCount;
	public GUITexture PimentButton;
	public GUIText PimentNumber;
	public Texture PimentActions;
	public Texture PimentTime;
	public Texture PimentAlone;
	[HideInInspector]
	public Texture PlayTextNormal;
	[HideInInspector]
	public Rect GUIPimentButton;

}
