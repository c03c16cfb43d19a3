// Stand-in for UnityEngine.Time (Unity engine): real frame clock of fixed 1/30 s frames, run by EngineLoop.
namespace UnityEngine
{
	public static class Time
	{
		internal const float FrameLength = 1f / 30f;
		static float s_timeScale = 1f;

		internal static float levelLoadTime;

		public static float time { get; internal set; }
		public static float unscaledTime { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
		public static float timeSinceLevelLoad { get { return time - levelLoadTime; } }
		public static float unscaledDeltaTime { get { return FrameLength; } }
		public static float deltaTime { get { return FrameLength * s_timeScale; } }
		public static float fixedDeltaTime { get; set; } = FrameLength;
		public static int frameCount { get; internal set; }

		public static float timeScale
		{
			get { return s_timeScale; }
			set { s_timeScale = value < 0f ? 0f : value; }
		}

		internal static void Advance()
		{
			time += deltaTime;
			unscaledTime += FrameLength;
			// realtimeSinceStartup steps by one frame length on each Advance, not by wall-clock
			// time as in Unity.
			realtimeSinceStartup += FrameLength;
			frameCount++;
		}

		internal static void ResetClock()
		{
			time = 0f; unscaledTime = 0f; realtimeSinceStartup = 0f; frameCount = 0;
			levelLoadTime = 0f; s_timeScale = 1f; fixedDeltaTime = FrameLength;
		}
	}
}
