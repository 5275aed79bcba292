// Stands in for the screen-placement helper: puts a transform at an edge or corner of what the
// main camera shows, moved inward by an offset in pixels, keeping its z.
using UnityEngine;

public enum ScreenPosition { UpperLeft, UpperRight, LowerLeft, LowerRight, Left, Right }

public static class ScreenPlacementExtension {
	public static void ScreenPlacement(this Transform transform, ScreenPosition position) {
		ScreenPlacement(transform, position, Vector2.zero);
	}

	public static void ScreenPlacement(this Transform transform, ScreenPosition position, Vector2 pixelOffset) {
		float w = Screen.width, h = Screen.height;
		Vector2 p;
		switch (position) {
			case ScreenPosition.UpperLeft: p = new Vector2(pixelOffset.x, h - pixelOffset.y); break;
			case ScreenPosition.UpperRight: p = new Vector2(w - pixelOffset.x, h - pixelOffset.y); break;
			case ScreenPosition.LowerLeft: p = new Vector2(pixelOffset.x, pixelOffset.y); break;
			case ScreenPosition.LowerRight: p = new Vector2(w - pixelOffset.x, pixelOffset.y); break;
			case ScreenPosition.Left: p = new Vector2(pixelOffset.x, h / 2 + pixelOffset.y); break;
			default: p = new Vector2(w - pixelOffset.x, h / 2 + pixelOffset.y); break;
		}
		Vector3 world = Camera.main.ScreenToWorldPoint(p);
		transform.position = new Vector3(world.x, world.y, transform.position.z);
	}
}
