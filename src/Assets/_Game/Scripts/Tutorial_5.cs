using UnityEngine;

/*
 * Tutorial hint for the invincibility power-up, shown the first time the ball collects it.
 */
public class Tutorial_5 : MonoBehaviour
{
    private const string TUTORIAL_ID = "Tutorial_5";

    public void ShowTutorial()
    {
        if (TutorialController.GetTimesShowed(TUTORIAL_ID) > 0)
        {
            return;
        }

        TutorialController.ShowTutorialPopup(TUTORIAL_ID);
    }
}
