/*
 * Options toggle for sound that mirrors GameController's sound flag, showing its "ToggleOff" child
 * while sound is off and tinting it while selected. A release flips and saves the flag, updates
 * the indicator, and mutes or unmutes the opponent audio channel.
 */
using UnityEngine;

public class ButtonOptionsToggleSound : ButtonBase
{
	[SerializeField] private UnityEngine.Color toggleOffSelectedColor;
    private UnityEngine.GameObject deactivateIndicator;
	private SpriteRenderer toggleOffRenderer;
	private UnityEngine.Color toggleOffNormalColor;




	
	// I don't set this in my dialog's Awake() because of the toggle hack
	private bool soundEnabled;

    #region overrides
	protected override void OnButtonAwake ()
	{
		soundEnabled = GameController.instance.soundEnabled;
        deactivateIndicator = transform.FindChild("ToggleOff").gameObject;
		toggleOffRenderer = deactivateIndicator.GetComponent<SpriteRenderer>();
		toggleOffNormalColor = toggleOffRenderer.color;
		toggleOffRenderer.GetComponent<Renderer>().enabled = ! soundEnabled;

        selectedIcon = SpriteLoader.GetSprite("button_elements", "screens_icon_sounds_sel");
        selectedBackground = SpriteLoader.GetSprite("button_elements", "screens_button_sel");
        normalBackground = SpriteLoader.GetSprite("button_elements", "screens_button_unsel");
		
		// Clears playSound; the release handler plays clickSound itself, and only when sound is
		// being switched on, so switching it off makes no click.
		playSound = false;
	}

    protected override void OnButtonUp ()
	{
        DebugCheckForStuffNull();
		soundEnabled = ! soundEnabled;
		GameController.instance.SetSoundEnabled(soundEnabled);
		
		toggleOffRenderer.GetComponent<Renderer>().enabled = ! soundEnabled;
		// Only the opponent channel is muted here, while the confirming click below plays on the
		// ambience channel.
		Audio.Mute (! soundEnabled, (int)AudioChannels.CHANNEL_OPPONENT);
		
		if(soundEnabled)
		{
			Audio.PlaySound(clickSound, 1.0f, true, (int)AudioChannels.CHANNEL_AMBIENCE);
		}
	}

	protected override void OnButtonSelect()
	{
		toggleOffRenderer.color = toggleOffSelectedColor;
	}

	protected override void OnButtonDeselect()
	{
		toggleOffRenderer.color = toggleOffNormalColor;
	}
    #endregion
}
