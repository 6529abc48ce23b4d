/*
 * Drives scene components through the test harness: each test sets inputs on the shared scene,
 * Engine or static platform values, then checks component state, the captured log text or the
 * engine's labels. Static inputs such as the system language and device locale must be set before
 * the scene call that reads them. The Weibo test builds messages by hand and passes them to the
 * handler with two kinds of callback object.
 */
using System.Collections;
using System.Collections.Generic;
using Evsarix;
using Evsarix.SinaWeibo;
using UnityEngine;
using Xunit;

public class SceneTests : GameTest
{
	[Fact]
	public void ChangeUIAtlasSwapsAndCountsActiveWidgetsOnly()
	{
		Engine.PressKey(KeyCode.A);
		// The four messages run in order; the expected counts sum up, as 1 using plus 1 not using
		// makes Total Sprite:2, and 10 MainFontHD plus 1 TitleFont makes Total Font:11.
		scene.changeUIAtlas.gameObject.SendMessage("changeAtlas");
		scene.changeUIAtlas.gameObject.SendMessage("checkAtlas");
		scene.changeUIAtlas.gameObject.SendMessage("changeFonts");
		scene.changeUIAtlas.gameObject.SendMessage("checkFont");

		Assert.Equal("ChallengeAtlasHD", scene.nextIcon.atlas.name);
		Assert.Equal("MainFontHD", scene.nextLabel.font.name);
		foreach (string line in new[] { "Total Sprite:2", "Using Target Atlas:1", "Not using Target Atlas:1", "ChallengeAtlasHD Total:1", "CommonAtlas Total:1",
			"Total Font:11", "Using Target Font:10", "MainFontHD Total:10", "TitleFont Total:1" })
			Assert.Contains(line + "\n", log.ToString());
	}

	/// <summary>
	/// Chinese is split by locale, zh_CN to Chinese_S and zh_TW to Chinese_T, while Japanese and
	/// Unknown both fall back to English with ThaiFont.
	/// </summary>
	[Theory]
	[InlineData(SystemLanguage.Korean, "ko_KR", "Korean", "KoreanFont")]
	[InlineData(SystemLanguage.Chinese, "zh_CN", "Chinese_S", "DynamicFont")]
	[InlineData(SystemLanguage.Chinese, "zh_TW", "Chinese_T", "DynamicFont")]
	[InlineData(SystemLanguage.Japanese, "ja_JP", "English", "ThaiFont")]
	[InlineData(SystemLanguage.Unknown, "", "English", "ThaiFont")]
	public void DeviceLanguagePicksTheLocalizationAndFonts(SystemLanguage device, string locale, string language, string font)
	{
		// Both device values are set before AddLanguageChecking, since that call is where the
		// language is chosen.
		Application.systemLanguage = device;
		AndroidJavaClass.deviceLocale = locale;
		scene.AddLanguageChecking(false, null);
		Assert.Equal(language, scene.localization.currentLanguage);
		Assert.Equal(font, scene.fonts[0].replacement.name);
	}

	[Fact]
	public void DebugLanguageAndUpdateLanguageApplyAsGiven()
	{
		// With the debug flag on, the given language is applied as passed, with no device check.
		DevicesLanguageChecking checking = scene.AddLanguageChecking(true, "French");
		Assert.Equal("French", scene.localization.currentLanguage);
		checking.updateLanguage("Korean");
		Assert.Equal("KoreanFont", scene.fonts[0].replacement.name);
	}

	[Fact]
	public void DontDestroyKeepsItsObjectThroughALevelLoad()
	{
		Application.LoadLevel("HomePage");
		// After the load, exactly one DontDestroy object is found while no GameController remains.
		Assert.Single(Object.FindObjectsOfType(typeof(DontDestroy)));
		Assert.Empty(Object.FindObjectsOfType(typeof(GameController)));
	}

	[Fact]
	public void LockRotationPutsTheRotationBackEachFrame()
	{
		// One frame after a tilt, the expected angles are (0, 90, 0), not zero.
		scene.lockRotation.transform.eulerAngles = new Vector3(30, 0, 10);
		Engine.Frame();
		Assert.Equal(new Vector3(0, 90, 0), scene.lockRotation.transform.eulerAngles);
	}

	[Theory]
	[InlineData(AppStore.AMAZON, "amzn://apps/android?p=")]
	[InlineData(AppStore.GOOGLE, "market://details?id=")]
	[InlineData(AppStore.APPLE, "itms-apps://itunes.apple.com/")]
	public void OtherAppButtonOpensTheBuildsStore(AppStore store, string url)
	{
		scene.appConfig.currentAppConfig.appStore = store;
		Click(scene.otherAppButton.gameObject);
		Assert.Contains("OpenURL: " + url, log.ToString());
	}

	[Fact]
	public void PoolScreenCountsGetsAndReleases()
	{
		// Eleven gets against a maximum of 10 leave USE at 10, so the eleventh adds nothing.
		for (int i = 0; i < 11; i++)
			Engine.ClickButton("GET");
		Assert.Equal(new[] { "MAX:10", "USE:10", "FRE:0" }, Engine.labels);
		Engine.ClickButton("REL");
		// The labels are checked only after a frame follows the release.
		Engine.Frame();
		Assert.Equal(new[] { "MAX:10", "USE:9", "FRE:1" }, Engine.labels);
	}

	class Session : ISinaWeiboSessionCallback
	{
		public List<string> calls = new List<string>();
		/// <summary>
		/// Records the exception's type name and message, or "-" when it is null.
		/// </summary>
		public void OnSinaWeiboLogin(SinaWeiboSessionException e) { calls.Add("login " + (e == null ? "-" : e.GetType().Name + " " + e.Message)); }
		public void OnSinaWeiboLogout(SinaWeiboSessionException e) { calls.Add("logout " + (e == null ? "-" : e.GetType().Name + " " + e.Message)); }
	}

	/// <summary>
	/// Implements none of the Weibo session methods, so a message sent to it must leave the
	/// session's list unchanged.
	/// </summary>
	class OtherCallback : IEvsarixCallback { }

	static EvsarixCallbackUnityMessage Message(string method, string name)
	{
		Hashtable ht = new Hashtable();
		// The exception entry, with reason "why", is added only when a name is given.
		if (name != null)
			ht["exception"] = new Hashtable { { "name", name }, { "reason", "why" } };
		return new EvsarixCallbackUnityMessage { Method = method, Params = ht };
	}

	[Fact]
	public void WeiboMessagesReachTheSessionCallbackWithTheirException()
	{
		SinaWeiboUnityMessageHandler handler = new SinaWeiboUnityMessageHandler();
		Session session = new Session();
		handler.HandleMessage(Message("onSinaWeiboLogin", "EvsarixSinaWeiboSessionCancelledException"), session);
		handler.HandleMessage(Message("onSinaWeiboLogout", "IOException"), session);
		handler.HandleMessage(Message("onSinaWeiboLogin", null), session);
		handler.HandleMessage(Message("onSinaWeiboShare", null), session);
		handler.HandleMessage(Message("onSinaWeiboLogin", null), new OtherCallback());
		// The unrecognised IOException name yields the base SinaWeiboSessionException, and the
		// share message adds no entry.
		Assert.Equal(new[] { "login SinaWeiboSessionCancelledException why", "logout SinaWeiboSessionException why", "login -" }, session.calls);
	}
}
