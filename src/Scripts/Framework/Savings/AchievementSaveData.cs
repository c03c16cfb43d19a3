using System;

/// <summary>
/// Container for the Achievement Save Data
/// We need that seperate list because not every achievement has to be initialized on the first start
/// in this case we want to save null which would only be possible with an additional data list
/// </summary>
[Serializable]
public class AchievementSaveData 
{
	/// <summary>
	/// The string key identifies the achievement. Progress and Goal are floats, so partial progress
	/// is kept.
	/// </summary>
	public string ID { get; set; }
	public float Progress { get; set; }
	public float Goal { get; set; }

	/// <summary>
	/// A parameterless constructor is needed by serializers to create instances when loading.
	/// </summary>
	public AchievementSaveData() { }
	
	public AchievementSaveData(string nID, float nProgress, float nGoal)
	{
		ID = nID;
		Progress = nProgress;
		Goal = nGoal;
	}
}
