/*
 * Options toggle for music that mirrors GameController's music flag. It shows its "ToggleOff"
 * child while music is off and tints that child with an editor colour while the button is
 * selected. A release flips the flag, saves it through GameController, updates the indicator, and
 * mutes or unmutes the music audio channel.
 */
using UnityEngine;

public class ButtonOptionsToggleMusic : ButtonBase
{
	[SerializeField] private UnityEngine.Color toggleOffSelectedColor;



    private GameObject deactivateIndicator;
	private SpriteRenderer toggleOffRenderer;
	private UnityEngine.Color toggleOffNormalColor;
	
	// I don't set this in my dialog's Awake() because of the toggle hack
	private bool musicEnabled;
	
	protected override void OnButtonAwake ()
	{
		// Reads the stored setting, then caches the indicator renderer and its original colour;
		// the release, select and deselect handlers all depend on these being set here.
		musicEnabled = GameController.instance.musicEnabled;
		deactivateIndicator = transform.FindChild("ToggleOff").gameObject;
		toggleOffRenderer = deactivateIndicator.GetComponent<SpriteRenderer>();
		toggleOffNormalColor = toggleOffRenderer.color;
		toggleOffRenderer.GetComponent<Renderer>().enabled = ! musicEnabled;

        selectedIcon = SpriteLoader.GetSprite("button_elements", "screens_icon_music_sel");
        selectedBackground = SpriteLoader.GetSprite("button_elements", "screens_button_sel");
        normalBackground = SpriteLoader.GetSprite("button_elements", "screens_button_unsel");
	}
    protected override void OnButtonUp ()
	{
        musicEnabled = ! musicEnabled;
		GameController.instance.SetMusicEnabled(musicEnabled);
		toggleOffRenderer.GetComponent<Renderer>().enabled = ! musicEnabled;
		Audio.Mute (! musicEnabled, (int)AudioChannels.CHANNEL_MUSIC);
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
