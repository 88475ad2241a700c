/*
 * Holds a pattern's arrow objects, their swipe directions and a static counter.
 */
using UnityEngine;

public class PatternFleches : MonoBehaviour {

	public GameObject[] Fleches;
	public SwipeDetector.SwipeDirection[] DirectionFleches;
	public static int AcualFlecheNum = 0;

}
