/*
 * Event arguments carrying one text message, empty by default.
 */
using System;

public class StringEvent : EventArgs  {
	public string message = string.Empty;
}
