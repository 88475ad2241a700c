using UnityEngine;

public class CraftMode : MonoBehaviour {

	public static bool Activated = false;
	public static bool NextBonusOK = false;
	public static bool Regenerated = false;
	public static bool CheckMe = false;
	public Animator BonusAnimat;

	public void Play () {
		animation.Play();
	}

}
