/*
 * Copies sortingOrder onto the mesh renderer every frame, including in the editor.
 */
using UnityEngine;

[ExecuteInEditMode]
public class TextMeshSort : MonoBehaviour {
public int sortingOrder;
	void Update () 
	{
		GetComponent<MeshRenderer>().sortingOrder = sortingOrder;
	}
}
