/*
 * Grows a branch from zero scale to its authored width over two seconds, then each frame pins its
 * x to the tree stem's edge.
 */
using UnityEngine;

public class Branch : MonoBehaviour {
	
	private Tree tree;
	// Use this for initialization
	void Start () {
		tree = GameObject.Find("Tree").GetComponent<Tree> ();
		float destinationX = gameObject.transform.localScale.x;
		gameObject.transform.localScale = new Vector3(0,0, gameObject.transform.localScale.z);
		iTweenExtensions.ScaleTo(gameObject, new Vector3(destinationX, 1, gameObject.transform.localScale.z), 2, 0, EaseType.easeOutQuad);
	}
	
	// Update is called once per frame
	void Update () {
		// x is half the stem scale times the branch's current x scale, so it starts at 0 and a
		// negative authored scale puts the branch on the other side.
		gameObject.transform.position = new Vector3(tree.getStemXScale()/2 * gameObject.transform.localScale.x, transform.position.y, transform.position.z);
	}
}
