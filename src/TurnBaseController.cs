/*
 * Runs two-player challenge matches through the turn-based multiplayer service, keeping a
 * per-match turn counter in PlayerPrefs and a list of turns parsed from each match's data.
 * Authentication starts a load of all matches, which prunes and tops up the saved counters. A
 * match change caches the match, parses its data and shows the challenge panel half a second
 * later. StartGame appends a local turn and starts play. EndTurnWithScore fills in that turn's
 * score, then either takes the turn or, from six turns on, finishes the match with per-round win
 * counts.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Linq;

public class TurnBaseController : MonoBehaviour {

	/// <summary>
	/// Set in Awake; the static EndTurnWithScore forwards through it.
	/// </summary>
	public static TurnBaseController instance;
	/// <summary>
	/// Set true when StartGame launches a level, and false once that level's score is submitted.
	/// </summary>
	public static bool isInChallengeGame = false;

    public static string playerID
    {
        get
        {
            return PlayGameServices.getLocalPlayerInfo().playerId;
        }
    }

	/// <summary>
	/// Match id to the local turn counter, where -1 means newly tracked. StartGame plays turn
	/// counter+1, and a successful takeTurn increments the counter. It is persisted under
	/// "MatchInfo" as alternating id and value fields.
	/// </summary>
	private Dictionary<string,int> matchInfoDict;
	private List<Turn> turnList;
	/// <summary>
	/// Cleared after a turn is submitted, after the match is finished, or when a new match is
	/// refused.
	/// </summary>
	private GPGTurnBasedMatch _currentMatch;
	public static ChallengeResultPanel resultPanel;

	private void Awake() {
		// Keeps the listeners and match state alive across scene loads such as "HomePage".
		DontDestroyOnLoad (gameObject);
		instance = this;
	}

	// Use this for initialization
	void Start () {
		AddListeners();
		ReadMatchInfo ();
		turnList = new List<Turn> ();
	}
	
	
	private void AddListeners() {
		GPGManager.authenticationSucceededEvent += (string id) => {
			Debug.Log("local player authenticated");
			LoadMatches();
		};

		GPGTurnBasedManager.matchChangedEvent += matchChanged;
		GPGTurnBasedManager.loadMatchesCompletedEvent += OnLoadMatchesEvent;
		GPGTurnBasedManager.takeTurnCompletedEvent += OnTakeTurnCompletedEvent;
	}

	/// <summary>
	/// Drops saved entries whose match is absent or not Active. For non-premium players it then
	/// adds Active matches at -1 until three are tracked. Example: saved {A:2,B:0}, with A active,
	/// B complete and C, D active, gives {A:2,C:-1,D:-1}.
	/// </summary>
	private void OnLoadMatchesEvent(bool didSucceed, string error, List<GPGTurnBasedMatch> matches) {
		if (didSucceed) {
			ReadMatchInfo();

			List<string> completedList = new List<string>();
			foreach(KeyValuePair<string,int> pair in matchInfoDict) {
				GPGTurnBasedMatch m = matches.Find(x => x.matchId == pair.Key);
				if(m == null || m.status != GPGTurnBasedMatchStatus.Active) {
					completedList.Add(pair.Key);
				}
			}

			foreach( string key in completedList) {
				matchInfoDict.Remove(key);
			}

			if(!GameData.isPremium) {
				foreach(GPGTurnBasedMatch m in matches) {
					if(matchInfoDict.Count >= 3) {
						break;
					}

					if(!matchInfoDict.ContainsKey(m.matchId) && m.status == GPGTurnBasedMatchStatus.Active) {
						matchInfoDict.Add(m.matchId, -1);
					}
				}
			}


			SaveMatchInfo();
		}
		else {
			Debug.Log("loadMatchesCompletedEvent. didSucceed: " + didSucceed + ", error: " + error);
		}
	}

	/// <summary>
	/// An empty array decodes to an empty string, which is handed to Turn.ParseToList like any
	/// other match text.
	/// </summary>
	private void OnLoadMatchDataEvent(byte[] bytes) {
		Debug.Log("match data " + System.Text.Encoding.UTF8.GetString(bytes));
		turnList = Turn.ParseToList(System.Text.Encoding.UTF8.GetString(bytes));

		foreach (Turn t in turnList) {
			Debug.Log("Turn: " + t.playerID + " " + t.score + " " + t.turnNum + " " + t.turnLevel);
		}
	}

	private void ReadMatchInfo() {
		matchInfoDict = new Dictionary<string, int>();
		
		if (PlayerPrefs.HasKey ("MatchInfo")) {
			string str = PlayerPrefs.GetString ("MatchInfo");
			string[] dataArray = str.Split (new char[] {';'});

			// A value with no ';' leaves the dictionary empty.
			if(dataArray.Length < 2) {
				return;
			}

			// Reads id/value pairs; "m1;3;m2;-1" gives {m1:3, m2:-1}.
			for(int i = 0 ; i < dataArray.Length ; i = i + 2) {
				matchInfoDict.Add(dataArray[i],int.Parse(dataArray[i+1]));
			}
		}

	}
	private void SaveMatchInfo() {
		// An empty dictionary clears "MatchInfo", so forgotten matches are not read again.
		if (matchInfoDict.Count == 0) {
			PlayerPrefs.DeleteKey ("MatchInfo");
			return;
		}

		string str = string.Empty;
		foreach(var item in matchInfoDict) {
			str += item.Key + ";" + item.Value +";";
		}
		// Drops the trailing ';', so {a:-1} is stored as "a;-1".
		str = str.Remove(str.Length-1);
		PlayerPrefs.SetString ("MatchInfo", str);

	}

	private void matchChanged(GPGTurnBasedMatch match) {

		if (match.isLocalPlayersTurn) {
			// A non-premium player already tracking three matches has a new active match ignored.
			// This is the same cap that OnLoadMatchesEvent applies.
			if(match.status == GPGTurnBasedMatchStatus.Active && !matchInfoDict.ContainsKey(match.matchId) && matchInfoDict.Count >= 3 && !GameData.isPremium) {
					_currentMatch = null;
					return;
			}

			if(match.status == GPGTurnBasedMatchStatus.Active && !matchInfoDict.ContainsKey(match.matchId)) {
				matchInfoDict.Add(match.matchId, -1);
				SaveMatchInfo();
			}


		
		}

		// Matches where it is not the local player's turn still become current, so they can be
		// viewed.
		_currentMatch = match;

		//check if match has cached data 
		if (_currentMatch.matchData != null && _currentMatch.matchData.Length > 0) {
			Debug.Log("_currentMatch.matchData.Length " + _currentMatch.matchData.Length);
			OnLoadMatchDataEvent(_currentMatch.matchData);
		} else {
			//just send a new byte array, so empty game
			byte[] b = new byte[0];
			b.Initialize();
			OnLoadMatchDataEvent(b);
		}

		// Invoked by method name, so renaming ViewGame silently stops the panel from showing.
		Invoke("ViewGame", 0.5f);
	}

	private void EndTurnWithNextParticipantFinishedEvent() {
		Debug.Log("Finished turn " + _currentMatch.matchId + " " + matchInfoDict[_currentMatch.matchId]);
		matchInfoDict[_currentMatch.matchId] ++;
		SaveMatchInfo ();
		_currentMatch = null;
	}

	/// <summary>
	/// On failure the counter and current match stay as they were.
	/// </summary>
	private void OnTakeTurnCompletedEvent(bool didSucceed, string error) {
		if (didSucceed) {
			Debug.Log("Finished turn " + _currentMatch.matchId + " " + matchInfoDict[_currentMatch.matchId]);
			matchInfoDict[_currentMatch.matchId] ++;
			SaveMatchInfo ();
			_currentMatch = null;
		}
	}

	/// <summary>
	/// Scores turns in pairs (0,1), (2,3), (4,5). When the pair's first turn has turnNum 0, the
	/// lower score wins the round; otherwise the higher score wins. Ties go to the second turn in
	/// the first case and to the first turn otherwise. Example: turnNum 1 with scores 50 and 80
	/// gives the round to the 80.
	/// </summary>
	private void EndMatch() {

		Dictionary<string,int> dict = new Dictionary<string, int>();

		for (int i = 0; i < turnList.Count; i = i+2) {
			if(!dict.ContainsKey(turnList[i].playerID)) {
				dict.Add(turnList[i].playerID,0);
			}
			if(!dict.ContainsKey(turnList[i+1].playerID)) {
				dict.Add(turnList[i+1].playerID,0);
			}


			if(turnList[i].turnNum == 0){
				if(turnList[i].score < turnList[i+1].score) {
					dict[turnList[i].playerID] ++;
				}else {
					dict[turnList[i+1].playerID] ++;
				}
			}else {
				if(turnList[i].score < turnList[i+1].score) {
					dict[turnList[i+1].playerID] ++;
				}else {
					dict[turnList[i].playerID] ++;
				}
			}


		}

		int currentMaxScore = 0;
		string winPlayerId = string.Empty;
		// Strict comparison keeps the first player reached on a tie.
		foreach(var item in dict) {
			if(currentMaxScore < item.Value) {
				winPlayerId = item.Key;
				currentMaxScore = item.Value;
			}
		}

		string pendingParticipantId = null;
		// The opponent is only known once no auto-match slots remain; until then the id stays
		// null.
		if (_currentMatch.availableAutoMatchSlots == 0)
		{
			var pendingParticipant = _currentMatch.players
				.Where(p => p.participantId != _currentMatch.localParticipantId)
					.FirstOrDefault();

			if (pendingParticipant != null)
			{
				pendingParticipantId = pendingParticipant.participantId;
			}
		}
		
		Debug.Log("End using pendingParticipantId: " + pendingParticipantId);
		
		List<GPGTurnBasedParticipantResult> resultList = new List<GPGTurnBasedParticipantResult>();
		// The local player wins only if they hold the top round count; otherwise the opponent is
		// marked the winner.
		if (winPlayerId == playerID) {
			resultList.Add(new GPGTurnBasedParticipantResult(_currentMatch.localParticipantId,GPGTurnBasedParticipantResultStatus.Win));
			resultList.Add(new GPGTurnBasedParticipantResult(pendingParticipantId,GPGTurnBasedParticipantResultStatus.Loss));
		}else {
			resultList.Add(new GPGTurnBasedParticipantResult(_currentMatch.localParticipantId,GPGTurnBasedParticipantResultStatus.Loss));
			resultList.Add(new GPGTurnBasedParticipantResult(pendingParticipantId,GPGTurnBasedParticipantResultStatus.Win));
		}

		GPGTurnBasedMultiplayer.finishMatchWithData (_currentMatch.matchId, matchDataStringAsBytes(),resultList);
		_currentMatch = null;
	}

	public static void LoadMatches() {
		GPGTurnBasedMultiplayer.loadAllMatches ();
	}

	public static void FindChallenge() {
		Debug.Log ("--showPlayerSelector 1--");
		if (!PlayGameServices.isSignedIn ()) {
			Debug.Log ("--authenticate 1--");
				PlayGameServices.authenticate();
			Debug.Log ("--authenticate 2--");
		}
		GPGTurnBasedMultiplayer.showPlayerSelector (2, 2);
		Debug.Log ("--showPlayerSelector 2--");

	}


	public static void FindCurrentChallenge() {
		GPGTurnBasedMultiplayer.showInbox ();

	}





	public static void EndTurnWithScore(int score) {
		instance._EndTurnWithScore (score);
	}



	/// <summary>
	/// The last turn is the one StartGame appended.
	/// </summary>
	private void _EndTurnWithScore(int score) {
		isInChallengeGame = false;
		turnList [turnList.Count-1].score = score;

		GameController.GetInstance().guiEvent(GuiEvents.GuiEventType.ChallengePanel);
		resultPanel.UpdateRoundUI (turnList,false,false,true); //result true means already end

		//game end;
		if (turnList.Count >= 6) {
			EndMatch();
			return;

		}

		string pendingParticipantId = null;
		if (_currentMatch.availableAutoMatchSlots == 0)
		{
			var pendingParticipant = _currentMatch.players
				.Where(p => p.participantId != _currentMatch.localParticipantId)
				.FirstOrDefault();
			
			if (pendingParticipant != null)
			{
				pendingParticipantId = pendingParticipant.participantId;
			}
		}
		
		Debug.Log("Take Turn using pendingParticipantId: " + pendingParticipantId);
		GPGTurnBasedMultiplayer.takeTurn (_currentMatch.matchId, matchDataStringAsBytes(), pendingParticipantId);
	}

	/// <summary>
	/// Each turn becomes "playerID;score;turnNum;turnLevel", with all of them joined by ';'. This
	/// is the text OnLoadMatchDataEvent parses back.
	/// </summary>
	private byte[] matchDataStringAsBytes() {
		string str = string.Empty;

		foreach (Turn t in turnList) {
			str += t.playerID + ";" + t.score + ";" + t.turnNum + ";" + t.turnLevel + ";";
		}
		//remove last ';'
		str = str.Remove (str.Length - 1);

		return System.Text.Encoding.UTF8.GetBytes (str);
	}

	private void ViewGame() {
		//check opponent played already
		if (_currentMatch.isLocalPlayersTurn && matchInfoDict.ContainsKey(_currentMatch.matchId) && matchInfoDict[_currentMatch.matchId] == -1 && turnList.Count > 1) {     
			int lastTurn = turnList[turnList.Count-1].turnNum;
			int lastTurnCount = turnList.FindAll(x => x.turnNum == lastTurn).Count;

			if(lastTurnCount == 1) {			
				matchInfoDict[_currentMatch.matchId] = lastTurn - 1;
			}else {
				matchInfoDict[_currentMatch.matchId] = lastTurn;
			}

			Debug.Log("Set matchInfoDict turn to: " +  matchInfoDict[_currentMatch.matchId]);

			SaveMatchInfo();
		}

		GameController.GetInstance().guiEvent(GuiEvents.GuiEventType.ChallengePanel);
		// The second flag is true when the match is waiting on the opponent, complete or expired.
		resultPanel.UpdateRoundUI (turnList,_currentMatch.isLocalPlayersTurn, _currentMatch.status == GPGTurnBasedMatchStatus.ThemTurn | _currentMatch.status == GPGTurnBasedMatchStatus.Complete | _currentMatch.status == GPGTurnBasedMatchStatus.Expired,false);
	}

	//called on the button event
	public void StartGame() {

		// When it is not the local player's turn, the player leaves the match out of turn and
		// returns home.
		if(!_currentMatch.isLocalPlayersTurn) {
			GPGTurnBasedMultiplayer.leaveOutOfTurn(_currentMatch.matchId);

			Application.LoadLevel("HomePage");
			return;
		}

		bool generateNewLevel = false;
		// Reuses the opponent's level when the last turn is the round about to be played, so both
		// play the same puzzle. Otherwise it picks 0–99.
		if(turnList.Count == 0) {
			generateNewLevel = true;
		}else if(turnList[turnList.Count-1].turnNum != matchInfoDict[_currentMatch.matchId]+1){
			generateNewLevel = true;
		}



		int _level = 0;
		if(generateNewLevel) {
			_level = UnityEngine.Random.Range(0, 100);
		}else{
			_level = turnList[turnList.Count-1].turnLevel;
		}
		Debug.Log ("Start Game with level " + _level + " " + matchInfoDict [_currentMatch.matchId]);

		// The new turn has score 0 until EndTurnWithScore fills it in.
		turnList.Add (new Turn (PlayGameServices.getLocalPlayerInfo ().playerId, 0, matchInfoDict [_currentMatch.matchId] + 1, _level));
		// Stores the mode, round number and puzzle level in PlayerPrefs before the start event.
		PlayerPrefs.SetString ("Level", "Normal");
		PlayerPrefs.SetInt ("PlayMode", matchInfoDict [_currentMatch.matchId] + 1);
		PlayerPrefs.SetInt("PuzzleLevel", _level);

		isInChallengeGame = true;
		GameController.GetInstance().guiEvent(GuiEvents.GuiEventType.TapToStart);
	}

}
