/*
 * On click, plays the "generic" clip at the saved volume if it loaded, then forwards the press to
 * the challenge panel.
 */
using UnityEngine;

public class TurnBaseNextButton : MonoBehaviour {
	public ChallengeResultPanel challengePanel;
	private AudioClip audioClip;

	// Use this for initialization
	void Start () {
		audioClip = AudioContainer.getAudioClip("generic");
	}

	void OnClick () {

		gameObject.audio.volume = PlayerData.settingsSoundVolume;
		audio.clip = audioClip;
		if (audio.clip != null) {
			audio.Play ();
		}

		challengePanel.OnNextButtonPressed ();
	}
}
