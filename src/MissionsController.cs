/*
 * Awards game missions. Each mission in MissionList has a private flag that Start loads from
 * PlayerData. A mission is awarded when its flag is false and its condition holds, and the flag is
 * then set so it is not tested again. Update tests gameplay missions every frame while the game is
 * playing, using score, coins, distance and counters from the assigned GameController.
 * checkNonGameplayMissions tests character and power-up missions whenever GameController raises
 * OnPrepareRun, and checkMathsMissions tests total-based missions only when something outside
 * calls it. Every award passes through missionAccomplished, which saves the mission, raises the
 * static events, plays the mission sound and records it in accomplishedThisRun.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Other code reaches the instance through GetInstance. It needs an AudioSource on the same
/// GameObject for the mission sound and a GameController assigned to gameController, because Update
/// reads it every frame.
/// </summary>
public class MissionsController : MonoBehaviour {
	/// <summary>
	/// Members take consecutive integer values starting at 0, so inserting a member before another
	/// shifts the number of every later member. The trailing comments give the target of each
	/// mission, but the thresholds actually tested are the literals in Update,
	/// checkNonGameplayMissions and checkMathsMissions.
	/// </summary>
	public enum MissionList {
		
		//First
		Run500=0,             										//Run 500 meters
		Coin100,              										//Collect 100 coins
		Score25K,             										//Score 25000 points
		Run1000,              										//Run 1000 meters
		Run500NoCoin,         										//Collect 0 coins within 500 meters
		Coin250,              										//Collect 250 coins
		Score50K,             										//Score 50000 points
		StarBonus,            										//Fill Star Meter 3 times in a row
		Run2500,              										//Run 2500 meters
		Coin500,              										//Collect 500 coins
		Resurrect,            										//Use Resurrection 1 time
		BasicPowers,          										//Upgrade all Power Ups to level 1
		Score100K,            										//Score 100000 points
		Coin750,              										//Collect 750 coins
		Ahead,                										//Use an Ahead Power Ups
		Run2500NoTrip,        										//Run 2500 meters without tripping
		Run1000NoCoin,        										//Collect 0 coins within 1000 meters
		Run5000,              										//Run 5000 meters
		Run5000NoTrip,        										//Run 5000 meters without tripping
		Score250K,            										//Score 250000 points
		Resurrect2,           										//Use Resurrection 2 times
		Coin1000,             										//Collect 1000 coins
		Score500K,            										//Score 500000 points
		FullPowers,           										//Upgrade all Power Ups to max level
		Char2,                										//Own 2 characters
		Score1M,              										//Score 1000000 points
		Coin2500,             										//Collect 2500 coins
		Char3,                										//Own 3 characters
		Run10000,            										//Run 10000 meters
		Coin5000,             										//Collect 5000 coins
		Score2M500K,          										//Score 2500000 points
		Score5M,              										//Score 5000000 points
		Run1MNoPowerUp,       										//Run 1 mil meters without Power Ups
		Score100M,            										//Score 10000000 points
		Chance10,													//Pick up a total of 10 Random Boost Cube.
		Quiz5,            											//Ace 5 quizzes in a row!
		Chance50,													//Pick up a total of 50 Random Boost Cube.
		Quiz10,          									 		//Ace 10 quizzes in a row!
		QuickMaths1,												//Answer 10 questions in just 5 seconds.
		ConsecMaths50,												//Answer 50 questions in a row correctly.
		Chance100,													//Pick up a total of 100 Random Boost Cube.
		Quiz20,           											//Ace 20 quizzes in a row!
		QuickMaths2,												//Answer 10 questions in just 3 seconds.
		Score12,													//Score 12 points
		Score25,													//Score 25 points
		Score50,													//Score 50 points
		Score125,													//Score 125 points
		Score250,													//Score 250 points
		Score500,													//Score 500 points
		Score1K2,													//Score 1200 points
		Score2K5,													//Score 2500 points
		Run160,														//Run 160 meters
		Run370,														//Run 370 meters
		Run2000,													//Run 2000 meters
		Coin30,														//Collect 30 coins
		Coin80,														//Collect 80 coins
		Coin150,													//Collect 150 coins
		Coin350,													//Collect 350 coins
		Coin800,													//Collect 800 coins
		Coin1500,													//Collect 1500 coins
		Run150NoCoin,											//Collect 0 coins within 150 meters
		Run500NoTrip,								//Run 500 meters without tripping
		Run200NoCoin,          										//Collect 0 coins within 200 meters
		Run1000NoTrip,        										//Run 1000 meters without tripping
		Run1KNoPowerUp,       										//Run 1k meters without Power Ups

		/// <summary>
		/// NONE has no flag, no check and no case in either text lookup, so getMissionName and
		/// getMissionInfo both return "?" for it.
		/// </summary>
		NONE,
	}

	/// <summary>
	/// Awake sets this to whichever controller awoke last, and GetInstance returns it.
	/// </summary>
	private static MissionsController _instance;

	/// <summary>
	/// Update dereferences this and its playerController on every frame without a null check, so
	/// both must be set before the first frame.
	/// </summary>
	public GameController gameController;

	/// <summary>
	/// Lists, in award order, the missions that passed missionAccomplished since the last
	/// OnPrepareRun. Awards made in checkNonGameplayMissions during run preparation are included
	/// because the clear happens first.
	/// </summary>
	public List<MissionList> accomplishedThisRun = new List<MissionList>();

	/// <summary>
	/// Raised after OnMissionUnlocked and after the sound starts, once per awarded mission. Being
	/// static, subscribers must remove their handlers themselves.
	/// </summary>
	public static event System.Action<MissionList> OnMissionCompleted;
	/// <summary>
	/// Raised first for each awarded mission, right after PlayerData records it and before the
	/// sound plays.
	/// </summary>
	public static event System.Action<MissionList> OnMissionUnlocked;

	/// <summary>
	/// Each flag mirrors the saved state of the MissionList member of the same name. True means the
	/// mission is already done and its condition is no longer evaluated; false means it is still
	/// open.
	/// </summary>
	private bool Score100M;
	private bool Run1MNoPowerUp;
	private bool Score5M;
	private bool Score2M500K;
	private bool Coin5000;
	private bool Run10000;
	private bool Char3;
	private bool Coin2500;
	private bool Score1M;
	private bool Char2;
	private bool FullPowers;
	private bool Score500K;
	private bool Coin1000;
	private bool Resurrect2;
	private bool Score250K;
	private bool Run5000NoTrip;
	private bool Run5000;
	private bool Run1000NoCoin;
	private bool Run2500NoTrip;
	private bool Ahead;
	private bool Run500;
	private bool Coin100;
	private bool Score25K;
	private bool Run1000;
	private bool Run500NoCoin;
	private bool Coin250;
	private bool Score50K;
	private bool StarBonus;
	private bool Run2500;
	private bool Coin500;
	private bool Resurrect;
	private bool BasicPowers;
	private bool Score100K;
	private bool Coin750;

	private bool Chance10;
	private bool Quiz5;
	private bool Chance50;
	private bool Quiz10;
	private bool QuickMaths1;
	private bool ConsecMaths50;
	private bool Chance100;
	private bool Quiz20;
	private bool QuickMaths2;
	private bool Score12;
	private bool Score25;
	private bool Score50;
	private bool Score125;
	private bool Score250;
	private bool Score500;
	private bool Score1K2;
	private bool Score2K5;
	private bool Run160;
	private bool Run370;
	private bool Run2000;
	private bool Coin30;
	private bool Coin80;
	private bool Coin150;
	private bool Coin350;
	private bool Coin800;
	private bool Coin1500;
	private bool Run150NoCoin;
	private bool Run500NoTrip;
	private bool Run200NoCoin;
	private bool Run1000NoTrip;
	private bool Run1KNoPowerUp;
	
	/// <summary>
	/// Subscribing in Awake rather than Start means an OnPrepareRun raised before this object's
	/// Start is still received, though the mission flags are only loaded in Start.
	/// </summary>
	void Awake ()
	{
		_instance = this;
		addListeners();
	}

	/// <summary>
	/// Unhooks the static GameController and PlayerData events so a destroyed controller is not
	/// called.
	/// </summary>
	void OnDestroy()
	{
		removeListeners();
		// Undoes the subscription made in Start. Removing a handler that was never added is a
		// no-op for C# events, so this is harmless if Start never ran.
		PlayerData.OnSoundVolumeChanged -= onSoundVolumeChanged;
	}

	// Use this for initialization
	void Start () {
		// audio is the AudioSource on this GameObject. It is given the "mission" clip once here
		// and replayed by missionAccomplished for every award.
		audio.clip = AudioContainer.getAudioClip("mission");
		audio.volume = PlayerData.settingsSoundVolume;

		// Keeps the mission sound volume in step with the player's settings after this point. The
		// initial value was copied on the line above.
		PlayerData.OnSoundVolumeChanged += onSoundVolumeChanged;

		// Loads the saved completion state of every mission into its flag, so missions finished in
		// earlier sessions are skipped from the first Update onward.
		Score100M = PlayerData.getMission (MissionList.Score100M);
		Run1MNoPowerUp = PlayerData.getMission (MissionList.Run1MNoPowerUp);
		Score5M = PlayerData.getMission (MissionList.Score5M);
		Score2M500K = PlayerData.getMission (MissionList.Score2M500K);
		Coin5000 = PlayerData.getMission (MissionList.Coin5000);
		Run10000 = PlayerData.getMission (MissionList.Run10000);
		Char3 = PlayerData.getMission (MissionList.Char3);
		Coin2500 = PlayerData.getMission (MissionList.Coin2500);
		Score1M = PlayerData.getMission (MissionList.Score1M);
		Char2 = PlayerData.getMission (MissionList.Char2);
		FullPowers = PlayerData.getMission (MissionList.FullPowers);
		Score500K = PlayerData.getMission (MissionList.Score500K);
		Coin1000 = PlayerData.getMission (MissionList.Coin1000);
		Resurrect2 = PlayerData.getMission (MissionList.Resurrect2);
		Score250K = PlayerData.getMission (MissionList.Score250K);
		Run5000NoTrip = PlayerData.getMission (MissionList.Run5000NoTrip);
		Run5000 = PlayerData.getMission (MissionList.Run5000);
		Run1000NoCoin = PlayerData.getMission (MissionList.Run1000NoCoin);
		Run2500NoTrip = PlayerData.getMission (MissionList.Run2500NoTrip);
		Ahead = PlayerData.getMission (MissionList.Ahead);
		Run500 = PlayerData.getMission (MissionList.Run500);
		Coin100 = PlayerData.getMission (MissionList.Coin100);
		Score25K = PlayerData.getMission (MissionList.Score25K);
		Run1000 = PlayerData.getMission (MissionList.Run1000);
		Run500NoCoin = PlayerData.getMission (MissionList.Run500NoCoin);
		Coin250 = PlayerData.getMission (MissionList.Coin250);
		Score50K = PlayerData.getMission (MissionList.Score50K);
		StarBonus = PlayerData.getMission (MissionList.StarBonus);
		Run2500 = PlayerData.getMission (MissionList.Run2500);
		Coin500 = PlayerData.getMission (MissionList.Coin500);
		Resurrect = PlayerData.getMission (MissionList.Resurrect);
		BasicPowers = PlayerData.getMission (MissionList.BasicPowers);
		Score100K = PlayerData.getMission (MissionList.Score100K);
		Coin750 = PlayerData.getMission (MissionList.Coin750);

		// Loads the maths, chance and short-target missions, in the same pattern as the group
		// above.
		Chance10 = PlayerData.getMission (MissionList.Chance10);
		Quiz5 = PlayerData.getMission (MissionList.Quiz5);
		Chance50 = PlayerData.getMission (MissionList.Chance50);
		Quiz10 = PlayerData.getMission (MissionList.Quiz10);
		QuickMaths1 = PlayerData.getMission (MissionList.QuickMaths1);
		ConsecMaths50 = PlayerData.getMission (MissionList.ConsecMaths50);
		Chance100 = PlayerData.getMission (MissionList.Chance100);
		Quiz20 = PlayerData.getMission (MissionList.Quiz20);
		QuickMaths2 = PlayerData.getMission (MissionList.QuickMaths2);
		Score12 = PlayerData.getMission (MissionList.Score12);
		Score25 = PlayerData.getMission (MissionList.Score25);
		Score50 = PlayerData.getMission (MissionList.Score50);
		Score125 = PlayerData.getMission (MissionList.Score125);
		Score250 = PlayerData.getMission (MissionList.Score250);
		Score500 = PlayerData.getMission (MissionList.Score500);
		Score1K2 = PlayerData.getMission (MissionList.Score1K2);
		Score2K5 = PlayerData.getMission (MissionList.Score2K5);
		Run160 = PlayerData.getMission (MissionList.Run160);
		Run370 = PlayerData.getMission (MissionList.Run370);
		Run2000 = PlayerData.getMission (MissionList.Run2000);
		Coin30 = PlayerData.getMission (MissionList.Coin30);
		Coin80 = PlayerData.getMission (MissionList.Coin80);
		Coin150 = PlayerData.getMission (MissionList.Coin150);
		Coin350 = PlayerData.getMission (MissionList.Coin350);
		Coin800 = PlayerData.getMission (MissionList.Coin800);
		Coin1500 = PlayerData.getMission (MissionList.Coin1500);
		Run150NoCoin = PlayerData.getMission (MissionList.Run150NoCoin);
		Run500NoTrip = PlayerData.getMission (MissionList.Run500NoTrip);
		Run200NoCoin = PlayerData.getMission (MissionList.Run200NoCoin);
		Run1000NoTrip = PlayerData.getMission (MissionList.Run1000NoTrip);
		Run1KNoPowerUp = PlayerData.getMission (MissionList.Run1KNoPowerUp);
	}

	private void addListeners()
	{
		// When GameController prepares a run, onPrepareRun resets the per-run list and tests the
		// missions that do not depend on gameplay.
		GameController.OnPrepareRun += onPrepareRun;
	}

	private void removeListeners()
	{
		// Must mirror addListeners. Otherwise the static event keeps a reference to this destroyed
		// component.
		GameController.OnPrepareRun -= onPrepareRun;
	}

	/// <summary>
	/// Runs at the start of each run. Clearing first means accomplishedThisRun holds only awards
	/// from the coming run, including any from the check that follows.
	/// </summary>
	private void onPrepareRun()
	{
		accomplishedThisRun.Clear ();
		checkNonGameplayMissions ();
	}

	/// <summary>
	/// Returns the instance set in Awake. Before any Awake it logs an error and still returns null,
	/// so callers must handle a null result.
	/// </summary>
	public static MissionsController GetInstance()
	{
		if (_instance == null)
		{
			Debug.LogError ("MissionsController uninitialized");
		}

		return _instance;
	}
	
	/// <summary>
	/// Tests missions based on characters owned and power-up levels rather than on a run. Each test
	/// is an independent if, so one call can award several missions in the order written here.
	/// </summary>
	public void checkNonGameplayMissions()
	{
		// Char3 is tested before Char2. With three characters unlocked and neither mission done,
		// one call awards Char3 and then Char2.
		if (Char3 == false && 
		    PlayerData.numCharactersUnlocked >= 3)
		{
			Char3 = true;
			missionAccomplished (MissionsController.MissionList.Char3);
		}
		
		if (Char2 == false && 
		    PlayerData.numCharactersUnlocked >= 2)
		{
			Char2 = true;
			missionAccomplished (MissionsController.MissionList.Char2);
		}
		
		// Every one of the five power-up levels must be at least 5 before FullPowers is awarded. A
		// single level of 4 blocks it.
		if (FullPowers == false &&
		    PlayerData.powerupBoost >= 5 &&
		    PlayerData.powerupCoinValues >= 5 &&
		    PlayerData.powerupInvisibility >= 5 &&
		    PlayerData.powerupMagnet >= 5 &&
		    PlayerData.powerupMegaCoin >= 5)
		{
			FullPowers = true;
			missionAccomplished (MissionsController.MissionList.FullPowers);
		}
		
		// This is the same five-way test as FullPowers but with a minimum of 1. Because it comes
		// later, a player with every level at 5 and neither mission done gets FullPowers and then
		// BasicPowers in the same call.
		if (BasicPowers == false &&
		    PlayerData.powerupBoost >= 1 &&
		    PlayerData.powerupCoinValues >= 1 &&
		    PlayerData.powerupInvisibility >= 1 &&
		    PlayerData.powerupMagnet >= 1 &&
		    PlayerData.powerupMegaCoin >= 1)
		{
			BasicPowers = true;
			missionAccomplished (MissionsController.MissionList.BasicPowers);
		}
	}

	/// <summary>
	/// Tests missions driven by lifetime totals kept in PlayerData. It runs only when called from
	/// outside this class, neither Update nor onPrepareRun calls it.
	/// </summary>
	public void checkMathsMissions()
	{
		// The count PlayerData reports for the Chance incident type is compared against the 10, 50
		// and 100 thresholds.
		int chance = PlayerData.getCorrectMathsQuestion(IncidentController.IncidentType.Chance);

		// The chain starts at the highest threshold and stops at the first open mission it
		// matches, so each call awards at most one Chance mission. For example, with chance at 60
		// and all three open, this call awards Chance50 and a later call awards Chance10.
		if (!Chance100 && chance >= 100)
		{
			Chance100 = true;
			missionAccomplished(MissionList.Chance100);
		}
		else if (!Chance50 && chance >= 50)
		{
			Chance50 = true;
			missionAccomplished(MissionList.Chance50);
		}
		else if (!Chance10 && chance >= 10)
		{
			Chance10 = true;
			missionAccomplished(MissionList.Chance10);
		}

		// The quiz missions follow the same highest-first rule on PlayerData.totalQuizReward. With
		// 12 and all open, Quiz10 is awarded now and Quiz5 on the next call.
		int quiz = PlayerData.totalQuizReward;

		if (!Quiz20 && quiz >= 20)
		{
			Quiz20 = true;
			missionAccomplished(MissionList.Quiz20);
		}
		else if (!Quiz10 && quiz >= 10)
		{
			Quiz10 = true;
			missionAccomplished(MissionList.Quiz10);
		}
		else if (!Quiz5 && quiz >= 5)
		{
			Quiz5 = true;
			missionAccomplished(MissionList.Quiz5);
		}

		// The three streak missions below are independent ifs, each comparing its own PlayerData
		// counter with a fixed target (10, 10 and 50). All three can be awarded in one call.
		if (!QuickMaths1 && PlayerData.ConsecutiveCorrectMathsQuestionHalfTime >= 10)
		{
			QuickMaths1 = true;
			missionAccomplished(MissionList.QuickMaths1);
		}

		if (!QuickMaths2 && PlayerData.ConsecutiveCorrectMathsQuestionThirdTime >= 10)
		{
			QuickMaths2 = true;
			missionAccomplished(MissionList.QuickMaths2);
		}

		if (!ConsecMaths50 && PlayerData.ConsecutiveCorrectMathsQuestion >= 50)
		{
			ConsecMaths50 = true;
			missionAccomplished(MissionList.ConsecMaths50);
		}

		// Here Resurrect and Resurrect2 use the lifetime total PlayerData.totalSurvival with
		// thresholds 10 and 20. Update awards the same two missions on a different, per-run
		// counter.
		int resurrect = PlayerData.totalSurvival;

		// The lower threshold is tested first, so each call awards at most one of the pair. With a
		// total of 25 and both open, Resurrect is awarded on this call and Resurrect2 on the next.
		if (!Resurrect && resurrect >= 10)
		{
			Resurrect = true;
			missionAccomplished(MissionList.Resurrect);
		}
		else if (!Resurrect2 && resurrect >= 20)
		{
			Resurrect2 = true;
			missionAccomplished(MissionList.Resurrect2);
		}
	}

	/// <summary>
	/// Every condition reads the GameController's current values, and the block runs only in the
	/// playing state, so nothing is awarded while paused or between runs. The flags keep each
	/// mission to one award per session.
	/// </summary>
	private void Update()
	{
		if (gameController.currentGameState == GameController.gameState.playing)
		{
			// The checks run in the order written here, not in order of threshold. If one frame's
			// score crosses both 25000 and 100000, Score100K is awarded before Score25K, and
			// accomplishedThisRun keeps that order.
			if (Score100M == false &&
			    gameController.currentScore >= 100000000)
			{
				Score100M = true;
				missionAccomplished(MissionsController.MissionList.Score100M);
			}
			
			// Both conditions must hold in the same frame. A run with any power-up collected has
			// numPowerupsCollected above 0 and never qualifies, however far it goes.
			if (Run1MNoPowerUp == false &&
			    gameController.playerController.distanceTravelled >= 1000000 &&
			    gameController.numPowerupsCollected <= 0)
			{
				Run1MNoPowerUp = true;
				missionAccomplished(MissionsController.MissionList.Run1MNoPowerUp);
			}
			
			if (Score5M == false &&
			    gameController.currentScore >= 5000000)
			{
				Score5M = true;
				missionAccomplished(MissionsController.MissionList.Score5M);
			}	
			
			if (Score2M500K == false &&
			    gameController.currentScore >= 2500000)
			{
				Score2M500K = true;
				missionAccomplished(MissionsController.MissionList.Score2M500K);
			}
			
			if (Coin5000 == false &&
			    gameController.currentCoins >= 5000)
			{
				Coin5000 = true;
				missionAccomplished(MissionsController.MissionList.Coin5000);
			}
			
			if (Run10000 == false &&
			    gameController.playerController.distanceTravelled >= 10000)
			{
				Run10000 = true;
				missionAccomplished(MissionsController.MissionList.Run10000);
			}
			
			if (Coin2500 == false &&
			    gameController.currentCoins >= 2500)
			{
				Coin2500 = true;
				missionAccomplished(MissionsController.MissionList.Coin2500);
			}
			
			if (Score1M == false &&
			    gameController.currentScore >= 1000000)
			{
				Score1M = true;
				missionAccomplished(MissionsController.MissionList.Score1M);
			}
			
			if (Score500K == false &&
			    gameController.currentScore >= 500000)
			{
				Score500K = true;
				missionAccomplished(MissionsController.MissionList.Score500K);
			}
			
			if (Coin1000 == false &&
			    gameController.currentCoins >= 1000)
			{
				Coin1000 = true;
				missionAccomplished(MissionsController.MissionList.Coin1000);
			}
			
			// This test and the next use equality, not >=, on numResurrectUsed. A count that goes
			// straight from 0 to 2 between frames matches only Resurrect2, and a count above 2
			// matches neither.
			if (Resurrect == false &&
			    gameController.numResurrectUsed == 1)
			{
				Resurrect = true;
				missionAccomplished(MissionsController.MissionList.Resurrect);
			}
			
			if (Resurrect2 == false &&
			    gameController.numResurrectUsed == 2)
			{
				Resurrect2 = true;
				missionAccomplished(MissionsController.MissionList.Resurrect2);
			}
			
			if (Score250K == false &&
			    gameController.currentScore >= 250000)
			{
				Score250K = true;
				missionAccomplished(MissionsController.MissionList.Score250K);
			}
			
			// A single stumble before reaching 5000 meters makes numStumbles non-zero, so this
			// mission cannot be earned later in that run. The plain Run5000 check just below still
			// can.
			if (Run5000NoTrip == false &&
			    gameController.playerController.distanceTravelled >= 5000 &&
			    gameController.numStumbles == 0)
			{
				Run5000NoTrip = true;
				missionAccomplished(MissionsController.MissionList.Run5000NoTrip);
			}
			
			if (Run5000 == false &&
			    gameController.playerController.distanceTravelled >= 5000)
			{
				Run5000 = true;
				missionAccomplished(MissionsController.MissionList.Run5000);
			}
			
			// The mission is awarded on the first frame where distance is at least 1000 while
			// currentCoins is still 0. Picking up one coin before that point makes currentCoins
			// non-zero, so the coin-free condition fails.
			if (Run1000NoCoin == false &&
			    gameController.playerController.distanceTravelled >= 1000 &&
			    gameController.currentCoins == 0)
			{
				Run1000NoCoin = true;
				missionAccomplished(MissionsController.MissionList.Run1000NoCoin);
			}
			
			if (Run2500NoTrip == false &&
			    gameController.playerController.distanceTravelled >= 2500 &&
			    gameController.numStumbles == 0)
			{
				Run2500NoTrip = true;
				missionAccomplished(MissionsController.MissionList.Run2500NoTrip);
			}
			
			// Awarded on any playing frame where GameController reports that the Ahead power-up
			// has been used.
			if (Ahead == false &&
			    gameController.isAheadUsed)
			{
				Ahead = true;
				missionAccomplished(MissionsController.MissionList.Ahead);
			}
			
			if (Run500 == false &&
			    gameController.playerController.distanceTravelled >= 500)
			{
				Run500 = true;
				missionAccomplished(MissionsController.MissionList.Run500);
			}
			
			if (Coin100 == false &&
			    gameController.currentCoins >= 100)
			{
				Coin100 = true;
				missionAccomplished(MissionsController.MissionList.Coin100);
			}
			
			if (Score25K == false &&
			    gameController.currentScore >= 25000)
			{
				Score25K = true;
				missionAccomplished(MissionsController.MissionList.Score25K);
			}
			
			if (Run1000 == false &&
			    gameController.playerController.distanceTravelled >= 1000)
			{
				Run1000 = true;
				missionAccomplished(MissionsController.MissionList.Run1000);
			}
			
			if (Run500NoCoin == false &&
			    gameController.playerController.distanceTravelled >= 500 &&
			    gameController.currentCoins == 0)
			{
				Run500NoCoin = true;
				missionAccomplished(MissionsController.MissionList.Run500NoCoin);
			}
			
			if (Coin250 == false &&
			    gameController.currentCoins >= 250)
			{
				Coin250 = true;
				missionAccomplished(MissionsController.MissionList.Coin250);
			}
			
			if (Score50K == false &&
			    gameController.currentScore >= 50000)
			{
				Score50K = true;
				missionAccomplished(MissionsController.MissionList.Score50K);
			}
			
			if (Score100K == false &&
			    gameController.currentScore >= 100000)
			{
				Score100K = true;
				missionAccomplished(MissionsController.MissionList.Score100K);
			}
			
			if (Run2500 == false &&
			    gameController.playerController.distanceTravelled >= 2500)
			{
				Run2500 = true;
				missionAccomplished(MissionsController.MissionList.Run2500);
			}
			
			if (Coin500 == false &&
			    gameController.currentCoins >= 500)
			{
				Coin500 = true;
				missionAccomplished(MissionsController.MissionList.Coin500);
			}
			
			if (Coin750 == false &&
			    gameController.currentCoins >= 750)
			{
				Coin750 = true;
				missionAccomplished(MissionsController.MissionList.Coin750);
			}
			
			// The mission is awarded once starSegmentLevel reaches 3 in a frame.
			if (StarBonus == false &&
			    gameController.starSegmentLevel >= 3)
			{
				StarBonus = true;
				missionAccomplished(MissionsController.MissionList.StarBonus);
			}
			
			// The short targets from here on are tested in the same frame as the larger ones
			// above. A first frame with a score of 30 awards Score12 and Score25 together.
			if (Score12 == false &&
			    gameController.currentScore >= 12)
			{
				Score12 = true;
				missionAccomplished(MissionsController.MissionList.Score12);
			}
			
			if (Score25 == false &&
			    gameController.currentScore >= 25)
			{
				Score25 = true;
				missionAccomplished(MissionsController.MissionList.Score25);
			}
			
			if (Score50 == false &&
			    gameController.currentScore >= 50)
			{
				Score50 = true;
				missionAccomplished(MissionsController.MissionList.Score50);
			}
			
			if (Score125 == false &&
			    gameController.currentScore >= 125)
			{
				Score125 = true;
				missionAccomplished(MissionsController.MissionList.Score125);
			}
			
			if (Score250 == false &&
			    gameController.currentScore >= 250)
			{
				Score250 = true;
				missionAccomplished(MissionsController.MissionList.Score250);
			}
			
			if (Score500 == false &&
			    gameController.currentScore >= 500)
			{
				Score500 = true;
				missionAccomplished(MissionsController.MissionList.Score500);
			}
			
			if (Score1K2 == false &&
			    gameController.currentScore >= 1200)
			{
				Score1K2 = true;
				missionAccomplished(MissionsController.MissionList.Score1K2);
			}
			
			if (Score2K5 == false &&
			    gameController.currentScore >= 2500)
			{
				Score2K5 = true;
				missionAccomplished(MissionsController.MissionList.Score2K5);
			}
			
			if (Run160 == false &&
			    gameController.playerController.distanceTravelled >= 160)
			{
				Run160 = true;
				missionAccomplished(MissionsController.MissionList.Run160);
			}
			
			if (Run370 == false &&
			    gameController.playerController.distanceTravelled >= 370)
			{
				Run370 = true;
				missionAccomplished(MissionsController.MissionList.Run370);
			}
			
			if (Run2000 == false &&
			    gameController.playerController.distanceTravelled >= 2000)
			{
				Run2000 = true;
				missionAccomplished(MissionsController.MissionList.Run2000);
			}
			
			if (Coin30 == false &&
			    gameController.currentCoins >= 30)
			{
				Coin30 = true;
				missionAccomplished(MissionsController.MissionList.Coin30);
			}
			
			if (Coin80 == false &&
			    gameController.currentCoins >= 80)
			{
				Coin80 = true;
				missionAccomplished(MissionsController.MissionList.Coin80);
			}
			
			if (Coin150 == false &&
			    gameController.currentCoins >= 150)
			{
				Coin150 = true;
				missionAccomplished(MissionsController.MissionList.Coin150);
			}
			
			if (Coin350 == false &&
			    gameController.currentCoins >= 350)
			{
				Coin350 = true;
				missionAccomplished(MissionsController.MissionList.Coin350);
			}
			
			if (Coin800 == false &&
			    gameController.currentCoins >= 800)
			{
				Coin800 = true;
				missionAccomplished(MissionsController.MissionList.Coin800);
			}
			
			if (Coin1500 == false &&
			    gameController.currentCoins >= 1500)
			{
				Coin1500 = true;
				missionAccomplished(MissionsController.MissionList.Coin1500);
			}
			
			// The 150-meter and 200-meter coin-free missions share the currentCoins == 0 test. A
			// coinless run passing 200 meters with both open awards Run150NoCoin on an earlier
			// frame, or both in one frame if distance jumps past 200.
			if (Run150NoCoin == false &&
			    gameController.playerController.distanceTravelled >= 150 &&
			    gameController.currentCoins == 0)
			{
				Run150NoCoin = true;
				missionAccomplished(MissionsController.MissionList.Run150NoCoin);
			}
			
			if (Run200NoCoin == false &&
			    gameController.playerController.distanceTravelled >= 200 &&
			    gameController.currentCoins == 0)
			{
				Run200NoCoin = true;
				missionAccomplished(MissionsController.MissionList.Run200NoCoin);
			}
			
			if (Run500NoTrip == false &&
			    gameController.playerController.distanceTravelled >= 500 &&
			    gameController.numStumbles == 0)
			{
				Run500NoTrip = true;
				missionAccomplished(MissionsController.MissionList.Run500NoTrip);
			}
			
			if (Run1000NoTrip == false &&
			    gameController.playerController.distanceTravelled >= 1000 &&
			    gameController.numStumbles == 0)
			{
				Run1000NoTrip = true;
				missionAccomplished(MissionsController.MissionList.Run1000NoTrip);
			}
			
			// This uses the same power-up test as Run1MNoPowerUp at 1000 meters, so a run with no
			// power-ups reaches it long before the larger target.
			if (Run1KNoPowerUp == false &&
			    gameController.playerController.distanceTravelled >= 1000 &&
			    gameController.numPowerupsCollected <= 0)
			{
				Run1KNoPowerUp = true;
				missionAccomplished(MissionsController.MissionList.Run1KNoPowerUp);
			}
		}
	}
	/// <summary>
	/// Returns the display title for a mission. Several short-target members share a title with a
	/// larger mission, for example Coin30 with Coin100 and Score12 with Score25K.
	/// </summary>
	public static string getMissionName(MissionsController.MissionList mission)
	{
		switch	(mission)
		{
		case MissionList.Run500:
			return "Amateur Jogger";
		case MissionList.Coin100:
		case MissionList.Coin30:
			return "Spare Change?";
		case MissionList.Score25K:
		case MissionList.Score12:
			return "Explorer";
		case MissionList.Run1000:
			return "Average Jogger";
		case MissionList.Run500NoCoin:
		case MissionList.Run150NoCoin:
			return "Poor Run";
		case MissionList.Coin250:
			return "Saving Up";
		case MissionList.Score50K:
			return "Collector";
		case MissionList.StarBonus:
			return "Bonus FTW!";
		case MissionList.Run2500:
		case MissionList.Run370:
			return "Survivor";
		case MissionList.Coin500:
		case MissionList.Coin80:
			return "Save Some More!";
		case MissionList.Resurrect:
			// The two resurrection titles depend on
			// GameController.GetInstance().isMathsFortuneTeller, so this static lookup needs a
			// GameController instance whenever it is asked for Resurrect or Resurrect2.
			if (GameController.GetInstance().isMathsFortuneTeller)
				return "Sines of Life";
			else
				return "Resurrected!";
		case MissionList.BasicPowers:
			return "All Prepped";
		case MissionList.Score100K:
		case MissionList.Score25:
			return "Running Hero";
		case MissionList.Coin750:
		case MissionList.Coin150:
			return "Coin Grabber";
		case MissionList.Ahead:
			return "Getting Ahead";
		case MissionList.Run2500NoTrip:
		case MissionList.Run500NoTrip:
			return "Stone Feet";
		case MissionList.Run1000NoCoin:
		case MissionList.Run200NoCoin:
			return "Money Is Evil";
		case MissionList.Run5000:
		case MissionList.Run160:
			return "The Marathon";
		case MissionList.Run5000NoTrip:
		case MissionList.Run1000NoTrip:
			return "Looking Ahead";
		case MissionList.Score250K:
		case MissionList.Score50:
			return "The Legend";
		case MissionList.Resurrect2:
			if (GameController.GetInstance().isMathsFortuneTeller)
				return "Infinity!";
			else
				return "Resurrected Again!";
		case MissionList.Coin1000:
		case MissionList.Coin350:
			return "The Baller";
		case MissionList.Score500K:
		case MissionList.Score125:
			return "The Supreme Legend";
		case MissionList.FullPowers:
			return "Power Runner";
		case MissionList.Char2:
			return "A Companion";
		case MissionList.Score1M:
		case MissionList.Score250:
			return "The Extreme Legend";
		case MissionList.Coin2500:
		case MissionList.Coin800:
			return "Money is Gold";
		case MissionList.Char3:
			return "The Three Muskateers";
		case MissionList.Run10000:
		case MissionList.Run2000:
			return "Around The World!";
		case MissionList.Coin5000:
		case MissionList.Coin1500:
			return "Money is Life";
		case MissionList.Score2M500K:
		case MissionList.Score1K2:
			return "The Extraordinary";
		case MissionList.Score5M:
		case MissionList.Score2K5:
			return "Is That Even Possible?";
		case MissionList.Run1MNoPowerUp:
		case MissionList.Run1KNoPowerUp:
			return "The Iron Runner";
		case MissionList.Score100M:
		case MissionList.Score500:
			return "Off The Chart!";
		case MissionList.Chance10:
			return "A Chance Encounter";
		case MissionList.Quiz5:
			return "Mathletic";
		case MissionList.Chance50:
			return "Schrodinger's Boost";
		case MissionList.Quiz10:
			return "Math-a-thon Runner";
		case MissionList.QuickMaths1:
			return "The Count!";
		case MissionList.ConsecMaths50:
			return "Honor Roll";
		case MissionList.Chance100:
			return "Math-e-magic";
		case MissionList.Quiz20:
			return "MATH-errific!";
		case MissionList.QuickMaths2:
			return "Problem Solver";
		// Any member without a case, including NONE, gets "?".
		default:
			return "?";
		}
	}
	
	/// <summary>
	/// Returns the description for a mission. Unlike getMissionName, every short-target member has
	/// its own text with its own number, so titles can repeat but descriptions do not.
	/// </summary>
	public static string getMissionInfo(MissionsController.MissionList mission)
	{
		switch	(mission)
		{
		case MissionList.Run500:
			return "Run 500 meters";
		case MissionList.Coin100:
			return "Collect 100 coins";
		case MissionList.Score25K:
			return "Score 25000 points";
		case MissionList.Run1000:
			return "Run 1000 meters";
		case MissionList.Run500NoCoin:
			return "Collect 0 coins within 500 meters";
		case MissionList.Coin250:
			return "Collect 250 coins";
		case MissionList.Score50K:
			return "Score 50000 points";
		case MissionList.StarBonus:
			return "Fill Star Meter 3 times in a row";
		case MissionList.Run2500:
			return "Run 2500 meters";
		case MissionList.Coin500:
			return "Collect 500 coins";
		case MissionList.Resurrect:
			// Matching getMissionName, the wording depends on the GameController instance. When
			// isMathsFortuneTeller is set, the description speaks of 10 and 20 deaths, the totals
			// tested in checkMathsMissions, rather than the per-run counts tested in Update.
			if (GameController.GetInstance().isMathsFortuneTeller)
				return "Cheat death 10 times with Maths Skills.";
			else
				return "Use Resurrection 1 time";
		case MissionList.BasicPowers:
			return "Upgrade all Power Ups to level 1";
		case MissionList.Score100K:
			return "Score 100000 points";
		case MissionList.Coin750:
			return "Collect 750 coins";
		case MissionList.Ahead:
			return "Use an Ahead Power Ups";
		case MissionList.Run2500NoTrip:
			return "Run 2500 meters without tripping";
		case MissionList.Run1000NoCoin:
			return "Collect 0 coins within 1000 meters";
		case MissionList.Run5000:
			return "Run 5000 meters";
		case MissionList.Run5000NoTrip:
			return "Run 5000 meters without tripping";
		case MissionList.Score250K:
			return "Score 250000 points";
		case MissionList.Resurrect2:
			if (GameController.GetInstance().isMathsFortuneTeller)
				return "Cheat death 20 times with Maths Skills.";
			else
				return "Use Resurrection 2 times";
		case MissionList.Coin1000:
			return "Collect 1000 coins";
		case MissionList.Score500K:
			return "Score 500000 points";
		case MissionList.FullPowers:
			return "Upgrade all Power Ups to max level";
		case MissionList.Char2:
			return "Own 2 characters";
		case MissionList.Score1M:
			return "Score 1000000 points";
		case MissionList.Coin2500:
			return "Collect 2500 coins";
		case MissionList.Char3:
			return "Own 3 characters";
		case MissionList.Run10000:
			return "Run 10000 meters";
		case MissionList.Coin5000:
			return "Collect 5000 coins";
		case MissionList.Score2M500K:
			return "Score 2500000 points";
		case MissionList.Score5M:
			return "Score 5000000 points";
		case MissionList.Run1MNoPowerUp:
			return "Run 1 mil meters without Power Ups";
		case MissionList.Score100M:
			return "Score 10000000 points";
		case MissionList.Chance10:
			return "Pick up a total of 10 Random Boost Cube.";
		case MissionList.Quiz5:
			return "Ace 5 quizzes in a row!";
		case MissionList.Chance50:
			return "Pick up a total of 50 Random Boost Cube.";
		case MissionList.Quiz10:
			return "Ace 10 quizzes in a row!";
		case MissionList.QuickMaths1:
			return "Answer 10 questions in just 5 seconds.";
		case MissionList.ConsecMaths50:
			return "Answer 50 questions in a row correctly.";
		case MissionList.Chance100:
			return "Pick up a total of 100 Random Boost Cube.";
		case MissionList.Quiz20:
			return "Ace 20 quizzes in a row!";
		case MissionList.QuickMaths2:
			return "Answer 10 questions in just 3 seconds.";
		case MissionList.Score12:
			return "Score 12 points";
		case MissionList.Score25:
			return "Score 25 points";
		case MissionList.Score50:
			return "Score 50 points";
		case MissionList.Score125:
			return "Score 125 points";
		case MissionList.Score250:
			return "Score 250 points";
		case MissionList.Score500:
			return "Score 500 points";
		case MissionList.Score1K2:
			return "Score 1200 points";
		case MissionList.Score2K5:
			return "Score 2500 points";
		case MissionList.Run160:
			return "Run 160 meters";
		case MissionList.Run370:
			return "Run 370 meters";
		case MissionList.Run2000:
			return "Run 2000 meters";
		case MissionList.Coin30:
			return "Collect 30 coins";
		case MissionList.Coin80:
			return "Collect 80 coins";
		case MissionList.Coin150:
			return "Collect 150 coins";
		case MissionList.Coin350:
			return "Collect 350 coins";
		case MissionList.Coin800:
			return "Collect 800 coins";
		case MissionList.Coin1500:
			return "Collect 1500 coins";
		case MissionList.Run150NoCoin:
			return "Collect 0 coins within 150 meters";
		case MissionList.Run500NoTrip:
			return "Run 500 meters without tripping";
		case MissionList.Run200NoCoin:
			return "Collect 0 coins within 200 meters";
		case MissionList.Run1000NoTrip:
			return "Run 1000 meters without tripping";
		case MissionList.Run1KNoPowerUp:
			return "Run 1k meters without Power Ups";
		// NONE and any other member without a case fall through to "?".
		default:
			return "?";
		}
	}

	/// <summary>
	/// Handles every award. Callers set their own flag before calling, so even when this returns
	/// early the mission is not tested again until Start reloads the flags from PlayerData.
	/// </summary>
	private void missionAccomplished(MissionList mission)
	{
		bool hasMissionInCurrentAchievements = false;

		// The mission counts only if its key appears in the mission achievement list of the
		// current game character scene. The loop stops at the first match and ignores any
		// duplicates.
		MissionAchievement [] missionAchievements = GameCharSceneSetting.GetGameCharSceneSetting().getGameCharSceneInfo().missionAchievementList;
		foreach (MissionAchievement ma in missionAchievements)
		{
			if (ma.missionKey == mission)
			{
				hasMissionInCurrentAchievements = true;
				break;
			}
		}		

		// A mission not in the current list is not saved, logs nothing, raises no event, plays no
		// sound and stays out of accomplishedThisRun.
		if (!hasMissionInCurrentAchievements)
		{
			return;
		}		

		// Logs an analytics event whose Type value is the enum member's name, for example
		// "Coin100".
		FlurryController.LogEvent("Mission - Mission Accomplished", "Type", mission.ToString());
		// Saving here is what makes Start load the flag as true next session, so the mission is
		// never awarded twice across sessions.
		PlayerData.setMission(mission, true);

		// The null checks skip invocation when no handler is subscribed. Unlocked listeners run
		// before the sound starts, and completed listeners run after it.
		if (OnMissionUnlocked != null)
			OnMissionUnlocked.Invoke(mission);

		// Restarts the single mission clip. When several missions are awarded in one frame, each
		// call restarts the same clip on the same source.
		audio.Play();
		
		if (OnMissionCompleted != null)
			OnMissionCompleted.Invoke(mission);
		
		// Added last, so handlers of either event do not yet see this mission in
		// accomplishedThisRun.
		accomplishedThisRun.Add (mission);
	}

	/// <summary>
	/// Handler for PlayerData.OnSoundVolumeChanged. It applies the new volume to the mission
	/// AudioSource directly, without changing it.
	/// </summary>
	private void onSoundVolumeChanged(float v)
	{
		audio.volume = v;
	}
}
