/*
 * Declares one static flag, DragOn, which starts false, and no behaviour.
 */
using UnityEngine;

public class MenuSceneTouch : MonoBehaviour {

	public static bool DragOn = false;

}
