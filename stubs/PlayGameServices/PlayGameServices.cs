// Stand-in for the Play Game Services plugin: sign-in of the local player and turn-based matches kept in memory on this machine.
using System;
using System.Collections.Generic;
using System.Text;

public class GPGPlayerInfo
{
	public string playerId;
}

public static class PlayGameServices
{
	internal const string localPlayerId = "local-player";
	internal static bool signedIn;

	public static void authenticate()
	{
		signedIn = true;
		GPGManager.onAuthenticationSucceeded(localPlayerId);
	}

	public static bool isSignedIn()
	{
		return signedIn;
	}

	/// <summary>The signed-in player; before sign-in its id is null.</summary>
	public static GPGPlayerInfo getLocalPlayerInfo()
	{
		GPGPlayerInfo info = new GPGPlayerInfo();
		info.playerId = signedIn ? localPlayerId : null;
		return info;
	}
}

public static class GPGManager
{
	public static event Action<string> authenticationSucceededEvent;

	internal static void onAuthenticationSucceeded(string playerId)
	{
		if (authenticationSucceededEvent != null) authenticationSucceededEvent(playerId);
	}

	internal static void clear()
	{
		authenticationSucceededEvent = null;
	}
}

public static class GPGTurnBasedManager
{
	public static event Action<GPGTurnBasedMatch> matchChangedEvent;
	public static event Action<bool, string, List<GPGTurnBasedMatch>> loadMatchesCompletedEvent;
	public static event Action<bool, string> takeTurnCompletedEvent;

	internal static void onMatchChanged(GPGTurnBasedMatch match)
	{
		if (matchChangedEvent != null) matchChangedEvent(match);
	}

	internal static void onLoadMatchesCompleted(bool didSucceed, string error, List<GPGTurnBasedMatch> matches)
	{
		if (loadMatchesCompletedEvent != null) loadMatchesCompletedEvent(didSucceed, error, matches);
	}

	internal static void onTakeTurnCompleted(bool didSucceed, string error)
	{
		if (takeTurnCompletedEvent != null) takeTurnCompletedEvent(didSucceed, error);
	}

	internal static void clear()
	{
		matchChangedEvent = null;
		loadMatchesCompletedEvent = null;
		takeTurnCompletedEvent = null;
	}
}

public static class GPGTurnBasedMultiplayer
{
	/// <summary>Every match this player is in, as the service stores them.</summary>
	public static List<GPGTurnBasedMatch> matches = new List<GPGTurnBasedMatch>();
	/// <summary>The match that the player picks when the inbox opens (host side).</summary>
	public static string inboxChoice;

	/// <summary>Makes a new two-player match that starts with the local player's turn.</summary>
	public static void showPlayerSelector(int minPlayers, int maxPlayers)
	{
		GPGTurnBasedManager.onMatchChanged(newMatch("match-" + (matches.Count + 1)));
	}

	public static void showInbox()
	{
		GPGTurnBasedMatch match = find(inboxChoice);
		if (match != null) GPGTurnBasedManager.onMatchChanged(match);
	}

	public static void loadAllMatches()
	{
		if (!PlayGameServices.signedIn)
			GPGTurnBasedManager.onLoadMatchesCompleted(false, "not signed in", null);
		else
			GPGTurnBasedManager.onLoadMatchesCompleted(true, null, new List<GPGTurnBasedMatch>(matches));
	}

	public static void takeTurn(string matchId, byte[] matchData, string pendingParticipantId)
	{
		GPGTurnBasedMatch match = find(matchId);
		if (match == null)
		{
			GPGTurnBasedManager.onTakeTurnCompleted(false, "unknown match " + matchId);
			return;
		}
		match.matchData = matchData;
		match.isLocalPlayersTurn = pendingParticipantId == match.localParticipantId;
		GPGTurnBasedManager.onTakeTurnCompleted(true, null);
	}

	public static void finishMatchWithData(string matchId, byte[] matchData, List<GPGTurnBasedParticipantResult> results)
	{
		GPGTurnBasedMatch match = find(matchId);
		match.matchData = matchData;
		match.results = results;
		match.status = GPGTurnBasedMatchStatus.Complete;
		match.isLocalPlayersTurn = false;
	}

	/// <summary>The local player leaves while it is the other's turn; the match ends for it.</summary>
	public static void leaveOutOfTurn(string matchId)
	{
		GPGTurnBasedMatch match = find(matchId);
		match.players.RemoveAll(p => p.participantId == match.localParticipantId);
		match.status = GPGTurnBasedMatchStatus.Complete;
	}

	/// <summary>
	/// The other player's device took a turn (host side): its turn is added to the match data, in the
	/// game's ';' layout, and the turn comes back to the local player. An unknown id is a new match
	/// that the other player started.
	/// </summary>
	public static void otherPlayerTakesTurn(string matchId, string turn)
	{
		GPGTurnBasedMatch match = find(matchId) ?? newMatch(matchId);
		if (match.matchData != null && match.matchData.Length > 0)
			turn = Encoding.UTF8.GetString(match.matchData) + ";" + turn;
		match.matchData = Encoding.UTF8.GetBytes(turn);
		match.isLocalPlayersTurn = true;
		GPGTurnBasedManager.onMatchChanged(match);
	}

	/// <summary>Signs out and forgets every match and listener (host side): a fresh device.</summary>
	public static void reset()
	{
		PlayGameServices.signedIn = false;
		matches.Clear();
		inboxChoice = null;
		GPGManager.clear();
		GPGTurnBasedManager.clear();
	}

	static GPGTurnBasedMatch find(string matchId)
	{
		return matches.Find(m => m.matchId == matchId);
	}

	static GPGTurnBasedMatch newMatch(string matchId)
	{
		GPGTurnBasedMatch match = new GPGTurnBasedMatch();
		match.matchId = matchId;
		match.status = GPGTurnBasedMatchStatus.Active;
		match.isLocalPlayersTurn = true;
		match.localParticipantId = "p_1";
		match.players.Add(new GPGTurnBasedParticipant("p_1"));
		match.players.Add(new GPGTurnBasedParticipant("p_2"));
		matches.Add(match);
		return match;
	}
}

public class GPGTurnBasedMatch
{
	public string matchId;
	public GPGTurnBasedMatchStatus status;
	public bool isLocalPlayersTurn;
	public byte[] matchData;
	public int availableAutoMatchSlots;
	public List<GPGTurnBasedParticipant> players = new List<GPGTurnBasedParticipant>();
	public string localParticipantId;
	/// <summary>What finishMatchWithData sent, once the match is finished.</summary>
	public List<GPGTurnBasedParticipantResult> results;
}

public class GPGTurnBasedParticipant
{
	public string participantId;

	public GPGTurnBasedParticipant(string participantId)
	{
		this.participantId = participantId;
	}
}

public enum GPGTurnBasedMatchStatus { Active, ThemTurn, Complete, Expired }

public enum GPGTurnBasedParticipantResultStatus { Win, Loss }

public class GPGTurnBasedParticipantResult
{
	public string participantId;
	public GPGTurnBasedParticipantResultStatus result;

	public GPGTurnBasedParticipantResult(string participantId, GPGTurnBasedParticipantResultStatus result)
	{
		this.participantId = participantId;
		this.result = result;
	}
}
