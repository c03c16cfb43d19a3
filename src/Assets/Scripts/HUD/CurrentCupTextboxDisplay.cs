using UnityEngine;

/// <summary>
/// Updates the active hud text to show the name of the selected chapter.
/// </summary>
public class CurrentCupTextboxDisplay : MonoBehaviour{
    
    CCText Text;
    int currentChapter;

	// Use this for initialization
	void Start () {

        Text = GetComponent<CCText>();
	
	}
	
	// Update is called once per frame
	void Update () {
        // currentChapter starts at 0 while chapters count from 1, so the first chapter set writes
        // the title.
        if (currentChapter != GameController.instance.currentChapter)
        {
            currentChapter = GameController.instance.currentChapter;

            Text.Text = TBLocalization.Instance.Get("T_LEVEL_PACK_TITLE_CUPS", Text) + " " + currentChapter.ToString();
            
        }
	}
}
