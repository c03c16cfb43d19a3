/*
 * Front end for social gaming: it forwards login, score, leaderboard and achievement calls to the
 * backend connector for a module identifier, then turns the native messages that come back into
 * typed delegate callbacks. Requests do nothing before initialization or when GetModule finds no
 * connector. Results never come back as return values; they arrive later through
 * OnNativeMessageReceived. That method decodes string arguments into PlayerProfile, ScoreEntry and
 * Achievement objects. The one piece of state it keeps is the connector's ActivePlayer, which
 * login and logout messages write and GetActivePlayer reads.
 */
using System.Collections.Generic;
using miberen;
using UnityEngine;

namespace galrerel
{
	[Plugin]
	public class SocialGamingManager : AbstractManager<SocialGamingManager, SocialGamingConnector, SocialGamingManager.Delegate>, INativeMessageReceiver
	{
		/// <summary>
		/// Passed through to the connector unchanged; GLOBAL is the only value.
		/// </summary>
		public enum LeaderboardContext
		{
			GLOBAL
		};
		
		public enum LeaderboardTimescope
		{
			COMPLETE
		};
		
		/// <summary>
		/// Holds only the identifier string that the backend sent, whether from a login message or
		/// from a pair in a score list.
		/// </summary>
		public class PlayerProfile
		{
			public PlayerProfile(string playerIdentifier)
			{
				PlayerIdentifier = playerIdentifier;
			}
			
			public string PlayerIdentifier { get; private set; }
		}
		
		/// <summary>
		/// One row of a leaderboard as decoded from a scores-received message; the score is parsed
		/// as a 64-bit value.
		/// </summary>
		public class ScoreEntry
		{
			public ScoreEntry(PlayerProfile player, long score)
			{
				Player = player;
				Score = score;
			}
			
			public PlayerProfile Player { get; private set; }
			public long Score { get; private set; }
		}
		
		/// <summary>
		/// Decoded from one triple of an achievements-received message. IsUnlocked is true for any
		/// nonzero flag, and Progress is stored as parsed without range checks.
		/// </summary>
		public class Achievement
		{
			public Achievement(string achievementIdentifier, bool isUnlocked, int progress)
			{
				AchievementIdentifier = achievementIdentifier;
				IsUnlocked = isUnlocked;
				Progress = progress;
			}
			
			public string AchievementIdentifier { get; private set; }
			public bool IsUnlocked { get; private set; }
			public int Progress { get; private set; }
		}
		
		public class Quest
		{
		}
		
		public class Request
		{
		}
		
		/// <summary>
		/// OnNativeMessageReceived calls the login, score, achievement and UI-closed members. Each
		/// call carries the identifier of the module whose backend sent the message.
		/// </summary>
		public interface Delegate
		{
			void OnLogin(string moduleIdentifier, PlayerProfile player);
			void OnLoginFailed(string moduleIdentifier);
			void OnLogout(string moduleIdentifier);
			
			void OnScoreSubmitted(string moduleIdentifier, string leaderboardIdentifier, long score);
			void OnFailedToSubmitScore(string moduleIdentifier, string leaderboardIdentifier, long score);
			void OnScoresReceived(string moduleIdentifier, string leaderboardIdentifier, List<ScoreEntry> scoreList);
			void OnFailedToReceiveScores(string moduleIdentifier, string leaderboardIdentifier);
			
			void OnAchievementsReceived(string moduleIdentifier, List<Achievement> achievementList);
			void OnFailedToReceiveAchievements(string moduleIdentifier);
			void OnAchievementUnlocked(string moduleIdentifier, string achievementIdentifier);
			void OnAchievementSubmitted(string moduleIdentifier, string achievementIdentifier);
			void OnFailedToSubmitAchievement(string moduleIdentifier, string achievementIdentifier);
			
			void OnQuestsLoaded(string moduleIdentifier, List<Quest> questList);
			void OnFailedToLoadQuests(string moduleIdentifier);
			void OnQuestAccepted(string moduleIdentifier, Quest quest);
			void OnFailedToAcceptQuest(string moduleIdentifier, string questIdentifier);
			void OnQuestCompleted(string moduleIdentifier, Quest quest);
			void OnQuestClaimed(string moduleIdentifier, Quest quest);
			void OnFailedToClaimQuest(string moduleIdentifier, string questIdentifier);
			
			void OnSocialGamingUIClosed(string moduleIdentifier);
			
			void OnRequestSent(string moduleIdentifier);
			void OnFailedToSendRequest(string moduleIdentifier, bool userCancelled);
			void OnRequestAccepted(string moduleIdentifier, Request request);
			void OnFailedToAcceptRequest(string moduleIdentifier, Request request);
			void OnRequestDismissed(string moduleIdentifier, Request request);
			void OnFailedToDismissRequest(string moduleIdentifier, Request request);
			void OnReceivedRequests(string moduleIdentifier, List<Request> requestList);
			void OnFailedToReceiveRequests(string moduleIdentifier);
			void OnRequestReceived(string moduleIdentifier, Request request);
			void OnRequestRemoved(string moduleIdentifier, Request request);
			void OnRequestsSelected(string moduleIdentifier, List<Request> requestList);
		};
		
		public SocialGamingManager()
		{
			
		}
		
		/// <summary>
		/// No result is returned; the outcome arrives as a login or login-failed message.
		/// </summary>
		public void Login(string moduleIdentifier = null)
		{
			if( IsInitialized ) {
				SocialGamingConnector adapter = GetModule(moduleIdentifier);
				if( adapter != null ) {
					adapter.Login();
				}
			}
		}
		
		/// <summary>
		/// Returns the profile stored by the last login message for that module. It is null after a
		/// logout message, before initialization, when no connector is found, or before any login.
		/// </summary>
		public PlayerProfile GetActivePlayer(string moduleIdentifier = null)
		{
			if( IsInitialized ) {
				SocialGamingConnector adapter = GetModule(moduleIdentifier);
				if( adapter != null ) {
					return adapter.ActivePlayer;
				}
			}
			return null;
		}
		
		/// <summary>
		/// The outcome is reported later as a score-submitted or failed-to-submit message carrying
		/// the same leaderboard and score.
		/// </summary>
		public void SendScore(string leaderboardIdentifier, long score, string moduleIdentifier = null)
		{
			if( IsInitialized ) {
				SocialGamingConnector adapter = GetModule(moduleIdentifier);
				if( adapter != null ) {
					adapter.SendScore(leaderboardIdentifier, score);
				}
			}
		}
		
		public void ShowLeaderboard(string leaderboardIdentifier, LeaderboardContext context, LeaderboardTimescope timescope, string moduleIdentifier = null)
		{
			if( IsInitialized ) {
				SocialGamingConnector adapter = GetModule(moduleIdentifier);
				if( adapter != null ) {
					adapter.ShowLeaderboard(leaderboardIdentifier, context, timescope);
				}
			}
		}
		
		/// <summary>
		/// Every argument is passed to the connector as is; the scores come back in a
		/// scores-received message.
		/// </summary>
		public void RequestScores(string leaderboardIdentifier, LeaderboardContext context, LeaderboardTimescope timescope, bool playerCentered, string moduleIdentifier = null)
		{
			if( IsInitialized ) {
				SocialGamingConnector adapter = GetModule(moduleIdentifier);
				if( adapter != null ) {
					adapter.RequestScores(leaderboardIdentifier, context, timescope, playerCentered);
				}
			}
		}
		
		public void ShowAchievements(string moduleIdentifier = null)
		{
			if( IsInitialized ) {
				SocialGamingConnector adapter = GetModule(moduleIdentifier);
				if( adapter != null ) {
					adapter.ShowAchievements();
				}
			}
		}
		
		public void RequestAchievements(string moduleIdentifier = null)
		{
			if( IsInitialized ) {
				SocialGamingConnector adapter = GetModule(moduleIdentifier);
				if( adapter != null ) {
					adapter.RequestAchievements();
				}
			}
		}
		
		/// <summary>
		/// progress, goal and silent go to the connector unchanged; this method checks neither
		/// range.
		/// </summary>
		public void SetAchievementProgress(string achievementIdentifier, int progress, int goal, bool silent, string moduleIdentifier = null)
		{
			if( IsInitialized ) {
				SocialGamingConnector adapter = GetModule(moduleIdentifier);
				if( adapter != null ) {
					adapter.SetAchievementProgress(achievementIdentifier, progress, goal, silent);
				}
			}
		}
		
		public void UnlockAchievement(string achievementIdentifier, bool silent, string moduleIdentifier = null)
		{
			if( IsInitialized ) {
				SocialGamingConnector adapter = GetModule(moduleIdentifier);
				if( adapter != null ) {
					adapter.UnlockAchievement(achievementIdentifier, silent);
				}
			}
		}
		
		public static void RegisterPlugin()
		{
			PluginRegistry.RegisterPlugin( new PluginDescriptor("SocialGamingManager", "2.0.0") );
		}
		
		/// <summary>
		/// Each case reads messageArguments by position. A message with too few arguments throws
		/// before any delegate runs, and the same happens when a numeric argument does not parse.
		/// </summary>
		public void OnNativeMessageReceived(int messageIdentifier, string moduleIdentifier, string[] messageArguments, byte[] binaryData)
		{
			SocialGamingConnector.CallbackMethods messageCode = (SocialGamingConnector.CallbackMethods)messageIdentifier;
			switch( messageCode ) {
				// The profile is stored on the connector before the delegates are notified, so a
				// delegate that calls GetActivePlayer inside OnLogin already sees it.
				case SocialGamingConnector.CallbackMethods.CALLBACK_ON_LOGIN: {
					PlayerProfile player = new PlayerProfile(messageArguments[0]);
					SocialGamingConnector adapter = GetModule(moduleIdentifier);
					if( adapter != null ) {
						adapter.ActivePlayer = player;
					}
					
					List<SocialGamingManager.Delegate> delegates = GetDelegates(moduleIdentifier);
					for( int i=0, imax=delegates.Count; i<imax; i++ ) {
						delegates[i].OnLogin(moduleIdentifier, player);
					}
					break;
				}
				case SocialGamingConnector.CallbackMethods.CALLBACK_ON_LOGIN_FAILED: {
					List<SocialGamingManager.Delegate> delegates = GetDelegates(moduleIdentifier);
					for( int i=0, imax=delegates.Count; i<imax; i++ ) {
						delegates[i].OnLoginFailed(moduleIdentifier);
					}
					break;
				}
				// The profile is cleared before OnLogout runs, so a delegate calling
				// GetActivePlayer there gets null.
				case SocialGamingConnector.CallbackMethods.CALLBACK_ON_LOGOUT: {
					SocialGamingConnector adapter = GetModule(moduleIdentifier);
					if( adapter != null ) {
						adapter.ActivePlayer = null;
					}
					
					List<SocialGamingManager.Delegate> delegates = GetDelegates(moduleIdentifier);
					for( int i=0, imax=delegates.Count; i<imax; i++ ) {
						delegates[i].OnLogout(moduleIdentifier);
					}
					break;
				}
				case SocialGamingConnector.CallbackMethods.CALLBACK_ON_SCORE_SUBMITTED: {
					string leaderboardIdentifier = messageArguments[0];
					// long.Parse throws on non-numeric text, so a malformed score never reaches
					// the delegates.
					long score = long.Parse(messageArguments[1]);
					
					List<SocialGamingManager.Delegate> delegates = GetDelegates(moduleIdentifier);
					for( int i=0, imax=delegates.Count; i<imax; i++ ) {
						delegates[i].OnScoreSubmitted(moduleIdentifier, leaderboardIdentifier, score);
					}
					break;
				}
				case SocialGamingConnector.CallbackMethods.CALLBACK_ON_FAILED_TO_SUBMIT_SCORE: {
					string leaderboardIdentifier = messageArguments[0];
					long score = long.Parse(messageArguments[1]);
					
					List<SocialGamingManager.Delegate> delegates = GetDelegates(moduleIdentifier);
					for( int i=0, imax=delegates.Count; i<imax; i++ ) {
						delegates[i].OnFailedToSubmitScore(moduleIdentifier, leaderboardIdentifier, score);
					}
					break;
				}
				case SocialGamingConnector.CallbackMethods.CALLBACK_ON_SCORES_RECEIVED: {
					// leaderboard identifier, followed by pairs of player identifier and score
					string leaderboardIdentifier = messageArguments[0];
					List<ScoreEntry> scoreList = new List<ScoreEntry>();
					// Pairs are read from index 1. For example, ["board","p1","10","p2","20","p3"]
					// adds (p1,10) at i=1 and (p2,20) at i=3; at i=5 the test 6<6 fails, so the
					// unpaired "p3" is dropped. A message holding only the leaderboard id gives an
					// empty list.
					for( int i=1; i+1<messageArguments.Length; i+=2 ) {
						scoreList.Add(new ScoreEntry(new PlayerProfile(messageArguments[i]), long.Parse(messageArguments[i+1])));
					}
					
					List<SocialGamingManager.Delegate> delegates = GetDelegates(moduleIdentifier);
					for( int i=0, imax=delegates.Count; i<imax; i++ ) {
						// All delegates receive the same list instance, so a delegate that changes
						// it changes what later delegates see.
						delegates[i].OnScoresReceived(moduleIdentifier, leaderboardIdentifier, scoreList);
					}
					break;
				}
				case SocialGamingConnector.CallbackMethods.CALLBACK_ON_FAILED_TO_RECEIVE_SCORES: {
					string leaderboardIdentifier = messageArguments[0];
					
					List<SocialGamingManager.Delegate> delegates = GetDelegates(moduleIdentifier);
					for( int i=0, imax=delegates.Count; i<imax; i++ ) {
						delegates[i].OnFailedToReceiveScores(moduleIdentifier, leaderboardIdentifier);
					}
					break;
				}
				case SocialGamingConnector.CallbackMethods.CALLBACK_ON_ACHIEVEMENTS_RECEIVED: {
					// triples of achievement identifier, unlocked state (0/1) and progress
					List<Achievement> achievementList = new List<Achievement>();
					// Triples start at index 0. For example, ["a","1","50","b","0"] adds a
					// (unlocked, 50) at i=0; at i=3 the test 5<5 fails, so the partial triple is
					// dropped. An empty argument array still calls OnAchievementsReceived, with an
					// empty list.
					for( int i=0; i+2<messageArguments.Length; i+=3 ) {
						achievementList.Add(new Achievement(messageArguments[i], int.Parse(messageArguments[i+1]) != 0, int.Parse(messageArguments[i+2])));
					}
					
					List<SocialGamingManager.Delegate> delegates = GetDelegates(moduleIdentifier);
					for( int i=0, imax=delegates.Count; i<imax; i++ ) {
						delegates[i].OnAchievementsReceived(moduleIdentifier, achievementList);
					}
					break;
				}
				case SocialGamingConnector.CallbackMethods.CALLBACK_ON_FAILED_TO_RECEIVE_ACHIEVEMENTS: {
					List<SocialGamingManager.Delegate> delegates = GetDelegates(moduleIdentifier);
					for( int i=0, imax=delegates.Count; i<imax; i++ ) {
						delegates[i].OnFailedToReceiveAchievements(moduleIdentifier);
					}
					break;
				}
				case SocialGamingConnector.CallbackMethods.CALLBACK_ON_ACHIEVEMENT_UNLOCKED: {
					string achievementIdentifier = messageArguments[0];
					
					List<SocialGamingManager.Delegate> delegates = GetDelegates(moduleIdentifier);
					for( int i=0, imax=delegates.Count; i<imax; i++ ) {
						delegates[i].OnAchievementUnlocked(moduleIdentifier, achievementIdentifier);
					}
					break;
				}
				case SocialGamingConnector.CallbackMethods.CALLBACK_ON_ACHIEVEMENT_SUBMITTED: {
					string achievementIdentifier = messageArguments[0];
					
					List<SocialGamingManager.Delegate> delegates = GetDelegates(moduleIdentifier);
					for( int i=0, imax=delegates.Count; i<imax; i++ ) {
						delegates[i].OnAchievementSubmitted(moduleIdentifier, achievementIdentifier);
					}
					break;
				}
				case SocialGamingConnector.CallbackMethods.CALLBACK_ON_FAILED_TO_SUBMIT_ACHIEVEMENT: {
					string achievementIdentifier = messageArguments[0];
					
					List<SocialGamingManager.Delegate> delegates = GetDelegates(moduleIdentifier);
					for( int i=0, imax=delegates.Count; i<imax; i++ ) {
						delegates[i].OnFailedToSubmitAchievement(moduleIdentifier, achievementIdentifier);
					}
					break;
				}
				case SocialGamingConnector.CallbackMethods.CALLBACK_ON_SOCIAL_GAMING_UI_CLOSED: {
					List<SocialGamingManager.Delegate> delegates = GetDelegates(moduleIdentifier);
					for( int i=0, imax=delegates.Count; i<imax; i++ ) {
						delegates[i].OnSocialGamingUIClosed(moduleIdentifier);
					}
					break;
				}
			}
		}
		
		/// <summary>
		/// Supplies the dummy backend, which answers every request with a failure message or a
		/// UI-closed message.
		/// </summary>
		protected override SocialGamingConnector CreateDummyConnector(string moduleIdentifier)
		{
			return new SocialGamingBackendDummy(moduleIdentifier);
		}
		
	};
}
