/*
 * Gives every UIButtonSound on this object and its active children the click clip loaded from
 * Resources.
 */
using UnityEngine;

public class UIBindButtonSound : MonoBehaviour {
	void Start() {
		AudioClip audio = Resources.Load("UISound/click", typeof(AudioClip)) as AudioClip;
		foreach (UIButtonSound soundButton in this.GetComponents<UIButtonSound>()) {
				soundButton.audioClip = audio;
		}

		// This also returns this object's own components, which get the same clip a second time.
		foreach (UIButtonSound soundButton in this.GetComponentsInChildren<UIButtonSound>()) {
			soundButton.audioClip = audio;
		}
	}
}
