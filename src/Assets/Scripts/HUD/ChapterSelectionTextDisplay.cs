/*
 * Shows the title of the chapter selected in the scroller and writes that chapter number back as
 * the game's current chapter. Start chooses the starting item, and Update rewrites the title
 * whenever the selection changes.
 */
using UnityEngine;

/// <summary>
/// Iterates swipeItems to select and show according text element
/// </summary>
public class ChapterSelectionTextDisplay : MonoBehaviour
{
    ScrollSelection scrollSelection;
    GameObject selectedObject;
    CCText text;
    



	void Start () {
        text = transform.GetComponent<CCText>();
        scrollSelection = transform.parent.transform.FindChild("ChapterSelection").GetComponent<ScrollSelection>();

        // Items are 0-based and chapters are 1-based. Returning from jersey or level selection
        // keeps the current chapter, so chapter 4 scrolls to item 3.
        if(MenuController.instance.GetLastMenu() == MenuController.MenuState.JERSEYSELECTION || MenuController.instance.GetLastMenu() == MenuController.MenuState.LEVELSELECTION){
            scrollSelection.ScrollToItem(GameController.instance.currentChapter - 1);
        // Gehe zum letzten freigeschalteten LevelPack
        }else if (GameController.instance.unlockingChapter != 0)
        {
            scrollSelection.ScrollToItem(GameController.instance.GetLastUnlockedChapter() - 1);
        }
        // Gehe zum letzten Levelpack (autom. schon offen)
        else if (!(GameController.instance.currentChapter == GameController.instance.maxChapters))
        {
            // Otherwise the scroller moves one item past the current chapter; for example, chapter
            // 4 scrolls to item 4, which is chapter 5. This happens only when the current chapter
            // is not already the last one.
            scrollSelection.ScrollToItem(GameController.instance.currentChapter);
        }
        // Sonst letztes freigeschaltes
        else
        {
            scrollSelection.ScrollToItem(GameController.instance.currentChapter - 1);
        }

        

	}
	
	void Update () {
        if (selectedObject != scrollSelection.selectedItem)
        {
            selectedObject = scrollSelection.selectedItem;

            UpdateText(selectedObject.GetComponent<SwipeSelectionItemChapterSelection>().myChapter);
        }
	}


    // Update Text items
    void UpdateText(int itemID)
    {
        // The title is the localized prefix, a space and the number. The currentChapter set here
        // is the value the HUD chapter title reads.
        text.Text = TBLocalization.Instance.Get("T_LEVEL_PACK_TITLE_CUPS", text) + " " + itemID.ToString();
        GameController.instance.currentChapter = itemID;
    }
}
