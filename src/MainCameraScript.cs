/*
 * Holds camera settings; HandControl reads returnInit to decide whether to rotate the camera.
 */
using UnityEngine;

public class MainCameraScript : MonoBehaviour {
	public float counter;
	public float sensitivity = 10;
	public bool returnInit = true;
	
	void Update () {
		
	}
}
