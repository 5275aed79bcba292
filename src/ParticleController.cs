/*
 * Turns a particle system's emission on while the shaolin object's height is at or above
 * startPoint and below endPoint, and off outside that band. reset stops and clears the system.
 */
using UnityEngine;

public class ParticleController : MonoBehaviour {
	public GameObject startPoint, endPoint, shaolin;
	private ParticleSystem particleSystem;
	private bool isPlaying;
	
	void Awake( )
	{
		isPlaying = false;
		particleSystem=gameObject.GetComponent<ParticleSystem>();
	}
	public void reset(){
		particleSystem.Stop();
		particleSystem.Clear();
		particleSystem.enableEmission = false;
		isPlaying = false;
	}
	void Update () {
		if(shaolin.transform.position.y>=startPoint.transform.position.y
		   && shaolin.transform.position.y<endPoint.transform.position.y)
		{
			// isPlaying makes the switch happen once per entry into the band, and Play runs only
			// if the system had stopped.
			if(!isPlaying){
				if(particleSystem.isStopped){
					particleSystem.Play();
				}
				isPlaying = true;
				particleSystem.enableEmission = true;
			}
		}
		else if(isPlaying){
			isPlaying = false;
			particleSystem.enableEmission = false;
		}
	}
}
