// Stand-in for UnityEngine.Random (Unity engine): real pseudo-random numbers.
namespace UnityEngine
{
	public static class Random
	{
		static int s_seed = System.Environment.TickCount;
		static System.Random s_rng = new System.Random(s_seed);

		/// <summary>
		/// This never gives 1 here, but Unity's value can.
		/// </summary>
		public static float value { get { return (float)s_rng.NextDouble(); } }

		public static float Range(float min, float max) { return min + (max - min) * (float)s_rng.NextDouble(); }

		public static int Range(int min, int max) { return min >= max ? min : s_rng.Next(min, max); }
	}
}
