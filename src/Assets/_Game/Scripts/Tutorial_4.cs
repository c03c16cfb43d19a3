using UnityEngine;

/*
 * Tutorial hint for the destruction power-up, shown the first time the ball collects it.
 */
public class Tutorial_4 : MonoBehaviour
{
    private const string TUTORIAL_ID = "Tutorial_4";

    public void ShowTutorial()
    {
        if (TutorialController.GetTimesShowed(TUTORIAL_ID) > 0)
        {
            return;
        }

        TutorialController.ShowTutorialPopup(TUTORIAL_ID);
    }
}
