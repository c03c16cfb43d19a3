using System;

/// <summary>
/// Container for the Level Save Data
/// </summary>
[Serializable]
public class LevelSaveData 
{
	public int chapter { get; set; }
	public int id { get; set; }
	public int cups { get; set; }
	/// <summary>
	/// The time is stored as a float, alongside the cups earned in the level.
	/// </summary>
	public float time { get; set; }

	public LevelSaveData() { }
}
