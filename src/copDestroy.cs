/*
 * Schedules its object's destruction after 4 seconds; the integer Random.Range(1,2) always returns
 * 1.
 */
using UnityEngine;

public class copDestroy : MonoBehaviour {
	void Start () 
	{
	
	}
	
	void Update () 
	{
	Destroy (gameObject, 3 + Random.Range (1,2));
	}
}
