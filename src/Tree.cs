/*
 * Grows a tree whose stem, top and branches follow the height given to growTo. The stem widens up
 * to setting5Start's height and lengthens with the size. The top holder tracks the stem's tip and
 * moves through six top sprites as the size passes five markers, and each stage sets branch
 * spacing, offset and the usable prefabs. Branches spawn in mirrored pairs after random delays and
 * are found again by name for removal.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Tree : MonoBehaviour {
	public GameObject stem;
	public GameObject topHolder;
	public GameObject sproud;
	public GameObject top0, top1, top2, top3, top4, top5;
	public GameObject leafParticle1GO, leafParticle2GO;

	//BRANCHES
	public GameObject branch1Prefab,
	branch2Prefab,
	branch3Prefab,
	branch4Prefab,
	branch5Prefab,
	branch6Prefab,
	branch7Prefab,
	branch8Prefab,
	branch9Prefab,
	branch10Prefab,
	branch11Prefab,
	branch12Prefab,
	branch13Prefab,
	branch14Prefab,
	branch15Prefab,
	branch16Prefab,
	branch17Prefab,
	branch18Prefab,
	branch19Prefab,
	branch20Prefab,
	branch21Prefab;

	Shaolin shaolin;
	ParticleSystem leafParticle1, leafParticle2;

	float minStemXSize = 0.2f;
	float stemToTopOffset = -0.2f;

	float treeHeightUntilMaxStemWidth;

	float sizeBetweenBranches;
	float sizeSinceLastBranch;

	int branchCounter;

	/// <summary>
	/// Growth stage from 0 to 5. It selects the branch spacing, the prefab range and the leaf
	/// particle height.
	/// </summary>
	int topCounter = 0;

	float branchOffsetY;

	GameObject[] branchPrefabs;

	public GameObject stageCam;
	public GameObject treeTopMarker1, treeTopMarker2, treeTopMarker3, treeTopMarker4, treeTopMarker5;

	[HideInInspector]
	public GameObject currTop;
	// Use this for initialization
	void Start () {
		branchCounter = 0;

		leafParticle1 = leafParticle1GO.GetComponent<ParticleSystem> ();
		leafParticle2 = leafParticle2GO.GetComponent<ParticleSystem> ();

		shaolin = GameObject.Find ("shaolin").GetComponent<Shaolin> ();

		treeHeightUntilMaxStemWidth = GameObject.Find ("setting5Start").transform.position.y;

		// addBranch picks by index range, so indices 0 to 2, 3 to 6 and 7 to 20 must stay the
		// three bottom groups.
		branchPrefabs = new GameObject[]{branch1Prefab, branch2Prefab, branch20Prefab, //BOTTOM 0
			branch3Prefab, branch4Prefab, branch5Prefab, branch21Prefab, //BOTTOM 1
			branch6Prefab, branch7Prefab, branch8Prefab, branch16Prefab, branch17Prefab, branch18Prefab, branch14Prefab, branch9Prefab, branch10Prefab, branch11Prefab, branch15Prefab, branch12Prefab, branch13Prefab, branch19Prefab //BOTTOM 2
		};

		sproud.SetActive (false);

		reset ();
	}

	public void go () {
		//reset transform in case left over from previous animation
		iTween.Stop (top0);
		top0.transform.localRotation = Quaternion.Euler (0, 0, 0);
		iTween.Stop (top1);
		top1.transform.localRotation = Quaternion.Euler (0, 0, 0);
		iTween.Stop (top2);
		top2.transform.localRotation = Quaternion.Euler (0, 0, 0);
		iTween.Stop (top3);
		top3.transform.localRotation = Quaternion.Euler (0, 0, 0);
		iTween.Stop (top4);
		top4.transform.localRotation = Quaternion.Euler (0, 0, 0);
		iTween.Stop (top5);
		top5.transform.localRotation = Quaternion.Euler (0, 0, 0);

		sproud.SetActive (true);

		//START
		top0.SetActive (true);
		// top0 becomes fully opaque at once and grows from zero scale to full size.
		top0.FadeTo(1f,0.0f,0f);
		top0.transform.localScale = new Vector3(0,0,0);
		top0.ScaleTo(new Vector3(1f,1f,1f),1,0 );
	}

	public void reset () {
		//KILL BRANCHES
		removeBranches ();
		topCounter = 0;

		//RESET VARS
		branchCounter = 0;
		branchOffsetY = 0;
		sizeBetweenBranches = 0.8f;

		stem.transform.localScale = new Vector3 (minStemXSize, 0, 1);

		//RESTORE VISIBILITY
		top0.SetActive(false);
		top1.SetActive(false);
		top2.SetActive(false);
		top3.SetActive(false);
		top4.SetActive(false);
		top5.SetActive(false);

		sproud.SetActive (false);
	}

	public void growTo (float size) {
		//SET STEM X SIZE OR SPROUD
		float stemSize = Mathf.Min(size / treeHeightUntilMaxStemWidth, 1);

		//CALC STEM Y SIZE 
		float stemYSize = (size + 4) + stemToTopOffset;
		// Only the growth since the last call is added. Size 10 gives a y scale of 13.8, so a
		// previous scale of 13.3 adds 0.5.
		sizeSinceLastBranch += (stemYSize - stem.transform.localScale.y);

		// X scale runs from 0.2 at size 0 to 1.2 once size reaches treeHeightUntilMaxStemWidth.
		stem.transform.localScale = new Vector3 (stemSize + minStemXSize, stemYSize, 1);

		//position top at top of stem
		topHolder.transform.position = new Vector3 (topHolder.transform.position.x, size + transform.position.y, topHolder.transform.position.z);

		//DETERMINE IF NEW SEGMENT
		if (size >= treeTopMarker1.transform.position.y && topCounter == 0) {
			// The first marker is checked outside the else-if chain, so one call can advance two
			// stages, from 0 through 1 to 2.
			topCounter++;
			changeTop(top1,top0);
			branchOffsetY = 0.8f;
			sizeBetweenBranches = 0.5f;
		}
		if (size >= treeTopMarker2.transform.position.y && topCounter == 1) {
			topCounter++;
			changeTop(top2,top1);
			//ADAPT BRANCH
			branchOffsetY = 1.3f;
			sizeBetweenBranches = 1f;
		}else if (size >= treeTopMarker3.transform.position.y && topCounter == 2) {
			topCounter++;
			changeTop(top3,top2);
			//ADAPT BRANCH
			branchOffsetY = 2.5f;
			sizeBetweenBranches = 1;
		}else if (size >= treeTopMarker4.transform.position.y && topCounter == 3) {
			topCounter++;
			changeTop(top4,top3);
			//ADAPT BRANCH
			branchOffsetY = 3.5f;
			sizeBetweenBranches = 1.5f;
		}else if (size >= treeTopMarker5.transform.position.y && topCounter == 4) {
			topCounter++;
			changeTop(top5,top4);
			//ADAPT BRANCH
			branchOffsetY = 3.5f;
			sizeBetweenBranches = 2;
		}

		//DETERMINE IF NEW BRANCH
		if (sizeSinceLastBranch >= sizeBetweenBranches) {
			// The counter resets even when no branch is added because the stem is 1 unit or
			// shorter.
			sizeSinceLastBranch =0f;
			// Branches go branchOffsetY below the current size, one per side, each after its own
			// random delay of up to a second.
			if(stemYSize>1){
				//ADD TWO BRANCHES
				StartCoroutine(addBranchDelay(size-branchOffsetY,0,Random.Range(0f,1f)));
				StartCoroutine(addBranchDelay(size-branchOffsetY,1,Random.Range(0f,1f)));
			}
		}
	}

	IEnumerator addBranchDelay(float yPos, int side, float delay) {
		yield return new WaitForSeconds(delay);
		addBranch(yPos,side);
	}

	public float getStemXScale(){
		return stem.transform.localScale.x;
	}

	void changeTop(GameObject newTop, GameObject oldTop){
		//show new
		newTop.SetActive(true);
		// The new top becomes fully opaque at once, then springs from 0.7 width to full scale.
		newTop.FadeTo(1f,0.0f,0f);
		currTop = newTop;

		//hide old
		if(oldTop!=null)
			StartCoroutine(hideTop(oldTop));

		//scale 
		newTop.transform.localScale = new Vector3(0.7f,1,1);
		newTop.ScaleTo(new Vector3(1f,1f,1f),0.5f,0f,EaseType.easeOutElastic);

		showLeafParticle ();
	}

	IEnumerator hideTop(GameObject top){
		top.FadeTo(0,0.25f,0);
		yield return new WaitForSeconds (0.2f);
		top.SetActive(false);
	}

	public void shakeTop (float amount, int time) {
		// The swing is halved and split into four steps per unit of time, each lasting time/steps
		// and starting i*time/steps in. Amount 10 and time 2 give eight 0.25-length swings between
		// +5 and -5, then a return to 0 starting at 2.
		amount /= 2;

		int steps = time *4;

		for (int i=0; i<steps; i++) {
			float val = i%2==0?amount:-amount;
			currTop.RotateTo(new Vector3(0,0,val),(float)time/steps, (float)(i*time)/steps);
		}

		currTop.RotateTo(new Vector3(0,0,0),(float)time/steps,time);
	}

	public bool isTop1Active () {
		return top1.activeSelf;
	}

	public bool isTop2Active () {
		return top2.activeSelf;
	}

	void showLeafParticle() {

		// The leaf emitters sit 1 unit to each side, at height 2.5 for stages 1 and 2, 2 for stage
		// 3 and 1.5 for stages 4 and 5.
		switch (topCounter) {
		case 1:
			leafParticle1GO.transform.localPosition = new Vector3(1f,2.5f,0);
			leafParticle2GO.transform.localPosition = new Vector3(-1f,2.5f,0);
			break;
		case 2:
			leafParticle1GO.transform.localPosition = new Vector3(1f,2.5f,0);
			leafParticle2GO.transform.localPosition = new Vector3(-1f,2.5f,0);
			break;
		case 3:
			leafParticle1GO.transform.localPosition = new Vector3(1f,2,0);
			leafParticle2GO.transform.localPosition = new Vector3(-1f,2f,0);
			break;
		case 4:
			leafParticle1GO.transform.localPosition = new Vector3(1f,1.5f,0);
			leafParticle2GO.transform.localPosition = new Vector3(-1f,1.5f,0);
			break;
		case 5:
			leafParticle1GO.transform.localPosition = new Vector3(1f,1.5f,0);
			leafParticle2GO.transform.localPosition = new Vector3(-1f,1.5f,0);
			break;
		}

		leafParticle1.Play ();
		leafParticle2.Play ();
	}
	void addBranch(float yPos, int side) {

		int randBranch = 0;

		// Random.Range with ints excludes its maximum, so stage 0 picks indices 0 to 3, stage 3
		// picks 4 to 13 and stage 5 picks 7 to 20.
		if (topCounter == 0) {
			randBranch = Random.Range (0, 4);
		}else if (topCounter == 1) {
			randBranch = Random.Range (0, 6);
		}else if (topCounter == 2) {
			randBranch = Random.Range (0, 10);
		}
		else if (topCounter == 3) {
			randBranch = Random.Range(4,14);
		}else if (topCounter == 4) {
			randBranch = Random.Range(4,17);
		}
		else if (topCounter == 5) {
			randBranch = Random.Range(7,21);
		}

		// Each branch gets a z that grows with branchCounter and the name Branch plus that
		// counter, which removeBranches looks up from Branch0 upward.
		GameObject pendingObj = Instantiate(branchPrefabs[randBranch], new Vector3(0,yPos, branchCounter*0.01f), Quaternion.Euler(new Vector3(0,0,0))) as GameObject;
		pendingObj.name = "Branch"+branchCounter;

		//ROTATE THEM SO THAT THEY ARE FACING INWARD
		if(side==1){
			pendingObj.transform.localScale = new Vector3(-1,1,1);
		}

		branchCounter++;
	}

	void removeBranches () {
		for (int i=0; i<branchCounter; i++) {
			Destroy(GameObject.Find ("Branch"+i));
		}
	}
}
