using UnityEngine;

public enum AppStore {
	AMAZON,
	GOOGLE,
	APPLE,
}

/// <summary>
/// The build's settings, set in the scene.
/// </summary>
[System.Serializable]
public class AppConfig {

	/// <summary>
	/// The store this build is published in.
	/// </summary>
	public AppStore appStore;
}

public class AppConfigController : MonoBehaviour {

	public AppConfig currentAppConfig;

	private static AppConfigController _instance;

	void Awake () {
		_instance = this;
	}

	public static AppConfig GetCurrentAppConfig () {
		return _instance.currentAppConfig;
	}
}
