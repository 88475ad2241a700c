/*
 * Start clears Activated and NextBonusOK. Each frame, once Activated is set and
 * ToolsValue.NumSacrifice reaches 2, it clears Activated and turns off CraftNumber on
 * CRAFTRESULT(Clone).
 */
using UnityEngine;

public class CraftMode : MonoBehaviour {

	public static bool Activated = false;
	public static bool NextBonusOK = false;
	public static bool Regenerated = false;
	public static bool CheckMe = false;
	public Animator BonusAnimat;

	void Start () {
		Activated = false;
		NextBonusOK = false;
	}

	void Update () {
		if (Activated && ToolsValue.NumSacrifice >= 2) {
			Activated = false;
			GameObject.Find("CRAFTRESULT(Clone)").GetComponent<ToolsValue>().CraftNumber = false;
		}
	}

	public void Play () {
		animation.Play();
	}

}
