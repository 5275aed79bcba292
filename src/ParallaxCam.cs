/*
 * Holds only a public float delay and defines no behaviour.
 */
using UnityEngine;

public class ParallaxCam : MonoBehaviour {
	public float delay;
}
