/*
 * Drives the game through a fixed script of numbered jobs and prints what each step leaves behind.
 * Main first subscribes to the mission events and queues two opponent matches. It then boots the
 * persistent objects and builds a Rush scene. From there each job sets profile or run figures,
 * advances frames through Engine, sends clicks or key presses, and prints the resulting state. The
 * field scene holds the Scene built last, and the helpers below read it, so a job that rebuilds
 * the level must reassign it before any helper runs.
 */
using System;
using System.Collections;
using System.Linq;
using Evsarix;
using Evsarix.SinaWeibo;
using UnityEngine;

/// <summary>
/// The start: does Unity's part (builds the scene, runs frames, presses keys and clicks), plays the run's
/// figures and the other player's side, and runs each job through the game's own scripts.
/// </summary>
public static class Program
{
	/// <summary>
	/// Reassigned each time a level is rebuilt; ShowPanel, PanelState, Language and the jobs read
	/// whichever Scene it points to.
	/// </summary>
	static Scene scene;

	public static void Main()
	{
		// Subscribed before anything is built, so every unlock and completion raised from then on
		// is printed as it happens.
		MissionsController.OnMissionUnlocked += m => Console.WriteLine("  unlocked: " + m);
		MissionsController.OnMissionCompleted += m => Console.WriteLine("  completed: " + m + " \"" + MissionsController.getMissionName(m) + "\"");

		// The other player starts two matches while this game is closed; they wait in the service.
		foreach (string id in new[] { "A", "B" })
			GPGTurnBasedMultiplayer.otherPlayerTakesTurn(id, "opponent;15;0;42");

		// Boot creates the TurnBaseController and the Music object with DontDestroy, so it runs
		// once, before the first Scene loads a level.
		Scene.Boot();
		scene = new Scene("Rush");
		Engine.Frame();

		Job(1, "Goals during a run");
		// No TapToStart has been sent yet, so the game is still in its initial menu state and
		// these 600 m are set outside a run.
		scene.player.distanceTravelled = 600;
		Engine.Frame();
		Console.WriteLine("  in the menu, 600 m: nothing completes");
		// TapToStart hides the result panel, zeroes score, coins, counters and distance, raises
		// OnPrepareRun and switches to playing; the figures set after it are the only ones this
		// run sees.
		scene.game.guiEvent(GuiEvents.GuiEventType.TapToStart);
		scene.player.distanceTravelled = 420;
		scene.game.currentScore = 30;
		Engine.Frame();
		scene.player.distanceTravelled = 1200;
		scene.game.currentCoins = 40;
		scene.game.currentScore = 30000;
		// A second frame with unchanged figures shows whether any goal is reported more than once.
		Engine.Frame();
		Engine.Frame();
		Console.WriteLine("  1200 m and 30000 points: Run1000 and Score25K are other scenes' goals; each goal once");
		Console.WriteLine("  this run: " + string.Join(", ", scene.missions.accomplishedThisRun));

		Job(2, "Profile goals at the start of a run");
		// Profile values are written to PlayerPrefs before TapToStart, so anything listening on
		// OnPrepareRun, which fires after the run's figures are reset, can read them.
		PlayerData.numCharactersUnlocked = 3;
		// MegaCoin is never set before this point, so it reads 0 from PlayerPrefs and one power-up
		// stays at level 0.
		PlayerData.powerupBoost = PlayerData.powerupCoinValues = PlayerData.powerupInvisibility = PlayerData.powerupMagnet = 1;
		scene.game.guiEvent(GuiEvents.GuiEventType.TapToStart);
		Console.WriteLine("  one power-up still at level 0: no BasicPowers yet");
		// All five power-ups are now at 5; the second TapToStart starts a fresh run with these
		// levels.
		PlayerData.powerupMegaCoin = 5;
		PlayerData.powerupBoost = PlayerData.powerupCoinValues = PlayerData.powerupInvisibility = PlayerData.powerupMagnet = 5;
		scene.game.guiEvent(GuiEvents.GuiEventType.TapToStart);

		Job(3, "Maths goals");
		// Stored under the key "CorrectMathsQuestion" plus the incident type, here
		// "CorrectMathsQuestionChance", as 60.
		PlayerData.setCorrectMathsQuestion(IncidentController.IncidentType.Chance, 60);
		PlayerData.totalQuizReward = 12;
		PlayerData.ConsecutiveCorrectMathsQuestionHalfTime = 10;
		PlayerData.totalSurvival = 25;
		// checkMathsMissions runs three times on unchanged counters, so the later passes show what
		// happens to goals already reached.
		for (int check = 1; check <= 3; check++)
		{
			Console.WriteLine("  60 chance answers, 12 quizzes, 10 quick answers, 25 survivals; check " + check + ":");
			scene.missions.checkMathsMissions();
		}

		Job(4, "Goal titles and descriptions");
		// NONE sits next to three real goals so the output shows what the name and info lookups
		// return for it.
		foreach (var m in new[] { MissionsController.MissionList.Coin30, MissionsController.MissionList.Run1KNoPowerUp, MissionsController.MissionList.Resurrect2, MissionsController.MissionList.NONE })
			Console.WriteLine("  " + m + ": " + MissionsController.getMissionName(m) + " - " + MissionsController.getMissionInfo(m));
		// The flag is on only for this one lookup and is reset right after, so later jobs run with
		// it off.
		scene.game.isMathsFortuneTeller = true;
		Console.WriteLine("  fortune teller: " + MissionsController.getMissionName(MissionsController.MissionList.Resurrect2) + " - " + MissionsController.getMissionInfo(MissionsController.MissionList.Resurrect2));
		scene.game.isMathsFortuneTeller = false;

		Job(5, "The mission sound follows the sound-volume setting");
		// The setter stores 0.4 under settingsSoundVolume and raises OnSoundVolumeChanged with 0.4
		// before the run's next frame.
		PlayerData.settingsSoundVolume = 0.4f;
		Console.WriteLine("  volume set to 0.4; an Ahead power-up in the run:");
		// The run is still playing from the TapToStart in job 2, so the Ahead flag is raised
		// inside a run before the frame.
		scene.game.isAheadUsed = true;
		Engine.Frame();

		Console.WriteLine();
		Console.WriteLine("== Jobs 6 to 10: the two-player challenge");
		Console.WriteLine("[6] before the game started, the other player started matches A and B; loading before sign-in:");
		// LoadMatches is called before FindChallenge, the order the printed step calls loading
		// before sign-in.
		TurnBaseController.LoadMatches();
		Console.WriteLine("[7] FindChallenge:");
		TurnBaseController.FindChallenge();
		Engine.Frame(0.5f);
		ShowPanel();
		Console.WriteLine("[6] MatchInfo: " + PlayerPrefs.GetString("MatchInfo"));
		// Match D is queued after A and B are already known; the next print checks whether
		// MatchInfo changed.
		GPGTurnBasedMultiplayer.otherPlayerTakesTurn("D", "opponent;9;0;8");
		Engine.Frame(0.5f);
		Console.WriteLine("[7] the other player starts match D, a fourth: it does not open; MatchInfo: " + PlayerPrefs.GetString("MatchInfo"));
		Console.WriteLine("[7] inbox, match A:");
		Inbox("A");
		Console.WriteLine("[8] the next button is clicked:");
		// The lines after the click read Level, PlayMode and PuzzleLevel back from PlayerPrefs,
		// along with the run and panel state.
		Click(scene.nextButton);
		Console.WriteLine("[8] Level " + PlayerPrefs.GetString("Level") + ", PlayMode " + PlayerPrefs.GetInt("PlayMode") + ", PuzzleLevel " + PlayerPrefs.GetInt("PuzzleLevel")
			+ "; run " + scene.game.currentGameState + ", panel " + PanelState());
		// Distance is set before EndTurnWithScore, so the turn ends with 180 m on the runner.
		scene.player.distanceTravelled = 180;
		Console.WriteLine("[9] the run ends after 12 s:");
		TurnBaseController.EndTurnWithScore(12);
		ShowPanel();
		Console.WriteLine("[9] MatchInfo: " + PlayerPrefs.GetString("MatchInfo"));
		// Each row is one opponent turn: score, turn number, a third value sent as is, and the
		// score this player's following turn ends with; the two rows give two more rounds of match
		// A.
		foreach (int[] turn in new[] { new[] { 300, 1, 77, 250 }, new[] { 100, 2, 5, 180 } })
		{
			Console.WriteLine("[9] the other player scores " + turn[0] + " in turn " + turn[1] + ":");
			// The turn data is semicolon-separated; for the first row it reads
			// "opponent;300;1;77".
			GPGTurnBasedMultiplayer.otherPlayerTakesTurn("A", "opponent;" + turn[0] + ";" + turn[1] + ";" + turn[2]);
			Engine.Frame(0.5f);
			ShowPanel();
			Click(scene.nextButton);
			Console.WriteLine("[9] PuzzleLevel " + PlayerPrefs.GetInt("PuzzleLevel") + "; the run ends with " + turn[3] + " points:");
			TurnBaseController.EndTurnWithScore(turn[3]);
			ShowPanel();
		}
		// Match A must still be in the list here, because a is read without a null check.
		GPGTurnBasedMatch a = GPGTurnBasedMultiplayer.matches.Find(m => m.matchId == "A");
		Console.WriteLine("[9] match A " + a.status + ", results: " + string.Join(", ", a.results.Select(r => r.participantId + " " + r.result)));

		Console.WriteLine("[8] inbox, match B; one turn of 20 s:");
		Inbox("B");
		Click(scene.nextButton);
		// A single turn of 20 for B, to be set against the 15 queued for B before the game
		// started.
		TurnBaseController.EndTurnWithScore(20);
		Console.WriteLine("[10] match B on the other player's turn, from the inbox; its 15 s beat 20 s:");
		Inbox("B");
		scene.panel.DismissResultPanel();
		Console.WriteLine("[8] \"Quit Match\" clicked:");
		Click(scene.nextButton);
		Console.WriteLine("[8] match B " + GPGTurnBasedMultiplayer.matches.Find(m => m.matchId == "B").status + ", level " + Application.loadedLevelName);

		// E and F are queued before the scene is rebuilt, so they are already waiting when
		// LoadMatches runs.
		GPGTurnBasedMultiplayer.otherPlayerTakesTurn("E", "opponent;9;0;8");
		GPGTurnBasedMultiplayer.otherPlayerTakesTurn("F", "opponent;9;0;8");
		scene = new Scene("Rush");
		// The new Scene's AudioContainer became the static instance in its Awake; emptying its
		// clips makes getAudioClip return null for every name.
		scene.audioContainer.audioClips = new AudioClip[0];
		Engine.Frame();
		TurnBaseController.LoadMatches();
		Console.WriteLine("[6] the other player started E and F; back in Rush, matches reloaded (A and B are over, three at most): " + PlayerPrefs.GetString("MatchInfo"));
		Console.WriteLine("[8] inbox, match E, in a build whose scene lacks the click sound; Play:");
		Inbox("E");
		Click(scene.nextButton);
		Console.WriteLine("[8] silent; PuzzleLevel " + PlayerPrefs.GetInt("PuzzleLevel") + ", run " + scene.game.currentGameState);
		Console.WriteLine("[10] Escape in Rush:");
		Engine.PressKey(KeyCode.Escape);
		Console.WriteLine("[10] level " + Application.loadedLevelName);
		// Tutorial is built as a fresh Scene, so scene now refers to that level's panel and
		// buttons.
		scene = new Scene("Tutorial");
		Engine.Frame();
		Console.WriteLine("[10] Tutorial, key A, the sample list:");
		Engine.PressKey(KeyCode.A);
		ShowPanel();
		scene.panel.DismissResultPanel();
		Console.WriteLine("[10] DismissResultPanel: panel " + PanelState());
		Engine.PressKey(KeyCode.A);
		scene.panel.gameObject.SendMessage("OnHomeButtonPressed");
		Console.WriteLine("[10] key A, then the home button: level " + Application.loadedLevelName + ", panel " + PanelState());

		Job(11, "ChangeUIAtlas's editor commands");
		Engine.PressKey(KeyCode.A);
		// Each check runs before and after its change command, so the prints bracket the swap from
		// ChallengeAtlas to ChallengeAtlasHD and from MainFont to MainFontHD.
		foreach (string command in new[] { "checkAtlas", "changeAtlas", "checkAtlas", "checkFont", "changeFonts", "checkFont" })
		{
			Console.WriteLine("  " + command + ":");
			scene.changeUIAtlas.gameObject.SendMessage(command);
		}

		Job(12, "DevicesLanguageChecking");
		// Each call sets both the system language and the device locale, then adds a new checker;
		// Chinese appears twice so that zh_CN and zh_TW are tried separately.
		Language(SystemLanguage.German, "de_DE");
		Language(SystemLanguage.Korean, "ko_KR");
		Language(SystemLanguage.Chinese, "zh_CN");
		Language(SystemLanguage.Chinese, "zh_TW");
		Language(SystemLanguage.Japanese, "ja_JP");
		Language(SystemLanguage.Unknown, "");
		// With the debug flag on, French is passed as the debug language, on top of the Unknown
		// device settings left by the last call.
		DevicesLanguageChecking checking = scene.AddLanguageChecking(true, "French");
		Console.WriteLine("  debug language French: " + scene.localization.currentLanguage + ", font " + scene.fonts[0].replacement.name);
		checking.updateLanguage("Korean");
		Console.WriteLine("  updateLanguage(\"Korean\"): " + scene.localization.currentLanguage + ", font " + scene.fonts[0].replacement.name);

		Job(13, "DontDestroy");
		// HomePage is loaded without building a new Scene, so the counts show which of these types
		// outlived the load.
		Application.LoadLevel("HomePage");
		Console.WriteLine("  HomePage loaded: DontDestroy objects " + UnityEngine.Object.FindObjectsOfType(typeof(DontDestroy)).Length
			+ ", TurnBaseController " + UnityEngine.Object.FindObjectsOfType(typeof(TurnBaseController)).Length
			+ ", GameController " + UnityEngine.Object.FindObjectsOfType(typeof(GameController)).Length
			+ ", LockRotation " + UnityEngine.Object.FindObjectsOfType(typeof(LockRotation)).Length);
		// Rebuilt so the remaining jobs have a LockRotation, an OtherAppButton and a pool to work
		// on.
		scene = new Scene("Rush");

		Job(14, "LockRotation");
		// Scene set the coin's target to (0, 90, 0); the coin is turned away from it to see where
		// one frame leaves it.
		scene.lockRotation.transform.eulerAngles = new Vector3(30, 0, 10);
		Engine.Frame();
		Console.WriteLine("  turned to (30, 0, 10), after a frame: " + scene.lockRotation.transform.eulerAngles);
		scene.lockRotation.targetRotation = new Vector3(0, 180, 0);
		Engine.Frame();
		Console.WriteLine("  target (0, 180, 0), after a frame: " + scene.lockRotation.transform.eulerAngles);

		Job(15, "OtherAppButton");
		// GetCurrentAppConfig returns the current instance's object, so changing appStore on it
		// changes what that call returns for each click.
		foreach (AppStore store in new[] { AppStore.AMAZON, AppStore.GOOGLE, AppStore.APPLE })
		{
			scene.appConfig.currentAppConfig.appStore = store;
			Console.Write("  " + store + " build: ");
			Click(scene.otherAppButton.gameObject);
		}

		Job(16, "Test_Pool");
		// Pool advances a frame before printing Engine.labels, so each printout follows the clicks
		// made before it.
		Pool("start");
		for (int i = 0; i < 3; i++)
			Engine.ClickButton("GET");
		Pool("GET x3");
		Engine.ClickButton("REL");
		Pool("REL");
		for (int i = 0; i < 9; i++)
			Engine.ClickButton("GET");
		Pool("GET x9, the last on an empty pool");

		Job(17, "SinaWeiboUnityMessageHandler");
		SinaWeiboUnityMessageHandler handler = new SinaWeiboUnityMessageHandler();
		WeiboSession session = new WeiboSession();
		// The exception table carries a name and a reason; the first two names differ only by
		// prefix, and the third is unrelated.
		handler.HandleMessage(Message("onSinaWeiboLogin", "SinaWeiboSessionCancelledException", "user cancelled"), session);
		handler.HandleMessage(Message("onSinaWeiboLogin", "EvsarixSinaWeiboSessionCancelledException", "closed"), session);
		handler.HandleMessage(Message("onSinaWeiboLogin", "IOException", "network down"), session);
		// A null name makes Message build Params with no "exception" key at all.
		handler.HandleMessage(Message("onSinaWeiboLogout", null, null), session);
		handler.HandleMessage(Message("onSinaWeiboShare", null, null), session);
		Console.WriteLine("  onSinaWeiboShare: dropped");
		// OtherCallback implements only IEvsarixCallback, not ISinaWeiboSessionCallback.
		handler.HandleMessage(Message("onSinaWeiboLogin", null, null), new OtherCallback());
		Console.WriteLine("  a login for another callback type: dropped");

	}

	/// <summary>
	/// Separates jobs in the output with a blank line and a numbered heading.
	/// </summary>
	static void Job(int number, string title)
	{
		Console.WriteLine();
		Console.WriteLine("== Job " + number + ": " + title);
	}

	/// <summary>NGUI delivers a click within a frame, by SendMessage("OnClick").</summary>
	static void Click(GameObject button)
	{
		// The frame comes first, so the scene has run a frame before OnClick arrives.
		Engine.Frame();
		button.SendMessage("OnClick");
	}

	static void Inbox(string matchId)
	{
		// inboxChoice picks which match the inbox hands to FindCurrentChallenge.
		GPGTurnBasedMultiplayer.inboxChoice = matchId;
		TurnBaseController.FindCurrentChallenge();
		Engine.Frame(0.5f);
		ShowPanel();
	}

	static string PanelState()
	{
		// Reads the inner panel object, which Scene builds inactive.
		return scene.panel.panel.activeSelf ? "shown" : "hidden";
	}

	static void ShowPanel()
	{
		// A hidden panel prints only a marker, so labels left from an earlier round are not shown
		// as current.
		if (!scene.panel.panel.activeSelf)
		{
			Console.WriteLine("  [panel hidden]");
			return;
		}
		// Scores are listed in slot order, each tagged when its color equals Color.yellow; the
		// button part shows its label, sprite name and scale, or "hidden".
		Console.WriteLine("  [panel] " + scene.panel.panelCaptionLabel.text + " | " + scene.panel.playerLabel1.text + " vs " + scene.panel.playerLabel2.text
			+ " | " + string.Join(", ", scene.scores.Select(s => s.text + (s.color.Equals(Color.yellow) ? " (yellow)" : "")))
			+ " | button: " + (scene.nextButton.activeSelf ? scene.nextLabel.text + " " + scene.nextIcon.spriteName + " " + scene.nextIcon.transform.localScale : "hidden"));
	}

	static void Language(SystemLanguage language, string locale)
	{
		// Both values are set before the new checker is activated inside AddLanguageChecking.
		Application.systemLanguage = language;
		AndroidJavaClass.deviceLocale = locale;
		scene.AddLanguageChecking(false, null);
		// fonts[0] is the reference font; its replacement shows which font the checker picked.
		Console.WriteLine("  device " + language + " (" + locale + "): " + scene.localization.currentLanguage + ", font " + scene.fonts[0].replacement.name);
	}

	static void Pool(string step)
	{
		Engine.Frame();
		Console.WriteLine("  " + step + ": " + string.Join(" ", Engine.labels));
	}

	static EvsarixCallbackUnityMessage Message(string method, string exceptionName, string reason)
	{
		// With a null exceptionName the table stays empty, so the message carries no exception
		// entry.
		Hashtable parameters = new Hashtable();
		if (exceptionName != null)
			parameters["exception"] = new Hashtable { { "name", exceptionName }, { "reason", reason } };
		return new EvsarixCallbackUnityMessage { Method = method, Params = parameters };
	}

	/// <summary>The app's side of a Weibo sign-in: it hands this callback to the bridge.</summary>
	class WeiboSession : ISinaWeiboSessionCallback
	{
		public void OnSinaWeiboLogin(SinaWeiboSessionException e) { Console.WriteLine("  login: " + Describe(e)); }
		public void OnSinaWeiboLogout(SinaWeiboSessionException e) { Console.WriteLine("  logout: " + Describe(e)); }
		/// <summary>
		/// A null exception prints as "no exception"; otherwise the exception's type name and
		/// message.
		/// </summary>
		static string Describe(SinaWeiboSessionException e) { return e == null ? "no exception" : e.GetType().Name + " (" + e.Message + ")"; }
	}

	class OtherCallback : IEvsarixCallback { }
}
