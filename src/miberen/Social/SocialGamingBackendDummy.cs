/*
 * A social backend that reaches no service. Creation always succeeds, and each call answers at
 * once with a message to SocialGamingManager tagged with this module. Login, score submission,
 * score and achievement requests, progress and unlock all report failure. Both show calls report
 * the UI as closed. No login message is ever sent, so the connector's ActivePlayer stays null.
 */
using galrerel;
using UnityEngine;

namespace miberen
{
	public class SocialGamingBackendDummy : SocialGamingConnector
	{
		public SocialGamingBackendDummy(string moduleIdentifier)
			: base(moduleIdentifier, "dummy", string.Empty)
		{
			
		}
		
		public override bool Create()
		{
			return true;
		}
		public override void Init()
		{
		}
		public override void Dispose()
		{
		}
		
		public override void Login()
		{
			NativeMessageHandler.CreateMessage(SocialGamingManager.Instance, (int)CallbackMethods.CALLBACK_ON_LOGIN_FAILED, ModuleIdentifier );
		}
		
		public override void SendScore(string leaderboardIdentifier, long score)
		{
			// The arguments are the leaderboard id and then the score as text, the two values the
			// manager's failed-to-submit-score case parses.
			NativeMessageHandler.CreateMessage(SocialGamingManager.Instance, (int)CallbackMethods.CALLBACK_ON_FAILED_TO_SUBMIT_SCORE, ModuleIdentifier, leaderboardIdentifier, score.ToString() );
		}
		
		public override void ShowLeaderboard(string leaderboardIdentifier, SocialGamingManager.LeaderboardContext context, SocialGamingManager.LeaderboardTimescope timescope)
		{
			NativeMessageHandler.CreateMessage(SocialGamingManager.Instance, (int)CallbackMethods.CALLBACK_ON_SOCIAL_GAMING_UI_CLOSED, ModuleIdentifier );
		}
		
		public override void RequestScores(string leaderboardIdentifier, SocialGamingManager.LeaderboardContext context, SocialGamingManager.LeaderboardTimescope timescope, bool playerCentered)
		{
			// Sends only the leaderboard id, the single argument that the failed-to-receive-scores
			// case reads.
			NativeMessageHandler.CreateMessage(SocialGamingManager.Instance, (int)CallbackMethods.CALLBACK_ON_FAILED_TO_RECEIVE_SCORES, ModuleIdentifier, leaderboardIdentifier );
		}
		
		public override void ShowAchievements()
		{
			NativeMessageHandler.CreateMessage(SocialGamingManager.Instance, (int)CallbackMethods.CALLBACK_ON_SOCIAL_GAMING_UI_CLOSED, ModuleIdentifier );
		}
		
		public override void RequestAchievements()
		{
			NativeMessageHandler.CreateMessage(SocialGamingManager.Instance, (int)CallbackMethods.CALLBACK_ON_FAILED_TO_RECEIVE_ACHIEVEMENTS, ModuleIdentifier );
		}
		
		public override void SetAchievementProgress(string achievementIdentifier, int progress, int goal, bool silent)
		{
			NativeMessageHandler.CreateMessage(SocialGamingManager.Instance, (int)CallbackMethods.CALLBACK_ON_FAILED_TO_SUBMIT_ACHIEVEMENT, ModuleIdentifier, achievementIdentifier );
		}
		
		public override void UnlockAchievement(string achievementIdentifier, bool silent)
		{
			// Unlocking reports the same failed-submit message as progress, carrying the
			// achievement id as its only argument.
			NativeMessageHandler.CreateMessage(SocialGamingManager.Instance, (int)CallbackMethods.CALLBACK_ON_FAILED_TO_SUBMIT_ACHIEVEMENT, ModuleIdentifier, achievementIdentifier );
		}
	}
}
