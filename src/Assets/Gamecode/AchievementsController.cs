/*
 * Keeps a local list of achievement records (ID, Progress, Goal) and syncs it with the platform
 * achievement service. Progress updates clamp at Goal. Completed achievements are reported, shown
 * on the HUD and saved at once; partial progress is only queued in editedAchievements until
 * UpdateWithOnlineAchievements reports and saves it. Records flow both ways: local progress is
 * pushed online, and online results are merged back into the list, adopting the service's value
 * only where it does not lower local progress (except when it reports the achievement unlocked).
 * Translators map internal names to and from each platform's achievement IDs.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using System;
using System.Collections.Generic;

public class AchievementsController : MonoBehaviour
{
	/// <summary>
	/// Singleton that the static methods use, so calling them before Awake has run throws a
	/// NullReferenceException.
	/// </summary>
	public static AchievementsController instance = null;

	Dictionary<string, string> googlePlayIDsDictionary;

	List<AchievementSaveData> achievementsInSaveGame;
	AchievementSaveData achievementForLocalDisplay;

	/// <summary>
	/// Public flag for achievement panels; nothing in this class reads or sets it.
	/// </summary>
	public static bool updateAchievementPanels;

	/// <summary>
	/// Names whose progress changed since the last UpdateWithOnlineAchievements call, each name at
	/// most once.
	/// </summary>
	List<string> editedAchievements = new List<string>();

	/// <summary>
	/// Linear search by ID that returns the first match, or null if no record has that ID.
	/// </summary>
	public AchievementSaveData GetAchievement(string _achievementName)
	{
		for(int i = 0; i < achievementsInSaveGame.Count; ++i)
		{
			if(achievementsInSaveGame[i].ID == _achievementName)
			{
				return achievementsInSaveGame[i];
			}
		}

		return null;
	}

	/// <summary>
	/// A second instance returns early, so it never becomes the singleton and never authenticates
	/// or loads data.
	/// </summary>
	void Awake()
	{
		if(instance == null)
		{
			instance = this;
		}
		else
		{
			return;
		}

		// Authentication finishes later through the callback, so this does not wait for a
		// signed-in user.
		Social.localUser.Authenticate(ProcessAuthentication);
		CreateGooglePlayAchievmentList();
		achievementsInSaveGame = GameController.instance.AchievementData;
	}

	// Use this for initialization
	void Start () 
	{
	}

	void OnDestroy()
	{
		if(instance == this)
		{
			instance = null;
		}
	}

	public static void ShowAchievements()
	{
		galrerel.SocialGamingManager.Instance.ShowAchievements(null);
	}

	public static void SaveAchievementsToSaveGame()
	{
		GameController.instance.AchievementData = instance.achievementsInSaveGame;
		GameController.instance.WriteSaveGame();
	}

	/// <summary>
	/// Adds to progress. Example: Goal 10, Progress 8, add 5 gives 13, which is clamped to 10,
	/// reported online, shown on the HUD and saved. A record already at Goal is left unchanged, and
	/// an unknown name does nothing.
	/// </summary>
	public void UpdateLocalAchievementProgress(string _achievementName, float _progressData)
	{
		try
		{
			for(int i = 0; i < achievementsInSaveGame.Count; ++i)
			{
				AchievementSaveData currentAchievmentToUpdate = achievementsInSaveGame[i];
				
				if(currentAchievmentToUpdate.ID == _achievementName)
				{
					//Achievment is already completed
					if(currentAchievmentToUpdate.Progress >= currentAchievmentToUpdate.Goal)
					{
						break;
					}
					
					currentAchievmentToUpdate.Progress += _progressData;
					
					if(!editedAchievements.Contains(_achievementName))
					{
						editedAchievements.Add(_achievementName);
					}
					
					if(currentAchievmentToUpdate.Progress >= currentAchievmentToUpdate.Goal)
					{
						currentAchievmentToUpdate.Progress = currentAchievmentToUpdate.Goal;
						AddAchievmentProgress(currentAchievmentToUpdate.ID, currentAchievmentToUpdate.Progress, currentAchievmentToUpdate.Goal);
						
						if(HUDAchievementDisplay.instance != null)
						{
							HUDAchievementDisplay.instance.DisplayAchievement(currentAchievmentToUpdate);
						}
						
						GameController.SaveAchievementProgress(currentAchievmentToUpdate.ID, currentAchievmentToUpdate.Progress);
					}
					
					// Stops after the first matching record, so duplicate IDs beyond the first are
					// never touched.
					break;
				}
			}
		}
		catch(NullReferenceException error)
		{
			Debug.LogError("NullReference in Achievmentscontroller");
			Debug.LogException(error);
		}
	}

	/// <summary>
	/// Same flow as UpdateLocalAchievementProgress, but it overwrites progress instead of adding to
	/// it, so a smaller value can lower progress that is not yet complete.
	/// </summary>
	public void UpdateLocalAchievementProgressDirect(string _achievementName, float _directProgress)
	{
		try
		{
			for(int i = 0; i < achievementsInSaveGame.Count; ++i)
			{
				AchievementSaveData currentAchievmentToUpdate = achievementsInSaveGame[i];

				if(currentAchievmentToUpdate.ID == _achievementName)
				{
					//Achievment is already completed
					if(currentAchievmentToUpdate.Progress >= currentAchievmentToUpdate.Goal)
					{
						break;
					}

					currentAchievmentToUpdate.Progress = _directProgress;
			
					if(!editedAchievements.Contains(_achievementName))
					{
						editedAchievements.Add(_achievementName);
					}
			
					if(currentAchievmentToUpdate.Progress >= currentAchievmentToUpdate.Goal)
					{
						currentAchievmentToUpdate.Progress = currentAchievmentToUpdate.Goal;
						AddAchievmentProgress(currentAchievmentToUpdate.ID, currentAchievmentToUpdate.Progress, currentAchievmentToUpdate.Goal);
				
						if(HUDAchievementDisplay.instance != null)
						{
							HUDAchievementDisplay.instance.DisplayAchievement(currentAchievmentToUpdate);
						}
				
						GameController.SaveAchievementProgress(currentAchievmentToUpdate.ID, currentAchievmentToUpdate.Progress);
					}
			
					break;
				}
			}
		}
		catch(NullReferenceException error)
		{
			Debug.LogError("NullReference in Achievmentscontroller");
			Debug.LogException(error);
		}
	}

	/// <summary>
	/// Example: 150 cups sets both achievements to 150. 250 cups skips the first branch and sets
	/// worldchampion to 210 and universechampion to 250. Above 300 cups, nothing is updated.
	/// </summary>
	public void UpdateWorldAndUniverseChampion(int _cups)
	{
		if(_cups <= 210)
		{
			//Update only the worldchampion if the player has at most 210 cups
			this.UpdateLocalAchievementProgressDirect("worldchampion", _cups);
		}

		if(_cups <= 300)
		{
			//update worldchampion when universe is reached
			if(_cups >= 210)
			{
				this.UpdateLocalAchievementProgressDirect("worldchampion", 210);
			}

			//Update universechampion with the current cups
			this.UpdateLocalAchievementProgressDirect("universechampion", _cups);
		}
	}

	/// <summary>
	/// Pushes every queued record's current progress to the service, then saves and empties the
	/// queue, so each edit is reported once per call.
	/// </summary>
	public void UpdateWithOnlineAchievements()
	{
		for(int i = 0; i < editedAchievements.Count; ++i)
		{
			for(int j = 0; j < achievementsInSaveGame.Count; ++j)
			{
				AchievementSaveData currentAchievment = achievementsInSaveGame[j];

				if(currentAchievment.ID == editedAchievements[i])
				{
					AddAchievmentProgress(currentAchievment.ID, currentAchievment.Progress, currentAchievment.Goal);
				}
			}
		}

		SaveAchievementsToSaveGame();
		editedAchievements.Clear();
	}

	/// <summary>
	/// Reports all locally stored achievements to the online service
	/// </summary>
	public static void SyncOfflineWithOnlineAchievements()
	{
		// Reports every record, completed or not. It needs the singleton to exist.
		for(int i = 0; i < instance.achievementsInSaveGame.Count; ++i)
		{
			AchievementSaveData currentAchievment = instance.achievementsInSaveGame[i];
			
			instance.AddAchievmentProgress(currentAchievment.ID,
			                               currentAchievment.Progress,
			                               currentAchievment.Goal);
		}
	}

	/// <summary>
	/// This is used to update on a device the achievements
	/// </summary>
	public static void SyncOnlineAchievementsWithLocal()
	{
		// Only sends the request; merging any returned list into local data is done by
		// SyncAchievments.
		galrerel.SocialGamingManager.Instance.RequestAchievements(null);
	}

	/// <summary>
	/// Syncs achievments with messages that come from online.
	/// </summary>
	/// <param name="achievementList">Achievement list.</param>
	public void SyncAchievments(List<galrerel.SocialGamingManager.Achievement> achievementList)
	{
		foreach (galrerel.SocialGamingManager.Achievement achievement in achievementList)
		{
			foreach(AchievementSaveData achievementSavegame in achievementsInSaveGame)
			{
				if(achievementSavegame.ID == achievement.AchievementIdentifier)
				{
					if(achievement.IsUnlocked)
					{
						achievementSavegame.Progress = achievementSavegame.Goal;
					}
					else if(achievement.Progress >= achievementSavegame.Progress)
					{
						achievementSavegame.Progress = achievement.Progress;
					}
					else
					{
						AddAchievmentProgress(achievement.AchievementIdentifier,
						                           (int)achievementSavegame.Progress,
						                           (int)achievementSavegame.Goal);
					}
					break;
				}
			}
		}

		GameController.instance.WriteSaveGame();
	}

	/// <summary>
	/// Example: progress 3 of goal 12 gives 25.
	/// </summary>
	public float GetPercent(float achievementProgressNow, float achievmentGoal)
	{
		return (achievementProgressNow / achievmentGoal) * 100.0f;
	}

	void ProcessAuthentication (bool success)
	{
		if(success)
		{
			// Show the user's unlocked achievements
			Social.LoadAchievements(ProcessLoadedAchievements);
		}
	}

	/// <summary>
	/// Callback for Social.LoadAchievements; it ignores the loaded array.
	/// </summary>
	void ProcessLoadedAchievements (IAchievement[] achievements)
	{
	}

	/// <summary>
	/// A goal of exactly 1 is treated as a one-step achievement and unlocked directly. Other goals
	/// send progress and goal truncated to int, so progress 2.7 is sent as 2.
	/// </summary>
	void AddAchievmentProgress(string achievementName, float achievementProgressNow, float achievementGoal)
	{
		if(achievementGoal != 1)
		{
			galrerel.SocialGamingManager.Instance.SetAchievementProgress(achievementName, (int)achievementProgressNow, (int)achievementGoal, false, null);
		}
		else
		{
			galrerel.SocialGamingManager.Instance.UnlockAchievement(achievementName, false, null);
		}
	}

	void CreateGooglePlayAchievmentList()
	{
		// Maps internal achievement names to Google Play IDs. GetAchievementIDANDRIOD reads it
		// forward, ANDRIODGetAchievementName searches it in reverse, and entries must be unique in
		// both columns for the reverse search to be unambiguous.
		googlePlayIDsDictionary = new Dictionary<string,string>(){
			{"ownrules", "GOOGLE_PLAY_ACHIEVEMENT_ID_OWNRULES"},
			{"fightbullies", "GOOGLE_PLAY_ACHIEVEMENT_ID_FIGHTBULLIES"},
			{"mindthegap", "GOOGLE_PLAY_ACHIEVEMENT_ID_MINDTHEGAP"},
			{"newcomer", "GOOGLE_PLAY_ACHIEVEMENT_ID_NEWCOMER"},
			{"hobbykicker", "GOOGLE_PLAY_ACHIEVEMENT_ID_HOBBYKICKER"},
			{"amateurfootballer", "GOOGLE_PLAY_ACHIEVEMENT_ID_AMATEURFOOTBALLER"},
			{"prosoccerplayer", "GOOGLE_PLAY_ACHIEVEMENT_ID_PROSOCCERPLAYER"},
			{"soccermaster", "GOOGLE_PLAY_ACHIEVEMENT_ID_SOCCERMASTER"},
			{"soccerchampion", "GOOGLE_PLAY_ACHIEVEMENT_ID_SOCCERCHAMPION"},
			{"soccercelebrity", "GOOGLE_PLAY_ACHIEVEMENT_ID_SOCCERCELEBRITY"},
			{"socceridol", "GOOGLE_PLAY_ACHIEVEMENT_ID_SOCCERIDOL"},
			{"soccerking", "GOOGLE_PLAY_ACHIEVEMENT_ID_SOCCERKING"},
			{"soccergod", "GOOGLE_PLAY_ACHIEVEMENT_ID_SOCCERGOD"},

			{"luckystrike", "GOOGLE_PLAY_ACHIEVEMENT_ID_LUCKYSTRIKE"},
			{"99problems", "GOOGLE_PLAY_ACHIEVEMENT_ID_99PROBLEMS"},
			{"topscorer", "GOOGLE_PLAY_ACHIEVEMENT_ID_TOPSCORER"},

			{"neat", "GOOGLE_PLAY_ACHIEVEMENT_ID_NEAT"},
			{"nice", "GOOGLE_PLAY_ACHIEVEMENT_ID_NICE"},
			{"great", "GOOGLE_PLAY_ACHIEVEMENT_ID_GREAT"},
			{"awesome", "GOOGLE_PLAY_ACHIEVEMENT_ID_AWESOME"},
			{"super", "GOOGLE_PLAY_ACHIEVEMENT_ID_SUPER"},
			{"wow", "GOOGLE_PLAY_ACHIEVEMENT_ID_WOW"},
			{"impressive", "GOOGLE_PLAY_ACHIEVEMENT_ID_IMPRESSIVE"},
			{"sensational", "GOOGLE_PLAY_ACHIEVEMENT_ID_SENSATIONAL"},
			{"heroic", "GOOGLE_PLAY_ACHIEVEMENT_ID_HEROIC"},
			{"epic", "GOOGLE_PLAY_ACHIEVEMENT_ID_EPIC"},
			
			{"worldchampion", "GOOGLE_PLAY_ACHIEVEMENT_ID_WORLDCHAMPION"},
			{"universechampion", "GOOGLE_PLAY_ACHIEVEMENT_ID_UNIVERSECHAMPION"},
		};
	}

	/// <summary>
	/// Translates the platform ID to an internal name. On platforms without a branch, the name
	/// stays empty and no record matches.
	/// </summary>
	void AddOnlineAchievementToLocal(IAchievement _achievement)
	{
		string achievementName = string.Empty;
		if(Application.platform == RuntimePlatform.XboxOne || Application.platform == RuntimePlatform.XBOX360)
		{
			achievementName = XboxGetAchievementName(_achievement.id);
		}
		else if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			achievementName = iOSGetAchievementName(_achievement.id);
		}
		else if(Application.platform == RuntimePlatform.Android)
		{
			achievementName = ANDRIODGetAchievementName(_achievement.id);
		}
		
		foreach(AchievementSaveData achievement in achievementsInSaveGame)
		{
			if(achievement.ID == achievementName)
			{
				if(_achievement.completed)
				{
					achievement.Progress = achievement.Goal;
				}
				else
				{
					// Scales the online percentage to this record's goal. Example: Goal 50 at 40
					// percent gives 20. Only a higher value is applied, so local progress is never
					// lowered here.
					float newProgress = (achievement.Goal / 100f) * (float)_achievement.percentCompleted;
					if(newProgress > achievement.Progress)
					{
						achievement.Progress = newProgress;
						
						if(achievement.ID == "99problems")
						{
							// This record keeps whole-number progress, so the scaled value is
							// truncated toward zero.
							achievement.Progress = ((int)achievement.Progress);
						}
						else
						if(achievement.ID == "neat" 
						   || achievement.ID == "nice" 
						   || achievement.ID == "great" 
						   || achievement.ID == "awesome" 
						   || achievement.ID == "super" 
						   || achievement.ID == "wow" 
						   || achievement.ID == "impressive" 
						   || achievement.ID == "sensational" 
						   || achievement.ID == "heroic" 
						   || achievement.ID == "epic")
						{
							// These count-based achievements are rounded to the nearest whole
							// number instead.
							achievement.Progress = Mathf.Round(achievement.Progress);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Chooses the ID format by runtime platform and returns an empty string on any other platform.
	/// </summary>
	string GetAchievemntID(string achievementName)
	{
		string achievementID = string.Empty;
		if(Application.platform == RuntimePlatform.XboxOne || Application.platform == RuntimePlatform.XBOX360)
		{
			achievementID = GetAchievementIDXbox(achievementName);
		}
		else if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			achievementID = GetAchievementIDiOS(achievementName);
		}
		else if(Application.platform == RuntimePlatform.Android)
		{
			achievementID = GetAchievementIDANDRIOD(achievementName);
		}

		return achievementID;
	}

	string GetAchievementIDXbox(string _achievementName)
	{
		return _achievementName;
	}

	string GetAchievementIDiOS(string _achievementName)
	{
		// Prefixes the internal name. iOSGetAchievementName reverses this by taking the text after
		// the last dot.
		return "com.example.spsfootball." + _achievementName;
	}

	string GetAchievementIDANDRIOD(string _achievementName)
	{
		// Names not in the dictionary map to an empty string rather than throwing.
		if(this.googlePlayIDsDictionary.ContainsKey(_achievementName))
			return this.googlePlayIDsDictionary[_achievementName];
		return string.Empty;
	}

	string ANDRIODGetAchievementName(string _achievementID)
	{
		// Linear reverse lookup that returns the first key whose value matches, or an empty string
		// if none does.
		foreach(string key in googlePlayIDsDictionary.Keys)
		{
			if(googlePlayIDsDictionary[key].Equals(_achievementID))
			{
				return key;
			}
		}
		return string.Empty;
	}

	string XboxGetAchievementName(string _achievementID)
	{
		return _achievementID;
	}

	string iOSGetAchievementName(string _achievementID)
	{
		// Example: "a.b.neat" splits into three parts and returns "neat". An ID without dots is
		// returned whole.
		string[] splittedID = _achievementID.Split('.');
		return splittedID[splittedID.Length - 1];
	}
}
