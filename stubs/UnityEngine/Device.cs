// Stand-in for UnityEngine.Handheld, SystemInfo (Unity engine): a desktop without gyroscope or vibration; Vibrate does nothing.
namespace UnityEngine
{
	public static class Handheld
	{
		public static void Vibrate() { }
	}

	public static class SystemInfo
	{
		public static bool supportsGyroscope { get { return false; } }
		public static bool supportsAccelerometer { get { return false; } }
		public static bool supportsVibration { get { return false; } }
		public static bool supportsImageEffects { get { return true; } }
		public static string deviceModel { get { return "PC"; } }
		public static string deviceName { get { return System.Environment.MachineName; } }
		public static string deviceUniqueIdentifier { get { return Animator.StringToHash(System.Environment.MachineName).ToString("x8"); } }
		public static string operatingSystem { get { return System.Runtime.InteropServices.RuntimeInformation.OSDescription; } }
		public static int processorCount { get { return System.Environment.ProcessorCount; } }
		public static int systemMemorySize { get { return (int)(System.GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024)); } }
	}
}
