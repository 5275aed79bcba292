/*
 * Shows the player's coin total, refreshed every frame, and on request a plus popup with the
 * amount that fades in, stays, then fades out. Its icon is shifted left to clear the number.
 */
using UnityEngine;

public class CoinCounter : MonoBehaviour
{
	public DynamicText text;
	public GameObject plusTextHolder;
	public DynamicText plusText;
	public GameObject plusIcon;

	// Use this for initialization
	void Start ()
	{
		plusTextHolder.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Clearing and refilling the same StringBuilder reuses it each frame.
		text.textSB.Length = 0;
		text.textSB.Append("" + CoinSystem.getInstance().getCoinsCount());
		text.FinishedTextSB();
	}

	public void showAddCoins(int coinCount)
	{
		plusTextHolder.SetActive(true);
		
		plusText.textSB.Length = 0;
		plusText.textSB.Append("" + coinCount);
		plusText.FinishedTextSB();

		// Setting alpha to 0 first makes each popup start from transparent before it fades in.
		plusTextHolder.FadeTo(0f, 0.00001f);
 
        plusTextHolder.FadeTo(1f, 0.5f, 0.00001f);

        //after that, wait for 2 seconds and get transparent again
        plusTextHolder.FadeTo(0f, 0.5f, 2f);

        // The icon offset follows the digit count: 7 gives -1.0, 25 gives -1.33, and 150 or more
        // gives -1.63.
        if (coinCount < 10)
        {
        	plusIcon.transform.localPosition = new Vector3(-1.0f, plusIcon.transform.localPosition.y, plusIcon.transform.localPosition.z);
        }
        else if (coinCount < 100)
        {
        	plusIcon.transform.localPosition = new Vector3(-1.33f, plusIcon.transform.localPosition.y, plusIcon.transform.localPosition.z);
        }
        else 
        {
        	plusIcon.transform.localPosition = new Vector3(-1.63f, plusIcon.transform.localPosition.y, plusIcon.transform.localPosition.z);
        }
	}
}
