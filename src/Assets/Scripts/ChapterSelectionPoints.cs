/*
 * Draws the row of chapter indicator points, one per chapter up to the controller's maxChapters,
 * each showing a normal or lock sprite in its selected or unselected form. Start finds the
 * children named PointN and ChapterN (N from 1) and links them by index. Update rebuilds all
 * sprites only when the scroller's selected item changes. On such a change it also starts the
 * unlock animation of the chapter being unlocked, which disables swiping until
 * ChapterSelectionPointsUnlock turns it back on.
 */
using UnityEngine;

/// <summary>
/// Shows one point per chapter and marks the selected and the locked ones
/// </summary>
public class ChapterSelectionPoints: MonoBehaviour
{
    Sprite unselectedPoint;    
    Sprite selectedPoint;

    Sprite unselectedLock;
    Sprite selectedLock;


    ScrollSelection scrollSelection;
    GameObject selectedObject;
    SpriteRenderer[] chapterPoints;
    Sprite[] currentSprite;
    GameObject[] fxLightrays;
    GameObject chapterSelection;
    ChapterSelectionItems[] chapter;

    void ReassignSprites()
    {
        unselectedPoint = SpriteLoader.GetSprite("screens_general", "levelpack_point_unsel");
        selectedPoint = SpriteLoader.GetSprite("screens_general", "levelpack_point_sel");

        unselectedLock = SpriteLoader.GetSprite("screens_general_2", "levelpack_point_locked_unsel");
        selectedLock = SpriteLoader.GetSprite("screens_general_2", "levelpack_point_locked_sel");
    }

	void Start ()
    {
        // Arrays are sized by maxChapters, so the scene must provide Point1 to PointN and Chapter1
        // to ChapterN for N equal to maxChapters.
        currentSprite = new Sprite[GameController.instance.maxChapters];
        fxLightrays = new GameObject[GameController.instance.maxChapters];

        chapter = new ChapterSelectionItems[GameController.instance.maxChapters];

        ReassignSprites();
        scrollSelection = transform.parent.transform.FindChild("ChapterSelection").GetComponent<ScrollSelection>();
        chapterPoints = new SpriteRenderer[GameController.instance.maxChapters];

        chapterSelection = transform.parent.transform.FindChild("ChapterSelection").gameObject;
        for (int i = 0; i < chapter.Length; i++)
        {
            chapterPoints[i] = transform.FindChild("Point" + (i + 1).ToString()).GetComponent<SpriteRenderer>();
            fxLightrays[i] = chapterPoints[i].transform.FindChild("FX_Lightrays").gameObject;

            // Only stored here; the sprites reach the points when Update first sees a selection
            // change.
            currentSprite[i] = unselectedLock;
            chapter[i] = chapterSelection.transform.FindChild("Chapter" + (i + 1).ToString()).GetComponent<ChapterSelectionItems>();
        }
	}
	
	void Update ()
    {
        // selectedObject starts null, so the first frame with a selected item triggers a full
        // rebuild.
        if(selectedObject != scrollSelection.selectedItem)
        {
            ReassignSprites();
            selectedObject = scrollSelection.selectedItem;

            // Every point is first reset to its unselected form; the selected chapter's entry is
            // overwritten below.
            for (int i = 0; i < chapter.Length; i++)
            {
                if (chapter[i].isLocked)
                {
                    currentSprite[i] = unselectedLock;
                }
                else
                {
                    currentSprite[i] = unselectedPoint;
                }
            }

            // A value of 0 means no chapter is being unlocked.
            if(GameController.instance.unlockingChapter != 0)
            {
                StartUnlockAnimation(GameController.instance.unlockingChapter);
            }

            // myChapter is 1-based, so chapter 3 maps to array index 2.
            int chapterID = selectedObject.GetComponent<SwipeSelectionItemChapterSelection>().myChapter;

            if (chapter[chapterID - 1].isLocked)
            {
                currentSprite[chapterID - 1] = selectedLock;
            }
            else
            {
                currentSprite[chapterID - 1] = selectedPoint;
            }

            UpdatePointSprites();
        }
	}

    /// <summary>
    /// Apply Sprites to each Point item
    /// </summary>
    void UpdatePointSprites()
    {
        for (int i = 0; i < GameController.instance.maxChapters; i++)
        {
            chapterPoints[i].sprite = currentSprite[i];
        }
    }

    /// <summary>
    /// Swiping stays off until ChapterSelectionPointsUnlock.DisableAnimator re-enables it and
    /// resets the unlocking chapter to 0.
    /// </summary>
    void StartUnlockAnimation(int pointID){
        transform.parent.FindChild("ChapterSelection").GetComponent<ScrollSelection>().SetSwipeEnabled(false);
        chapterPoints[pointID - 1].GetComponent<Animator>().enabled = true;
    }
}
