/*
 * Ends a point's unlock animation by re-enabling scroller swiping, hiding the light rays through a
 * zero scale, stopping the Animator and clearing the controller's unlocking chapter.
 */
using UnityEngine;

public class ChapterSelectionPointsUnlock : MonoBehaviour {

    public void DisableAnimator()
    {
        transform.parent.transform.parent.FindChild("ChapterSelection").GetComponent<ScrollSelection>().SetSwipeEnabled(true);
        transform.FindChild("FX_Lightrays").localScale = Vector3.zero;
        this.GetComponent<Animator>().enabled = false;
        GameController.instance.unlockingChapter = 0;
    }
}
