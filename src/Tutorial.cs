/*
 * Walks the player through a three-phase tap tutorial: tap right, then tap left, then tap both
 * sides. Start finds and places the hint objects, hides them and deactivates this object. show
 * reactivates it and starts phase 1 after a short tween. Other scripts then call each hidePhaseN
 * and showPhaseN in turn and read getCurrentPhaseID to see the current phase; phase 4 means all
 * three phases are done.
 */
using UnityEngine;

public class Tutorial : MonoBehaviour {
	
	private GameObject tapAnimationRight;
	private GameObject tapAnimationLeft;
	private GameObject text1Right;
	private GameObject text1Left;
	private GameObject text2;
	
	private int phaseID;

	// Use this for initialization
	void Start () {
		tapAnimationRight = GameObject.Find(name + "/tapAnimationRight");
		tapAnimationLeft = GameObject.Find(name + "/tapAnimationLeft");
		text1Right = GameObject.Find(name + "/instr_text1_right");
		text1Left = GameObject.Find(name + "/instr_text1_left");
		text2 = GameObject.Find(name + "/instr_text2");
		
		// Hints are placed relative to the screen edges, with offsets multiplied by
		// GlobalData.scaleRatio.
		tapAnimationRight.transform.ScreenPlacement(ScreenPosition.Right, new Vector2(170.0f * GlobalData.scaleRatio.x, 0));
		tapAnimationLeft.transform.ScreenPlacement(ScreenPosition.Left, new Vector2(170.0f * GlobalData.scaleRatio.x, 0));
		text1Right.transform.ScreenPlacement(ScreenPosition.UpperRight, new Vector2(250.0f * GlobalData.scaleRatio.x, 200.0f * GlobalData.scaleRatio.y));
		text1Left.transform.ScreenPlacement(ScreenPosition.UpperLeft, new Vector2(250.0f * GlobalData.scaleRatio.x, 200.0f * GlobalData.scaleRatio.y));
		
		tapAnimationRight.SetActive(false);
		tapAnimationLeft.SetActive(false);
		text1Right.SetActive(false);
		text1Left.SetActive(false);
		text2.SetActive(false);
		
		// Deactivating itself last keeps the tutorial invisible until show is called.
		gameObject.SetActive(false);
	}
	
	public int getCurrentPhaseID(){
		return phaseID;
	}
	
	public void show(){
		gameObject.SetActive(true);
		
		// The tween is given no destination, only a 0.5-second time, and its onComplete calls
		// showPhase1 on this object.
		iTween.MoveTo(gameObject, iTween.Hash("time",0.5f, "easeType","linear", "onComplete","showPhase1", "onCompleteTarget",gameObject));		
	}
	
	public void initTutorial(){
		phaseID = 0;
	}
	
	public void showPhase1(){
		
		// The guard makes repeated calls harmless: once this phase is current, the text is not
		// shown or animated again.
		if(phaseID == 1){
			return;
		}
		
		phaseID = 1;
		
		tapAnimationRight.SetActive(true);
		text1Right.SetActive(true);
		
		iTween.FadeFrom(text1Right, iTween.Hash("alpha", 0.0, "easeType","linear","time", 0.5));
		iTween.ScaleFrom(text1Right, iTween.Hash("x", 0.5, "y", 0.5, "easeType","easeOutQuad","time", 0.5));
	}
	
	public void hidePhase1(){
		// Stopping the text's running tween first keeps an unfinished fade-in from overlapping the
		// 0.25-second fade-out.
		iTween.Stop(text1Right);

		MasterAudio.PlaySound("bling");

		tapAnimationRight.SetActive(false);
	
		// The text fades to alpha 0 while growing to 1.3 scale but stays active; only the tap
		// animation is turned off.
		iTween.FadeTo(text1Right, iTween.Hash("alpha", 0.0, "easeType","linear","time", 0.25));
		iTween.ScaleTo(text1Right, iTween.Hash("x", 1.3f, "y", 1.3f, "easeType","easeInQuad","time", 0.25));
	}
	
	public void showPhase2(){
		if(phaseID == 2){
			return;
		}
		
		phaseID = 2;
		
		tapAnimationLeft.SetActive(true);
		text1Left.SetActive(true);
		
		// When hidePhase1 runs just before this, the 0.5-second delay lets its 0.25-second
		// fade-out finish before this text appears.
		iTween.FadeFrom(text1Left, iTween.Hash("alpha", 0.0, "easeType","linear","time", 0.5, "delay",0.5f));
		iTween.ScaleFrom(text1Left, iTween.Hash("x", 0.5, "y", 0.5, "easeType","easeOutQuad","time", 0.5, "delay",0.5f));
	}
	
	public void hidePhase2(){
		iTween.Stop(text1Left);
		
		MasterAudio.PlaySound("bling");

		tapAnimationLeft.SetActive(false);
	
		iTween.FadeTo(text1Left, iTween.Hash("alpha", 0.0, "easeType","linear","time", 0.25));
		iTween.ScaleTo(text1Left, iTween.Hash("x", 1.3f, "y", 1.3f, "easeType","easeInQuad","time", 0.25));
	}
	
	public void showPhase3(){
		if(phaseID == 3){
			return;
		}
		
		phaseID = 3;
		
		tapAnimationLeft.SetActive(true);
		tapAnimationRight.SetActive(true);
		text2.SetActive(true);
		
		iTween.FadeFrom(text2, iTween.Hash("alpha", 0.0, "easeType","linear","time", 0.5, "delay",0.5f));
		iTween.ScaleFrom(text2, iTween.Hash("x", 0.5, "y", 0.5, "easeType","easeOutQuad","time", 0.5, "delay",0.5f));
	}
	
	public void hidePhase3(){
		MasterAudio.PlaySound("bling");

		// Phase 4 marks the tutorial as finished; initTutorial resets it to 0.
		phaseID = 4;
		
		iTween.Stop(text2);
		tapAnimationLeft.SetActive(false);
		tapAnimationRight.SetActive(false);
	
		iTween.FadeTo(text2, iTween.Hash("alpha", 0.0, "easeType","linear","time", 0.25));
		iTween.ScaleTo(text2, iTween.Hash("x", 1.3f, "y", 1.3f, "easeType","easeInQuad","time", 0.25));
	}
	
}
