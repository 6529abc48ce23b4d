/*
 * Picks the game's language at startup, either a fixed debug language or the device language when
 * the Localization component has a matching entry, with English otherwise. It then points each
 * shared font reference at the replacement font set for that language. getDeviceLanguage turns
 * Unity's system language into the names the localization table uses, and it asks the Android side
 * to tell simplified from traditional Chinese.
 */
using UnityEngine;

public class DevicesLanguageChecking : MonoBehaviour {

	public UIFont[] fontReferences;
	public UIFont[] koreanFontReplacements;
	public UIFont[] thaiFontReplacements;
	public UIFont[] dynamicFontReplacements;

	public Localization localization;

	public bool _isDebug;
	public string debugLanguage;

    public static string _Native_getDeviceLanguage()

    {

        // Calls a static Java method through Unity's Android bridge; the using block disposes the
        // Java class reference after the call.
        using (AndroidJavaClass jc = new AndroidJavaClass("com.test.test.DeviceLanguage"))

        {

            return jc.CallStatic<string>("getDefaultLanguage");

        }

    }



	// Use this for initialization
	void Awake () {

		if(_isDebug)
		{
			localization.currentLanguage = debugLanguage;

			switchFontAtlas(debugLanguage);
		}

		else
		{
			updateLanguage();
       }
	}

	string getDeviceLanguage()
	{
		string deviceLanguage = string.Empty;

		switch(Application.systemLanguage)
		{
			case SystemLanguage.English:
				deviceLanguage = "English";
			break;

			case SystemLanguage.German:
				deviceLanguage = "German";
			break;

			case SystemLanguage.French:
				deviceLanguage = "French";
			break;

			case SystemLanguage.Spanish:
				deviceLanguage = "Spanish";
			break;

			case SystemLanguage.Italian:
				deviceLanguage = "Italian";
			break;

			case SystemLanguage.Portuguese:
				deviceLanguage = "Portuguese";
			break;

			case SystemLanguage.Japanese:
				deviceLanguage = "Japanese";
			break;
				
			case SystemLanguage.Korean:
				deviceLanguage = "Korean";
			break;

			case SystemLanguage.Chinese:
				deviceLanguage = "Chinese_T";
                // Chinese defaults to Chinese_T and becomes Chinese_S only when the native locale
                // string starts with zh_CN, so a zh_TW locale stays traditional.
                string sdLanguage = _Native_getDeviceLanguage();
                if (sdLanguage.StartsWith("zh_CN"))
                {
                        deviceLanguage = "Chinese_S";
                }
            break;

			default:
				deviceLanguage = "English";
			break;

		}

		return deviceLanguage;
	}

	public bool canLocalization(string language)
	{
		for(int i  = 0 ; i < localization.languages.Length ; i++)
		{
			// Exact, case-sensitive comparison against each language entry's name.
			if(language == localization.languages[i].name)
			{
				return true;
			}
		}

		return false;
	}

	public void updateLanguage()
	{
		string language = "English";

		// A language without a matching entry falls back to English, for example Korean on a table
		// with no Korean entry.
		if(canLocalization(getDeviceLanguage()))
		{
			language = getDeviceLanguage();
		}
		else
		{
			language = "English";
		}

		localization.currentLanguage = language;

		switchFontAtlas(language);
		
	}

	void switchFontAtlas(string language)
	{
		if(language == "Korean")
		{
			// Replacement arrays are indexed in parallel with fontReferences, so each must be at
			// least as long or the loop throws IndexOutOfRangeException.
			for(int i  = 0 ; i < fontReferences.Length ; i++)
			{
				fontReferences[i].replacement = koreanFontReplacements[i];
			}
		}
        else if (language == "English")
        {
            for (int i = 0; i < fontReferences.Length; i++)
            {
                fontReferences[i].replacement = thaiFontReplacements[i];
            }
        }
		else
		{
			for(int i  = 0 ; i < fontReferences.Length ; i++)
			{
				fontReferences[i].replacement = dynamicFontReplacements[i];
			}
		}
	}

	public void updateLanguage(string language)
	{
		// Unlike the no-argument overload, this sets the language without checking
		// canLocalization.
		localization.currentLanguage = language;

		switchFontAtlas(language);
	}

}
