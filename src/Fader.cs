/*
 * Fades this object's alpha with iTween to fully shown or fully hidden over a given time and
 * optional delay; Start hides it at once by fading to 0 over 0 seconds.
 */
using UnityEngine;

public class Fader : MonoBehaviour
{
	private void Start()
	{
		this.hide(0f);
	}

	public void show(float time)
	{
		iTweenExtensions.FadeTo(base.gameObject, 1f, time, 0f);
	}

	public void show(float time, float delay)
	{
		iTweenExtensions.FadeTo(base.gameObject, 1f, time, delay);
	}

	public void hide(float time)
	{
		iTweenExtensions.FadeTo(base.gameObject, 0f, time, 0f);
	}

	public void hide(float time, float delay)
	{
		iTweenExtensions.FadeTo(base.gameObject, 0f, time, delay);
	}
}
