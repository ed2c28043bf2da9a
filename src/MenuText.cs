/*
 * Activates only the page whose index matches selectedTextIndex, which MenuTextMexh sets on click,
 * and moves the selector to that text's height.
 */
using UnityEngine;

public class MenuText : MonoBehaviour {
	
	public Transform[] texts;
	public Transform[] pages;
	public static int selectedTextIndex = 0;
	public Transform selector;
	
	void Update () 
	{
		// texts and pages share indexes, so pages needs at least as many entries as texts.
		for (int i = 0; i < texts.Length; i++)
		{
			if (i == selectedTextIndex)
			{
				selector.transform.position = new Vector3 (selector.transform.position.x, texts[i].transform.position.y, selector.transform.position.z);
				pages[i].gameObject.SetActive(true);
			}
			else
			{
				pages[i].gameObject.SetActive(false);
			}
		}
	}
}
