/*
 * Opens another app's listing in whichever store the current app config names, when this object is
 * clicked.
 */
using UnityEngine;

/// <summary>
/// Open another application store entry when this Sprite is clicked.
/// </summary>

public class OtherAppButton : MonoBehaviour
{
	/// <summary>
	/// A store value other than Amazon, Google or Apple matches no branch, so the click opens
	/// nothing.
	/// </summary>
	private void OnClick ()
	{
        if (AppConfigController.GetCurrentAppConfig().appStore == AppStore.AMAZON)
        {
		    // Each branch uses its store's own URL scheme, so the device opens that store's app.
		    Application.OpenURL("amzn://apps/android?p=com.example.amazon.otherAppFull");
        }
        else if (AppConfigController.GetCurrentAppConfig().appStore == AppStore.GOOGLE)
        {
            Application.OpenURL("market://details?id=com.example.google.otherAppFull");
        }
        else if (AppConfigController.GetCurrentAppConfig().appStore == AppStore.APPLE)
        {
            Application.OpenURL("itms-apps://itunes.apple.com/app/other-app/id000000000");
        }
	}
}
