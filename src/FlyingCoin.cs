/*
 * Animates one spawned coin: it scatters up to 4 units on each axis, then after a random 1 to 1.5
 * s delay flies to the object named flyingCoinTarget in 0.4 to 1.4 s.
 */
using System;
using System.Collections;
using UnityEngine;

public class FlyingCoin : MonoBehaviour
{
	private void Start()
	{
		Vector3 localPosition = base.transform.localPosition;
		localPosition.x += UnityEngine.Random.Range(-4f, 4f);
		localPosition.y += UnityEngine.Random.Range(-4f, 4f);
		iTweenExtensions.MoveTo(base.gameObject, localPosition, 1f, 0f);
		Vector3 position = GameObject.Find("flyingCoinTarget").GetComponent<Transform>().position;
		float flightTime = UnityEngine.Random.Range(0.4f, 1.4f);
		float flightDelay = UnityEngine.Random.Range(1f, 1.5f);
		iTweenExtensions.MoveTo(base.gameObject, position, flightTime, flightDelay);
		base.StartCoroutine(this.playSound(flightDelay + flightTime));
	}

	private IEnumerator playSound(float delay)
	{
		// Waits for delay plus flight time, so the sound plays as the coin arrives, and then
		// destroys the coin.
		yield return new WaitForSeconds(delay);
		MasterAudio.PlaySound("coin_collect", 1f, null, 0f, null);
		UnityEngine.Object.Destroy(base.gameObject);
	}
}
