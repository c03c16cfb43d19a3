/*
 * Debug button whose label shows the current locale as language-country, such as "zh-TW" or "en-"
 * with no country, and that steps to the next locale on release.
 */
using UnityEngine;

public class DebugLanguageSelectionButton : ButtonBase {

	protected override void OnButtonAwake()
	{
		transform.GetChild(0).GetComponent<CCText>().Text = DebugLanguageSelection.currentLanguage.LanguageCode+"-"+DebugLanguageSelection.currentLanguage.CountryCode;
	}
	
	protected override void OnButtonUp() {
		
		DebugLanguageSelection.ChangeToNextLanguage();
		
	}
}
