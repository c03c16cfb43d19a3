using UnityEngine;
using System.Collections.Generic;
using System;
#if (! (UNITY_WEBGL || UNITY_WEBGL_API) || UNITY_EDITOR)
using galrerel;
#endif

public class LeaderBoardScoreData
{
	public string leaderBoardId;
    public string leaderBoardScore;
    
    public LeaderBoardScoreData (string _leaderBoardId, long _leaderBoardScore)
    {
		leaderBoardId = _leaderBoardId;
		leaderBoardScore = _leaderBoardScore.ToString ();
    }

    public float GetFloatScore ()
    {
        return Convert.ToSingle(leaderBoardScore);
    }

    public int GetIntScore ()
    {
        return Convert.ToInt32(leaderBoardScore);
    }
}

public class HighscoreController : MonoBehaviour
{
    public static HighscoreController instance = null;
    private int maxChapter;
    private int maxLevel;
    public static bool updateHighscorePanels = false;

    private static Dictionary <int, string> googlePlayIDsDictionary;

    void Awake ()
    {
        if( instance == null ) {
            instance = this;
        } else {
            return; //Exit in case there is an other Instance!
        }
        CreateGooglePlayHighscoreList ();
    }

    void Start ()
    {
        maxChapter = CupTimeScript.GetHighestCHAPTER ();
        maxLevel = CupTimeScript.GetHighestLEVEL ();
    }

    void OnDestroy ()
    {
        instance = null;
    }

    void CreateGooglePlayHighscoreList ()
    {
        Dictionary<int, string> newGooglePlayIDsDictionary = new Dictionary<int, string>();
        newGooglePlayIDsDictionary.Add (1, "LEADERBOARD_ID_CHAPTER_1");    //Chapter 1
        newGooglePlayIDsDictionary.Add (2, "LEADERBOARD_ID_CHAPTER_2");    //Chapter 2
        newGooglePlayIDsDictionary.Add (3, "LEADERBOARD_ID_CHAPTER_3");    //Chapter 3
        newGooglePlayIDsDictionary.Add (4, "LEADERBOARD_ID_CHAPTER_4");    //Chapter 4
        newGooglePlayIDsDictionary.Add (5, "LEADERBOARD_ID_CHAPTER_5");    //Chapter 5
        newGooglePlayIDsDictionary.Add (6, "LEADERBOARD_ID_CHAPTER_6");    //Chapter 6
        newGooglePlayIDsDictionary.Add (7, "LEADERBOARD_ID_CHAPTER_7");    //Chapter 7
        newGooglePlayIDsDictionary.Add (8, "LEADERBOARD_ID_CHAPTER_8");    //Chapter 8
        newGooglePlayIDsDictionary.Add (9, "LEADERBOARD_ID_CHAPTER_9");    //Chapter 9
        newGooglePlayIDsDictionary.Add (10, "LEADERBOARD_ID_CHAPTER_10");    //Chapter 10
        googlePlayIDsDictionary = newGooglePlayIDsDictionary;
    }

    public static string GetHighscoreID (int _chapter)
    {
        if (googlePlayIDsDictionary.ContainsKey (_chapter))
            return googlePlayIDsDictionary[_chapter];
        else
            return string.Empty;
    }

    public static void ReportHighscoreAndroid (int _chapterID)
    {
        ChapterScoreData _chapterScoreData = GameController.instance.GetChapterSet(_chapterID);
        instance.SendScoreToGP(_chapterID.ToString (), _chapterScoreData.score);
    }

    private void SendScoreToGP (string _chapter, int _score)
    {
		#if (! (UNITY_WEBGL || UNITY_WEBGL_API) || UNITY_EDITOR)
		SocialGamingManager.Instance.SendScore (_chapter, _score, "GooglePlay"); 
		#endif
    }

    public void SearchInLeaderboadAndSnyc (List<SocialGamingManager.ScoreEntry> scoreList, string leaderboardIdentifier)
    {
		#if (! (UNITY_WEBGL || UNITY_WEBGL_API) || UNITY_EDITOR)
		bool dataWasLost = true;
		for (int i = 0; i < scoreList.Count; i++)
		{

            if (scoreList [i].Player.PlayerIdentifier == SocialGamingManager.Instance.GetActivePlayer().PlayerIdentifier)
            {
                ChapterScoreData _chapterScoreData = GameController.instance.GetChapterSet (int.Parse(leaderboardIdentifier));

				if (scoreList [i].Score > _chapterScoreData.score)
                {
					_chapterScoreData.score = (int)scoreList [i].Score;
				} else if (scoreList [i].Score < _chapterScoreData.score)
                {
                    SendScoreToGP (leaderboardIdentifier, _chapterScoreData.score);
				}

				if (int.Parse (leaderboardIdentifier) == maxChapter) {
                    Debug.Log("Save Game !");
					GameController.instance.WriteSaveGame ();
				}

				dataWasLost = false;
			}
		}
		if (dataWasLost)
			Debug.Log ("You don't have a score in Leaderboard: " + leaderboardIdentifier);
		#endif
    }

    public static void ShowHighscore ()
    {
		#if (! (UNITY_WEBGL || UNITY_WEBGL_API) || UNITY_EDITOR)
		SocialGamingManager.Instance.ShowLeaderboard (null, galrerel.SocialGamingManager.LeaderboardContext.GLOBAL, galrerel.SocialGamingManager.LeaderboardTimescope.COMPLETE, null);
		#endif
    }

    public static void SyncAllLeaderboards ()
    {
        instance.SyncLeaderboard();
    }

    void SyncLeaderboard ()
    {
        for (int _chapter = 1; _chapter <= GameController.instance.maxChapters; _chapter++)
        {
            #if (!(UNITY_WEBGL || UNITY_WEBGL_API) || UNITY_EDITOR)
            SocialGamingManager.Instance.RequestScores(_chapter.ToString(), galrerel.SocialGamingManager.LeaderboardContext.GLOBAL, galrerel.SocialGamingManager.LeaderboardTimescope.COMPLETE, true, "GooglePlay");
            #endif
        }
	}

	void SyncPlayerScores (LeaderBoardScoreData _ScoreData)
	{
		if (_ScoreData == null)
			return;
		string[] cutLbID = _ScoreData.leaderBoardId.Split ('_');
		int level = int.Parse (cutLbID [cutLbID.Length - 1]); 	// get the Level 
		int chapter = int.Parse (cutLbID [cutLbID.Length - 2]); // and Chapter
        int currentTime = Mathf.RoundToInt(GameController.instance.GetTime (chapter, level) * 100f);
        if (_ScoreData != null)
        {
            if (currentTime == 0 && int.Parse(_ScoreData.leaderBoardScore) != 0)
            {
                float _timeScore = float.Parse(_ScoreData.leaderBoardScore) / 100;
                GameController.instance.SaveLevel(chapter, level, GotCups(chapter, level, int.Parse(_ScoreData.leaderBoardScore)), _timeScore);
            }
            else if (currentTime > int.Parse(_ScoreData.leaderBoardScore))
            {
				#if (! (UNITY_WEBGL || UNITY_WEBGL_API) || UNITY_EDITOR)
				SocialGamingManager.Instance.SendScore (getLbID (chapter, level), currentTime, null); // update leaderboard
				#endif
            }
            else if (currentTime < int.Parse(_ScoreData.leaderBoardScore) && currentTime > 0)
            {
                float _timeScore = float.Parse(_ScoreData.leaderBoardScore) / 100;
                GameController.instance.SetScoreTime(chapter, level, _timeScore);
            }
        } else if(currentTime != 0)
        {
            string leaderboardID= "tordalor_lvl_" + chapter + "_" + level;
			#if (! (UNITY_WEBGL || UNITY_WEBGL_API) || UNITY_EDITOR)
			SocialGamingManager.Instance.SendScore (leaderboardID, Mathf.RoundToInt (GameController.instance.GetTime (chapter, level) * 100f), null);
			#endif
		}

    }

	int GotCups(int _chapter, int _level, int _leaderBoardScore)
	{
		CupTimeScript.CupTimes _cupTimes =  CupTimeScript.GetAllLevelTimes (_chapter,_level);

		if (_leaderBoardScore >=  _cupTimes.cup3time * 100) {
			return 3;
		} else if (_leaderBoardScore < _cupTimes.cup3time *100 && _leaderBoardScore >= _cupTimes.cup2time * 100) {
			return 2;
		} else if (_leaderBoardScore <  _cupTimes.cup2time * 100 && _leaderBoardScore >= _cupTimes.cup1time * 100) {
			return 1;
		}
		return 0;
	}

	string getLbID (int _chapter, int _level)
	{
		return "tordalor_lvl_" + _chapter + "_" + _level;
	}
}
