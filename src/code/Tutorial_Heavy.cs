using UnityEngine;

//tutorial hint for the heavy enemy: it has to be hit again while it is injured
//shown every time the heavy recovers from its injured state
public class Tutorial_Heavy : MonoBehaviour {

    private const string TUTORIAL_ID = "Tutorial_Heavy";

    public void ShowTutorial() {
        TutorialController.ShowTutorialPopup(TUTORIAL_ID);
    }
}
