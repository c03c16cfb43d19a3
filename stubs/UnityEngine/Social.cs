// Stand-in for UnityEngine.Social and UnityEngine.SocialPlatforms (Unity engine): no social platform here; Authenticate answers false, achievements load as an empty list.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	public static class Social
	{
		static readonly ILocalUser s_LocalUser = new LocalUser();

		public static ILocalUser localUser { get { return s_LocalUser; } }

		public static void LoadAchievements(Action<IAchievement[]> callback) { if (callback != null) callback(new IAchievement[0]); }
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		void Authenticate(Action<bool> callback);
	}

	public interface IAchievement
	{
		string id { get; set; }
		double percentCompleted { get; set; }
		bool completed { get; }
	}

	internal sealed class LocalUser : ILocalUser
	{
		public void Authenticate(Action<bool> callback) { if (callback != null) callback(false); }
	}
}
