/*
 * Runs one horizontal slot-machine reel of character sprites. Awake builds a prefab list with null
 * at index 0 and places one random character on the reel. For a spin, setTargetCharacter (reading
 * the static wonCharacterId) must come before startReels, which fills the reel with random
 * characters, adds the target last, and tweens them all so the target ends at x 0 while clipping
 * updates each frame. When a tween completes, a stop sound plays and 0.5 s later positions snap to
 * the 4-unit grid and spinActive clears, which isFinished reports.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SlotCharacterHolder : MonoBehaviour
{
    public GameObject character10Prefab;
    public GameObject character11Prefab;
    public GameObject character12Prefab;
    public GameObject character13Prefab;
    public GameObject character14Prefab;
    public GameObject character15Prefab;
    public GameObject character16Prefab;
    public GameObject character17Prefab;
    public GameObject character18Prefab;
    public GameObject character19Prefab;
    public GameObject character2Prefab;
    public GameObject character20Prefab;
    public GameObject character21Prefab;
    public GameObject character22Prefab;
    public GameObject character23Prefab;
    public GameObject character24Prefab;
    public GameObject character25Prefab;
    public GameObject character26Prefab;
    public GameObject character27Prefab;
    public GameObject character28Prefab;
    public GameObject character29Prefab;
    public GameObject character3Prefab;
    public GameObject character30Prefab;
    public GameObject character31Prefab;
    public GameObject character32Prefab;
    public GameObject character4Prefab;
    public GameObject character5Prefab;
    public GameObject character6Prefab;
    public GameObject character7Prefab;
    public GameObject character8Prefab;
    public GameObject character9Prefab;
    /// <summary>
    /// Reel contents in placement order; entry k sits at k * characterOffset, negated when
    /// directionRight is false.
    /// </summary>
    private List<GameObject> charactersToShow;
    private float characterOffset = 4f;
    /// <summary>
    /// Index 0 is null and index k (k ≥ 1) holds the character(k+1) prefab, 32 entries in all.
    /// </summary>
    private List<GameObject> characterPrefabs;
    private float currSpeed;
    public bool directionRight;
    private float moveSpeed;
    private int minMovementCounter;
    private float reelsMovedDistance;
    private float setReelCount;
    private float speedUpValue;
    private bool spinActive;
    private int targetCharacterSlot;
    private GameObject targetChar;
    /// <summary>
    /// Static, so it is set from outside any instance; setTargetCharacter uses it directly as an
    /// index into characterPrefabs.
    /// </summary>
    public static int wonCharacterId;

    private void Awake()
    {
        this.characterPrefabs = new List<GameObject>();
        this.characterPrefabs.Add(null);
        this.characterPrefabs.Add(this.character2Prefab);
        this.characterPrefabs.Add(this.character3Prefab);
        this.characterPrefabs.Add(this.character4Prefab);
        this.characterPrefabs.Add(this.character5Prefab);
        this.characterPrefabs.Add(this.character6Prefab);
        this.characterPrefabs.Add(this.character7Prefab);
        this.characterPrefabs.Add(this.character8Prefab);
        this.characterPrefabs.Add(this.character9Prefab);
        this.characterPrefabs.Add(this.character10Prefab);
        this.characterPrefabs.Add(this.character11Prefab);
        this.characterPrefabs.Add(this.character12Prefab);
        this.characterPrefabs.Add(this.character13Prefab);
        this.characterPrefabs.Add(this.character14Prefab);
        this.characterPrefabs.Add(this.character15Prefab);
        this.characterPrefabs.Add(this.character16Prefab);
        this.characterPrefabs.Add(this.character17Prefab);
        this.characterPrefabs.Add(this.character18Prefab);
        this.characterPrefabs.Add(this.character19Prefab);
        this.characterPrefabs.Add(this.character20Prefab);
        this.characterPrefabs.Add(this.character21Prefab);
        this.characterPrefabs.Add(this.character22Prefab);
        this.characterPrefabs.Add(this.character23Prefab);
        this.characterPrefabs.Add(this.character24Prefab);
        this.characterPrefabs.Add(this.character25Prefab);
        this.characterPrefabs.Add(this.character26Prefab);
        this.characterPrefabs.Add(this.character27Prefab);
        this.characterPrefabs.Add(this.character28Prefab);
        this.characterPrefabs.Add(this.character29Prefab);
        this.characterPrefabs.Add(this.character30Prefab);
        this.characterPrefabs.Add(this.character31Prefab);
        this.characterPrefabs.Add(this.character32Prefab);
        this.spinActive = false;
        this.charactersToShow = new List<GameObject>();
        GameObject randomCharacter = this.getRandomCharacter();
        this.addCharToReel(randomCharacter);
    }

    /// <summary>
    /// Returns null for a null slot (index 0 or an unassigned prefab). Otherwise the copy is
    /// parented to this reel, gets the EasySprite_Clip that updateClipping drives, and stays
    /// inactive until addCharToReel.
    /// </summary>
    private GameObject createNewCharacter(int id)
    {
        if (this.characterPrefabs[id] == null)
        {
            return null;
        }
        GameObject character = UnityEngine.Object.Instantiate(this.characterPrefabs[id]) as GameObject;
        character.transform.parent = base.gameObject.transform;
        character.AddComponent(typeof(EasySprite_Clip));
        character.SetActive(false);
        return character;
    }

    /// <summary>
    /// Includes the null slot at index 0, so it returns 32.
    /// </summary>
    public int getCharacterCount()
    {
        return this.characterPrefabs.Count;
    }

    /// <summary>
    /// Snaps pos to a multiple of characterOffset. Example: 9 % 4 = 1 gives 8; 11 % 4 = 3 &gt; 2
    /// gives 12. C# % keeps the sign, so negatives go toward zero: -11 % 4 = -3 gives -8.
    /// </summary>
    private float correctPosition(float pos)
    {
        float remainder = pos % this.characterOffset;
        if (remainder > (this.characterOffset / 2f))
        {
            return ((pos + this.characterOffset) - remainder);
        }
        return (pos - remainder);
    }

    /// <summary>
    /// Placed one slot past the previous last entry, since Count already includes the new
    /// character.
    /// </summary>
    private void addCharToReel(GameObject character)
    {
        this.charactersToShow.Add(character);
        character.SetActive(true);
        if (this.directionRight)
        {
             character.transform.localPosition = new Vector3(this.characterOffset * (this.charactersToShow.Count - 1), 0f, 0f);
        }
        else
        {
            character.transform.localPosition = new Vector3(-this.characterOffset * (this.charactersToShow.Count - 1), 0f, 0f);
        }
    }

    public bool isFinished()
    {
        return !this.spinActive;
    }

    /// <summary>
    /// Random.Range(int,int) excludes the max, so it draws 0 to 31; a draw of 0 or of an unassigned
    /// prefab yields null and the loop draws again, returning only a non-null character.
    /// </summary>
    private GameObject getRandomCharacter()
    {
        GameObject character = null;
        while (character == null)
        {
            character = this.createNewCharacter(UnityEngine.Random.Range(0, this.characterPrefabs.Count));
        }
        return character;
    }

    private IEnumerator stopReelsDelay()
    {
        yield return new WaitForSeconds(0.5f);
        this.stopReels();
    }

    /// <summary>
    /// Destroys all but the last entry, which slides to index 0; after a spin that is the previous
    /// target resting at x 0. Its tweens are stopped before destruction.
    /// </summary>
    private void resetCharsOnReel()
    {
        while (this.charactersToShow.Count > 1)
        {
            GameObject character = this.charactersToShow[0];
            this.charactersToShow.RemoveAt(0);
            iTween.Stop(character);
            UnityEngine.Object.Destroy(character);
        }
    }

    /// <summary>
    /// Starts at 1 because the kept entry fills slot 0, so the reel holds numberOfCharactersInSpin
    /// + 1 entries. Example: n = 5 gives 6 entries at 0 to 20; with directionRight each moves 20
    /// left over 6 * 0.3 = 1.8 s after a 0.5 s delay, and the target goes from 20 to 0.
    /// </summary>
    private void setUpCharacters(int numberOfCharactersInSpin)
    {
        this.resetCharsOnReel();
        for (int i = 1; i < numberOfCharactersInSpin; i++)
        {
            GameObject randomCharacter = null;
            while (randomCharacter == null)
            {
                randomCharacter = this.getRandomCharacter();
            }
            this.addCharToReel(randomCharacter);
        }
        this.addCharToReel(this.targetChar);
        // Clipping is set once before the tweens start, then on every tween update via onUpdate.
        this.updateClipping();
        float direction = this.directionRight ? -1f : 1f;
        foreach (GameObject character in this.charactersToShow)
        {
            float targetX = character.transform.localPosition.x + ((this.charactersToShow.Count - 1) * this.characterOffset) * direction;
            // Every character has its own onComplete, so stopReelsWithDelay runs once per
            // character on the reel.
            iTween.MoveTo(character, iTween.Hash(new object[] { "x", targetX, "easetype", "linear", "time", this.charactersToShow.Count * 0.3f, "delay", 0.5f, "onUpdate", "updateClipping", "onUpdateTarget", base.gameObject, "onComplete", "stopReelsWithDelay", "onCompleteTarget", base.gameObject }));
        }
    }

    /// <summary>
    /// Must be called before startReels, since setUpCharacters adds targetChar as the final reel
    /// entry.
    /// </summary>
    public void setTargetCharacter()
    {
        this.targetChar = this.createNewCharacter(wonCharacterId);
    }

    /// <summary>
    /// Rounds each x to whole units, then to the nearest 4-unit slot, so tween end positions sit
    /// exactly on the grid.
    /// </summary>
    private void stopReels()
    {
        this.spinActive = false;
        for (int i = 0; i < this.charactersToShow.Count; i++)
        {
            float x = this.correctPosition(Mathf.Round(this.charactersToShow[i].transform.localPosition.x));
            this.charactersToShow[i].transform.localPosition = new Vector3(x, 0f, 0f);
        }
    }

    /// <summary>
    /// Called by iTween by name as the onComplete target; plays the stop sound and defers stopReels
    /// by 0.5 s.
    /// </summary>
    private void stopReelsWithDelay()
    {
        MasterAudio.PlaySound("slot_stop", 1f, null, 0f, null, false, false);
        base.StartCoroutine(this.stopReelsDelay());
    }

    /// <summary>
    /// spinActive is set before the reel is built, so isFinished is false until stopReels runs.
    /// </summary>
    public void startReels(float delay, int numberOfCharactersInSpin)
    {
        this.spinActive = true;
        this.setUpCharacters(numberOfCharactersInSpin);
    }

    /// <summary>
    /// ClipRight = min(x - 3, 1) and ClipLeft = min(-x - 3, 1). Example: at x 0 both are -3; at x 8
    /// ClipRight caps at 1 and ClipLeft is -11.
    /// </summary>
    private void updateClipping()
    {
        foreach (GameObject character in this.charactersToShow)
        {
            character.GetComponent<EasySprite_Clip>()._ClipRight = Mathf.Min(-3f + character.transform.localPosition.x, 1f);
            character.GetComponent<EasySprite_Clip>()._ClipLeft = Mathf.Min(-3f + character.transform.localPosition.x * -1f, 1f);
        }
    }
}
