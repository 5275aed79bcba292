/*
 * Runs a three-reel slot machine that charges coins per spin and, once the reels stop, unlocks the
 * prize character if it is still locked. show() opens it and picks the first prize once.
 * spinReels() deducts the price, starts the coin, handle and reel animations and sets isSpinning.
 * Update() polls the reels and, when all three report finished, calls unlockCharacter(), which
 * either saves the unlock or plays the losing sound, and then draws the next prize into the static
 * SlotCharacterHolder.wonCharacterId. Closing returns to the start screen or the game-over screen,
 * depending on how show() was called.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SlotMachine : MonoBehaviour {
	public GameOverScreen gameOverScreen;
	public ShaolinAnimation shaolinAnimation;
	public StartScreen startScreen;
	public SlotCharacterHolder reel1;
	public SlotCharacterHolder reel2;
	public SlotCharacterHolder reel3;

	private int characterCount;
	/// <summary>
	/// Coins deducted per spin; spinReels refuses to start when the balance is below this.
	/// </summary>
	private int priceForSpin = 100;
	/// <summary>
	/// True from a paid spin until Update sees all three reels finished; it blocks a second spin
	/// and gates the unlock check.
	/// </summary>
	private bool isSpinning;
	private CallbackButton touchArea;
	private Animation handleAnimation;
	private Animation coinAnimation1;
	private Animation coinAnimation2;
	private Animation coinAnimation3;
	private GameObject arrowsAnimation;
	private DynamicText coinText;
	private SlotUnlockOverlay unlockedOverlay;
	private Fader unlockFader;
	private CallbackButton backButton;
	private List<string> charactersExcludedFromMachine;
	/// <summary>
	/// Lets show() pick a prize and set reel targets only on its first call; later prizes are drawn
	/// by unlockCharacter after each spin.
	/// </summary>
	private bool firstCall;
	/// <summary>
	/// Set by show() and read by closeSlotMachine to decide which screen to return to.
	/// </summary>
	private bool openedFromStartScreen;

	private void Start () {
		firstCall = true;
		charactersExcludedFromMachine = new List<string>{"Shaolin"};
		// Children are found by path under this object's name, so renaming the object or its
		// children breaks these lookups.
		touchArea = GameObject.Find(name + "/touchArea").GetComponent<CallbackButton>();
		touchArea.init(spinReels, string.Empty);
		// Spins stay off until show() enables the touch area.
		touchArea.disable();
		this.handleAnimation = GameObject.Find(name + "/handle").GetComponent<Animation>();
		this.handleAnimation.Stop();
		this.arrowsAnimation = GameObject.Find(name + "/arrows");
		this.coinText = GameObject.Find(name + "/coinText").GetComponent<DynamicText>();
		this.unlockedOverlay = GameObject.Find(name + "/unlockOverlay").GetComponent<SlotUnlockOverlay>();
		this.unlockFader = GameObject.Find(name + "/unlockFader").GetComponent<Fader>();
		this.backButton = GameObject.Find(name + "/back_btn").GetComponent<CallbackButton>();
		backButton.init(closeSlotMachine,string.Empty);
		backButton.disable();
		
		backButton.transform.ScreenPlacement(ScreenPosition.UpperLeft);
		// After anchoring to the upper left, shifts the button 1.06 units right and pins its
		// height at 4.35 world units.
		backButton.transform.position = new Vector3(backButton.transform.position.x + 1.06f, 4.35f, backButton.transform.position.z);

		coinAnimation1 = GameObject.Find(name + "/coinDropAnimation1").GetComponent<Animation>();
		coinAnimation2 = GameObject.Find(name + "/coinDropAnimation2").GetComponent<Animation>();
		coinAnimation3 = GameObject.Find(name + "/coinDropAnimation3").GetComponent<Animation>();
		coinAnimation1.Stop();
		coinAnimation2.Stop();
		// Stopped here so these animations only play when a spin starts them.
		coinAnimation3.Stop();

		// Deactivates the machine right after wiring, so it stays hidden until show() is called.
		hide();

	}

	public void hideArrows(){
		arrowsAnimation.SetActive(false);
	}

	public void show(bool isOpenedFromStartScreen = false){
		openedFromStartScreen = isOpenedFromStartScreen;
		unlockedOverlay.hide();
		gameObject.SetActive(true);
		backButton.enable();
		touchArea.enable();
		this.arrowsAnimation.SetActive(true);
		this.coinText.SetText(""+CoinSystem.getInstance().getCoinsCount());
		if(firstCall){
			firstCall = false;
			setRandomPrizeId();
			reel1.setTargetCharacter();
			reel2.setTargetCharacter();
			reel3.setTargetCharacter();
		}
	}

	public void hide(){
		unlockedOverlay.hide();
		gameObject.SetActive(false);
	}

	private void closeSlotMachine(){
		hide();
		if(openedFromStartScreen){
			startScreen.showStartScreen();
		}else{
			gameOverScreen.slotMachineClosed();
		}
	}

	public void spinReels(){
		// The arrows are hidden on every tap, even one that is rejected.
		this.arrowsAnimation.SetActive(false);
		// A tap during a spin does nothing; a tap while idle with fewer than priceForSpin coins
		// only plays the losing sound.
		if(!isSpinning && CoinSystem.getInstance().getCoinsCount() >= priceForSpin){
			//track event
			GA.API.Design.NewEvent("Slot:Spin");
			backButton.disable();
			MasterAudio.PlaySound("slot_insert_coin");
			// For example, a balance of 250 becomes 150.
			CoinSystem.getInstance().setCoinsCount(CoinSystem.getInstance().getCoinsCount()-priceForSpin);
			this.coinText.SetText(""+CoinSystem.getInstance().getCoinsCount());
			// Set before the reels start so that Update begins polling them.
			isSpinning = true;

			// The coin drops are staggered by 0, 0.1 and 0.2 seconds.
			StartCoroutine(playAnimationWithDelay(coinAnimation1,0));
			StartCoroutine(playAnimationWithDelay(coinAnimation2,0.1f));
			StartCoroutine(playAnimationWithDelay(coinAnimation3,0.2f));

			this.handleAnimation.Play();
			this.handleAnimation["handleAnimation"].speed = 1f;
			
			// The shuffle gives each reel a different one of 6, 8 and 10, in random order.
			List<int> values = new List<int> {6, 8, 10};
			shuffleList(values);

			reel1.startReels(0.4f,values[0]);
			reel2.startReels(0.4f,values[1]);
			reel3.startReels(0.4f,values[2]);

			// The reel sound starts after the same 0.4 s passed to each reel.
			StartCoroutine(playReelSound(0.4f));

		}else if(!isSpinning){
			MasterAudio.PlaySound("slot_loose");
		}
	}

	/// <summary>
	/// Swaps each position with a random position anywhere in the list; the list keeps the same
	/// values.
	/// </summary>
	private void shuffleList(List<int> list) {
		for (int i = 0; i < list.Count; i++) {
			int value = list[i];
			// The integer Random.Range excludes its maximum, so the index runs from 0 to Count-1.
			int index = Random.Range(0, list.Count);
			list[i] 	 = list[index];
			list[index] = value;
		}
	}

	private IEnumerator playAnimationWithDelay(Animation anim,float seconds){
		yield return new WaitForSeconds(seconds);
		anim.Rewind();
		anim.Play();
	}

	private IEnumerator playReelSound(float delay){
		yield return new WaitForSeconds(delay);
		MasterAudio.PlaySound("reel_spin");
	}

	/// <summary>
	/// Redraws until the index names a character that is not excluded and differs from the previous
	/// prize. For example, if the previous prize was 2 and the draw gives 2, it draws again. The
	/// loop ends only if at least two names are eligible.
	/// </summary>
	private void setRandomPrizeId(){
		int tempOldValue = SlotCharacterHolder.wonCharacterId;
		SlotCharacterHolder.wonCharacterId = Random.Range(0,GlobalData.characterNames.Count);
		while(isCharacterExcluded(GlobalData.characterNames[SlotCharacterHolder.wonCharacterId]) || tempOldValue == SlotCharacterHolder.wonCharacterId){
			SlotCharacterHolder.wonCharacterId = Random.Range(0,GlobalData.characterNames.Count);
		}
	}

	/// <summary>
	/// Uses an exact, case-sensitive string.Equals match.
	/// </summary>
	private bool isCharacterExcluded(string charName){
		foreach(string chari in charactersExcludedFromMachine){
			if(chari.Equals(charName)){
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// A win only happens when the prize's save flag is not yet 1.
	/// </summary>
	private void unlockCharacter(){
		if(!isCharacterUnlocked(SlotCharacterHolder.wonCharacterId)){
			// The back button stays off during the unlock sequence and comes back 3.5 s later
			// through unlockAnimationFinished.
			backButton.disable();
			StartCoroutine(unlockAnimationFinished(3.5f));
			this.unlockFader.show(0.5f);
			this.unlockFader.hide(0.5f,3.0f);
			this.unlockedOverlay.showUnlocked(SlotCharacterHolder.wonCharacterId);
			shaolinAnimation.gameObject.SetActive(true);
			
			//Now that the character is unlocked, check which one it is first
			if(SlotCharacterHolder.wonCharacterId==3){
				SaveGameManager.updateValue(SaveGameManager.SELECTED_CHARACTER,4);
				SaveGameManager.updateValue("character4",1);
				shaolinAnimation.setCharacter(4);
			}else if(SlotCharacterHolder.wonCharacterId==4){
				SaveGameManager.updateValue(SaveGameManager.SELECTED_CHARACTER,3);
				SaveGameManager.updateValue("character3",1);
				shaolinAnimation.setCharacter(3);
				
			}else{
				//save the other characters as unlocked and select them
				SaveGameManager.updateValue("character"+SlotCharacterHolder.wonCharacterId,1);
				SaveGameManager.updateValue(SaveGameManager.SELECTED_CHARACTER,SlotCharacterHolder.wonCharacterId);
				shaolinAnimation.setCharacter(SlotCharacterHolder.wonCharacterId);
			}

		}else{
			// The prize is already owned, so the spin counts as a loss and the back button returns
			// at once.
			MasterAudio.PlaySound("slot_loose");
			backButton.enable();
		}

		// A new prize is drawn after every spin, win or loss, and the reels retarget after the
		// static id changes.
		setRandomPrizeId();
		reel1.setTargetCharacter();
		reel2.setTargetCharacter();
		reel3.setTargetCharacter();
	}

	/// <summary>
	/// Uses the same key mapping as unlockCharacter. For example, id 3 checks "character4" and id 5
	/// checks "character5". Any stored value other than 1 counts as locked.
	/// </summary>
	private bool isCharacterUnlocked(int charID){
		bool isUnlocked = false;
		if(charID == 3){
			if(SaveGameManager.getValue("character4")==1){
				isUnlocked = true;
			}
		}else if(charID == 4){
			if(SaveGameManager.getValue("character3")==1){
				isUnlocked = true;
			}
		}else{
			if(SaveGameManager.getValue("character"+charID)==1){
				isUnlocked = true;
			}
		}
		
		return isUnlocked;
	}

	private IEnumerator unlockAnimationFinished(float delay){
		yield return new WaitForSeconds(delay);
		backButton.enable();
	}
	
	public bool isSlotSpinning(){
		return isSpinning;
	}
	
	private void Update () {
		// Runs once per spin: isSpinning is cleared before unlockCharacter, so the next frame does
		// not repeat it. Also stops the reel sound bus.
		if(isSpinning && reel1.isFinished() && reel2.isFinished() && reel3.isFinished()){
			MasterAudio.StopBus("reelBus");
			isSpinning = false;
			unlockCharacter();
		}
	}
}
