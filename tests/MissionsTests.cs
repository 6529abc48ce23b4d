/*
 * Checks mission goals: which goals a run completes and in what order, that they are saved in
 * PlayerData and announced through MissionsController's static events, the maths-counter goals,
 * the titles in both modes, and the mission sound's volume. Each test compares the scene
 * controller's accomplishedThisRun list entry by entry.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using M = MissionsController.MissionList;

public class MissionsTests : GameTest
{
	[Fact]
	public void GoalReachedWhilePlayingIsSavedAnnouncedPlayedAndListed()
	{
		List<M> unlocked = new List<M>(), completed = new List<M>();
		// The handlers are kept so they can be removed: the events are static and outlive this
		// test's scene, and the base class does not clear them.
		System.Action<M> onUnlocked = unlocked.Add, onCompleted = completed.Add;
		MissionsController.OnMissionUnlocked += onUnlocked;
		MissionsController.OnMissionCompleted += onCompleted;
		scene.game.guiEvent(GuiEvents.GuiEventType.TapToStart);
		// 170 completes Run160 alone; the next test's 1200 also completes Run370 and Run500.
		scene.player.distanceTravelled = 170;
		scene.game.currentCoins = 1;
		Engine.Frame();
		MissionsController.OnMissionUnlocked -= onUnlocked;
		MissionsController.OnMissionCompleted -= onCompleted;

		Assert.Equal(new[] { M.Run160 }, scene.missions.accomplishedThisRun);
		Assert.Equal(new[] { M.Run160 }, unlocked);
		Assert.Equal(new[] { M.Run160 }, completed);
		Assert.True(PlayerData.getMission(M.Run160));
		Assert.True(scene.missions.audio.isPlaying);
	}

	[Fact]
	public void GoalsCompleteOnlyWhilePlayingOnlyIfTheSceneOffersThemAndOnce()
	{
		scene.player.distanceTravelled = 200;
		// No run has started, so even 200 completes nothing.
		Engine.Frame();
		Assert.False(PlayerData.getMission(M.Run160));

		scene.game.guiEvent(GuiEvents.GuiEventType.TapToStart);
		scene.player.distanceTravelled = 1200;
		scene.game.currentCoins = 1;
		Engine.Frame();
		// The second frame repeats the check and adds nothing, and Run1000 is not saved at 1200.
		Engine.Frame();
		Assert.Equal(new[] { M.Run500, M.Run160, M.Run370, M.Run500NoTrip }, scene.missions.accomplishedThisRun);
		Assert.False(PlayerData.getMission(M.Run1000));
	}

	[Fact]
	public void ProfileGoalsAreCheckedWhenARunStarts()
	{
		PlayerData.numCharactersUnlocked = 3;
		PlayerData.powerupBoost = PlayerData.powerupCoinValues = PlayerData.powerupInvisibility = PlayerData.powerupMagnet = PlayerData.powerupMegaCoin = 1;
		scene.game.currentScore = 900;
		// Starting the run checks the profile goals and resets the score from 900 to 0; one of
		// each power-up gives BasicPowers.
		scene.game.guiEvent(GuiEvents.GuiEventType.TapToStart);

		Assert.Equal(new[] { M.Char3, M.Char2, M.BasicPowers }, scene.missions.accomplishedThisRun);
		Assert.Equal(GameController.gameState.playing, scene.game.currentGameState);
		Assert.Equal(0, scene.game.currentScore);

		PlayerData.powerupBoost = PlayerData.powerupCoinValues = PlayerData.powerupInvisibility = PlayerData.powerupMagnet = 5;
		// A new run clears the list and earned goals are not repeated; FullPowers needs all five
		// power-ups at 5.
		scene.game.guiEvent(GuiEvents.GuiEventType.TapToStart);
		Assert.Empty(scene.missions.accomplishedThisRun);
		PlayerData.powerupMegaCoin = 5;
		scene.game.guiEvent(GuiEvents.GuiEventType.TapToStart);
		Assert.Equal(new[] { M.FullPowers }, scene.missions.accomplishedThisRun);
	}

	[Fact]
	public void MathsGoalsCompleteFromTheCounters()
	{
		PlayerData.ConsecutiveCorrectMathsQuestion = 50;
		PlayerData.ConsecutiveCorrectMathsQuestionThirdTime = 10;
		PlayerData.ConsecutiveCorrectMathsQuestionHalfTime = 9;
		PlayerData.totalQuizReward = 5;
		scene.missions.checkMathsMissions();
		Assert.Equal(new[] { M.Quiz5, M.QuickMaths2, M.ConsecMaths50 }, scene.missions.accomplishedThisRun);
	}

	[Fact]
	public void TieredMathsGoalsAdvanceOneTierACall()
	{
		PlayerData.setCorrectMathsQuestion(IncidentController.IncidentType.Chance, 120);
		PlayerData.totalSurvival = 25;
		// Nothing resets the list between these calls, so all five goals from the four calls are
		// in it.
		for (int i = 0; i < 4; i++)
			scene.missions.checkMathsMissions();
		Assert.Equal(new[] { M.Chance100, M.Resurrect, M.Chance50, M.Resurrect2, M.Chance10 }, scene.missions.accomplishedThisRun);
	}

	[Fact]
	public void TitlesAndDescriptionsFollowTheFortuneTellerMode()
	{
		Assert.Equal("Spare Change?", MissionsController.getMissionName(M.Coin30));
		Assert.Equal("Collect 30 coins", MissionsController.getMissionInfo(M.Coin30));
		Assert.Equal("Resurrected!", MissionsController.getMissionName(M.Resurrect));
		Assert.Equal("?", MissionsController.getMissionInfo(M.NONE));
		// The same goals get other titles and descriptions in fortune-teller mode.
		scene.game.isMathsFortuneTeller = true;
		Assert.Equal("Sines of Life", MissionsController.getMissionName(M.Resurrect));
		Assert.Equal("Cheat death 20 times with Maths Skills.", MissionsController.getMissionInfo(M.Resurrect2));
	}

	[Fact]
	public void MissionSoundFollowsTheVolumeSetting()
	{
		Engine.Frame();
		PlayerData.settingsSoundVolume = 0.3f;
		Assert.Equal(0.3f, scene.missions.audio.volume);
		Assert.Equal(0.3f, PlayerPrefs.GetFloat("settingsSoundVolume"));

		// The replaced scene's controller keeps 0.3: only the live one follows the setting.
		MissionsController unloaded = scene.missions;
		scene = new Scene("Rush");
		Engine.Frame();
		PlayerData.settingsSoundVolume = 0.6f;
		Assert.Equal(0.6f, scene.missions.audio.volume);
		Assert.Equal(0.3f, unloaded.audio.volume);
	}
}
