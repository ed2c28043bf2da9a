/*
 * Holds two static ints shared program-wide, including the selected option's ID.
 */
using UnityEngine;

public class Customization : MonoBehaviour {
	public static int staticCurrent;
	public static int selectedOptionID;
}
