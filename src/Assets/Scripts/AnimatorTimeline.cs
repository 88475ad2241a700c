/*
 * Static Pause and Resume set the speed of the Animator that was captured in Awake.
 */
using UnityEngine;

public class AnimatorTimeline : MonoBehaviour {

	static Animator Timeline;

	void Awake () {
		Timeline = GetComponent<Animator>();
	}

	public static void Pause () {
		Timeline.speed = 0;
	}

	public static void Resume () {
		Timeline.speed = 1;
	}

}
