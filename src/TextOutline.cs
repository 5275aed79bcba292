/*
 * Draws a black outline around a GUIText by placing four black copies around it, each offset
 * diagonally by a few pixels. Start creates the copies, but only updateTextOutline copies the text
 * itself, so callers must run it after each change to the main text.
 */
using UnityEngine;

public class TextOutline : MonoBehaviour {
	
	private GUIText main;
	private GUIText[] outline = new GUIText[4];
	
	// Use this for initialization
	void  Start (){
		main = GetComponent<GUIText>();
		
		GameObject[] textParts = new GameObject[4];

		for(int i=0; i<4;i++)
		{
			textParts[i] = new GameObject(name + "_outline");
			textParts[i].transform.position = transform.position;
			textParts[i].transform.parent = main.gameObject.transform;
			outline[i] = (GUIText)textParts[i].AddComponent(typeof(GUIText));
			
			outline[i].color = Color.black;
			outline[i].fontSize = main.fontSize;
			outline[i].tabSize = main.tabSize;
			outline[i].lineSpacing = main.lineSpacing;	
			outline[i].anchor = main.anchor;
			outline[i].alignment = main.alignment;
			outline[i].font = main.font;
		}
		
		float refHeight = 320;
		float cameraScale = Screen.height / refHeight;
		// The offset scales against a 320-pixel reference height: a 1080-pixel screen gives
		// floor(2 × 3.375) = 6 pixels.
		float offset = Mathf.Floor(2 * cameraScale);
		
		outline[0].pixelOffset = new Vector2 (1 * offset, 1 * offset);
		outline[1].pixelOffset = new Vector2 (-1 * offset, 1 * offset);
		outline[2].pixelOffset = new Vector2 (1 * offset, -1 * offset);
		outline[3].pixelOffset = new Vector2 (-1 * offset, -1 * offset);
	}
	
	public void updateTextOutline(){
		for(int i=0; i<4; i++){
			outline[i].text = main.text;
			outline[i].fontSize = main.fontSize;
			outline[i].tabSize = main.tabSize;
			outline[i].lineSpacing = main.lineSpacing;	
			outline[i].anchor = main.anchor;
			outline[i].alignment = main.alignment;
			outline[i].font = main.font;
		}
	}
}
