/*
 * Base for social backends. SocialGamingManager forwards each request to one of these abstract
 * methods, and the backend answers with messages whose ids are CallbackMethods values.
 */
using galrerel;

namespace miberen
{
	public abstract class SocialGamingConnector : AbstractBackendConnector
	{
		/// <summary>
		/// The manager casts the integer message id to this enum, so each member's position is its
		/// wire value. Inserting or reordering members remaps the messages.
		/// </summary>
		public enum CallbackMethods
		{
			CALLBACK_ON_LOGIN,
			CALLBACK_ON_LOGIN_FAILED,
			CALLBACK_ON_LOGOUT,
			CALLBACK_ON_SCORE_SUBMITTED,
			CALLBACK_ON_FAILED_TO_SUBMIT_SCORE,
			CALLBACK_ON_SCORES_RECEIVED,
			CALLBACK_ON_FAILED_TO_RECEIVE_SCORES,
			CALLBACK_ON_ACHIEVEMENTS_RECEIVED,
			CALLBACK_ON_FAILED_TO_RECEIVE_ACHIEVEMENTS,
			CALLBACK_ON_ACHIEVEMENT_UNLOCKED,
			CALLBACK_ON_ACHIEVEMENT_SUBMITTED,
			CALLBACK_ON_FAILED_TO_SUBMIT_ACHIEVEMENT,
			CALLBACK_ON_SOCIAL_GAMING_UI_CLOSED,
		};
		
		public SocialGamingConnector(string moduleIdentifier, string moduleType, string moduleClass)
			: base(moduleIdentifier, moduleType, moduleClass)
		{
		}
		
		/// <summary>
		/// SocialGamingManager writes this when login and logout messages arrive, and
		/// GetActivePlayer reads it.
		/// </summary>
		public SocialGamingManager.PlayerProfile ActivePlayer { get; set; }
		
		public abstract void Login();
		
		public abstract void SendScore(string leaderboardIdentifier, long score);
		
		public abstract void ShowLeaderboard(string leaderboardIdentifier, SocialGamingManager.LeaderboardContext context, SocialGamingManager.LeaderboardTimescope timescope);
		
		public abstract void RequestScores(string leaderboardIdentifier, SocialGamingManager.LeaderboardContext context, SocialGamingManager.LeaderboardTimescope timescope, bool playerCentered);
		
		public abstract void ShowAchievements();
		
		public abstract void RequestAchievements();
		
		public abstract void SetAchievementProgress(string achievementIdentifier, int progress, int goal, bool silent);
		
		public abstract void UnlockAchievement(string achievementIdentifier, bool silent);
	}
}
