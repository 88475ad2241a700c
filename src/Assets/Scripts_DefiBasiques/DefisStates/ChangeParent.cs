/*
 * Reparents this object to Parents[NbParent], keeping its world position.
 */
using UnityEngine;

public class ChangeParent : MonoBehaviour {

	public GameObject [] Parents;
	// Use this for initialization
	void Start () {
	
	}
	
	public void _ChangeParent(int NbParent){
		
		gameObject.transform.parent = Parents[NbParent].transform;
		
	}
	
}
