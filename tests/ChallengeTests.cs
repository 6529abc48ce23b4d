/*
 * Drives the turn-based challenge flow against the in-memory match service, then checks the
 * tracked MatchInfo pref, the match data and the round panel. Turns travel as
 * playerID;score;turnNum;turnLevel groups joined by ';', so "opponent;15;0;42" is the other
 * player's turn 0 on level 42. SignInWith stores such turns before the game starts and then signs
 * in, Inbox opens a chosen match, and PlayTurn plays and ends the local turn; the tests call them
 * in that order.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ChallengeTests : GameTest
{
	GPGTurnBasedMatch Match(string id) { return GPGTurnBasedMultiplayer.matches.Find(m => m.matchId == id); }

	void Inbox(string id)
	{
		GPGTurnBasedMultiplayer.inboxChoice = id;
		TurnBaseController.FindCurrentChallenge();
		// Advancing half a second lets any Invoke that the controller queued for up to that long
		// come due in this frame.
		Engine.Frame(0.5f);
	}

	/// <summary>The other player started these matches while the game was closed; the game starts and signs in.</summary>
	void SignInWith(params string[] ids)
	{
		foreach (string id in ids)
			GPGTurnBasedMultiplayer.otherPlayerTakesTurn(id, "opponent;15;0;42");
		Engine.Frame();
		PlayGameServices.authenticate();
	}

	/// <summary>Clicks Play and ends the local turn with the score.</summary>
	void PlayTurn(int score)
	{
		Click(scene.nextButton);
		TurnBaseController.EndTurnWithScore(score);
	}

	[Fact]
	public void SignInTracksAtMostThreeActiveMatchesAndLoadingBeforeItFails()
	{
		foreach (string id in new[] { "A", "B", "C", "D" })
			GPGTurnBasedMultiplayer.otherPlayerTakesTurn(id, "opponent;15;0;42");
		// B is over, so only A, C and D are tracked, each with turn -1; loading before sign-in
		// gets the stub's "not signed in" failure.
		Match("B").status = GPGTurnBasedMatchStatus.Complete;
		Engine.Frame();
		TurnBaseController.LoadMatches();
		Assert.Contains("didSucceed: False, error: not signed in", log.ToString());

		PlayGameServices.authenticate();
		Assert.Equal("A;-1;C;-1;D;-1", PlayerPrefs.GetString("MatchInfo"));
	}

	[Fact]
	public void LoadingForgetsOverMatchesAndKeepsTheTrackedTurn()
	{
		// After the fresh reset the service knows only A, so B is dropped while A keeps its stored
		// turn 2.
		PlayerPrefs.SetString("MatchInfo", "A;2;B;0");
		SignInWith("A");
		Assert.Equal("A;2", PlayerPrefs.GetString("MatchInfo"));
	}

	[Fact]
	public void PremiumLoadingAddsNoUntrackedMatch()
	{
		GameData.isPremium = true;
		SignInWith("A");
		GameData.isPremium = false;
		Assert.False(PlayerPrefs.HasKey("MatchInfo"));
	}

	[Fact]
	public void FindChallengeSignsInAndOpensANewMatchOnTheRoundPanel()
	{
		Engine.Frame();
		// With an empty match list, the stub's player selector names the first match "match-1".
		TurnBaseController.FindChallenge();
		Engine.Frame(0.5f);
		Assert.True(PlayGameServices.isSignedIn());
		Assert.Equal("match-1;-1", PlayerPrefs.GetString("MatchInfo"));
		Assert.True(scene.panel.panel.activeSelf);
		Assert.Equal("Your Turn", scene.scores[0].text);
		Assert.Equal("Play", scene.nextLabel.text);
	}

	[Fact]
	public void AFourthMatchOpensOnlyForPremium()
	{
		SignInWith("A", "B", "C", "D");
		Inbox("D");
		// D would be the fourth tracked match, so without premium the panel stays shut.
		Assert.False(scene.panel.panel.activeSelf);

		GameData.isPremium = true;
		Inbox("D");
		GameData.isPremium = false;
		Assert.True(scene.panel.panel.activeSelf);
		Assert.EndsWith("D;-1", PlayerPrefs.GetString("MatchInfo"));
	}

	[Fact]
	public void PlayStartsARunOnTheOpponentsLevel()
	{
		SignInWith("A");
		Inbox("A");
		Click(scene.nextButton);

		// Level 42 and mode 0 come from the opponent's level and turn-number fields; the next test
		// gets 7 and 1 from "opponent;30;1;7".
		Assert.Equal("Normal", PlayerPrefs.GetString("Level"));
		Assert.Equal(0, PlayerPrefs.GetInt("PlayMode"));
		Assert.Equal(42, PlayerPrefs.GetInt("PuzzleLevel"));
		Assert.True(TurnBaseController.isInChallengeGame);
		Assert.Equal(GameController.gameState.playing, scene.game.currentGameState);
		Assert.False(scene.panel.panel.activeSelf);
		Assert.True(scene.nextButton.audio.isPlaying);
	}

	[Fact]
	public void ANewRoundGetsANewTurnNumber()
	{
		SignInWith("A");
		Inbox("A");
		PlayTurn(12);
		GPGTurnBasedMultiplayer.otherPlayerTakesTurn("A", "opponent;30;1;7");
		Engine.Frame(0.5f);
		Click(scene.nextButton);
		Assert.Equal(1, PlayerPrefs.GetInt("PlayMode"));
		Assert.Equal(7, PlayerPrefs.GetInt("PuzzleLevel"));
	}

	[Fact]
	public void ReopenedMatchWorksOutTheTurnFromItsData()
	{
		SignInWith();
		GPGTurnBasedMultiplayer.otherPlayerTakesTurn("A", "opponent;15;0;42;local-player;12;0;42;opponent;30;1;7");
		Engine.Frame(0.5f);
		Assert.Equal("A;0", PlayerPrefs.GetString("MatchInfo"));
	}

	[Fact]
	public void QuitMatchOutOfTurnLeavesTheMatchAndGoesHome()
	{
		SignInWith("A");
		Inbox("A");
		PlayTurn(20);
		// Once the turn is sent it is the other player's turn, so the panel offers to quit.
		Inbox("A");
		Assert.Equal("Quit Match", scene.nextLabel.text);
		Assert.Equal("Waiting", scene.panel.panelCaptionLabel.text);

		Click(scene.nextButton);
		Assert.Equal(GPGTurnBasedMatchStatus.Complete, Match("A").status);
		Assert.Equal("HomePage", Application.loadedLevelName);
	}

	[Fact]
	public void EndingATurnSendsItAndAdvancesTheTrackedTurn()
	{
		SignInWith("A");
		Inbox("A");
		PlayTurn(12);

		// The local turn is appended with the stub's player id, the opponent's turn number 0 and
		// level 42, and the tracked turn moves from -1 to 0.
		Assert.Equal("opponent;15;0;42;local-player;12;0;42", System.Text.Encoding.UTF8.GetString(Match("A").matchData));
		Assert.False(Match("A").isLocalPlayersTurn);
		Assert.Equal("A;0", PlayerPrefs.GetString("MatchInfo"));
		Assert.True(scene.panel.panel.activeSelf);
		Assert.Equal("12 s", scene.scores[1].text);
	}

	[Theory]
	[InlineData(12, 250, 180, "You Win", GPGTurnBasedParticipantResultStatus.Win)]
	[InlineData(20, 250, 90, "You Lose", GPGTurnBasedParticipantResultStatus.Loss)]
	public void TheSixthTurnEndsTheMatchWithItsWinner(int first, int second, int third, string caption, GPGTurnBasedParticipantResultStatus local)
	{
		SignInWith("A");
		Inbox("A");
		// In the first row the local player takes round 0 (12 s against 15 s) and round 2 (180
		// against 100) and loses round 1 (250 against 300), so it wins; in the second row it loses
		// all three (20 against 15, 250 against 300, 90 against 100).
		PlayTurn(first);
		GPGTurnBasedMultiplayer.otherPlayerTakesTurn("A", "opponent;300;1;7");
		Engine.Frame(0.5f);
		PlayTurn(second);
		GPGTurnBasedMultiplayer.otherPlayerTakesTurn("A", "opponent;100;2;5");
		Engine.Frame(0.5f);
		PlayTurn(third);

		Assert.Equal(GPGTurnBasedMatchStatus.Complete, Match("A").status);
		Assert.Equal(new[] { "p_1 " + local, "p_2 " + (local == GPGTurnBasedParticipantResultStatus.Win ? "Loss" : "Win") },
			Match("A").results.Select(r => r.participantId + " " + r.result));
		Assert.Equal(caption, scene.panel.panelCaptionLabel.text);
		Assert.False(scene.nextButton.activeSelf);
	}

	[Fact]
	public void TurnDataParsesWholeTurnsOnly()
	{
		// Fields are read four at a time, so the trailing "b;7" makes no turn and the empty string
		// makes none.
		Assert.Equal(new[] { "a 5 1 1", "b 7 2 1" }, Turn.ParseToList("a;5;1;1;b;7;2;1").Select(t => t.playerID + " " + t.score + " " + t.turnNum + " " + t.turnLevel));
		Assert.Single(Turn.ParseToList("a;5;1;1;b;7"));
		Assert.Empty(Turn.ParseToList(""));
	}
}
