// Stand-in for UnityEngine.SystemInfo (Unity engine): a desktop without gyroscope.
namespace UnityEngine
{
	public static class SystemInfo
	{
		public static bool supportsGyroscope { get { return false; } }
		public static bool supportsImageEffects { get { return true; } }
	}
}
