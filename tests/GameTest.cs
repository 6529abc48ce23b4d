using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts a fresh game: a clean engine, PlayerPrefs and play service, then the scene as the
/// start builds it; its first frame is the test's.
/// </summary>
public abstract class GameTest
{
	protected Scene scene;
	protected StringWriter log = new StringWriter();

	protected GameTest()
	{
		Engine.Reset();
		GPGTurnBasedMultiplayer.reset();
		GameData.isPremium = false;
		Console.SetOut(log);
		Scene.Boot();
		scene = new Scene("Rush");
	}

	protected void Click(GameObject button)
	{
		Engine.Frame();
		button.SendMessage("OnClick");
	}
}
