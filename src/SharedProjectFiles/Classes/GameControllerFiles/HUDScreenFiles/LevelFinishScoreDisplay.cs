/*
 * Each time the object is enabled, shows the localized score word followed by the current game
 * time times 100, rounded; a time of 3.5 shows 350.
 */
using UnityEngine;

public class LevelFinishScoreDisplay : MonoBehaviour {
	
	CCText scoreDisplay;
	
	void Start () {
	}
	
	void OnEnable ()
	{
		scoreDisplay = transform.GetComponent<CCText>();
		int score = Mathf.RoundToInt(LevelInformation.instance.GetCurrentGametimeAsFloat()*100);
		string localizedScore = TBLocalization.Instance.Get ("T_SCORE", scoreDisplay, false);
		scoreDisplay.Text = localizedScore +" : "+score;
	}
}
