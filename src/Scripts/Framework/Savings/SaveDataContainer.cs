using System;
using System.Collections.Generic;

/// <summary>
/// Container for all data, to have an encapsulated way to load and save the data
/// </summary>
[Serializable]
public class SaveDataContainer 
{
	/// <summary>
	/// The lists start empty, so a new container writes empty lists instead of null.
	/// </summary>
	public List<LevelSaveData> levelSaveData = new List<LevelSaveData>();
	public List<ChapterScoreData> chapterScoreData = new List<ChapterScoreData>();
	public List<TutorialSaveData> tutorialData = new List<TutorialSaveData>();
	public List<AchievementSaveData> achievementList = new List<AchievementSaveData>();
	public List<TeamSaveData> teamData = new List<TeamSaveData>();
	public List<BallUsedForFreeSaveData> ballUsedList = new List<BallUsedForFreeSaveData>();

	/// <summary>
	/// These single objects stay null until assigned, so readers must check them.
	/// </summary>
	public PlayerSaveData playerSaveData;
	public SettingsSaveData settingsSaveData;

	/// <summary>
	/// InterstitialInformation and OfferwallInformation are saved together with the game data.
	/// </summary>
	public InterstitialInformation interstitialInformationData;
	public OfferwallInformation offerwallInformationData;
}
