// Stand-in for UnityEngine.Social and UnityEngine.SocialPlatforms (Unity engine): no social platform here; Authenticate answers false, achievements load as an empty list, reports answer false.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	public static class Social
	{
		static readonly ILocalUser s_LocalUser = new LocalUser();

		public static ILocalUser localUser { get { return s_LocalUser; } }

		public static void LoadAchievements(Action<IAchievement[]> callback) { if (callback != null) callback(new IAchievement[0]); }
		public static void ReportProgress(string achievementID, double progress, Action<bool> callback) { if (callback != null) callback(false); }
		public static void ReportScore(long score, string board, Action<bool> callback) { if (callback != null) callback(false); }
		public static void ShowAchievementsUI() { }
		public static void ShowLeaderboardUI() { }
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface IUserProfile
	{
		string userName { get; }
		string id { get; }
	}

	public interface ILocalUser : IUserProfile
	{
		void Authenticate(Action<bool> callback);
		bool authenticated { get; }
		bool underage { get; }
	}

	public interface IAchievement
	{
		string id { get; set; }
		double percentCompleted { get; set; }
		bool completed { get; }
		bool hidden { get; }
		DateTime lastReportedDate { get; }
		void ReportProgress(Action<bool> callback);
	}

	internal sealed class LocalUser : ILocalUser
	{
		public string userName { get { return "Player"; } }
		public string id { get { return "0"; } }
		public bool authenticated { get { return false; } }
		public bool underage { get { return false; } }
		public void Authenticate(Action<bool> callback) { if (callback != null) callback(false); }
	}
}
