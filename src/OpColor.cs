/*
 * Shows its color fully opaque on the first child's sprite, and on click sets the parent
 * ColorParent's current index to its own.
 */
using UnityEngine;

public class OpColor : MonoBehaviour {
public Color color;
	public int index;
	void Update () {
		transform.GetChild(0).GetComponent<SpriteRenderer>().color = new Color(color.r, color.g, color.b, 1); 
	}
	
	void OnMouseDown()
	{
	transform.parent.GetComponent<ColorParent>().currentColorIndex = index;
	}
}
