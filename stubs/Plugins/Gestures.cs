// Stands in for the gesture plugin: a detector in the scene turns one-finger drags into events.
using UnityEngine;

public class DragInfo {
	public Vector2 pos;
	public Vector2 delta;
	public int fingerCount;

	public DragInfo(Vector2 pos, Vector2 delta, int fingerCount) {
		this.pos = pos;
		this.delta = delta;
		this.fingerCount = fingerCount;
	}
}

public static class IT_Gesture {
	public delegate void DraggingStartHandler(DragInfo dragInfo);
	public delegate void DraggingHandler(DragInfo dragInfo);
	public delegate void DraggingEndHandler(DragInfo dragInfo);

	public static event DraggingStartHandler onDraggingStartE;
	public static event DraggingHandler onDraggingE;
	public static event DraggingEndHandler onDraggingEndE;

	internal static void draggingStart(DragInfo info) { if (onDraggingStartE != null) onDraggingStartE(info); }
	internal static void dragging(DragInfo info) { if (onDraggingE != null) onDraggingE(info); }
	internal static void draggingEnd(DragInfo info) { if (onDraggingEndE != null) onDraggingEndE(info); }
}

/// <summary>
/// Raises the drag events from the first finger: start when it first moves, one event for each
/// frame it moves (with that frame's movement in pixels), end when it lifts.
/// </summary>
public class DragDetector : MonoBehaviour {
	bool dragging;

	void Update() {
		if (Input.touchCount == 0) { dragging = false; return; }
		Touch t = Input.GetTouch(0);
		if (t.phase == TouchPhase.Moved) {
			DragInfo info = new DragInfo(t.position, t.deltaPosition, Input.touchCount);
			if (!dragging) { dragging = true; IT_Gesture.draggingStart(info); }
			IT_Gesture.dragging(info);
		} else if (t.phase == TouchPhase.Ended && dragging) {
			dragging = false;
			IT_Gesture.draggingEnd(new DragInfo(t.position, Vector2.zero, Input.touchCount));
		}
	}
}
