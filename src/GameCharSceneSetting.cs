using UnityEngine;

/// <summary>
/// What the current character scene offers, set in the scene.
/// </summary>
public class GameCharSceneSetting : MonoBehaviour {

	public GameCharSceneInfo gameCharSceneInfo;

	private static GameCharSceneSetting _instance;

	void Awake () {
		_instance = this;
	}

	public static GameCharSceneSetting GetGameCharSceneSetting () {
		return _instance;
	}

	public GameCharSceneInfo getGameCharSceneInfo () {
		return gameCharSceneInfo;
	}
}

[System.Serializable]
public class GameCharSceneInfo {

	/// <summary>
	/// The goals that can be completed in this scene.
	/// </summary>
	public MissionAchievement[] missionAchievementList;
}

[System.Serializable]
public class MissionAchievement {

	public MissionsController.MissionList missionKey;
}
