// Stand-in for UnityEngine.Application (Unity engine): real scene loading through EngineLoop, host-set persistentDataPath, desktop platform; OpenURL only logged.
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		WindowsPlayer = 2, IPhonePlayer = 8, XBOX360 = 10, Android = 11, XboxOne = 27
	}

	public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }

	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);

		static string s_persistentDataPath;
		internal static LogCallback s_logCallback;

		public static RuntimePlatform platform { get; set; } = RuntimePlatform.WindowsPlayer;
		public static int targetFrameRate { get; set; } = -1;
		public static bool runInBackground { get; set; }

		public static string persistentDataPath
		{
			get
			{
				if (s_persistentDataPath == null) s_persistentDataPath = Path.Combine(Directory.GetCurrentDirectory(), "savedata");
				Directory.CreateDirectory(s_persistentDataPath);
				return s_persistentDataPath;
			}
			// Unity's persistentDataPath and platform are read-only; here both can be set, and
			// this path defaults to a savedata folder under the working directory, created on each
			// read.
			set { s_persistentDataPath = value; }
		}

		public static int loadedLevel { get; internal set; } = -1;
		public static string loadedLevelName { get; internal set; } = "";

		public static void LoadLevel(int index) { EngineLoop.RequestLoad(index, null, null); }
		public static void LoadLevel(string name) { EngineLoop.RequestLoad(-1, name, null); }

		public static AsyncOperation LoadLevelAsync(string name)
		{
			AsyncOperation op = new AsyncOperation();
			EngineLoop.RequestLoad(-1, name, op);
			return op;
		}

		public static void OpenURL(string url) { Debug.Log("Application.OpenURL: " + url); }

		public static void RegisterLogCallback(LogCallback handler) { s_logCallback = handler; }
	}
}
