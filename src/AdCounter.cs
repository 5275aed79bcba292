using UnityEngine;

/// <summary>
/// Counts the lost games since the last interstitial; Awake gives it a fixed name and keeps it
/// across scene loads.
/// </summary>
public class AdCounter : MonoBehaviour
{
	public int counter;

	void Awake () {
		name = "AdCounter";
		DontDestroyOnLoad(gameObject);
	}
}
