/*
 * Forwards social-gaming calls (login, scores, leaderboards, achievements) to static methods of
 * one Java manager class through Unity's AndroidJavaClass. All connectors share the class handle
 * and a count of live connectors. Constructing a connector configures the Java side when none is
 * counted, and Dispose lowers the count. Every call passes ModuleIdentifier as its first argument,
 * followed by the call's own values.
 */
using galrerel;
using UnityEngine;

using Debug = UnityEngine.Debug;

namespace miberen
{
	internal class SocialGamingConnectorJava : SocialGamingConnector
	{
		/// <summary>
		/// Created on first construction and kept afterwards; DisposeStaticData never clears it.
		/// </summary>
		private static AndroidJavaClass sManagerClass = null;
		/// <summary>
		/// Connectors constructed and not yet disposed; every later call relies on this shared
		/// handle.
		/// </summary>
		private static int sConnectorCount = 0;
		
		public SocialGamingConnectorJava(string moduleIdentifier, string moduleType, string moduleClass)
			: base(moduleIdentifier, moduleType, moduleClass)
		{
			ConfigureStaticData();
		}
		
		public static void ConfigureStaticData()
		{
			if (sManagerClass == null)
			{
				sManagerClass = new AndroidJavaClass("com.hg.framework.SocialGamingManager");
			}
			
			// Configure runs only when the count is zero: the first connector (0 to 1) configures,
			// the second (1 to 2) does not, and one made after all were disposed configures again.
			if (sConnectorCount == 0)
			{
		        // The SocialGamingManager singleton is handed to Java through NativeProxy.Create.
		        object[] parameters = { NativeProxy.Create(SocialGamingManager.Instance) };
		        sManagerClass.CallStatic("configure",  parameters);
			}
			sConnectorCount++;
		}
		
		public static void DisposeStaticData()
		{
			sConnectorCount--;
		}
		
		public override bool Create()
		{
			// The module's backend data from SocialGamingManager goes through convertDictionary,
			// and the bool of Java's create is returned unchanged.
			object[] parameters = { ModuleIdentifier, ModuleClass, convertDictionary(SocialGamingManager.Instance.GetBackendData(ModuleIdentifier)) };
	    	return sManagerClass.CallStatic<bool>("create",  parameters);
		}
		
		public override void Init()
		{
			object[] parameters = { ModuleIdentifier };
	        sManagerClass.CallStatic("init",  parameters);
		}
		
		public override void Dispose()
		{
			object[] parameters = { ModuleIdentifier };
	        sManagerClass.CallStatic("dispose",  parameters);
			// The Java dispose runs first, then the count drops so a later connector can
			// reconfigure.
			DisposeStaticData();
		}
		
	    public override void Login()
	    {
			object[] parameters = { ModuleIdentifier };
			sManagerClass.CallStatic("login",  parameters);
	    }
		
	    public override void SendScore(string leaderboardIdentifier, long score)
	    {
			object[] parameters = { ModuleIdentifier, leaderboardIdentifier, score };
			sManagerClass.CallStatic("sendScore",  parameters);
	    }
		
	    public override void ShowLeaderboard(string leaderboardIdentifier, SocialGamingManager.LeaderboardContext context, SocialGamingManager.LeaderboardTimescope timescope)
	    {
			// The enums cross to Java as their int values.
			object[] parameters = { ModuleIdentifier, leaderboardIdentifier, (int)context, (int)timescope };
			sManagerClass.CallStatic("showLeaderboard",  parameters);
	    }
		
	    public override void RequestScores(string leaderboardIdentifier, SocialGamingManager.LeaderboardContext context, SocialGamingManager.LeaderboardTimescope timescope, bool playerCentered)
	    {
			object[] parameters = { ModuleIdentifier, leaderboardIdentifier, (int)context, (int)timescope, playerCentered };
			sManagerClass.CallStatic("requestScores",  parameters);
	    }
		
	    public override void ShowAchievements()
	    {
			object[] parameters = { ModuleIdentifier };
			sManagerClass.CallStatic("showAchievements",  parameters);
	    }
		
	    public override void RequestAchievements()
	    {
			object[] parameters = { ModuleIdentifier };
			sManagerClass.CallStatic("requestAchievements",  parameters);
	    }
		
	    public override void SetAchievementProgress(string achievementIdentifier, int progress, int goal, bool silent)
	    {
			// Progress and goal go over unchanged; no range check happens here.
			object[] parameters = { ModuleIdentifier, achievementIdentifier, progress, goal, silent };
			sManagerClass.CallStatic("setAchievementProgress",  parameters);
	    }
		
	    public override void UnlockAchievement(string achievementIdentifier, bool silent)
	    {
			object[] parameters = { ModuleIdentifier, achievementIdentifier, silent };
			sManagerClass.CallStatic("unlockAchievement",  parameters);
	    }
	}
}
