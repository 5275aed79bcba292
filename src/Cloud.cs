/*
 * Cross-fades the cloud backdrop between orange, white and storm variants as the shaolin object
 * climbs past the named settingNStart markers, and fades back through the same steps while game
 * over makes it fall. phaseCounter records how many transitions have happened, from 0 to 4. Each
 * branch also requires one exact counter value, so each frame makes at most one step. Climbing
 * uses the slow fadeTime, and falling uses fadeTimeFall so the backdrop keeps pace with the fall.
 * The fading-out cloud gets sortingOrder 1, so it draws over the incoming one while both are
 * partly visible.
 */
using UnityEngine;

public class Cloud : MonoBehaviour {

	public GameObject orangeCloud;
	public GameObject whiteCloud;
	public GameObject stormCloud;
	private GameObject shaolinGO;
	private Shaolin shaolin;
	
	/// <summary>
	/// Number of climbing transitions done: 0 orange, 1 white, 2 storm, 3 white again, 4 none
	/// visible.
	/// </summary>
	private int phaseCounter;
	
	/// <summary>
	/// Triggers fire this far before each marker in the direction of travel: for a marker at y=20,
	/// climbing fires at y&gt;=19 and falling fires at y&lt;=21.
	/// </summary>
	private float startTweenOffset = 1;
	
	private float fadeTime = 2;
	
	private float fadeTimeFall = 0.3f;
	
	void Start() {
		shaolinGO = GameObject.Find("shaolin");
		shaolin = shaolinGO.GetComponent<Shaolin> ();
		
		whiteCloud.SetActive(false);
		stormCloud.SetActive(false);
		
		phaseCounter = 0;
		
		// The root sprite is made fully transparent, so only the child cloud variants show.
		gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
	}
	
	/// <summary>
	/// Puts the root and all three cloud variants on the same layer, so a camera culling by layer
	/// sees them together.
	/// </summary>
	public void setLayer(int id) {
		gameObject.layer = id;
		orangeCloud.layer = id;
		whiteCloud.layer = id;
		stormCloud.layer = id;
	}
	
	/// <summary>
	/// Shows the orange cloud at full alpha at once (zero fade time) and hides the others;
	/// phaseCounter is not changed here.
	/// </summary>
	public void reset() {
		whiteCloud.SetActive(false);
		stormCloud.SetActive(false);
		orangeCloud.SetActive(true);
		iTweenExtensions.FadeTo(orangeCloud, 1, 0, 0);
	}
	
	void Update() {
		// differ level up and level down replacement because of different starting positions
		if(!shaolin.isGameOver()) { // Level Up
			// Phase 0 to 1: white is activated before its fade-in so the tween has a visible
			// target.
			if(shaolinGO.transform.position.y >= GameObject.Find ("setting2Start").transform.position.y - startTweenOffset && phaseCounter == 0) {
				whiteCloud.SetActive(true);
				iTweenExtensions.FadeTo(orangeCloud, 0, fadeTime, 0);
				iTweenExtensions.FadeTo(whiteCloud, 1, fadeTime, 0);
				orangeCloud.renderer.sortingOrder = 1;
				whiteCloud.renderer.sortingOrder = 0;
				phaseCounter++;
			} else if(shaolinGO.transform.position.y >= GameObject.Find ("setting4Start").transform.position.y - startTweenOffset && phaseCounter == 1) {
				stormCloud.SetActive(true);
				iTweenExtensions.FadeTo(whiteCloud, 0, fadeTime, 0);
				iTweenExtensions.FadeTo(stormCloud, 1, fadeTime, 0);
				whiteCloud.renderer.sortingOrder = 1;
				stormCloud.renderer.sortingOrder = 0;
				phaseCounter++;
			} else if(shaolinGO.transform.position.y >= GameObject.Find ("setting5Start").transform.position.y - startTweenOffset && phaseCounter == 2) {
				// Phase 2 to 3: white is already active from phase 1, so it only needs fading back
				// in while storm fades out.
				iTweenExtensions.FadeTo(whiteCloud, 1, fadeTime, 0);
				iTweenExtensions.FadeTo(stormCloud, 0, fadeTime, 0);
				stormCloud.renderer.sortingOrder = 1;
				whiteCloud.renderer.sortingOrder = 0;
				phaseCounter++;
			} else if(shaolinGO.transform.position.y >= GameObject.Find ("setting6Start").transform.position.y - startTweenOffset  && phaseCounter == 3) {
				// Phase 3 to 4: fading white out leaves every variant at zero alpha.
				iTweenExtensions.FadeTo(whiteCloud, 0, fadeTime, 0);
				phaseCounter++;
			}
		} else { // Level Down
			// Falling reverses the climbing steps, each guarded by the counter value that step
			// reached, so they undo in the same order.
			if(shaolinGO.transform.position.y <= GameObject.Find ("setting2Start").transform.position.y + startTweenOffset && phaseCounter == 1) {
				iTweenExtensions.FadeTo(orangeCloud, 1, fadeTimeFall, 0);
				iTweenExtensions.FadeTo(whiteCloud, 0, fadeTimeFall, 0);
				orangeCloud.renderer.sortingOrder = 1;
				whiteCloud.renderer.sortingOrder = 0;
				phaseCounter--;
			} else if(shaolinGO.transform.position.y <= GameObject.Find ("setting4Start").transform.position.y + startTweenOffset && phaseCounter == 2) {
				iTweenExtensions.FadeTo(whiteCloud, 1, fadeTimeFall, 0);
				iTweenExtensions.FadeTo(stormCloud, 0, fadeTimeFall, 0);
				whiteCloud.renderer.sortingOrder = 1;
				stormCloud.renderer.sortingOrder = 0;
				phaseCounter--;
			} else if(shaolinGO.transform.position.y <= GameObject.Find ("setting5Start").transform.position.y + startTweenOffset && phaseCounter == 3) {
				iTweenExtensions.FadeTo(whiteCloud, 0, fadeTimeFall, 0);
				iTweenExtensions.FadeTo(stormCloud, 1, fadeTimeFall, 0);
				stormCloud.renderer.sortingOrder = 1;
				whiteCloud.renderer.sortingOrder = 0;
				phaseCounter--;
			} else if(shaolinGO.transform.position.y <= GameObject.Find ("setting6Start").transform.position.y + startTweenOffset  && phaseCounter == 4) {
				iTweenExtensions.FadeTo(whiteCloud, 1, fadeTimeFall, 0);
				phaseCounter--;
			}
		}
	}
}
