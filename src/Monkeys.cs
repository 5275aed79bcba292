/*
 * Runs a monkey attack on a tree. It hides all seven monkeys, then picks a two-monkey or
 * five-monkey sequence depending on which tree top the Tree reports as active, and destroys itself
 * after completionTime. Coroutines stagger each monkey's rise and fall and start a shake after 1.3
 * s. During the shake, iTween calls earthquakeUpdate every frame to set rumbleForce, which Update
 * pushes into the target as a constant force until earthquakeComplete zeroes it. LateUpdate keeps
 * the group matched to the current tree top's rotation and at the target's height plus yOffset.
 */
using System.Collections;
using UnityEngine;

public class Monkeys : MonoBehaviour
{
  public GameObject monkey1;
  public GameObject monkey2;
  public GameObject monkey3;
  public GameObject monkey4;
  public GameObject monkey5;
  public GameObject monkey6;
  public GameObject monkey7;
  public static float completionTime = 5f;
  public static float yOffset;

  private Shaolin shaolin;
  private GameObject tree;
  private GameObject treeTop1;
  private GameObject treeTop2;
  private float rumbleForce;
  private float rumbleUpdateTime;
  private float rumbleAmount;
	
  void Awake()
  {
    treeTop1 = GameObject.Find("tree_top1");
    treeTop2 = GameObject.Find("tree_top2");
    monkey1.SetActive(false);
    monkey2.SetActive(false);
    monkey3.SetActive(false);
    monkey4.SetActive(false);
    monkey5.SetActive(false);
    monkey6.SetActive(false);
    monkey7.SetActive(false);
    rumbleAmount = 0f;
  }

	void Start()
	{
		name = "monkeys";
		shaolin = GameObject.Find("shaolin").GetComponent<Shaolin>();
    tree = GameObject.Find("Tree");
    rumbleForce = 0f;
		rumbleUpdateTime = 0f;
    // If neither top is active, no sequence starts, but the object is still destroyed after
    // completionTime.
    if (tree.GetComponent<Tree>().isTop1Active()) {
      go1();
    } 
    else if(tree.GetComponent<Tree>().isTop2Active()) {
      go2();
    }
    Destroy(gameObject, completionTime);
	}

  void Update() 
  {
    // Zero means no shake is running, so nothing is pushed.
    if (rumbleForce != 0) {
      shaolin.addConstantForce(rumbleForce);
    }
  }

  void LateUpdate() 
  {
    transform.localRotation = tree.GetComponent<Tree>().currTop.transform.localRotation;
    if (!shaolin.isDefeted()) {
      transform.position = new Vector3(transform.position.x, shaolin.gameObject.transform.position.y + yOffset, transform.position.z);
    }
  }

  void go1()
  {
		StartCoroutine(startMonkeyWithDelay(monkey1, 0f));
		StartCoroutine(startMonkeyWithDelay(monkey2, 0.3f));
		StartCoroutine(startShake(5f, 2, 1.3f));
		StartCoroutine(endMonkeyWithDelay(monkey1, 3.8f));
		StartCoroutine(endMonkeyWithDelay(monkey2, 4f));
	}
	
  void go2()
  {
		StartCoroutine(startMonkeyWithDelay(monkey3, 0f));
		StartCoroutine(startMonkeyWithDelay(monkey4, 0.1f));
		StartCoroutine(startMonkeyWithDelay(monkey5, 0.2f));
		StartCoroutine(startMonkeyWithDelay(monkey6, 0.2f));
		StartCoroutine(startMonkeyWithDelay(monkey7, 0.3f));
		StartCoroutine(startShake(6f, 2, 1.3f));
		StartCoroutine(endMonkeyWithDelay(monkey3, 3.8f));
		StartCoroutine(endMonkeyWithDelay(monkey4, 3.6f));
		StartCoroutine(endMonkeyWithDelay(monkey5, 3.7f));
		StartCoroutine(endMonkeyWithDelay(monkey6, 4f));
		StartCoroutine(endMonkeyWithDelay(monkey7, 4f));
	}
	
  void earthquakeUpdate() 
  {
    rumbleUpdateTime += Time.deltaTime;
    // The integer overload of Random.Range excludes its maximum, so amount 5 gives 5 to 9 and
    // amount 6 gives 7 to 12; any other amount keeps the previous force. The force is redrawn on
    // every call, so the negations below only reverse the push while the timer is between 1 and
    // 1.5 s or between 2 and 2.5 s.
    if (rumbleAmount == 5) {
      rumbleForce = Random.Range(5, 10);
    }
    else if(rumbleAmount == 6) {
      rumbleForce = Random.Range(7, 13);
    }
    if (rumbleUpdateTime < 1f) 
    {
      // just start
    }
    else if (rumbleUpdateTime < 1.5f)
    {
      rumbleForce = rumbleForce * -1;
    }
    else if (rumbleUpdateTime < 2f)
    {
      // wait
    }
    else if (rumbleUpdateTime < 2.5f)
    {
      rumbleForce = rumbleForce * -1;
    }
  }
	
  void earthquakeComplete() 
  {
    // Resetting the timer lets a later shake replay the same direction pattern from its start.
    rumbleForce = 0f;
    rumbleUpdateTime = 0f;
  }
	
  IEnumerator startShake(float amount, int time, float delay) 
  {
    yield return new WaitForSeconds(delay);
    MasterAudio.PlaySound("monkey_screams");
    rumbleAmount = amount;
    iTween.ShakePosition(gameObject, iTween.Hash("easeType", "linear", "time", time, "onUpdate", "earthquakeUpdate", "onUpdateTarget", gameObject, "onComplete", "earthquakeComplete", "onCompleteTarget", gameObject));
    tree.GetComponent<Tree>().shakeTop(amount, time);
  }

	IEnumerator startMonkeyWithDelay(GameObject monkey, float delay) 
  {
		yield return new WaitForSeconds(delay);
		monkey.SetActive(true);
		monkey.GetComponent<Monkey>().go();
	}
	
  IEnumerator endMonkeyWithDelay(GameObject monkey, float delay) 
  {
		yield return new WaitForSeconds(delay);
		monkey.GetComponent<Monkey>().fall();
	}
}
