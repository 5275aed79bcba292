// Stands in for the MasterAudio sound plugin. Nothing is played: a sound that would be heard is
// printed as "sound: NAME"; bus volumes and the muted state are kept.
using System.Collections.Generic;
using UnityEngine;

public static class MasterAudio {
	static bool muted;
	static Dictionary<string, float> busVolumes = new Dictionary<string, float>();

	public static void PlaySound(string sType, float volumePercentage = 1f, float? pitch = null, float delaySoundTime = 0f, string variationName = null, bool attachToSource = false, bool isChaining = false) {
		if (!muted) Host.Print("sound", sType);
	}

	public static void StopBus(string busName) { }

	public static void FadeBusToVolume(string busName, float newVolume, float fadeTime) { busVolumes[busName] = newVolume; }

	public static void StopEverything() { }

	public static void MuteEverything() { muted = true; }

	public static void UnmuteEverything() { muted = false; }
}
