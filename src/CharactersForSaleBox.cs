/*
 * Shows one sprite at a time from 32 character objects plus an unlock-all object, and dims or
 * restores the shown sprite to mark it locked or unlocked. Awake gathers the fields into an array
 * and hides them all. showCharacter picks one by array index and remembers it, and setLocked and
 * setUnlocked act on that remembered index, so they apply to whichever character was shown last.
 */
using UnityEngine;

public class CharactersForSaleBox : MonoBehaviour
{
	public GameObject character1;

	public GameObject character2;

	public GameObject character3;

	public GameObject character4;

	public GameObject character5;

	public GameObject character6;

	public GameObject character7;

	public GameObject character8;

	public GameObject character9;

	public GameObject character10;

	public GameObject character11;

	public GameObject character12;

	public GameObject character13;

	public GameObject character14;

	public GameObject character15;

	public GameObject character16;

	public GameObject character17;

	public GameObject character18;

	public GameObject character19;

	public GameObject character20;

	public GameObject character21;

	public GameObject character22;

	public GameObject character23;

	public GameObject character24;

	public GameObject character25;

	public GameObject character26;

	public GameObject character27;

	public GameObject character28;

	public GameObject character29;

	public GameObject character30;

	public GameObject character31;

	public GameObject character32;

	public GameObject unlockAll;

	/// <summary>
	/// Index order differs from field numbering at 3 and 4: chars[3] is character5 and chars[4] is
	/// character4, while chars[32] is unlockAll.
	/// </summary>
	private GameObject[] chars;

	/// <summary>
	/// Index last passed to showCharacter; it is 0 before the first call, so setLocked at that
	/// point affects character1.
	/// </summary>
	private int charID;

	private void Awake()
	{
		this.chars = new GameObject[]
		{
			this.character1,
			this.character2,
			this.character3,
			this.character5,
			this.character4,
			this.character6,
			this.character7,
			this.character8,
			this.character9,
			this.character10,
			this.character11,
			this.character12,
			this.character13,
			this.character14,
			this.character15,
			this.character16,
			this.character17,
			this.character18,
			this.character19,
			this.character20,
			this.character21,
			this.character22,
			this.character23,
			this.character24,
			this.character25,
			this.character26,
			this.character27,
			this.character28,
			this.character29,
			this.character30,
			this.character31,
			this.character32,
			this.unlockAll
		};
		for (int i = 0; i < this.chars.Length; i++)
		{
			this.chars[i].SetActive(false);
		}
	}

	public void showCharacter(int id)
	{
		this.charID = id;
		for (int i = 0; i < this.chars.Length; i++)
		{
			this.chars[i].SetActive(false);
		}
		// Valid ids are 0 to 32; any other id throws IndexOutOfRangeException after every object
		// has already been hidden.
		this.chars[id].SetActive(true);
	}

	public void setLocked()
	{
		// Keeps the sprite's RGB and sets only alpha, 0.4 here and 1 in setUnlocked; the tint
		// stays on that object when another character is shown.
		this.chars[this.charID].GetComponent<SpriteRenderer>().color = new Color(this.chars[this.charID].GetComponent<SpriteRenderer>().color.r, this.chars[this.charID].GetComponent<SpriteRenderer>().color.g, this.chars[this.charID].GetComponent<SpriteRenderer>().color.b, 0.4f);
	}

	public void setUnlocked()
	{
		this.chars[this.charID].GetComponent<SpriteRenderer>().color = new Color(this.chars[this.charID].GetComponent<SpriteRenderer>().color.r, this.chars[this.charID].GetComponent<SpriteRenderer>().color.g, this.chars[this.charID].GetComponent<SpriteRenderer>().color.b, 1f);
	}
}
