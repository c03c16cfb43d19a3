using UnityEngine;

/// <summary>
/// Check the amount of collected cups per chapter and update the display. 
/// </summary>
public class CupDisplay : MonoBehaviour {
    
    CCText cupNumberText;
    int cupsPerChapter;
    int lastCupsPerChapter;
    int chapter;

	// Use this for initialization
	void Start () {

        // The chapter is read once, so this display does not follow later chapter changes.
        chapter = GameController.instance.currentChapter;

        cupNumberText = transform.FindChild("TextCupNumbers").GetComponent<CCText>();

	}
	
	// Update is called once per frame
	void Update () {

        if (lastCupsPerChapter != CalcCupsPerChapter())
        {
            lastCupsPerChapter = CalcCupsPerChapter();

			if(cupNumberText.enabled)
			{
				cupNumberText.Text = string.Empty + lastCupsPerChapter + " / 30"; 
			}

        }
	}

    /// <summary>
    /// Sums levels 0 to 10 of the chapter. lastCupsPerChapter starts at 0, so a chapter with no
    /// cups never writes its text.
    /// </summary>
    int CalcCupsPerChapter()
    {
        cupsPerChapter = 0;
        for (int i = 0; i <= 10; i++)
        {
            cupsPerChapter += GameController.instance.GetCups(chapter, i);
        }

        return cupsPerChapter;
    }
}
