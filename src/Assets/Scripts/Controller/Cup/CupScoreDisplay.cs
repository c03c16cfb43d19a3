/*
 * Shows a chapter's cup score, read from GameController whenever the object is enabled, and
 * rewrites the CCText only when the score differs from the value last shown.
 */
using UnityEngine;

public class CupScoreDisplay : MonoBehaviour {

	[SerializeField]
	private int chapter;

	private int score;
	private int scoreBefore;
	private int levelScore;
	private CCText score_text;

	private int minutes;
	private int seconds;
	private int milliseconds;

	void Awake() {
		score_text = GetComponent<CCText>();
	}

	void Update () {
	}

	void OnEnable () {
		GetCupScore();
		if(scoreBefore != score) {
			scoreBefore = score;
			score_text.Text = scoreBefore.ToString();
			score = 0;
		}
	}

	void GetCupScore () {
		score = GameController.instance.GetChapterSet(chapter).score;
	}
}
