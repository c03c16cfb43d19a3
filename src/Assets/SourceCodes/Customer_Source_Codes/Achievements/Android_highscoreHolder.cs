using UnityEngine;

public class Android_highscoreHolder : MonoBehaviour 
{

	[SerializeField]
	GameObject highscoreHolder_Normal;
	[SerializeField]
	GameObject highscoreHolder_Android;
	[SerializeField]
	GameObject scrollbarHighscore;

	/// <summary>
	/// Swaps in the Android highscore panel and refreshes the scores before it shows.
	/// </summary>
	void Awake()
	{
		highscoreHolder_Normal.SetActive(false);
		highscoreHolder_Android.SetActive(true);
		scrollbarHighscore.GetComponent<Scrollbar> ().SetNewSelection();

		//UPDATE THE HIGHSCORES BEFORE YOU SHOW IT....
		GameController.instance.UpdateScoresInSaveGame(true);
	}
	
    /// <summary>
    /// OnEnable also runs on every later reactivation, so the scores are refreshed each time the
    /// panel is shown.
    /// </summary>
    void OnEnable()
    {
        //UPDATE THE HIGHSCORES BEFORE YOU SHOW IT....
        GameController.instance.UpdateScoresInSaveGame(true);
    }
}
