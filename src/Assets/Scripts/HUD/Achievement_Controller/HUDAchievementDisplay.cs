/*
 * Shows queued achievement notices one at a time as a slide-in banner with a title, an icon and a
 * sound. DisplayAchievement adds to a queue. When nothing is showing, Update takes the first entry
 * and either plays it or, when logged into social gaming, drops it without showing it. A shown
 * banner runs a chain on one TweenPosition: Show plays it forward and registers Hide. Hide waits
 * stayTime, plays it back and registers Reset. Reset restores the timing, clears isShowing and
 * removes the entry so the next one can start.
 */
using UnityEngine;
using System.Collections.Generic;

public class HUDAchievementDisplay : MonoBehaviour {
    /// <summary>
    /// Keeps a single live instance: Awake keeps the first one and destroys later copies, and
    /// OnDestroy clears the field only when it points at this object.
    /// </summary>
    public static HUDAchievementDisplay instance { get; private set; }
    public bool isShowing { get; set; }

    [SerializeField]
    private float stayTime = 1.5f;
    [SerializeField]
    private float duration = 0.45f;

    [SerializeField]
    private Sprite[] iconSprites;
    [SerializeField]
    private AudioClip newAchievement;

    private SpriteRenderer iconRenderer;
    private CCText titleText;
    private CCText descriptionText;

    private TweenPosition positionTween;

    /// <summary>
    /// First-in, first-out queue. An entry stays in it while shown and leaves only in Reset, so
    /// Update keeps seeing it at index 0 until then.
    /// </summary>
    private List<AchievementSaveData> achievementsToShow;
    private AchievementSaveData currentShowingAchievement;

    void Awake() {
        if(instance == null) {
            instance = this;
        } else {
            Destroy(gameObject);
        }
    }

    void OnDestroy() {
        if(instance == this) {
            instance = null;
        }
    }

    void Start() {
        isShowing = false;

        // Child objects named Icon and TitleText must exist, and this object must carry a
        // TweenPosition.
        iconRenderer = transform.FindChild("Icon").GetComponent<SpriteRenderer>();
        titleText = transform.FindChild("TitleText").GetComponent<CCText>();
        achievementsToShow = new List<AchievementSaveData>();

        positionTween = GetComponent<TweenPosition>();
    }

    void Update() {
        // isShowing holds back new entries until Reset clears it, so only one banner shows at a
        // time.
        if(achievementsToShow.Count > 0 && !isShowing) {
            // While logged into social gaming, the entry goes straight to Reset, which removes it
            // without showing anything.
            if(!SocialGamingController.loggedIntoSocialGaming) {
                Show(achievementsToShow[0]);
                isShowing = true;
            } else {
                currentShowingAchievement = achievementsToShow[0];
                Reset();
            }

            // Any visible power-up banner is hidden at once whenever an achievement entry is
            // handled.
            if(HUDPowerUpDisplay.instance.isShowing) {
                HUDPowerUpDisplay.instance.HideImmediately();
            }
        }
    }

    public void DisplayAchievement(AchievementSaveData achievement) {
        // Duplicates are allowed, and each added entry is handled on its own.
        achievementsToShow.Add(achievement);
    }

    public void Reset() {
        // Puts the timing back to slide-in values, since Hide set the delay to stayTime.
        positionTween.duration = duration;
        positionTween.delay = 0f;

        isShowing = false;
        // Removing the current entry lets Update start the next one on a later frame.
        achievementsToShow.Remove(currentShowingAchievement);

        // Unregisters itself so the next tween finish does not call Reset again.
        positionTween.RemoveOnFinished(new EventDelegate(Reset));
    }

    public void Hide() {
        positionTween.delay = stayTime;
        positionTween.PlayReverse();

        // Swaps the finish callback from Hide to Reset, so the end of the reverse tween ends the
        // cycle instead of starting another reverse.
        positionTween.RemoveOnFinished(new EventDelegate(Hide));
        positionTween.AddOnFinished(Reset);
    }

    public void Show(AchievementSaveData achievement) {
        Audio.PlaySound(newAchievement, 1f, true, 0, false);
      
        currentShowingAchievement = achievement;
        UpdateText(achievement.ID);
        UpdateIcon(achievement.ID);

        // Forward play starts and is then reset to its beginning, so the banner always slides in
        // from the start position.
        positionTween.PlayForward();

        positionTween.ResetToBeginning();
        // Hide runs when the slide-in finishes.
        positionTween.AddOnFinished(Hide);
    }

    private void UpdateText(string achievementID) {
        // Maps each known achievement ID to its localised title key. An unknown ID leaves the
        // previous title text in place.
        switch(achievementID) {
            case "ownrules":
                titleText.Text = TBLocalization.Instance.Get("T_ACH_OWNRULES_TITLE", titleText, false);
                break;
            case "fightbullies":
                titleText.Text = TBLocalization.Instance.Get("T_ACH_FIGHTBULLIES_TITLE", titleText, false);
                break;
            case "mindthegap":
                titleText.Text = TBLocalization.Instance.Get("T_ACH_MINDTHEGAP_TITLE", titleText, false);
                break;
            case "newcomer":
                titleText.Text = TBLocalization.Instance.Get("T_ACH_NEWCOMER_TITLE", titleText, false);
                break;
            case "hobbykicker":
                titleText.Text = TBLocalization.Instance.Get("T_ACH_HOBBYKICKER_TITLE", titleText, false);
                break;
            case "amateurfootballer":
                // This ID uses the AMATEURSOCCER key rather than a key spelled like the ID.
                titleText.Text = TBLocalization.Instance.Get("T_ACH_AMATEURSOCCER_TITLE", titleText, false);
                break;
            case "prosoccerplayer":
                titleText.Text = TBLocalization.Instance.Get("T_ACH_PROSOCCERPLAYER_TITLE", titleText, false);
                break;
            case "soccermaster":
                titleText.Text = TBLocalization.Instance.Get("T_ACH_SOCCERMASTER_TITLE", titleText, false);
                break;
            case "soccerchampion":
                titleText.Text = TBLocalization.Instance.Get("T_ACH_SOCCERCHAMPION_TITLE", titleText, false);
                break;
            case "soccercelebrity":
                titleText.Text = TBLocalization.Instance.Get("T_ACH_SOCCERCELEBRITY_TITLE", titleText, false);
                break;
            case "socceridol":
                titleText.Text = TBLocalization.Instance.Get("T_ACH_SOCCERIDOL_TITLE", titleText, false);
                break;
            case "soccerking":
                titleText.Text = TBLocalization.Instance.Get("T_ACH_SOCCERKING_TITLE", titleText, false);
                break;
            case "soccergod":
                titleText.Text = TBLocalization.Instance.Get("T_ACH_SOCCERGOD_TITLE", titleText, false);
                break;
            case "luckystrike":
                titleText.Text = TBLocalization.Instance.Get("T_ACH_LUCKYSTRIKE_TITLE", titleText, false);
                break;
            case "99problems":
                titleText.Text = TBLocalization.Instance.Get("T_ACH_99PROBLEMS_TITLE", titleText, false);
                break;
            case "topscorer":
                titleText.Text = TBLocalization.Instance.Get("T_ACH_TOPSCORER_TITLE", titleText, false);
                break;
            case "neat":
                titleText.Text = TBLocalization.Instance.Get("T_ACH_NEAT_TITLE", titleText, false);
                break;
            case "nice":
                titleText.Text = TBLocalization.Instance.Get("T_ACH_NICE_TITLE", titleText, false);
                break;
            case "great":
                titleText.Text = TBLocalization.Instance.Get("T_ACH_GREAT_TITLE", titleText, false);
                break;
            case "awesome":
                titleText.Text = TBLocalization.Instance.Get("T_ACH_AWESOME_TITLE", titleText, false);
                break;
            case "super":
                titleText.Text = TBLocalization.Instance.Get("T_ACH_SUPER_TITLE", titleText, false);
                break;
            case "wow":
                titleText.Text = TBLocalization.Instance.Get("T_ACH_WOW_TITLE", titleText, false);
                break;
            case "impressive":
                titleText.Text = TBLocalization.Instance.Get("T_ACH_IMPRESSIVE_TITLE", titleText, false);
                break;
            case "sensational":
                titleText.Text = TBLocalization.Instance.Get("T_ACH_SENSATIONAL_TITLE", titleText, false);
                break;
            case "heroic":
                titleText.Text = TBLocalization.Instance.Get("T_ACH_HEROIC_TITLE", titleText, false);
                break;
            case "epic":
                titleText.Text = TBLocalization.Instance.Get("T_ACH_EPIC_TITLE", titleText, false);
                break;
            case "worldchampion":
                titleText.Text = TBLocalization.Instance.Get("T_ACH_WORLDCHAMPION_TITLE", titleText, false);
                break;
            case "universechampion":
                titleText.Text = TBLocalization.Instance.Get("T_ACH_UNIVERSECHAMPION_TITLE", titleText, false);
                break;
        }
    }

    private void UpdateIcon(string achievementID) {
        // Picks the sprite by a fixed index into iconSprites, so the array needs at least 29
        // entries. An unknown ID keeps the previous icon.
        switch(achievementID) {
            case "ownrules":
                iconRenderer.sprite = iconSprites[0];
                break;
            case "fightbullies":
                iconRenderer.sprite = iconSprites[1];
                break;
            // Index 2 is not used: mindthegap takes 3, and later IDs count on from there.
            case "mindthegap":
                iconRenderer.sprite = iconSprites[3];
                break;
            case "newcomer":
                iconRenderer.sprite = iconSprites[4];
                break;
            case "hobbykicker":
                iconRenderer.sprite = iconSprites[5];
                break;
            case "amateurfootballer":
                iconRenderer.sprite = iconSprites[6];
                break;
            case "prosoccerplayer":
                iconRenderer.sprite = iconSprites[7];
                break;
            case "soccermaster":
                iconRenderer.sprite = iconSprites[8];
                break;
            case "soccerchampion":
                iconRenderer.sprite = iconSprites[9];
                break;
            case "soccercelebrity":
                iconRenderer.sprite = iconSprites[10];
                break;
            case "socceridol":
                iconRenderer.sprite = iconSprites[11];
                break;
            case "soccerking":
                iconRenderer.sprite = iconSprites[12];
                break;
            case "soccergod":
                iconRenderer.sprite = iconSprites[13];
                break;
            case "luckystrike":
                iconRenderer.sprite = iconSprites[14];
                break;
            case "99problems":
                iconRenderer.sprite = iconSprites[15];
                break;
            case "topscorer":
                iconRenderer.sprite = iconSprites[16];
                break;
            case "neat":
                iconRenderer.sprite = iconSprites[17];
                break;
            case "nice":
                iconRenderer.sprite = iconSprites[18];
                break;
            case "great":
                iconRenderer.sprite = iconSprites[19];
                break;
            case "awesome":
                iconRenderer.sprite = iconSprites[20];
                break;
            case "super":
                iconRenderer.sprite = iconSprites[21];
                break;
            case "wow":
                iconRenderer.sprite = iconSprites[22];
                break;
            case "impressive":
                iconRenderer.sprite = iconSprites[23];
                break;
            case "sensational":
                iconRenderer.sprite = iconSprites[24];
                break;
            case "heroic":
                iconRenderer.sprite = iconSprites[25];
                break;
            case "epic":
                iconRenderer.sprite = iconSprites[26];
                break;
            case "worldchampion":
                iconRenderer.sprite = iconSprites[27];
                break;
            case "universechampion":
                iconRenderer.sprite = iconSprites[28];
                break;
        }
    }
}
