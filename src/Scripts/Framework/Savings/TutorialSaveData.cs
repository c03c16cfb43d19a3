using System;

/// <summary>
/// Container for the tutorial save data
/// </summary>
[Serializable]
public class TutorialSaveData {

	/// <summary>
	/// Public fields rather than properties. Both are saved, with no constructor.
	/// </summary>
	public string id;
	public int timesShowed;
}
