/*
 * Fills in the level-finish cup panel once. Awake caches the three cup objects and their sprite
 * renderers, their "BlingBling" and star effect children, and the three cup time labels. It also
 * finds the time label under a "Banner" object that sits beside this one. Start formats the
 * remaining game time and the three cup time limits as text and writes them into the labels. It
 * then reads the number of cups earned, schedules the cup sounds and lights that many cups from
 * the left. Start uses every reference Awake cached, so all of the named children must exist in
 * the scene.
 */
using UnityEngine;

public class LevelFinishCupDisplay : MonoBehaviour {
	
	GameObject cup_1, cup_2, cup_3;
	
	SpriteRenderer cup_1Renderer, cup_2Renderer, cup_3Renderer;
	
	GameObject cup_1ParticleBling, cup_2ParticleBling, cup_3ParticleBling;
	
	GameObject cup_1ParticleStars, cup_2ParticleStars, cup_3ParticleStars;
	
	/// <summary>
	/// Assigned in the Inspector: emptyCup is shown for cups not earned and fullCup for cups
	/// earned.
	/// </summary>
	[SerializeField]
	Sprite emptyCup;
	
	[SerializeField]
	Sprite fullCup;
	
	CCText timeLeftText;
	
	CCText cup_1Text, cup_2Text, cup_3Text;
	
	/// <summary>
	/// These hold the remaining time's minutes and seconds, each padded to at least two digits.
	/// </summary>
	string timeLeft_number_seconds;
	string timeLeft_number_minutes;
	
	/// <summary>
	/// These hold the seconds part of each cup's time limit, padded to two digits; the minutes part
	/// is added unpadded when the labels are written.
	/// </summary>
	string cup1_number;
	string cup2_number;
	string cup3_number;
	
	void Awake ()
	{
		cup_1 = transform.FindChild("Cup_1").gameObject;
		cup_2 = transform.FindChild("Cup_2").gameObject;
		cup_3 = transform.FindChild("Cup_3").gameObject;
		
		cup_1Renderer = cup_1.GetComponent<SpriteRenderer>();
		cup_2Renderer = cup_2.GetComponent<SpriteRenderer>();
		cup_3Renderer = cup_3.GetComponent<SpriteRenderer>();
		
		cup_1ParticleBling = cup_1.transform.FindChild("BlingBling").gameObject;
		cup_2ParticleBling = cup_2.transform.FindChild("BlingBling").gameObject;
		cup_3ParticleBling = cup_3.transform.FindChild("BlingBling").gameObject;
		
		cup_1ParticleStars = cup_1.transform.FindChild("Cup1_Stars").gameObject;
		cup_2ParticleStars = cup_2.transform.FindChild("Cup2_Stars").gameObject;
		cup_3ParticleStars = cup_3.transform.FindChild("Cup3_Stars").gameObject;
		
		// The lookup climbs to the parent, so this object needs a sibling named "Banner" that has
		// a "TimeText" child carrying a CCText.
		timeLeftText = (transform.parent.transform.FindChild("Banner").transform.FindChild("TimeText").GetComponent<CCText>());
		
		cup_1Text = (cup_1.transform.FindChild("Cup1_Text").GetComponent<CCText>());
		cup_2Text = (cup_2.transform.FindChild("Cup2_Text").GetComponent<CCText>());
		cup_3Text = (cup_3.transform.FindChild("Cup3_Text").GetComponent<CCText>());
	}
	
	void PlayNormalCupSound()
	{
		IngameMenuController.instance.PlayFirstCupSound();
	}
	
	void PlayLastCupSound()
	{
		IngameMenuController.instance.PlayFinalCupSound();
	}
	
	/// <summary>
	/// Each sound is scheduled by method name with Invoke, so renaming the two Play methods stops
	/// them without any error. A count of 1 plays one normal sound at 0.8 s. A count of 2 adds a
	/// second normal sound at 0.8 + 0.35 = 1.15 s. A count of 3 adds the final sound at 1.4 s. A
	/// count above 3 acts like 3, and a count of 0 or less plays nothing.
	/// </summary>
	void PlayCupSounds(int count)
	{
		if(count > 0)
		{
			Invoke("PlayNormalCupSound",0.8f + 0.35f *0f);
		}
		if(count > 1)
		{
			Invoke("PlayNormalCupSound", 0.8f + 0.35f *1f);
		}
		if(count > 2)
		{
			Invoke("PlayLastCupSound",   1.4f);
		}
	}
	
	void Start ()
	{
		// Minutes below 10 get a leading zero, so 7 becomes "07" while 12 stays "12"; the seconds
		// below use the same rule.
		if (LevelInformation.instance.CalcMinutes(LevelInformation.instance.GetCurrentGametime()) < 10)
		{
			timeLeft_number_minutes = ("0" + LevelInformation.instance.CalcMinutes(LevelInformation.instance.GetCurrentGametime()));
		}
		else
		{
			timeLeft_number_minutes = (LevelInformation.instance.CalcMinutes(LevelInformation.instance.GetCurrentGametime()).ToString());
		}
		
		if (LevelInformation.instance.CalcSeconds(LevelInformation.instance.GetCurrentGametime()) < 10)
		{
			timeLeft_number_seconds = ("0" + LevelInformation.instance.CalcSeconds(LevelInformation.instance.GetCurrentGametime()));
		}
		else
		{
			timeLeft_number_seconds = (LevelInformation.instance.CalcSeconds(LevelInformation.instance.GetCurrentGametime()).ToString());
		}
		
		// Only the seconds of each cup time are padded. If CalcMinutes gives 1 and CalcSeconds
		// gives 5, the label reads "1", a tab, ":", a tab, then "05".
		if (LevelInformation.instance.CalcSeconds(LevelController.instance.Cup1Time) < 10)
		{
			cup1_number = "0" + LevelInformation.instance.CalcSeconds(LevelController.instance.Cup1Time);
		}
		else
		{
			cup1_number = LevelInformation.instance.CalcSeconds(LevelController.instance.Cup1Time).ToString();
		}
		
		if (LevelInformation.instance.CalcSeconds(LevelController.instance.Cup2Time) < 10)
		{
			cup2_number = "0" + LevelInformation.instance.CalcSeconds(LevelController.instance.Cup2Time);
		}
		else
		{
			cup2_number = LevelInformation.instance.CalcSeconds(LevelController.instance.Cup2Time).ToString();
		}
		
		if (LevelInformation.instance.CalcSeconds(LevelController.instance.Cup3Time) < 10)
		{
			cup3_number = "0" + LevelInformation.instance.CalcSeconds(LevelController.instance.Cup3Time);
		}
		else
		{
			cup3_number = LevelInformation.instance.CalcSeconds(LevelController.instance.Cup3Time).ToString();
		}
		
		timeLeftText.Text = timeLeft_number_minutes + ":" + timeLeft_number_seconds;
		cup_1Text.Text = LevelInformation.instance.CalcMinutes(LevelController.instance.Cup1Time) + "\t:\t" + cup1_number;
		cup_2Text.Text = LevelInformation.instance.CalcMinutes(LevelController.instance.Cup2Time) + "\t:\t" + cup2_number;
		cup_3Text.Text = LevelInformation.instance.CalcMinutes(LevelController.instance.Cup3Time) + "\t:\t" + cup3_number;

		int cupCount = LevelInformation.instance.GetCurrentCups();
		
		PlayCupSounds(cupCount);
		
		// Only 1, 2 and 3 are handled. For 0 or any other count, the sprites and effect objects
		// keep whatever state the scene gave them.
		switch (cupCount)
		{
		case 3:
			cup_1Renderer.sprite = fullCup;
			cup_2Renderer.sprite = fullCup;
			cup_3Renderer.sprite = fullCup;
			
			cup_1ParticleBling.SetActive(true);
			cup_2ParticleBling.SetActive(true);
			cup_3ParticleBling.SetActive(true);
			
			cup_1ParticleStars.SetActive(true);
			cup_2ParticleStars.SetActive(true);
			cup_3ParticleStars.SetActive(true);
			break;
		case 2:
			
			cup_1Renderer.sprite = fullCup;
			cup_2Renderer.sprite = fullCup;
			cup_3Renderer.sprite = emptyCup;
			
			cup_1ParticleBling.SetActive(true);
			cup_2ParticleBling.SetActive(true);
			cup_3ParticleBling.SetActive(false);
			
			cup_1ParticleStars.SetActive(true);
			cup_2ParticleStars.SetActive(true);
			cup_3ParticleStars.SetActive(false);
			break;
		case 1:
			cup_1Renderer.sprite = fullCup;
			cup_2Renderer.sprite = emptyCup;
			cup_3Renderer.sprite = emptyCup;
			
			cup_1ParticleBling.SetActive(true);
			cup_2ParticleBling.SetActive(false);
			cup_3ParticleBling.SetActive(false);
			
			cup_1ParticleStars.SetActive(true);
			cup_2ParticleStars.SetActive(false);
			cup_3ParticleStars.SetActive(false);
			break;
		}
	}
}
