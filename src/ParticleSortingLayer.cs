/*
 * Puts this object's particle renderer on the "Particles" sorting layer at order 100 when the
 * scene starts.
 */
using UnityEngine;

public class ParticleSortingLayer : MonoBehaviour
{
	// Use this for initialization
	void Start()
	{
		gameObject.GetComponent<ParticleSystem>().renderer.sortingLayerName = "Particles"; 
		gameObject.GetComponent<ParticleSystem>().renderer.sortingOrder= 100; 
	}
}
