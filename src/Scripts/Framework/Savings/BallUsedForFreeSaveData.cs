using System;

/// <summary>
/// Container for the save data of balls used for free
/// </summary>
[Serializable]
public class BallUsedForFreeSaveData 
{
	/// <summary>
	/// Records, per ball ID, whether its free use has been taken.
	/// </summary>
	public int ID { get; set; }
	public bool isUsed { get; set; }

	public BallUsedForFreeSaveData() { }
	
	public BallUsedForFreeSaveData(int nID, bool nUsed)
	{
		ID = nID;
		isUsed = nUsed;
	}
}
