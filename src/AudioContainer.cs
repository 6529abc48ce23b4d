using UnityEngine;

/// <summary>
/// The scene's sound clips, looked up by name.
/// </summary>
public class AudioContainer : MonoBehaviour {

	public AudioClip[] audioClips;

	private static AudioContainer _instance;

	void Awake () {
		_instance = this;
	}

	/// <summary>
	/// Null when the scene has no clip of that name.
	/// </summary>
	public static AudioClip getAudioClip (string clipName) {
		foreach (AudioClip clip in _instance.audioClips) {
			if (clip.name == clipName) {
				return clip;
			}
		}
		return null;
	}
}
