/*
 * Options toggle for vibration that keeps no flag of its own. Every read and flip goes through
 * GameController's vibration setting. The "ToggleOff" child is shown while vibration is off and
 * tinted while the button is selected.
 */
using UnityEngine;
using galrerel;


public class ButtonOptionsToggleVibration : ButtonBase
{
	[SerializeField] private Color toggleOffSelectedColor;
    private GameObject deactivateIndicator;
	private SpriteRenderer toggleOffRenderer;
	private Color toggleOffNormalColor;
	private bool isVibrationSupportedOnThisDevice;


	protected override void OnButtonAwake ()
	{
        deactivateIndicator = transform.FindChild("ToggleOff").gameObject;
		toggleOffRenderer = deactivateIndicator.GetComponent<SpriteRenderer>();
		toggleOffNormalColor = toggleOffRenderer.color;
		toggleOffRenderer.GetComponent<Renderer>().enabled = ! GameController.instance.vibrationEnabled;
		
		isVibrationSupportedOnThisDevice = Framework.IsVibraSupported();
		// On a device without vibration support, the setting is forced off and saved, the
		// indicator is refreshed to match, and the button is disabled through buttonIsEnabled.
		if(! isVibrationSupportedOnThisDevice)
		{
			GameController.instance.SetVibrationEnabled(false);
			toggleOffRenderer.GetComponent<Renderer>().enabled = ! GameController.instance.vibrationEnabled;
			
			buttonIsEnabled = false;
		}
	}
	
	protected override void OnButtonUp ()
	{
		GameController.instance.SetVibrationEnabled(! GameController.instance.vibrationEnabled);
		toggleOffRenderer.GetComponent<Renderer>().enabled = ! GameController.instance.vibrationEnabled;
	}
	
	protected override void OnButtonSelect()
	{
		toggleOffRenderer.color = toggleOffSelectedColor;
	}
	
	protected override void OnButtonDeselect()
	{
		toggleOffRenderer.color = toggleOffNormalColor;
	}
}
