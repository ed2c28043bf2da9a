/*
 * Shows its sprite only while Customization.staticCurrent equals currentPage. While visible, it
 * tracks hover in currentState (1 over, 0 away) and writes its ID to
 * Customization.selectedOptionID on click.
 */
using UnityEngine;

public class customizeOptions : MonoBehaviour {
	
	public int currentState;
	public int ID;
	public int currentPage = 10;
	
	void OnMouseOver()
	{
		// Mouse events are ignored while the sprite is hidden, so options on other pages are
		// neither highlighted nor selected.
		if (GetComponent<SpriteRenderer>().enabled == true)
		{
			currentState = 1;
		}
	}
	void OnMouseExit()
	{
		if (GetComponent<SpriteRenderer>().enabled == true)
		{
			currentState = 0;
		}
	}
	void OnMouseDown()
	{
		if (GetComponent<SpriteRenderer>().enabled == true)
		{
			Customization.selectedOptionID = ID;
		}
	}
	
	void Update()
	{
		if (Customization.staticCurrent == currentPage)
		{
			GetComponent<SpriteRenderer>().enabled = true;
		}
		else
		{
			GetComponent<SpriteRenderer>().enabled = false;
		}
	}
}
