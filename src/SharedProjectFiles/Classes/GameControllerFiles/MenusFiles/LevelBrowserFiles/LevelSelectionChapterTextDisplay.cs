/*
 * Polls GameController's chapter every frame and, when it changes, writes the localized pack title
 * followed by the chapter number. currentChapter starts at 0, so chapter 0 never triggers a write.
 */
using UnityEngine;

public class LevelSelectionChapterTextDisplay : MonoBehaviour
{

	CCText text;

	int currentChapter;
	
	// Use this for initialization
	void Start ()
	{
		text = transform.GetComponent<CCText>();
	}

	void Update ()
	{
		if(currentChapter != GameController.instance.currentChapter)
		{
			currentChapter = GameController.instance.currentChapter;
			UpdateText(currentChapter);
		}
	}

	void UpdateText (int chapterID)
	{
		text.Text = TBLocalization.Instance.Get ("T_LEVEL_PACK_TITLE_CUPS", text, false) + " " + chapterID;
	}
}
