/*
 * Copies the inspector value into the MeshRenderer's sortingOrder once, at Start.
 */
using UnityEngine;

public class MeshSorting : MonoBehaviour {
	
	public int sortingOrder = 0;
	
	void Start() {
		gameObject.GetComponent<MeshRenderer>().sortingOrder = sortingOrder;
	}
}
