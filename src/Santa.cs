/*
 * Runs one Santa obstacle on a five-second schedule matching completionTime: it glides in, drops
 * gifts at 1.5, 2.5 and 3.5 seconds, leaves at 4 and is destroyed at 5. LateUpdate keeps it level
 * with the character.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Santa : MonoBehaviour
{
	public GameObject giftPrefab;

	private Animator animator;

	private Shaolin shaolin;

	public static float completionTime = 5f;

	public static float yOffset = 5f;

	private void Start()
	{
		base.name = "santa";
		shaolin = GameObject.Find("shaolin").GetComponent<Shaolin>();
		animator = base.gameObject.GetComponent<Animator>();
		animator.SetInteger("isPlaying", 0);
		helicopterFly();
	}

	private void LateUpdate()
	{
		if (!shaolin.isDefeted())
		{
			base.transform.position = new Vector3(base.transform.position.x, shaolin.gameObject.transform.position.y + yOffset, base.transform.position.z);
		}
	}

	private void helicopterFly()
	{
		MasterAudio.PlaySound("bells", 1f, null, 0f);
		// The target x is multiplied by the x scale the factory set after Instantiate; Start runs
		// later, so a mirrored Santa heads for the opposite side.
		iTween.MoveTo(base.gameObject, iTween.Hash("x", GameObject.Find("endPosZeus").transform.position.x * base.transform.localScale.x, "easetype", iTween.EaseType.easeOutQuad, "time", 1f));
		StartCoroutine(throwLightning(1f));
		StartCoroutine(throwLightning(2f));
		StartCoroutine(throwLightning(3f));
		StartCoroutine(flyAway(4f));
		UnityEngine.Object.Destroy(base.gameObject, 5f);
	}

	private IEnumerator throwLightning(float delay)
	{
		yield return new WaitForSeconds(delay);
		// No new attack starts once the character is defeated, but one already started still drops
		// its gift.
		if (!shaolin.isDefeted())
		{
			animator.SetInteger("isPlaying", 1);
			StartCoroutine(addLightning(0.5f));
			StartCoroutine(resetAnimation(0.9f));
		}
	}

	private IEnumerator addLightning(float delay)
	{
		yield return new WaitForSeconds(delay);
		UnityEngine.Object.Instantiate(giftPrefab, new Vector3(base.transform.position.x + 0.2f, base.transform.position.y + 0.45f, 0f), Quaternion.Euler(new Vector3(0f, 0f, 0f)));
	}

	private IEnumerator resetAnimation(float delay)
	{
		yield return new WaitForSeconds(delay);
		animator.SetInteger("isPlaying", 0);
	}

	private IEnumerator flyAway(float delay)
	{
		yield return new WaitForSeconds(delay);
		animator.SetInteger("isPlaying", 0);
		iTween.MoveTo(base.gameObject, iTween.Hash("x", GameObject.Find("endPosSanta").transform.position.x * base.transform.localScale.x, "easetype", iTween.EaseType.easeInQuad, "time", 1f));
	}
}
