using UnityEngine;

// data which should be persistent all over the game
public static class PersistentData
{
	/// <summary>
	/// Static fields survive scene loads but reset when the application restarts.
	/// </summary>
	public static int lastLoadedLevel;
	public static int loadLevelAfterSlotMachine;
	public static int loadedLevel;
	public static bool soundAllowed = true;
	public static bool vibrationEnabled = true;

	// transition animations
	public static float levelTransitionBackgroundAlpha = -1;

	public static bool useSerializedLevels = true;
}
