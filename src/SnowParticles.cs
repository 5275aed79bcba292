/*
 * Drives snow and wind while the shaolin object is inside the height band between startPoint and
 * endPoint. Three emitters show the wind state: top for calm, left and right for wind. Each frame
 * the current force goes to the Shaolin component's addConstantForce. Higher positions in the band
 * raise the difficulty, which sets the wind strength and how long each state lasts before
 * changeWindForce picks the next state at random.
 */
using UnityEngine;

public class SnowParticles : MonoBehaviour {
	public GameObject startPoint, endPoint, shaolinGO;
	ParticleSystem particleSystemFromTop, particleSystemFromLeft, particleSystemFromRight;
	private bool isPlaying;
	
	//TO CALCULATE REAL WIND FORCE ENDURED BY SHAOLIN
	Shaolin shaolin;
	/// <summary>
	/// force is what Update applies each frame. windForce follows the current height but is copied
	/// into force only when the wind state changes.
	/// </summary>
	float windChangeCounter, windForce, force;
	/// <summary>
	/// 0 is calm with snow from the top, 1 is wind from the left with negative force, and 2 is wind
	/// from the right with positive force.
	/// </summary>
	int windDirection;
	int difficultyLevel;
	void Awake( )
	{
		windDirection = 0;
		difficultyLevel = 1;
		isPlaying = false;
		particleSystemFromTop = GameObject.Find("snowParticleSystemNormal").GetComponent<ParticleSystem>();
		particleSystemFromLeft = GameObject.Find("snowParticleSystemLeft").GetComponent<ParticleSystem>();
		particleSystemFromRight = GameObject.Find("snowParticleSystemRight").GetComponent<ParticleSystem>();
		shaolin = shaolinGO.GetComponent<Shaolin>();
	}
	public void reset(){
		particleSystemFromTop.Stop();
		particleSystemFromLeft.Stop();
		particleSystemFromRight.Stop();
		
		particleSystemFromTop.Clear();
		particleSystemFromLeft.Clear();
		particleSystemFromRight.Clear();
		
		particleSystemFromLeft.enableEmission = false;
		particleSystemFromRight.enableEmission = false;
		particleSystemFromTop.enableEmission = false;
		isPlaying = false;
	}
	void changeWindForce()
	{
		//Current wind remains for counter time.
		switch(difficultyLevel){
		case 1: 
			windChangeCounter = 5; //INCREASE FOR EASY
			break;
		case 2: 
			windChangeCounter = 3;
			break;
		case 3: 
			windChangeCounter = 1;
			break;
		}
		if(this.windDirection==0)
		{
			if(UnityEngine.Random.Range(0,2)==0)
			{
				setWindDirection(1);
				force = -windForce;
			}
			else
			{
				setWindDirection(2);
				force = windForce;
			}
		}
		else if(this.windDirection==1)
		{
			// Leaving direction 1 calls addConstantForce once with the opposite sign of the force
			// that state applied; direction 2 does the same below.
			shaolin.addConstantForce(windForce);
			if(UnityEngine.Random.Range(0,2)==0)
			{
				setWindDirection(0);
				force = 0;
			}
			else
			{
				setWindDirection(2);
				force = windForce;
			}
		}
		else if(this.windDirection==2)
		{
			shaolin.addConstantForce(-windForce);
			if(UnityEngine.Random.Range(0,2)==0)
			{
				setWindDirection(0);
				force =0;
			}
			else
			{
				setWindDirection(1);
				force =  -windForce;
			}
		}
	}
	void setWindDirection(int dirId)
	{
		particleSystemFromTop.enableEmission = false;
		particleSystemFromLeft.enableEmission = false;
		particleSystemFromRight.enableEmission = false;
		windDirection = dirId;
		switch (dirId)
		{
		case 0:
			particleSystemFromTop.enableEmission = true;
			break;
		case 1:
			particleSystemFromLeft.enableEmission = true;
			break;
		case 2:
			particleSystemFromRight.enableEmission = true;
			break;
		}
	}
	void Update () {
		if(shaolinGO.transform.position.y>=startPoint.transform.position.y
		   && shaolinGO.transform.position.y<endPoint.transform.position.y)
		{
			//CHANGE FORCE
			shaolin.addConstantForce(force);
			//CHANGE WIND FORCE
			if (shaolinGO.transform.position.y < startPoint.transform.position.y+(endPoint.transform.position.y - startPoint.transform.position.y)/4) {
				// Below a quarter of the band's span is level 1 and below two thirds is level 2;
				// with startPoint at 0 and endPoint at 60, that is under 15, then 15 to 40, then
				// 40 to 60.
				difficultyLevel = 1;
				windForce = 4;
			}
			else if (shaolinGO.transform.position.y < startPoint.transform.position.y+(endPoint.transform.position.y - startPoint.transform.position.y)/1.5) {
				difficultyLevel = 2;
				windForce = 5;
			}
			else {
				difficultyLevel = 3;
				windForce = 6;
			}

			// On entry the systems start if needed, calm is forced, and the first random change
			// comes after 2 seconds.
			if(!isPlaying){
				if(particleSystemFromTop.isStopped){
					particleSystemFromTop.Play();	
					particleSystemFromLeft.Play();
					particleSystemFromRight.Play();
					particleSystemFromLeft.enableEmission = false;
					particleSystemFromRight.enableEmission = false;
				}
				isPlaying = true;
				particleSystemFromTop.enableEmission = true;
				windChangeCounter =2.0f;
				force=0.0f;
				windDirection = 0;
			}
		}
		else if(isPlaying){
			isPlaying = false;
			particleSystemFromTop.enableEmission = false;
			particleSystemFromLeft.enableEmission = false;
			particleSystemFromRight.enableEmission = false;
			force=0.0f;
		}
		// The wind timer runs only inside the band and while the Shaolin component does not report
		// defeat.
		if(!shaolin.isDefeted()&&isPlaying)
		{
			windChangeCounter-=Time.deltaTime;
			if(windChangeCounter <= 0.0f)
			{
				changeWindForce();
			}
		}
	}
}
