/*
 * Builds the game's objects as a loaded level would hold them. Boot makes the TurnBaseController
 * and a Music object with DontDestroy. Each Scene instance loads a level and then adds a fresh set
 * of controllers, the challenge panel, fonts, atlases, localization and the remaining components,
 * with their fields filled in. Components whose Awake stores a static instance are added anew each
 * time, so the Scene built last supplies what the static lookups return. Fonts must exist before
 * any label, and localization before the language checker, because those helpers read them.
 */
using System.Linq;
using UnityEngine;

/// <summary>
/// Unity's part: builds the game's objects as its scenes and prefabs would, with their inspector
/// fields filled. Missing art is a placeholder: named clips, sprite rects.
/// </summary>
public class Scene
{
	/// <summary>The goals that the "Rush" scene offers; the rest are other scenes'.</summary>
	public static readonly MissionsController.MissionList[] RushGoals = {
		MissionsController.MissionList.Run160, MissionsController.MissionList.Run370, MissionsController.MissionList.Run500,
		MissionsController.MissionList.Coin30, MissionsController.MissionList.Coin80, MissionsController.MissionList.Score12,
		MissionsController.MissionList.Score25, MissionsController.MissionList.Run150NoCoin, MissionsController.MissionList.Run500NoTrip,
		MissionsController.MissionList.Ahead, MissionsController.MissionList.StarBonus, MissionsController.MissionList.Resurrect,
		MissionsController.MissionList.Resurrect2, MissionsController.MissionList.Char2, MissionsController.MissionList.Char3,
		MissionsController.MissionList.BasicPowers, MissionsController.MissionList.FullPowers, MissionsController.MissionList.Chance10,
		MissionsController.MissionList.Chance50, MissionsController.MissionList.Chance100, MissionsController.MissionList.Quiz5,
		MissionsController.MissionList.Quiz10, MissionsController.MissionList.Quiz20, MissionsController.MissionList.QuickMaths1,
		MissionsController.MissionList.QuickMaths2, MissionsController.MissionList.ConsecMaths50,
	};

	/// <summary>
	/// Handles to the built objects, filled by the constructor for Program to drive and inspect.
	/// </summary>
	public GameController game;
	public PlayerController player;
	public MissionsController missions;
	public AppConfigController appConfig;
	public AudioContainer audioContainer;
	public ChallengeResultPanel panel;
	/// <summary>
	/// The constructor fills this with the label inside each of the panel's six round slots, in
	/// slot order.
	/// </summary>
	public UILabel[] scores = new UILabel[6];
	public GameObject nextButton;
	public UILabel nextLabel;
	public UISprite nextIcon;
	public ChangeUIAtlas changeUIAtlas;
	/// <summary>
	/// Index order is MainFont, KoreanFont, ThaiFont, DynamicFont, MainFontHD, TitleFont; Label and
	/// AddLanguageChecking depend on it.
	/// </summary>
	public UIFont[] fonts;
	public Localization localization;
	public LockRotation lockRotation;
	public OtherAppButton otherAppButton;

	/// <summary>The objects of the first scene, which keep themselves across level loads.</summary>
	public static void Boot()
	{
		// The components are added to active new GameObjects, so each component's Awake runs at
		// once.
		new GameObject("TurnBaseController").AddComponent<TurnBaseController>();
		GameObject music = new GameObject("Music");
		music.AddComponent<AudioSource>();
		music.AddComponent<DontDestroy>();
	}

	/// <summary>Loads the level and builds the objects of the game scene in it.</summary>
	public Scene(string level)
	{
		// The level is loaded before anything is built, so every object below is created after the
		// load.
		Application.LoadLevel(level);
		GameObject controllers = new GameObject("GameController");
		// GameController, AudioContainer, GameCharSceneSetting and AppConfigController share one
		// GameObject, and each Awake stores its component as that class's static instance.
		game = controllers.AddComponent<GameController>();
		player = new GameObject("Player").AddComponent<PlayerController>();
		game.playerController = player;
		audioContainer = controllers.AddComponent<AudioContainer>();
		// "mission" and "generic" are the only clip names getAudioClip can find in this scene.
		audioContainer.audioClips = new AudioClip[] { new AudioClip { name = "mission" }, new AudioClip { name = "generic" } };
		// Each goal in RushGoals becomes one MissionAchievement, in array order.
		controllers.AddComponent<GameCharSceneSetting>().gameCharSceneInfo = new GameCharSceneInfo {
			missionAchievementList = RushGoals.Select(m => new MissionAchievement { missionKey = m }).ToArray() };
		appConfig = controllers.AddComponent<AppConfigController>();
		// Every Scene starts as a GOOGLE build.
		appConfig.currentAppConfig = new AppConfig { appStore = AppStore.GOOGLE };

		GameObject missionsObject = new GameObject("Missions");
		missionsObject.AddComponent<AudioSource>();
		missions = missionsObject.AddComponent<MissionsController>();
		missions.gameController = game;

		// Fonts: the reference font, its replacements by language, and the fonts the editor swaps to.
		fonts = new[] { "MainFont", "KoreanFont", "ThaiFont", "DynamicFont", "MainFontHD", "TitleFont" }
			.Select(n => new GameObject(n).AddComponent<UIFont>()).ToArray();
		// Both atlases get the same two sprites from Atlas, so swapping one for the other keeps
		// the sprite names.
		UIAtlas challengeAtlas = Atlas("ChallengeAtlas");
		UIAtlas challengeAtlasHD = Atlas("ChallengeAtlasHD");

		// The challenge round panel: caption, the two players, six score slots and the next button.
		GameObject panelObject = new GameObject("ChallengeResultPanel");
		panel = panelObject.AddComponent<ChallengeResultPanel>();
		// The component lives on the outer object; the inner Panel child is what gets shown and
		// hidden.
		panel.panel = Child("Panel", panelObject);
		panel.panelCaptionLabel = Label("Caption", panel.panel);
		panel.playerLabel1 = Label("Player1", panel.panel);
		panel.playerLabel2 = Label("Player2", panel.panel);
		panel.roundScores = new Transform[6];
		// Six slots, where scores[i] and roundScores[i] refer to the same slot i.
		for (int i = 0; i < 6; i++)
		{
			GameObject slot = Child("Round" + i, panel.panel);
			scores[i] = Label("Score", slot);
			panel.roundScores[i] = slot.transform;
		}
		nextButton = Child("NextButton", panel.panel);
		nextButton.AddComponent<AudioSource>();
		// TurnBaseNextButton is given the panel; the button's label and icon sprite are its
		// children.
		nextButton.AddComponent<TurnBaseNextButton>().challengePanel = panel;
		nextLabel = Label("Label", nextButton);
		nextIcon = Child("Next", nextButton).AddComponent<UISprite>();
		// The icon starts on the standard ChallengeAtlas, not the HD one.
		nextIcon.atlas = challengeAtlas;
		panel.nextButton = nextButton.transform;
		UISprite home = Child("HomeButton", panel.panel).AddComponent<UISprite>();
		home.atlas = Atlas("CommonAtlas");
		// Hidden after all its children are built, so the panel starts closed; only the inner
		// Panel is inactive.
		panel.panel.SetActive(false);

		// A title on its own font, and a hidden tip that the editor commands leave out.
		Label("Title", controllers).font = fonts[5];
		GameObject tip = new GameObject("Tip");
		Label("Text", tip);
		Child("Icon", tip).AddComponent<UISprite>().atlas = challengeAtlas;
		// Deactivated after its children are made; its label and icon keep MainFont and
		// ChallengeAtlas.
		tip.SetActive(false);

		changeUIAtlas = new GameObject("ChangeUIAtlas").AddComponent<ChangeUIAtlas>();
		// The from/to pairs are ChallengeAtlas to ChallengeAtlasHD and MainFont (fonts[0]) to
		// MainFontHD (fonts[4]).
		changeUIAtlas.atlasClass = new AtlasClass { from = challengeAtlas, to = challengeAtlasHD };
		changeUIAtlas.fontClass = new FontClass { from = fonts[0], to = fonts[4] };

		localization = new GameObject("Localization").AddComponent<Localization>();
		localization.languages = new[] { "English", "German", "French", "Korean", "Chinese_S", "Chinese_T" }
			.Select(n => new TextAsset { name = n }).ToArray();
		// Built only after localization and fonts are set, since the checker's fields take them.
		AddLanguageChecking(false, null);

		lockRotation = new GameObject("Coin").AddComponent<LockRotation>();
		lockRotation.targetRotation = new Vector3(0, 90, 0);
		otherAppButton = new GameObject("OtherAppButton").AddComponent<OtherAppButton>();

		GameObject prefab = new GameObject("CoinPrefab");
		prefab.SetActive(false);
		new GameObject("PoolTest").AddComponent<Test_Pool>().prefab = prefab;
	}

	/// <summary>A language checker whose Awake runs once its fields are set, as a scene load does.</summary>
	public DevicesLanguageChecking AddLanguageChecking(bool isDebug, string debugLanguage)
	{
		// The object is inactive when the component is added, so Awake waits until SetActive(true)
		// below, after every field is set.
		GameObject go = new GameObject("DevicesLanguageChecking");
		go.SetActive(false);
		DevicesLanguageChecking checking = go.AddComponent<DevicesLanguageChecking>();
		checking.localization = localization;
		// One reference font, fonts[0], with one replacement each for Korean, Thai and dynamic.
		checking.fontReferences = new[] { fonts[0] };
		checking.koreanFontReplacements = new[] { fonts[1] };
		checking.thaiFontReplacements = new[] { fonts[2] };
		checking.dynamicFontReplacements = new[] { fonts[3] };
		checking._isDebug = isDebug;
		checking.debugLanguage = debugLanguage;
		go.SetActive(true);
		return checking;
	}

	static UIAtlas Atlas(string name)
	{
		UIAtlas atlas = new GameObject(name).AddComponent<UIAtlas>();
		// Rect takes x, y, width and height: the play icon is 96 by 48 at the origin, and the quit
		// icon is 128 by 48 starting at x 96.
		atlas.spriteList.Add(new UIAtlas.Sprite { name = "ChallenceModeEnd_PlayIcon", inner = new Rect(0, 0, 96, 48) });
		atlas.spriteList.Add(new UIAtlas.Sprite { name = "ChallenceModeEnd_QuitIcon", inner = new Rect(96, 0, 128, 48) });
		return atlas;
	}

	GameObject Child(string name, GameObject parent)
	{
		GameObject go = new GameObject(name);
		// A child keeps its own active flag, but once its parent is hidden it is inactive in the
		// hierarchy.
		go.transform.parent = parent.transform;
		return go;
	}

	UILabel Label(string name, GameObject parent)
	{
		UILabel label = Child(name, parent).AddComponent<UILabel>();
		// Every label starts on fonts[0], so fonts must be filled before the first Label call.
		label.font = fonts[0];
		return label;
	}
}
