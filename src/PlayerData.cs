using UnityEngine;

/// <summary>
/// The player's saved profile and settings, kept in PlayerPrefs.
/// </summary>
public static class PlayerData {

	public static event System.Action<float> OnSoundVolumeChanged;

	/// <summary>
	/// A goal is saved under its name, as 1 once accomplished.
	/// </summary>
	public static bool getMission (MissionsController.MissionList mission) {
		return PlayerPrefs.GetInt (mission.ToString ()) == 1;
	}

	public static void setMission (MissionsController.MissionList mission, bool accomplished) {
		PlayerPrefs.SetInt (mission.ToString (), accomplished ? 1 : 0);
	}

	/// <summary>
	/// Full volume until the player changes it; each change is announced through OnSoundVolumeChanged.
	/// </summary>
	public static float settingsSoundVolume {
		get { return PlayerPrefs.GetFloat ("settingsSoundVolume", 1f); }
		set {
			PlayerPrefs.SetFloat ("settingsSoundVolume", value);
			if (OnSoundVolumeChanged != null)
				OnSoundVolumeChanged.Invoke (value);
		}
	}

	public static int numCharactersUnlocked { get { return PlayerPrefs.GetInt ("numCharactersUnlocked"); } set { PlayerPrefs.SetInt ("numCharactersUnlocked", value); } }

	// Power-up levels, from 0 up to 5.
	public static int powerupBoost { get { return PlayerPrefs.GetInt ("powerupBoost"); } set { PlayerPrefs.SetInt ("powerupBoost", value); } }
	public static int powerupCoinValues { get { return PlayerPrefs.GetInt ("powerupCoinValues"); } set { PlayerPrefs.SetInt ("powerupCoinValues", value); } }
	public static int powerupInvisibility { get { return PlayerPrefs.GetInt ("powerupInvisibility"); } set { PlayerPrefs.SetInt ("powerupInvisibility", value); } }
	public static int powerupMagnet { get { return PlayerPrefs.GetInt ("powerupMagnet"); } set { PlayerPrefs.SetInt ("powerupMagnet", value); } }
	public static int powerupMegaCoin { get { return PlayerPrefs.GetInt ("powerupMegaCoin"); } set { PlayerPrefs.SetInt ("powerupMegaCoin", value); } }

	// Maths counters: quizzes aced in a row, answers right in a row (within half and a third of the
	// time, too) and deaths cheated with maths.
	public static int totalQuizReward { get { return PlayerPrefs.GetInt ("totalQuizReward"); } set { PlayerPrefs.SetInt ("totalQuizReward", value); } }
	public static int ConsecutiveCorrectMathsQuestion { get { return PlayerPrefs.GetInt ("ConsecutiveCorrectMathsQuestion"); } set { PlayerPrefs.SetInt ("ConsecutiveCorrectMathsQuestion", value); } }
	public static int ConsecutiveCorrectMathsQuestionHalfTime { get { return PlayerPrefs.GetInt ("ConsecutiveCorrectMathsQuestionHalfTime"); } set { PlayerPrefs.SetInt ("ConsecutiveCorrectMathsQuestionHalfTime", value); } }
	public static int ConsecutiveCorrectMathsQuestionThirdTime { get { return PlayerPrefs.GetInt ("ConsecutiveCorrectMathsQuestionThirdTime"); } set { PlayerPrefs.SetInt ("ConsecutiveCorrectMathsQuestionThirdTime", value); } }
	public static int totalSurvival { get { return PlayerPrefs.GetInt ("totalSurvival"); } set { PlayerPrefs.SetInt ("totalSurvival", value); } }

	/// <summary>
	/// Questions answered right at incidents of this type, in total.
	/// </summary>
	public static int getCorrectMathsQuestion (IncidentController.IncidentType incidentType) {
		return PlayerPrefs.GetInt ("CorrectMathsQuestion" + incidentType);
	}

	public static void setCorrectMathsQuestion (IncidentController.IncidentType incidentType, int count) {
		PlayerPrefs.SetInt ("CorrectMathsQuestion" + incidentType, count);
	}
}
