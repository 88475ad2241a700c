/*
 * Serializable container for a camera and a TextMesh, editable from the Inspector.
 */
using UnityEngine;

using JsonFx.Json;




[System.Serializable]
public class GameOverClass
{
	
	public Camera TreeDGUICamera4;
	public TextMesh Stats;
	
}
