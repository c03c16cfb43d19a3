/*
 * A level tile in the level browser. It shows the level number, a lock overlay and up to three cup
 * icons for one level of the current chapter, and loads that level when pressed if it is unlocked.
 * Awake loads the cup sprites and caches the child objects, and Start sets the first lock state
 * and cups. Update then keeps the number text, colour, lock state and cups in step with
 * GameController, fully refreshing when the chapter changes. The level comes from the Inspector,
 * while the chapter is copied from GameController.
 */
using UnityEngine;

public class ButtonLevelSelection : ButtonBase
{
	
	int chapter;
	
	[SerializeField]
	int level;
	
	GameObject levelNumber;
	CCText levelNumberText;
	Color unselectedLevelNumberColor;
	Color selectedLevelNumberColor = Color.white;
	
	GameObject lockedButton;
	
	GameObject cupHolder;
	
	GameObject cup_1,cup_2,cup_3;
	
	SpriteRenderer rendererCup_1,rendererCup_2,rendererCup_3;
	
	Sprite emptyCupSprite, fullCupSprite;
	
	/// <summary>
	/// Set once a refresh has run while the label was active, because the text and colour updates
	/// skip an inactive label.
	/// </summary>
	bool isInitialized;
	
	[SerializeField]
	AudioClip lockedSound;

	public bool isLocked
	{
		get; private set;
	}

	protected override void OnButtonAwake ()
	{
		emptyCupSprite = SpriteLoader.GetSprite ("screens_general", "cup_small_empty", false);
		fullCupSprite = SpriteLoader.GetSprite ("screens_general", "cup_small", false);
		
		chapter = GameController.instance.currentChapter;
		
		cupHolder = transform.FindChild("CupHolder").gameObject;
		
		cup_1 = cupHolder.transform.FindChild("Cup_1").gameObject;
		cup_2 = cupHolder.transform.FindChild("Cup_2").gameObject;
		cup_3 = cupHolder.transform.FindChild("Cup_3").gameObject;
		
		rendererCup_1 = cup_1.GetComponent<SpriteRenderer>();
		rendererCup_2 = cup_2.GetComponent<SpriteRenderer>();
		rendererCup_3 = cup_3.GetComponent<SpriteRenderer>();

		levelNumber = transform.FindChild("LabelNumber").gameObject;
		levelNumberText = levelNumber.GetComponent<CCText>();
		
		lockedButton = transform.FindChild("Locked Button").gameObject;
		
		// The colour the label starts with is the one OnButtonDeselect restores.
		unselectedLevelNumberColor = levelNumber.GetComponent<CCText>().Color;
	}
	
	protected override void OnButtonStart ()
	{
		UpdateUnlockStatus();
		UpdateCups();
	}

	protected override void OnButtonUpdate ()
	{
		if (!isInitialized && gameObject.activeInHierarchy && 
		    levelNumberText.gameObject.activeInHierarchy)
		{
			UpdateUnlockStatus();
			UpdateLevelNumber();
			isInitialized = true;
		}

		// Rewrites the label whenever it differs from this level, for example when it shows "7"
		// for level 3.
		if (levelNumberText != null && levelNumberText.gameObject.activeInHierarchy && 
		    levelNumberText.Text != level.ToString())
		{
			UpdateUnlockStatus();
			UpdateLevelNumber();
		}
		
		if (Selected && levelNumberText != null &&
			levelNumberText.gameObject.activeInHierarchy &&
		    levelNumberText.Color != selectedLevelNumberColor)
		{
			OnButtonSelect();
		}

		// A chapter change reloads the number, lock state and cups for the same level number in
		// the new chapter, then reapplies the selected or unselected colour.
		if(chapter != GameController.instance.currentChapter)
		{
			chapter = GameController.instance.currentChapter;
			UpdateLevelNumber();
			UpdateUnlockStatus();
			UpdateCups();
			if(Selected)
			{
				OnButtonSelect();
			}
			if(!Selected)
			{
				OnButtonDeselect();
			}
		}

		// isLocked should be the opposite of the unlock status, so equal values mean it is stale.
		// For example, isLocked is true but the level is now unlocked (true), so the refresh sets
		// isLocked to false.
		if (isLocked == GameController.instance.CheckLevelUnlockStatus(chapter, level))
		{
			UpdateUnlockStatus();
		}
	}
	
	/// <summary>
	/// When unlocked, stores chapter and level on GameController before loading the scene: chapter
	/// 2, level 5 loads "Chapter_2_Level_5". When locked, it keeps the button selected, turns off
	/// playSound and plays lockedSound instead.
	/// </summary>
	protected override void OnButtonUp ()
	{
		if (!isLocked)
		{
			playSound = true;
			
			GameController.instance.currentChapter = chapter;
			GameController.instance.currentLevel = level;
			SoccerUtilities.AnalyticsLogEventWithLevelIdentifier("LEVEL_STARTED");
			SoccerUtilities.LoadLevel("Chapter_" + chapter + "_Level_" + level, true);
		}
		else
		{
			Selected = true;
			playSound = false;
			Audio.PlaySound(lockedSound, 1f, true, 0, false);
		}
	}
	
	protected override void OnButtonSelect ()
	{
		if (!isLocked)
		{
			levelNumber.SetActive(true);
		}
		if(!isLocked && levelNumberText != null &&
		   levelNumberText.gameObject.activeInHierarchy)
		{
			levelNumberText.Color = selectedLevelNumberColor;
		}
	}
	
	protected override void OnButtonDeselect ()
	{
		if(levelNumberText != null &&
		   levelNumberText.gameObject.activeInHierarchy)
		{
			levelNumberText.Color = unselectedLevelNumberColor;
		}
	}
	
	void UpdateLevelNumber ()
	{
		if(levelNumberText != null &&
		   levelNumberText.gameObject.activeInHierarchy)
		{
			levelNumberText.Text = level.ToString();
		}
	}

	/// <summary>
	/// Counts 0 to 3 fill that many icons from the left; any other value leaves the sprites
	/// unchanged.
	/// </summary>
	void UpdateCups ()
	{

		int cups = GameController.instance.GetCups (chapter, level);

		switch(cups)
		{
		case 0:
			rendererCup_1.sprite = emptyCupSprite;
			rendererCup_2.sprite = emptyCupSprite;
			rendererCup_3.sprite = emptyCupSprite;
			break;
		case 1:
			rendererCup_1.sprite = fullCupSprite;
			rendererCup_2.sprite = emptyCupSprite;
			rendererCup_3.sprite = emptyCupSprite;
			break;
		case 2:
			rendererCup_1.sprite = fullCupSprite;
			rendererCup_2.sprite = fullCupSprite;
			rendererCup_3.sprite = emptyCupSprite;
			break;
		case 3:
			rendererCup_1.sprite = fullCupSprite;
			rendererCup_2.sprite = fullCupSprite;
			rendererCup_3.sprite = fullCupSprite;
			break;
		}
	}

	void UpdateUnlockStatus ()
	{
		if (GameController.instance.CheckLevelUnlockStatus(chapter, level))
		{
			lockedButton.SetActive(false);
			isLocked = false;
			levelNumber.SetActive(true);
			cupHolder.SetActive(true);
			UpdateLevelNumber();
		}
		else
		{
			isLocked = true;
			lockedButton.SetActive(true);
			cupHolder.SetActive(false);
			levelNumber.SetActive(false);
		}
	}

	/// <summary>
	/// Locked tiles do not pulse. Because of the absolute sine, the scale swings between maxScale
	/// and maxScale + wobbleAmplitude and never drops below maxScale.
	/// </summary>
	protected override void Wobble ()
	{
		if(!isLocked)
		{
			timer += SoccerUtilities.iDT;
			transform.localScale = Vector3.one *
				(maxScale + Mathf.Abs(Mathf.Sin(timer * 4f * scaleSpeed) * wobbleAmplitude));
		}
	}
}
