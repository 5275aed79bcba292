using UnityEngine;

/// <summary>
/// Holds the picture that goes with shares. The art is not in the project, so it is a blank
/// placeholder picture.
/// </summary>
public static class SharePicLoader {
	
	public static Texture2D ShareApp;
	
	public static void init() {
		ShareApp = new Texture2D(512, 512);
	}
}
