/*
 * Checks the round panel's scores, colours and caption, its keys in the Rush and Tutorial scenes,
 * and the size of the Play and Quit icons.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PanelTests : GameTest
{
	[Fact]
	public void RoundPanelShowsScoresWithEachPairsWinnerInYellow()
	{
		PlayGameServices.authenticate();
		// Lower time wins round 0 and higher points win round 1, marked yellow; with one round
		// each and round 2 not played, the caption is DRAW.
		scene.panel.UpdateRoundUI(Turn.ParseToList("local-player;12;0;1;opponent;20;0;1;local-player;300;1;2;opponent;350;1;2"), false, true);

		Assert.Equal(new[] { "12 s*", "20 s", "300 pts", "350 pts*", "Waiting", "-" },
			scene.scores.Select(s => s.text + (s.color.Equals(Color.yellow) ? "*" : "")));
		Assert.Equal("You", scene.panel.playerLabel1.text);
		Assert.Equal("DRAW", scene.panel.panelCaptionLabel.text);
		Assert.False(scene.nextButton.activeSelf);
	}

	[Fact]
	public void KeyAShowsTheSampleAndEscapeGoesHomeOnlyFromRush()
	{
		Engine.PressKey(KeyCode.A);
		Assert.True(scene.panel.panel.activeSelf);
		Assert.Equal("33 pts", scene.scores[2].text);
		Assert.Equal("Your Turn", scene.panel.panelCaptionLabel.text);
		scene.panel.DismissResultPanel();
		Assert.False(scene.panel.panel.activeSelf);
		Engine.PressKey(KeyCode.Escape);
		Assert.Equal("HomePage", Application.loadedLevelName);

		scene = new Scene("Tutorial");
		// In the Tutorial scene neither key opens the panel or leaves the level.
		Engine.PressKey(KeyCode.A);
		Engine.PressKey(KeyCode.Escape);
		Assert.Equal("Tutorial", Application.loadedLevelName);
		Assert.False(scene.panel.panel.activeSelf);
	}

	[Fact]
	public void PlayAndQuitIconsTakeTheirAtlasSize()
	{
		scene.panel.UpdateRoundUI(Turn.ParseToList(""), false, false);
		Assert.Equal("ChallenceModeEnd_QuitIcon", scene.nextIcon.spriteName);
		Assert.Equal(128, scene.nextIcon.transform.localScale.x);
	}
}
