/*
 * Flies a bird carrying a randomly chosen bronze, silver or gold coin across to the mirrored x,
 * 4.5 units above Shaolin's height. The first time it passes inside the window from 0.3 units left
 * to 4 units right of Shaolin while he is not defeated, it spawns the matching collectible coin,
 * launches it with fly and drops the carried coin. At the far side the bird removes itself.
 */
using UnityEngine;

public class CoinBird : MonoBehaviour 
{
	public GameObject coinInGamePrefabGold;
	public GameObject coinInGamePrefabSilver;
	public GameObject coinInGamePrefabBronze;

	public GameObject attachedCoinGold;
	public GameObject attachedCoinSilver;
	public GameObject attachedCoinBronze;

	public static float completionTime = 6f;

	private GameObject currCoinInGame;
	private GameObject currAttachedCoin;

	private float startTime;
	private float journeyLength;
	private float speed = 6f;

	private Vector3 startPoint;
	private Vector3 endPoint;

	private bool coinDispatched;
	private float lastShaolinPosY;

	private float yPostOffset = 4.5f;

	private Shaolin shaolin;

	void Start()
	{ 
		name = "coinBird";

		shaolin = GameObject.Find("shaolin").GetComponent<Shaolin>();

		startPoint = transform.position;
		endPoint = new Vector3(-transform.position.x, transform.position.y + yPostOffset, transform.position.z);

		// The integer overload of Random.Range excludes its maximum, so this yields only 0, 1 or 2
		// and one branch always runs.
		int randObject = Random.Range(0, 3);

		if (randObject == 0)
		{
			currCoinInGame = coinInGamePrefabBronze;
			currAttachedCoin = attachedCoinBronze;
		}
		else if (randObject == 1)
		{
			currCoinInGame = coinInGamePrefabSilver;
			currAttachedCoin = attachedCoinSilver;
		}
		else if (randObject == 2)
		{
			currCoinInGame = coinInGamePrefabGold;
			currAttachedCoin = attachedCoinGold;
		}

		// All three carried coins are hidden first so only the chosen tier shows.
		attachedCoinBronze.SetActive(false);
		attachedCoinSilver.SetActive(false);
		attachedCoinGold.SetActive(false);

		currAttachedCoin.SetActive(true);

		go();
	}

	public void increaseSpeed(float force)
	{
		speed += force;
	}

	private void go()
	{
		startTime = Time.time;
		journeyLength = Vector3.Distance(transform.position, endPoint);
	}

	void LateUpdate() 
	{
		if (!shaolin.isDefeted())
		{
			transform.position = new Vector3(transform.position.x, shaolin.gameObject.transform.position.y + yPostOffset, transform.position.z);
			lastShaolinPosY = shaolin.gameObject.transform.position.y;
		}
		else 
		{
			// After defeat the bird stays at the last seen height plus the offset.
			transform.position = new Vector3(transform.position.x, lastShaolinPosY + yPostOffset, transform.position.z);
		}
	}

	// Update is called once per frame
	void Update () 
	{
		if (transform.position.x != endPoint.x) 
		{
			float distCovered = (Time.time - startTime) * speed;
			float fracJourney = distCovered / journeyLength;
			transform.position = Vector3.Lerp(startPoint, endPoint, fracJourney);

			if (transform.position.x < shaolin.transform.position.x + 4.0f)
			{
				if (transform.position.x > shaolin.transform.position.x - 0.3f && !coinDispatched && !shaolin.isDefeted())
				{
					// The coin appears 0.3 right of the bird and 4 units above its current y, on
					// the z 0 plane; coinDispatched keeps this to a single coin per bird.
					GameObject coin = Instantiate(currCoinInGame, new Vector3(gameObject.transform.position.x + 0.3f, gameObject.transform.position.y + yPostOffset - 0.5f, 0), Quaternion.Euler (new Vector3(0f, 0f, 0f))) as GameObject;
					coin.GetComponent<CoinInGame>().fly();
					
					currAttachedCoin.SetActive(false);
					Destroy(currAttachedCoin);

					coinDispatched = true;
				}
			}
		}
		else 
		{
			gameObject.SetActive(false);
			Destroy(gameObject);
		}
	}
}
