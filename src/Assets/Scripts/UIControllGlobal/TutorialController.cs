using UnityEngine;
using System.Collections.Generic;

/*
 * Sits on the "Tutorial" object of a tutorial level and holds the tutorial popup of that level.
 * Also opens the tutorial hints of the levels and counts in the save game how often each one was shown.
 */
public class TutorialController : MonoBehaviour
{
    public TutorialPopup tutorialPopup;

    public static int GetTimesShowed(string tutorialId)
    {
        TutorialSaveData saveData = GameController.instance.GetTutorialSaveData().Find(tsd => tsd.id == tutorialId);

        if (saveData == null)
        {
            return 0;
        }

        return saveData.timesShowed;
    }

    public static void ShowTutorialPopup(string tutorialId)
    {
        List<TutorialSaveData> tutorialData = GameController.instance.GetTutorialSaveData();
        TutorialSaveData saveData = tutorialData.Find(tsd => tsd.id == tutorialId);

        if (saveData == null)
        {
            saveData = new TutorialSaveData();
            saveData.id = tutorialId;
            tutorialData.Add(saveData);
        }

        saveData.timesShowed++;
        GameController.instance.WriteSaveGame();

        MenuControllerParent.currentMenuController.ShowPopup(MenuControllerParent.MenuPopup.TUTORIAL);
    }
}
