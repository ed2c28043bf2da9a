/*
 * Holding R reloads the scene at build index 0.
 */
using UnityEngine;

public class returnMenu : MonoBehaviour {
	
	void Update () 
	{
		if (Input.GetKey(KeyCode.R))
		{
			Application.LoadLevel (0);
		}
	}
}
