/*
 * Groups the second puzzle's interface, objectives, camera, time bar and per-objective arrays as
 * one inspector-editable set.
 */
using UnityEngine;


[System.Serializable]
public class Game2Class
{
	public GameObject Interface2;
	public GameObject[] ObjectifGame2;
	public Camera TreeDGUICamera2;
	public GameObject TimeBar;
	[HideInInspector]
	public Vector3 BarreScale;
	public GameObject[] ParrticleWinPlace;
	public bool[] MemoryGame;
	public int[] TempsReponse;

}
