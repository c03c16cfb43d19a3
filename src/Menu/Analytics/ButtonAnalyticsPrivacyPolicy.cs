/*
 * Opens the privacy policy page through Application.OpenURL when the button is released.
 */
using UnityEngine;

public class ButtonAnalyticsPrivacyPolicy : ButtonBase
{
	protected override void OnButtonUp()
	{
		Application.OpenURL("http://play.studio.example/privacy/");
	}
}
