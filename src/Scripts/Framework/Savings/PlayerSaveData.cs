using System;

/// <summary>
/// Container for the player save data
/// </summary>
[Serializable]
public class PlayerSaveData 
{
	public int coins { get; set; }
	public int team { get; set; }
	/// <summary>
	/// Stored flag recording whether a gamepad was used.
	/// </summary>
	public bool usedGamepad { get; set; }

	public PlayerSaveData() { }
}
