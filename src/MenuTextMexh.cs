/*
 * Clicking this object makes its index MenuText's active page.
 */
using UnityEngine;

public class MenuTextMexh : MonoBehaviour {
	public int index;
	void OnMouseDown()
	{
		MenuText.selectedTextIndex = index;
	}
}
