/*
 * Declares two static fields and no behaviour of its own.
 */
using UnityEngine;

public class BonusMalus : MonoBehaviour {

	public static TextMesh ObjectiveText;
	public static int ActionsBeforeBonus;

}
