using UnityEngine;

/// <summary>
/// Holds the current run's state and figures. The run itself (movement, pickups, scoring) updates
/// the figures; guiEvent switches between the challenge panel and a new run.
/// </summary>
public class GameController : MonoBehaviour {

	public enum gameState {
		menu,
		playing,
		paused,
		gameOver,
	}

	private static GameController _instance;

	/// <summary>
	/// Raised when a new run starts, after the run's figures are back to zero.
	/// </summary>
	public static event System.Action OnPrepareRun;

	public gameState currentGameState = gameState.menu;
	public PlayerController playerController;

	public int currentScore;
	public int currentCoins;
	public int numPowerupsCollected;
	public int numResurrectUsed;
	public int numStumbles;
	public bool isAheadUsed;
	public int starSegmentLevel;
	public bool isMathsFortuneTeller;

	void Awake () {
		_instance = this;
	}

	public static GameController GetInstance () {
		return _instance;
	}

	public void guiEvent (GuiEvents.GuiEventType guiEventType) {
		switch (guiEventType) {
		case GuiEvents.GuiEventType.ChallengePanel:
			TurnBaseController.resultPanel.panel.SetActive (true);
			break;

		case GuiEvents.GuiEventType.TapToStart:
			TurnBaseController.resultPanel.panel.SetActive (false);

			currentScore = 0;
			currentCoins = 0;
			numPowerupsCollected = 0;
			numResurrectUsed = 0;
			numStumbles = 0;
			isAheadUsed = false;
			starSegmentLevel = 0;
			playerController.distanceTravelled = 0;

			if (OnPrepareRun != null)
				OnPrepareRun.Invoke ();

			currentGameState = gameState.playing;
			break;
		}
	}
}
