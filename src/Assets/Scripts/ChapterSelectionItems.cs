/*
 * Drives one chapter tile in the chapter selection scroller. The tile shows either a lock with the
 * cups needed or the chapter's cup count, and it unlocks the chapter once the player's total cups
 * reach the serialized threshold. A quick tap on the selected tile becomes a forward menu step.
 * Each frame it polls the game controller for unlock status and cup counts, and the parent
 * scroller for the selected item, refreshing the view only when a value changed. The chapter
 * number comes from a sibling selection component and is 1-based, so per-chapter arrays are read
 * at chapterID - 1.
 */
using UnityEngine;

/// <summary>
/// Submit/Hold/Release position and animate an associated item
/// </summary>
public class ChapterSelectionItems : MonoBehaviour
{
    [SerializeField]
    AudioClip clickSound;
    [SerializeField]
    AudioClip lockedSound;
    [SerializeField]
    Sprite unlockedLevelpackBox;
    [SerializeField]
    Sprite lockedLevelpackBox;
    /// <summary>
    /// Total cups over all chapters that Update needs before it unlocks this chapter.
    /// </summary>
    [SerializeField]
    int cupsToUnlockChapter;

    SpriteRenderer levelpackIconSpriteRenderer;
    GameObject lockIcon;
    GameObject cupDisplay;
    CCText cupText;
    CCText lockedCupText;
    CCText lockText;
    ScrollSelection scrollSelection;
    GameObject selectedObject;
    bool isClicked;
    /// <summary>
    /// Seconds since the press; a release counts as a tap only while this is at most 0.1.
    /// </summary>
    float isClickedTimer;
    Color normalIconColor;
    Color lockedIconColor;
    bool chapterIsLocked;
    int cupsPerChapter;
    /// <summary>
    /// Starts at -1 so that on the first Update it differs from any cup count of zero or more, and
    /// the text gets written.
    /// </summary>
    int lastCupsPerChapter = -1;
    int chapterID;
    public bool isClickable = true;
    [SerializeField]
    AudioClip unlockSound;

	void Start () {
        chapterID = this.GetComponent<SwipeSelectionItemChapterSelection>().myChapter;
        lockIcon = transform.FindChild("Lock").gameObject;
        cupDisplay = transform.FindChild("CupDisplay").gameObject;
        cupText = cupDisplay.transform.FindChild("TextCupNumbers").GetComponent<CCText>();
        lockText = transform.FindChild("Lock").FindChild("TextCupNumbers").GetComponent<CCText>();
        scrollSelection = transform.parent.GetComponent<ScrollSelection>();
        chapterIsLocked = !GameController.instance.CheckChapterUnlockStatus(chapterID);
        UpdateUnlock();
	}
	
	void Update () {
        // Unlocks level 1 of this chapter once total cups reach the threshold, for example 45 cups
        // against a threshold of 40.
        if(chapterIsLocked && GameController.instance.allCups >= cupsToUnlockChapter){
            chapterIsLocked = false;
            GameController.instance.UnlockLevel(chapterID, 1, true);
            UpdateUnlock();
        }

        // Also follows unlocks made elsewhere: it compares the cached flag with the controller and
        // refreshes the lock view on any mismatch.
        if(chapterIsLocked != !GameController.instance.CheckChapterUnlockStatus(chapterID)){
            chapterIsLocked = !GameController.instance.CheckChapterUnlockStatus(chapterID);
            UpdateUnlock();
        }


        // The text is rewritten only when this chapter's cup count changes, and the " / 30" total
        // is fixed.
        if (lastCupsPerChapter != GameController.instance.chapterCups[chapterID - 1])
        {
            lastCupsPerChapter = GameController.instance.chapterCups[chapterID - 1];
			if(cupDisplay.activeInHierarchy){
				cupText.Text = string.Empty + lastCupsPerChapter + " / 30";
			}
            if(lockText.gameObject.activeInHierarchy){
                lockText.Text = cupsToUnlockChapter.ToString();
            }
        }

        // Caches the scroller's selection so presses and taps only count on the tile that is
        // currently selected.
        if (selectedObject != scrollSelection.selectedItem)
        {
            selectedObject = scrollSelection.selectedItem;
        }

        if (isClicked)
        {
            isClickedTimer += Time.deltaTime;
        }

    }


    void OnMouseDown()
    {
        // Only the tile selected in the scroller can start a tap.
        if (selectedObject == gameObject)
        {
            isClicked = true;
            isClickedTimer = 0;

        }

    }

    void OnMouseUpAsButton()
    {
        // All five conditions must hold: the tile is clickable and selected, it was pressed, it
        // was released within 0.1 s, and the menu is in chapter selection. A longer hold such as a
        // swipe is ignored.
        if (isClickable && selectedObject == gameObject && isClicked && isClickedTimer <= 0.1f && MenuController.instance.GetCurrentMenu() == MenuController.MenuState.CHAPTERSELECTION)
        {
            MenuController.MenuForwardButtonPressed = true;
            Audio.PlaySound(clickSound, 1.0f, true);
        }

        // Cleared on every release so a later release without a new press cannot count as a tap.
        isClicked = false;
    }

    public bool isLocked{
        get{
            return chapterIsLocked;
        }
    }

    void UpdateUnlock(){
        // The chapter being unlocked plays its Animator instead of having the lock and cup views
        // switched directly.
        if(chapterID == GameController.instance.unlockingChapter){
            StartUnlockAnimation();
        }else if(chapterIsLocked){
            lockIcon.SetActive(true);
            cupDisplay.SetActive(false);
        }else{
            lockIcon.SetActive(false);
            cupDisplay.SetActive(true);
        }
    }

    void StartUnlockAnimation(){
        this.GetComponent<Animator>().enabled = true;
        chapterIsLocked = false;
    }

    public void DisableAnimator(){
        this.GetComponent<Animator>().enabled = false;
    }

    public void PlayLockedSound(){
        Audio.PlaySound(lockedSound, 1.0f, true);
    }

    public void PlayUnlockSound(){
        Audio.PlaySound(unlockSound, 1.0f, true);
    }
}
