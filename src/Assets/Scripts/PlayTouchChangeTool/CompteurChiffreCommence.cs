using UnityEngine;

/// <summary>
/// Holds only a value set in the inspector, with no behaviour.
/// </summary>
public class CompteurChiffreCommence : MonoBehaviour {

	public float ChiffreDebutCube=1;
	// Use this for initialization
	void Start () {
	
	}
	
}
