/*
 * Each physics step writes the static pencil count and the point total, truncated to an integer,
 * into their text meshes.
 */
using UnityEngine;

public class PointControl : MonoBehaviour {
	
	
	public Transform pencilGUI;
	public static uint pencilCounter;
	public static float pointCounter;
	public Transform pointGUI;
	void FixedUpdate () 
	{
		pencilGUI.GetComponent<TextMesh>().text = "" + pencilCounter;
		pointGUI.GetComponent<TextMesh>().text = "" + (int)pointCounter;
	}
}
