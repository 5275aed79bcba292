// Stands in for the DynamicText text-mesh plugin: a component that keeps the text it shows.
using System.Text;
using UnityEngine;

namespace DynamicTextParsing {
	/// <summary>Turns the buffer the scripts fill into the text that is shown.</summary>
	public static class TextBuffer {
		public static string read(StringBuilder sb) { return sb.ToString(); }
	}
}

public class DynamicText : MonoBehaviour {
	StringBuilder buffer = new StringBuilder();
	string shown = string.Empty;

	public StringBuilder textSB { get { return buffer; } }

	/// <summary>The text on screen.</summary>
	public string text { get { return shown; } }

	public void SetText(string newText) { shown = newText ?? string.Empty; }

	public void FinishedTextSB() { shown = DynamicTextParsing.TextBuffer.read(buffer); }
}
