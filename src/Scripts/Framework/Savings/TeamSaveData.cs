using System;
using System.Collections.Generic;

/// <summary>
/// Container for the Team save data
/// </summary>
[Serializable]
public class TeamSaveData 
{
	public int ID { get; set; }
	/// <summary>
	/// Starts empty, so a new team has no bought costumes.
	/// </summary>
	public List<CostumeSaveData> boughtCostumes = new List<CostumeSaveData>();
	
	public TeamSaveData() { }
	public TeamSaveData(int nID) { ID = nID; }
}
