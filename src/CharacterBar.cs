/*
 * Shows a progress bar toward unlocking a character by play time, filled by the saved high score
 * divided by that character's unlock time from GlobalData. characterIsUnlockableViaTime reports
 * which item IDs use this path, and showBar handles the same five IDs. For any other ID, showBar
 * only activates the object and leaves the label and bars as the last call set them. hideBar
 * deactivates the object again.
 */
using UnityEngine;
using System.Collections.Generic;

public class CharacterBar : MonoBehaviour 
{
	public GameObject panel_bar_full;
  	public GameObject panel_bar_bgr;
    
  	public GameObject label_balance_for;

  	/// <summary>
  	/// Fraction of the unlock time reached, capped at 1 so the bar cannot overfill; e.g. a high
  	/// score of 30 against an unlock time of 60 gives 0.5.
  	/// </summary>
  	private float balanceTargetPerc;

	void Start () 
  	{
	}

    public bool characterIsUnlockableViaTime(string itemID)
    { 
        // The list is rebuilt on every call; its five IDs match the cases in showBar, so an ID
        // added to one should be added to the other.
        List<string> timeUnlockIDs = new List<string>(new string[]
        {
            "character4",
            "character2",
            "character6",
            "character5",
            "character3"
        });

        if(timeUnlockIDs.Contains(itemID)){
            return true;
        }else{
            return false;
        }
    }

	public void showBar(string itemID)
	{
		// Activated before the switch, so an unknown ID still shows the object with whatever state
		// the previous call left.
		gameObject.SetActive(true);
        switch (itemID)
        {
            case "character4":
                // Both operands are cast to float so the ratio keeps its fractional part before
                // Min caps it.
                balanceTargetPerc = Mathf.Min(1.0f,(float)SaveGameManager.getValue(SaveGameManager.HIGHSCORE)/(float)GlobalData.linmanUnlockTime);
                label_balance_for.SetActive(true);
                // Clearing Length before Append replaces the label text instead of adding to the
                // text of a previously shown character.
                label_balance_for.GetComponent<DynamicText>().textSB.Length = 0;
                label_balance_for.GetComponent<DynamicText>().textSB.Append("BALANCE FOR "+GlobalData.linmanUnlockTime+" SECONDS");
                label_balance_for.GetComponent<DynamicText>().FinishedTextSB();
                panel_bar_full.SetActive(true);
                panel_bar_bgr.SetActive(true);
                // _ClipRight receives the missing fraction, 1 minus the reached fraction: 0.5
                // reached gives 0.5, and a full unlock gives 0.
                panel_bar_full.GetComponent<EasySprite_Clip>()._ClipRight = 1.0f - balanceTargetPerc;
                break;
            // Each case differs from the others only in which GlobalData unlock time it reads.
            case "character2":
                balanceTargetPerc = Mathf.Min(1.0f,(float)SaveGameManager.getValue(SaveGameManager.HIGHSCORE)/(float)GlobalData.shaoleeUnlockTime);
                label_balance_for.SetActive(true);
                label_balance_for.GetComponent<DynamicText>().textSB.Length = 0;
                label_balance_for.GetComponent<DynamicText>().textSB.Append("BALANCE FOR "+GlobalData.shaoleeUnlockTime+" SECONDS");
                label_balance_for.GetComponent<DynamicText>().FinishedTextSB();
                panel_bar_full.SetActive(true);
                panel_bar_bgr.SetActive(true);
                panel_bar_full.GetComponent<EasySprite_Clip>()._ClipRight = 1.0f - balanceTargetPerc;
                break;
            case "character6":
                balanceTargetPerc = Mathf.Min(1.0f,(float)SaveGameManager.getValue(SaveGameManager.HIGHSCORE)/(float)GlobalData.shaowuUnlockTime);
                label_balance_for.SetActive(true);
                label_balance_for.GetComponent<DynamicText>().textSB.Length = 0;
                label_balance_for.GetComponent<DynamicText>().textSB.Append("BALANCE FOR "+GlobalData.shaowuUnlockTime+" SECONDS");
                label_balance_for.GetComponent<DynamicText>().FinishedTextSB();
                panel_bar_full.SetActive(true);
                panel_bar_bgr.SetActive(true);
                panel_bar_full.GetComponent<EasySprite_Clip>()._ClipRight = 1.0f - balanceTargetPerc;
                break;
            case "character5":
                balanceTargetPerc = Mathf.Min(1.0f,(float)SaveGameManager.getValue(SaveGameManager.HIGHSCORE)/(float)GlobalData.shaulinautUnlockTime);
                label_balance_for.SetActive(true);
                label_balance_for.GetComponent<DynamicText>().textSB.Length = 0;
                label_balance_for.GetComponent<DynamicText>().textSB.Append("BALANCE FOR "+GlobalData.shaulinautUnlockTime+" SECONDS");
                label_balance_for.GetComponent<DynamicText>().FinishedTextSB();
                panel_bar_full.SetActive(true);
                panel_bar_bgr.SetActive(true);
                panel_bar_full.GetComponent<EasySprite_Clip>()._ClipRight = 1.0f - balanceTargetPerc;
                break;
            case "character3":
                balanceTargetPerc = Mathf.Min(1.0f,(float)SaveGameManager.getValue(SaveGameManager.HIGHSCORE)/(float)GlobalData.supershaolinUnlockTime);
                label_balance_for.SetActive(true);
                label_balance_for.GetComponent<DynamicText>().textSB.Length = 0;
                label_balance_for.GetComponent<DynamicText>().textSB.Append("BALANCE FOR "+GlobalData.supershaolinUnlockTime+" SECONDS");
                label_balance_for.GetComponent<DynamicText>().FinishedTextSB();
                panel_bar_full.SetActive(true);
                panel_bar_bgr.SetActive(true);
                panel_bar_full.GetComponent<EasySprite_Clip>()._ClipRight = 1.0f - balanceTargetPerc;
                break;
        }
	}

	public void hideBar()
	{
		// Only the active state changes; the label and bar settings stay until the next showBar
		// call overwrites them.
		gameObject.SetActive(false);
	}

}
