/*
 * Hides both tutorial panels at Start; Active and Desactive show or hide whatever object they are
 * given.
 */
using UnityEngine;

public class tutorial : MonoBehaviour {

	public GameObject Tut1;
	public GameObject Tut2;

	// Use this for initialization
	void Start () {
		Tut1.SetActive(false);
		Tut2.SetActive(false);
	}
	
	public void Desactive(GameObject tuto) {
		tuto.SetActive(false);
	}
	
	public void Active(GameObject tuto) {
		tuto.SetActive(true);
	}
	
}
