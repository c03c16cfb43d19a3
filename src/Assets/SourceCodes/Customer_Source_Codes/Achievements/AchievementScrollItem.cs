/*
 * Shows one achievement entry in a scroll list. It looks up its saved data by the ID set in the
 * inspector, then fills a box, icon, tick, progress counter and localized title and description
 * from that data. Child objects are found by fixed names, the icon comes from the holder script on
 * the parent transform, and the text comes from TBLocalization. After the first fill in Start, the
 * entry is redrawn every frame while the controller's static refresh flag is set, the object is
 * active in the hierarchy and its data was found.
 */
using UnityEngine;

public class AchievementScrollItem : MonoBehaviour
{	
	/// <summary>
	/// Key passed to AchievementsController.GetAchievement and returned by GetItemId.
	/// </summary>
	[SerializeField]
	private string itemID;

	/// <summary>
	/// Start and Update only refresh the entry when this is non-null, because the three update
	/// methods dereference it without checks.
	/// </summary>
	private AchievementSaveData achievement;

	/// <summary>
	/// Box tint used once Progress has reached Goal; unachievedColor is used otherwise.
	/// </summary>
	[SerializeField]
	private Color achievedColor;
	[SerializeField]
	private Color unachievedColor;
	
	private SpriteRenderer boxRenderer;
	private SpriteRenderer iconRenderer;

	private GameObject tick;
	private GameObject progress;

	private CCText titleText;
	private CCText descriptionText;
	private CCText progressText;

	private AchievementScrollHolderScript holderScript;

	private bool inited = false;

	public string GetItemId()
	{
		return itemID;
	}

	private void Start()
	{
		// Must be set before any UpdateIcon call, since UpdateIcon uses holderScript. If the
		// parent has no AchievementScrollHolderScript, the icon update throws.
		holderScript = transform.parent.GetComponent<AchievementScrollHolderScript>();

		LoadReferences();
		// If the first lookup found nothing, the references are loaded a second time, and the
		// entry is drawn only if that retry returns data. Only Start calls LoadReferences, so an
		// entry still without data after the retry stays as laid out in the scene, and Update
		// skips it.
		if(achievement == null)
		{
			LoadReferences();

			if(achievement != null)
			{
				UpdateItem();
				UpdateIcon();
				UpdateText();
			}
		}
		else
		{
			UpdateItem();
			UpdateIcon();
			UpdateText();

		}	
	}

	/// <summary>
	/// Redraws every frame while AchievementsController.updateAchievementPanels stays true. Start
	/// runs before the first Update, so the cached references are already set here.
	/// </summary>
	private void Update()
	{
		if(AchievementsController.updateAchievementPanels && gameObject.activeInHierarchy && achievement != null)
		{
			UpdateItem();
			UpdateIcon();
			UpdateText();
		}
	}

	/// <summary>
	/// Fetches the saved data and caches every child component used for drawing. The child names
	/// must match exactly; a missing child makes FindChild return null, and the following
	/// GetComponent or .gameObject call throws.
	/// </summary>
	private void LoadReferences()
	{
		achievement = AchievementsController.instance.GetAchievement(itemID);

		iconRenderer = transform.FindChild("AchievementIcon").GetComponent<SpriteRenderer>();
		boxRenderer = transform.FindChild("Box").GetComponent<SpriteRenderer>();

		tick = transform.FindChild("AchievementTick").gameObject;
		progress = transform.FindChild("AchievementProgressText").gameObject;

		titleText = transform.FindChild("AchievementTitleText").GetComponent<CCText>();
		descriptionText = transform.FindChild("AchievementDescriptionText").GetComponent<CCText>();
		// Reads the CCText from the progress object found just above, so progress must be assigned
		// first.
		progressText = progress.GetComponent<CCText>();
	}

	/// <summary>
	/// Sets the completed or in-progress look. For example, Progress 10 and Goal 10 hide the
	/// counter, show the tick and use achievedColor; Progress 3 and Goal 10 show "3 / 10" and use
	/// unachievedColor.
	/// </summary>
	private void UpdateItem()
	{
		if(achievement.Progress >= achievement.Goal)
		{
			progress.SetActive(false);
			tick.SetActive(true);
			boxRenderer.color = achievedColor;
		}
		else
		{
			// A goal of 1 or less shows no counter. For example, Progress 0 and Goal 1 show
			// neither the counter nor the tick.
			if(achievement.Goal > 1)
			{
				progress.SetActive(true);
				progressText.Text = achievement.Progress.ToString() + " / " + achievement.Goal.ToString();
			}
			else
			{
				progress.SetActive(false);
			}

			tick.SetActive(false);
			boxRenderer.color = unachievedColor;
		}
	}

	/// <summary>
	/// Writes the localized title and description for the achievement's ID, passing each CCText to
	/// TBLocalization along with its key. An ID with no case leaves both texts unchanged.
	/// </summary>
	private void UpdateText()
	{
		switch(achievement.ID)
		{
			case "ownrules":
			{
				titleText.Text = TBLocalization.Instance.Get("T_ACH_OWNRULES_TITLE", titleText);
				descriptionText.Text = TBLocalization.Instance.Get("T_ACH_OWNRULES_DESC", descriptionText);
				break;
			}
			case "fightbullies":
			{
				titleText.Text = TBLocalization.Instance.Get("T_ACH_FIGHTBULLIES_TITLE", titleText);
				descriptionText.Text = TBLocalization.Instance.Get("T_ACH_FIGHTBULLIES_DESC", descriptionText);
				break;
			}
			case "mindthegap":
			{
				titleText.Text = TBLocalization.Instance.Get("T_ACH_MINDTHEGAP_TITLE", titleText);
				descriptionText.Text = TBLocalization.Instance.Get("T_ACH_MINDTHEGAP_DESC", descriptionText);
				break;
			}
			case "newcomer":
			{
				titleText.Text = TBLocalization.Instance.Get("T_ACH_NEWCOMER_TITLE", titleText);
				descriptionText.Text = TBLocalization.Instance.Get("T_ACH_NEWCOMER_DESC", descriptionText);
				break;
			}
			case "hobbykicker":
			{
				titleText.Text = TBLocalization.Instance.Get("T_ACH_HOBBYKICKER_TITLE", titleText);
				descriptionText.Text = TBLocalization.Instance.Get("T_ACH_HOBBYKICKER_DESC", descriptionText);
				break;
			}
			// The keys for this ID use AMATEURSOCCER rather than the spelling of the ID itself.
			case "amateurfootballer":
			{
				titleText.Text = TBLocalization.Instance.Get("T_ACH_AMATEURSOCCER_TITLE", titleText);
				descriptionText.Text = TBLocalization.Instance.Get("T_ACH_AMATEURSOCCER_DESC", descriptionText);
				break;
			}
			case "prosoccerplayer":
			{
				titleText.Text = TBLocalization.Instance.Get("T_ACH_PROSOCCERPLAYER_TITLE", titleText);
				descriptionText.Text = TBLocalization.Instance.Get("T_ACH_PROSOCCERPLAYER_DESC", descriptionText);
				break;
			}
			case "soccermaster":
			{
				titleText.Text = TBLocalization.Instance.Get("T_ACH_SOCCERMASTER_TITLE", titleText);
				descriptionText.Text = TBLocalization.Instance.Get("T_ACH_SOCCERMASTER_DESC", descriptionText);
				break;
			}
			case "soccerchampion":
			{
				titleText.Text = TBLocalization.Instance.Get("T_ACH_SOCCERCHAMPION_TITLE", titleText);
				descriptionText.Text = TBLocalization.Instance.Get("T_ACH_SOCCERCHAMPION_DESC", descriptionText);
				break;
			}
			case "soccercelebrity":
			{
				titleText.Text = TBLocalization.Instance.Get("T_ACH_SOCCERCELEBRITY_TITLE", titleText);
				descriptionText.Text = TBLocalization.Instance.Get("T_ACH_SOCCERCELEBRITY_DESC", descriptionText);
				break;
			}
			case "socceridol":
			{
				titleText.Text = TBLocalization.Instance.Get("T_ACH_SOCCERIDOL_TITLE", titleText);
				descriptionText.Text = TBLocalization.Instance.Get("T_ACH_SOCCERIDOL_DESC", descriptionText);
				break;
			}
			case "soccerking":
			{
				titleText.Text = TBLocalization.Instance.Get("T_ACH_SOCCERKING_TITLE", titleText);
				descriptionText.Text = TBLocalization.Instance.Get("T_ACH_SOCCERKING_DESC", descriptionText);
				break;
			}
			case "soccergod":
			{
				titleText.Text = TBLocalization.Instance.Get("T_ACH_SOCCERGOD_TITLE", titleText);
				descriptionText.Text = TBLocalization.Instance.Get("T_ACH_SOCCERGOD_DESC", descriptionText);
				break;
			}
			case "luckystrike":
			{
				titleText.Text = TBLocalization.Instance.Get("T_ACH_LUCKYSTRIKE_TITLE", titleText);
				descriptionText.Text = TBLocalization.Instance.Get("T_ACH_LUCKYSTRIKE_DESC", descriptionText);
				break;
			}
			case "99problems":
			{
				titleText.Text = TBLocalization.Instance.Get("T_ACH_99PROBLEMS_TITLE", titleText);
				descriptionText.Text = TBLocalization.Instance.Get("T_ACH_99PROBLEMS_DESC", descriptionText);
				break;
			}
			case "topscorer":
			{
				titleText.Text = TBLocalization.Instance.Get("T_ACH_TOPSCORER_TITLE", titleText);
				descriptionText.Text = TBLocalization.Instance.Get("T_ACH_TOPSCORER_DESC", descriptionText);
				break;
			}
			case "neat":
			{
				titleText.Text = TBLocalization.Instance.Get("T_ACH_NEAT_TITLE", titleText);
				descriptionText.Text = TBLocalization.Instance.Get("T_ACH_NEAT_DESC", descriptionText);
				break;
			}
			case "nice":
			{
				titleText.Text = TBLocalization.Instance.Get("T_ACH_NICE_TITLE", titleText);
				descriptionText.Text = TBLocalization.Instance.Get("T_ACH_NICE_DESC", descriptionText);
				break;
			}
			case "great":
			{
				titleText.Text = TBLocalization.Instance.Get("T_ACH_GREAT_TITLE", titleText);
				descriptionText.Text = TBLocalization.Instance.Get("T_ACH_GREAT_DESC", descriptionText);
				break;
			}
			case "awesome":
			{
				titleText.Text = TBLocalization.Instance.Get("T_ACH_AWESOME_TITLE", titleText);
				descriptionText.Text = TBLocalization.Instance.Get("T_ACH_AWESOME_DESC", descriptionText);
				break;
			}
			case "super":
			{
				titleText.Text = TBLocalization.Instance.Get("T_ACH_SUPER_TITLE", titleText);
				descriptionText.Text = TBLocalization.Instance.Get("T_ACH_SUPER_DESC", descriptionText);
				break;
			}
			case "wow":
			{
				titleText.Text = TBLocalization.Instance.Get("T_ACH_WOW_TITLE", titleText);
				descriptionText.Text = TBLocalization.Instance.Get("T_ACH_WOW_DESC", descriptionText);
				break;
			}
			case "impressive":
			{
				titleText.Text = TBLocalization.Instance.Get("T_ACH_IMPRESSIVE_TITLE", titleText);
				descriptionText.Text = TBLocalization.Instance.Get("T_ACH_IMPRESSIVE_DESC", descriptionText);
				break;
			}
			case "sensational":
			{
				titleText.Text = TBLocalization.Instance.Get("T_ACH_SENSATIONAL_TITLE", titleText);
				descriptionText.Text = TBLocalization.Instance.Get("T_ACH_SENSATIONAL_DESC", descriptionText);
				break;
			}
			case "heroic":
			{
				titleText.Text = TBLocalization.Instance.Get("T_ACH_HEROIC_TITLE", titleText);
				descriptionText.Text = TBLocalization.Instance.Get("T_ACH_HEROIC_DESC", descriptionText);
				break;
			}
			case "epic":
			{
				titleText.Text = TBLocalization.Instance.Get("T_ACH_EPIC_TITLE", titleText);
				descriptionText.Text = TBLocalization.Instance.Get("T_ACH_EPIC_DESC", descriptionText);
				break;
			}
			case "worldchampion":
			{
				titleText.Text = TBLocalization.Instance.Get("T_ACH_WORLDCHAMPION_TITLE", titleText);
				descriptionText.Text = TBLocalization.Instance.Get("T_ACH_WORLDCHAMPION_DESC", descriptionText);
				break;
			}
			case "universechampion":
			{
				titleText.Text = TBLocalization.Instance.Get("T_ACH_UNIVERSECHAMPION_TITLE", titleText);
				descriptionText.Text = TBLocalization.Instance.Get("T_ACH_UNIVERSECHAMPION_DESC", descriptionText);
				break;
			}
		}
	}

	/// <summary>
	/// Replaces the icon with the holder's lookup result, which is null for an unlisted ID and so
	/// clears the sprite.
	/// </summary>
	private void UpdateIcon()
	{
		iconRenderer.sprite = holderScript.GetUpdateIcon(achievement);
	}
}
