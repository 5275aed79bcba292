/*
 * Holds the special jump animations of the characters that have one and plays the one matching a
 * character id. Start pairs each id with the animation at the same position and hides them all;
 * Shaolin checks hasSpecialAnimation before showAnimationForCharacterID.
 */
using UnityEngine;

public class ShaolinSpecialJump : MonoBehaviour {

	int[] characterIDsWithSpecialAnimation;
	
	public Animation character8Animation;
	public Animation character10Animation;
	public Animation character11Animation;
	public Animation character12Animation;
	public Animation character16Animation;
	public Animation character19Animation;
	public Animation character22Animation;
	public Animation character29Animation;

	Animation[] animations;

	void Start(){
		// Position links id to animation: 7 plays character8Animation and 28 plays
		// character29Animation, so both arrays must keep the same order.
		characterIDsWithSpecialAnimation = new int[]{7,9,10,11,15,18,21,28};
		animations = new Animation[]{character8Animation, character10Animation, character11Animation, character12Animation, character16Animation, character19Animation, character22Animation, character29Animation};
		hide();
	}
	
	public void hide(){
		foreach(Animation anim in animations){
			anim.gameObject.SetActive(false);
		}
	}

	public void showAnimationForCharacterID(int id){

		Animation animation = null;
		int count = 0;
		foreach(int i in characterIDsWithSpecialAnimation){
			if(id == i){
				animation = animations[count];
			}
			count++;
		}

		animation.Rewind();
		animation.gameObject.SetActive(true);
		animation.Play();
	}
	
	public bool hasSpecialAnimation(int id){
		foreach(int i in characterIDsWithSpecialAnimation){
			if(id == i){
				return true;
			}
		}
		return false;
	}

}
