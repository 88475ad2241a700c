using UnityEngine;

public class GoToScene : MonoBehaviour {

	public Material LockedMat;

}
