/*
 * Moves a spawned coin toward the coinEndPos marker, taken relative to Shaolin's height, and
 * awards its value when it touches the object named monkGfx. Touching adds valueOfCoin to
 * CoinSystem, shows particles and the counter popup, and destroys the coin. A coin that reaches
 * its end point untouched is destroyed with no reward.
 */
using UnityEngine;

public class CoinInGame : MonoBehaviour 
{
	public static float completionTime = 2.2f;

	public int valueOfCoin;

	private CoinCounter coinCounter;

	private float speed = 2f;

	private float startTime;
	private float journeyLength;

	private Vector3 startPoint;
	private Vector3 endPoint;

	private bool coinEarned;
	private float lastShaolinPosY;
	private bool isDestroyed;

	private Shaolin shaolin;
	private bool isInRange;

	void Start()
	{ 
		isInRange = false;
		coinCounter = GameObject.Find("GameUI/pause_btn/coinCounter").GetComponent<CoinCounter>();
	}

	public void increaseSpeed(float force)
	{
		speed += force;
	}

	/// <summary>
	/// fly must run before the first LateUpdate, because it is the only place shaolin is assigned;
	/// CoinBird and CoinMonk call it right after Instantiate. Its initial x 0 target is replaced by
	/// the marker on the next LateUpdate while Shaolin is not defeated.
	/// </summary>
	public void fly()
	{
		shaolin = GameObject.Find("shaolin").GetComponent<Shaolin>();

		startPoint = transform.position;
		endPoint = new Vector3(0, shaolin.gameObject.transform.position.y, shaolin.gameObject.transform.position.z);

		isDestroyed = false;
		startTime = Time.time;
		journeyLength = Vector3.Distance(transform.position, endPoint);
	}

	void LateUpdate() 
	{
		if (!shaolin.isDefeted())
		{
			endPoint = new Vector3(GameObject.Find("coinEndPos").transform.position.x, shaolin.gameObject.transform.position.y + GameObject.Find("coinEndPos").transform.position.y, shaolin.gameObject.transform.position.z);
		}
	}

	void OnTriggerEnter2D(Collider2D other)
    {
   		if (other.gameObject.name == "monkGfx")
        {
            MasterAudio.PlaySound("coin_collect");
			shaolin.showCoinParticles(valueOfCoin);
			CoinSystem.getInstance().setCoinsCount(CoinSystem.getInstance().getCoinsCount() + valueOfCoin);
			coinCounter.showAddCoins(valueOfCoin);

			isDestroyed = true;
			Destroy(gameObject);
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
		}
		else 
		{
			if (!isDestroyed)
			{
				isDestroyed = true;
				Destroy(gameObject);
			}
		}
	}
}
