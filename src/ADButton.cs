/*
 * Drives a two-state reward button: a clickable active button, and a locked look made of a
 * separate button plus a text label. showActiveState and showDeactiveState swap which objects are
 * visible and turn the active button's CallbackButton on or off, while enable and disable only
 * toggle input without changing what is shown.
 */
using UnityEngine;

public class ADButton : MonoBehaviour
{
	public GameObject activeButton;

	public GameObject deactiveButton;

	public GameObject deactiveText;

	public void init(CallbackButton.CallbackDelegate callback)
	{
		// Every object starts hidden with input off, so nothing appears until showActiveState or
		// showDeactiveState is called.
		this.activeButton.GetComponent<CallbackButton>().init(callback, string.Empty);
		this.activeButton.GetComponent<CallbackButton>().disable();
		this.deactiveText.SetActive(false);
		this.activeButton.SetActive(false);
		this.deactiveButton.SetActive(false);
	}

	public void showActiveState()
	{
		this.deactiveText.SetActive(false);
		this.activeButton.SetActive(true);
		this.deactiveButton.SetActive(false);
		this.activeButton.GetComponent<CallbackButton>().enable();
	}

	public void showDeactiveState()
	{
		this.deactiveText.SetActive(true);
		this.activeButton.SetActive(false);
		this.deactiveButton.SetActive(true);
		this.activeButton.GetComponent<CallbackButton>().disable();
	}

	public void enable()
	{
		this.activeButton.GetComponent<CallbackButton>().enable();
	}

	public void disable()
	{
		this.activeButton.GetComponent<CallbackButton>().disable();
	}

	public void setText(string text)
	{
		this.deactiveText.GetComponent<DynamicText>().SetText(text);
	}
}
