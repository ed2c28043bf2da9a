/*
 * Carries the palette's current colour index as one public int.
 */
using UnityEngine;

public class ColorParent : MonoBehaviour {
	public int currentColorIndex;
}
