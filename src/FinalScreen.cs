/*
 * Shows the end-of-run artwork for one of eight stages over a shared background, with all the
 * sprites placed as children of this object. init must be called before any other method: it looks
 * up each sprite by a path below this object's name and then hides them all. show makes one
 * stage's sprites and the background opaque and fades them in. pause and resume freeze and
 * continue those fades, and hide makes every sprite transparent again.
 */
using UnityEngine;

public class FinalScreen : MonoBehaviour {
	
	/// <summary>
	/// Stage sprite groups: stages 1 and 8 use one sprite each, stage 4 uses three, and the other
	/// stages use two each.
	/// </summary>
	private GameObject stage1Final;
	private GameObject stage2Final_part1;
	private GameObject stage2Final_part2;
	
	private GameObject stage3Final_part1;
	private GameObject stage3Final_part2;
	
	private GameObject stage4Final_part1;
	private GameObject stage4Final_part2;
	private GameObject stage4Final_part3;
	
	private GameObject stage5Final_part1;
	private GameObject stage5Final_part2;
	
	private GameObject stage6Final_part1;
	private GameObject stage6Final_part2;
	
	private GameObject stage7Final_part1;
	private GameObject stage7Final_part2;
	
	private GameObject stage8Final_part1;

	
	private GameObject bgr;
	
	/// <summary>
	/// Both colors are white, so the sprite art keeps its own colors and only the alpha differs.
	/// </summary>
	private Color invisible;
	private Color visible;
	
	
	
	// Use this for initialization
	void Start () {}
	
	/// <summary>
	/// Start is empty, so these lookups happen only when another script calls init; until then
	/// every field is null and show, pause, resume and hide would throw.
	/// </summary>
	public void init () {
		invisible = new Color(1,1,1,0);
		visible = new Color(1, 1, 1, 1);
		
		// Paths are relative to this object's name, so an object named "Final" finds
		// "Final/finish_cliff"; a renamed or missing child leaves the field null, and later
		// GetComponent calls on it throw.
		stage1Final = GameObject.Find(name + "/finish_cliff");
		stage2Final_part1 = GameObject.Find(name + "/finish_dojo_part1");
		stage2Final_part2 = GameObject.Find(name + "/finish_dojo_part2");
		
		stage3Final_part1 = GameObject.Find(name + "/finish_volcano_part1");
		stage3Final_part2 = GameObject.Find(name + "/finish_volcano_part2");
		
		stage4Final_part1 = GameObject.Find(name + "/finish_sumo_part1");
		stage4Final_part2 = GameObject.Find(name + "/finish_sumo_part2");
		stage4Final_part3 = GameObject.Find(name + "/finish_sumo_part3");
		
		stage5Final_part1 = GameObject.Find(name + "/finish_pond_part1");
		stage5Final_part2 = GameObject.Find(name + "/finish_pond_part2");
		
		stage6Final_part1 = GameObject.Find(name + "/finish_mountain_part1");
		stage6Final_part2 = GameObject.Find(name + "/finish_mountain_part2");
		
		stage7Final_part1 = GameObject.Find(name + "/finish_train_part1");
		stage7Final_part2 = GameObject.Find(name + "/finish_train_part2");
		
		stage8Final_part1 = GameObject.Find(name + "/finish_liberty");
		
		bgr = GameObject.Find(name + "/finish_bgr");
		
		// Starting hidden means nothing is seen until show is called for a stage.
		hide();
	}
	
	/// <summary>
	/// Ids 1 to 8 pick a stage; any other id matches no case, so only the background appears.
	/// </summary>
	public void show(int id){
		switch(id){
			case 1:{
				// The color must be made opaque before FadeFrom, which tweens from alpha 0 back to
				// the sprite's current alpha; if the sprite were left transparent, the fade would
				// end at 0 and the sprite would stay invisible.
				stage1Final.GetComponent<SpriteRenderer>().color = visible;
				iTween.FadeFrom(stage1Final, iTween.Hash("alpha", 0.0, "easeType","linear","time", 0.5));
				
				break;
			}
			case 2:{
				stage2Final_part1.GetComponent<SpriteRenderer>().color = visible;
				stage2Final_part2.GetComponent<SpriteRenderer>().color = visible;
				
				iTween.FadeFrom(stage2Final_part1, iTween.Hash("alpha", 0.0, "easeType","linear","time", 0.5));
				iTween.FadeFrom(stage2Final_part2, iTween.Hash("alpha", 0.0, "easeType","linear","time", 0.5));
				
				break;
			}
			case 3:{
				stage3Final_part1.GetComponent<SpriteRenderer>().color = visible;
				stage3Final_part2.GetComponent<SpriteRenderer>().color = visible;
				
				iTween.FadeFrom(stage3Final_part1, iTween.Hash("alpha", 0.0, "easeType","linear","time", 0.5));
				iTween.FadeFrom(stage3Final_part2, iTween.Hash("alpha", 0.0, "easeType","linear","time", 0.5));
				
				break;
			}
			case 4:{
				stage4Final_part1.GetComponent<SpriteRenderer>().color = visible;
				stage4Final_part2.GetComponent<SpriteRenderer>().color = visible;
				stage4Final_part3.GetComponent<SpriteRenderer>().color = visible;
				
				iTween.FadeFrom(stage4Final_part1, iTween.Hash("alpha", 0.0, "easeType","linear","time", 0.5));
				iTween.FadeFrom(stage4Final_part2, iTween.Hash("alpha", 0.0, "easeType","linear","time", 0.5));
				iTween.FadeFrom(stage4Final_part3, iTween.Hash("alpha", 0.0, "easeType","linear","time", 0.5));
				
				
				break;
			}
			case 5:{
				stage5Final_part1.GetComponent<SpriteRenderer>().color = visible;
				stage5Final_part2.GetComponent<SpriteRenderer>().color = visible;
				
				iTween.FadeFrom(stage5Final_part1, iTween.Hash("alpha", 0.0, "easeType","linear","time", 0.5));
				iTween.FadeFrom(stage5Final_part2, iTween.Hash("alpha", 0.0, "easeType","linear","time", 0.5));
				break;
			}
			case 6:{
				stage6Final_part1.GetComponent<SpriteRenderer>().color = visible;
				stage6Final_part2.GetComponent<SpriteRenderer>().color = visible;
				
				iTween.FadeFrom(stage6Final_part1, iTween.Hash("alpha", 0.0, "easeType","linear","time", 0.5));
				iTween.FadeFrom(stage6Final_part2, iTween.Hash("alpha", 0.0, "easeType","linear","time", 0.5));
				break;
			}
			case 7:{
				stage7Final_part1.GetComponent<SpriteRenderer>().color = visible;
				stage7Final_part2.GetComponent<SpriteRenderer>().color = visible;
				
				iTween.FadeFrom(stage7Final_part1, iTween.Hash("alpha", 0.0, "easeType","linear","time", 0.5));
				iTween.FadeFrom(stage7Final_part2, iTween.Hash("alpha", 0.0, "easeType","linear","time", 0.5));
				break;
			}
			case 8:{
				stage8Final_part1.GetComponent<SpriteRenderer>().color = visible;
				
				iTween.FadeFrom(stage8Final_part1, iTween.Hash("alpha", 0.0, "easeType","linear","time", 0.5));
				break;
			}
		}
		
		// The background fades in alongside the stage sprites with the same 0.5-second linear
		// timing, whatever id was given.
		bgr.GetComponent<SpriteRenderer>().color = visible;
		iTween.FadeFrom(bgr, iTween.Hash("alpha", 0.0, "easeType","linear","time", 0.5));
		
	}
	
	/// <summary>
	/// Pauses the tweens on every sprite, not only the shown stage, so the caller need not track
	/// which stage is fading.
	/// </summary>
	public void pause(){
		iTween.Pause(stage1Final);
		iTween.Pause(stage2Final_part1);
		iTween.Pause(stage2Final_part2);
		iTween.Pause(stage3Final_part1);
		iTween.Pause(stage3Final_part2);
		iTween.Pause(stage4Final_part1);
		iTween.Pause(stage4Final_part2);
		iTween.Pause(stage4Final_part3);
		iTween.Pause(stage5Final_part1);
		iTween.Pause(stage5Final_part2);
		iTween.Pause(stage6Final_part1);
		iTween.Pause(stage6Final_part2);
		iTween.Pause(stage7Final_part1);
		iTween.Pause(stage7Final_part2);
		iTween.Pause(stage8Final_part1);
		iTween.Pause(bgr);
	}
	
	/// <summary>
	/// Resumes the same sixteen objects that pause froze, so the two calls stay paired.
	/// </summary>
	public void resume(){
		iTween.Resume(stage1Final);
		iTween.Resume(stage2Final_part1);
		iTween.Resume(stage2Final_part2);
		iTween.Resume(stage3Final_part1);
		iTween.Resume(stage3Final_part2);
		iTween.Resume(stage4Final_part1);
		iTween.Resume(stage4Final_part2);
		iTween.Resume(stage4Final_part3);
		iTween.Resume(stage5Final_part1);
		iTween.Resume(stage5Final_part2);
		iTween.Resume(stage6Final_part1);
		iTween.Resume(stage6Final_part2);
		iTween.Resume(stage7Final_part1);
		iTween.Resume(stage7Final_part2);
		iTween.Resume(stage8Final_part1);
		iTween.Resume(bgr);
	}
	
	/// <summary>
	/// Only the alpha changes here; the objects stay active, so pause and resume can still reach
	/// their tweens.
	/// </summary>
	public void hide(){
		stage1Final.GetComponent<SpriteRenderer>().color = invisible;
		stage2Final_part1.GetComponent<SpriteRenderer>().color = invisible;
		stage2Final_part2.GetComponent<SpriteRenderer>().color = invisible;
		stage3Final_part1.GetComponent<SpriteRenderer>().color = invisible;
		stage3Final_part2.GetComponent<SpriteRenderer>().color = invisible;
		stage4Final_part1.GetComponent<SpriteRenderer>().color = invisible;
		stage4Final_part2.GetComponent<SpriteRenderer>().color = invisible;
		stage4Final_part3.GetComponent<SpriteRenderer>().color = invisible;
		stage5Final_part1.GetComponent<SpriteRenderer>().color = invisible;
		stage5Final_part2.GetComponent<SpriteRenderer>().color = invisible;
		stage6Final_part1.GetComponent<SpriteRenderer>().color = invisible;
		stage6Final_part2.GetComponent<SpriteRenderer>().color = invisible;
		stage7Final_part1.GetComponent<SpriteRenderer>().color = invisible;
		stage7Final_part2.GetComponent<SpriteRenderer>().color = invisible;
		stage8Final_part1.GetComponent<SpriteRenderer>().color = invisible;
		bgr.GetComponent<SpriteRenderer>().color = invisible;
	}
	
}
