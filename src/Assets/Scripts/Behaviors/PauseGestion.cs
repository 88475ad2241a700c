/*
 * Serializable bundle of pause UI references and pause state flags, with no behavior of its own.
 */
using UnityEngine;


[System.Serializable]
public class PauseClass
{
	public GUITexture PauseButton;
	public Texture PlayText;
	public GameObject PauseInterface;
	[HideInInspector]
	public bool PauseON  = false;
	[HideInInspector]
	public Rect GUIPauseButton;
	[HideInInspector]
	public Texture PlayTextNormal;
	[HideInInspector]
	public bool WasInGame = false;

}
