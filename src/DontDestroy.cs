using UnityEngine;

/// <summary>
/// Keeps this object alive across scene loads; a copy placed in a scene that is loaded again is not
/// removed.
/// </summary>
public class DontDestroy : MonoBehaviour {

	// Use this for initialization
	void Awake () {
	
		DontDestroyOnLoad(gameObject);

	}

}
