/*
 * Beeps once per second in the game clock's last minute, reading the time from LevelInformation
 * each frame. Seconds above finalBeepTime and at most normalBeepTime give a normal beep. Lower
 * seconds schedule a check that plays the final beep only at 0:00. A normalBeepTime of 0 plays the
 * final beep on every tick.
 */
using UnityEngine;

public class CountdownSound : MonoBehaviour {

	[SerializeField]
	private float normalBeepTime;

	[SerializeField]
	private float finalBeepTime;

	[SerializeField]
	private AudioClip normalBeep;

	[SerializeField]
	private AudioClip finalSecondsBeep;

	private float nextBeepTime;

	// Use this for initialization
	void Start () {
		nextBeepTime = LevelInformation.instance.GetGametimeSeconds();
	}
	
	// Update is called once per frame
	void Update () {
		int currentSeconds = LevelInformation.instance.GetGametimeSeconds();
		if(currentSeconds < nextBeepTime && LevelInformation.instance.GetGametimeMinutes() == 0) {
			if(normalBeepTime == 0f) {
				Audio.PlaySound(finalSecondsBeep, 1f, true, 0, false);
			}
			else if(currentSeconds <= normalBeepTime) {
				if(currentSeconds > finalBeepTime) {
					Audio.PlaySound(normalBeep, 1f, true, 0, false);
				} else {
					// After 0.25 s PlayFinalBeep plays a sound only if the clock then reads 0:00,
					// so ticks above zero stay silent.
					Invoke("PlayFinalBeep", 0.25f);
				}
			}
			nextBeepTime -= 1;
		}
	}
	
	public void Reset(float gameTime) {
		// Keeps only the seconds part, less one: a gameTime of 90.4 rounds to 90, 90 % 60 = 30, so
		// the first beep comes when the seconds fall below 29.
		nextBeepTime = Mathf.RoundToInt(gameTime) % 60 - 1;
	}

	void PlayFinalBeep() {
		if(LevelInformation.instance.GetGametimeMinutes() == 0 && LevelInformation.instance.GetGametimeSeconds() == 0) {
			Audio.PlaySound(finalSecondsBeep, 1f, true, 0, false);
		}
	}
}
