/*
 * Debug tool that cycles the game language through a fixed list of locales, loads the matching
 * string table and reloads the current scene. Start captures the system locale so each change can
 * record whether the chosen locale overrides it.
 */
using UnityEngine;
using galrerel;

public class DebugLanguageSelection : MonoBehaviour
{
	/// <summary>
	/// This is the cycle order; the last two entries share the language code and differ only by
	/// country code.
	/// </summary>
	public static Locale[] locales = 
	{
		new Locale("en", string.Empty), 
		new Locale("th", string.Empty),
		new Locale("de", string.Empty),
		new Locale("es", string.Empty),
		new Locale("fr", string.Empty),
		new Locale("it", string.Empty),
		new Locale("ja", string.Empty),
		new Locale("nl", string.Empty),
		new Locale("pt", string.Empty),
		new Locale("ru", string.Empty),
		new Locale("tr", string.Empty),
		new Locale("ko", string.Empty),
		new Locale("zh", string.Empty),
		new Locale("zh", "TW")
	};
	
	public static int currentLocaleIndex = 0;

    public static bool overrideLocale = false;

    static galrerel.Locale systemLanguage;

    void Start() {

        systemLanguage = galrerel.Locale.Default;
    }
	
	public static void ChangeToNextLanguage()
	{
		// Wraps around: with 14 entries, index 13 goes back to 0.
		if (currentLocaleIndex < locales.Length-1){
			currentLocaleIndex++;
		}else{
			currentLocaleIndex = 0;
		}
        // Any locale other than the one captured in Start counts as an override, so cycling back
        // to the system locale clears the flag.
        if (locales[currentLocaleIndex] != DebugLanguageSelection.systemLanguage)
        {
            overrideLocale = true;
        }
        else
        {
            overrideLocale = false;
        }

		Language.Load("Data/Languages/Strings", locales[currentLocaleIndex]);
		
		TBLocalization.currentLocale = locales[currentLocaleIndex];
		Destroy(TBLocalization.Instance);
		Application.LoadLevel(Application.loadedLevel);
		
		Debug.Log("// Language "+TBLocalization.currentLocale.LanguageCode+" //");
	}
	
	public static Locale currentLanguage{
		get{
			return locales[currentLocaleIndex];
		}
	}
}
