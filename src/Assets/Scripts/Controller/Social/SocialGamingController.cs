/*
 * Bridges the game to a social-gaming manager for login, leaderboards and achievements. Init makes
 * the first caller the instance, registers it as the manager's delegate and initializes the
 * manager, while LogIntoSocialGaming asks the manager to log in. OnLogin sets the static
 * loggedIntoSocialGaming flag, notifies subscribers and starts leaderboard and achievement sync.
 * Received scores and achievements go to the highscore and achievement controllers. OnLogout
 * clears the flag and notifies subscribers; the quest, score-submission and UI callbacks only log,
 * and the request callbacks do nothing.
 */
using UnityEngine;
using System.Collections.Generic;
using galrerel;
using miberen;

public class SocialGamingController : MonoBehaviour, SocialGamingManager.Delegate
{

    #region Events

    /// <summary>
    /// One delegate type serves all three events: login, logout and failed login.
    /// </summary>
    public delegate void OnLoggedIntoSocialGamingEvent();
    public static event OnLoggedIntoSocialGamingEvent OnLoggedIntoSocialGaming;
    public static event OnLoggedIntoSocialGamingEvent OnLoggedOutOfSocialGaming;
    public static event OnLoggedIntoSocialGamingEvent OnFailedToLogIntoSocialGaming;

    #endregion

    #region Instance
    /// <summary>
    /// Set by the first Init call; Init on any later component returns without registering it with
    /// the manager.
    /// </summary>
    public static SocialGamingController instance = null;
    #endregion

    #region Public Stuff

    /// <summary>
    /// True from OnLogin until OnLogout; OnLoginFailed leaves it unchanged.
    /// </summary>
    public static bool loggedIntoSocialGaming = false;

    #endregion


    public void Init()
    {
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            return;
        }

        InitSocialGaming();
    }


    void InitSocialGaming()
    {
        Debug.Log("INIT GAMING");
        // The delegate is added before the manager's Init so that this object is registered when
        // initialization runs.
        AbstractManager<SocialGamingManager, SocialGamingConnector, SocialGamingManager.Delegate>.Instance.AddDelegate(this, null);
        AbstractManager<SocialGamingManager, SocialGamingConnector, SocialGamingManager.Delegate>.Instance.Init();
    }

    void Update()
    {

    }

    #region Class Stuff

    /// <summary>
    /// Static and not tied to instance; the outcome is not returned here but reported through the
    /// OnLogin or OnLoginFailed callbacks.
    /// </summary>
    public static void LogIntoSocialGaming()
    {
        Debug.Log("Requested SocialGaming login");
        AbstractManager<SocialGamingManager, SocialGamingConnector, SocialGamingManager.Delegate>.Instance.Login(null);
    }
    #endregion

    #region Delegate Stuff

    public void OnLogin(string moduleIdentifier, SocialGamingManager.PlayerProfile player)
    {
        // The flag is set before the event fires, so handlers already read loggedIntoSocialGaming
        // as true.
        loggedIntoSocialGaming = true;
        // The null check avoids invoking an event that has no subscribers.
        if (OnLoggedIntoSocialGaming != null)
        {
            OnLoggedIntoSocialGaming();
        }
        Debug.Log("Login in and syncronisation start.");
        // Sync starts only after subscribers have been told about the login.
        HighscoreController.SyncAllLeaderboards();
        AchievementsController.SyncOnlineAchievementsWithLocal();

    }
    public void OnLoginFailed(string moduleIdentifier)
    {

        if (OnFailedToLogIntoSocialGaming != null)
        {
            OnFailedToLogIntoSocialGaming();
        }
    }

    public void OnLogout(string moduleIdentifier)
    {

        // Cleared before notifying, so logout handlers read the flag as false.
        loggedIntoSocialGaming = false;

        if (OnLoggedOutOfSocialGaming != null)
        {
            OnLoggedOutOfSocialGaming();
        }

    }
    public void OnScoreSubmitted(string moduleIdentifier, string leaderboardIdentifier, long score)
    {
        Debug.Log("SocialGaming: OnScoreSubmitted");
    }

    public void OnFailedToSubmitScore(string moduleIdentifier, string leaderboardIdentifier, long score)
    {
        Debug.Log("SocialGaming: OnFailedToSubmitScore");
    }

    public void OnScoresReceived(string moduleIdentifier, string leaderboardIdentifier, List<SocialGamingManager.ScoreEntry> scoreList)
    {

        Debug.Log("SocialGaming: OnScoresReceived, leaderboard ID: " + leaderboardIdentifier);
        
        // A null list is skipped, but an empty list is still passed on to HighscoreController.
        if (scoreList != null) {
            HighscoreController.instance.SearchInLeaderboadAndSnyc(scoreList, leaderboardIdentifier);
        }
    }

    public void OnFailedToReceiveScores(string moduleIdentifier, string leaderboardIdentifier)
    {
        Debug.Log("SocialGaming: OnFailedToReceiveScores, leaderboard ID: " + leaderboardIdentifier);
    }

    public void OnAchievementsReceived(string moduleIdentifier, List<SocialGamingManager.Achievement> achievementList)
    {
        // Only a non-empty list reaches the achievements controller; an empty list is just logged.
        if (achievementList.Count > 0)
        {
            AchievementsController.instance.SyncAchievments(achievementList);
        }
        else
        {
            Debug.Log("SocialGaming: OnAchievementsReceived");
        }
    }

    public void OnFailedToReceiveAchievements(string moduleIdentifier)
    {
        Debug.Log("SocialGaming: OnFailedToReceiveAchievements");
    }

    public void OnAchievementUnlocked(string moduleIdentifier, string achievementIdentifier)
    {
        Debug.Log("SocialGaming: OnAchievementUnlocked");
    }

    public void OnAchievementSubmitted(string moduleIdentifier, string achievementIdentifier)
    {
        Debug.Log("SocialGaming: OnAchievementSubmitted");
    }

    public void OnFailedToSubmitAchievement(string moduleIdentifier, string achievementIdentifier)
    {
        Debug.Log("SocialGaming: OnFailedToSubmitAchievement");
    }

    public void OnQuestsLoaded(string moduleIdentifier, List<SocialGamingManager.Quest> questList)
    {
        Debug.Log("SocialGaming: OnQuestsLoaded");
    }

    public void OnFailedToLoadQuests(string moduleIdentifier)
    {
        Debug.Log("SocialGaming: OnFailedToLoadQuests");
    }

    public void OnQuestAccepted(string moduleIdentifier, SocialGamingManager.Quest quest)
    {
        Debug.Log("SocialGaming: OnQuestAccepted");
    }

    public void OnFailedToAcceptQuest(string moduleIdentifier, string questIdentifier)
    {
        Debug.Log("SocialGaming: OnFailedToAcceptQuest");
    }

    public void OnQuestCompleted(string moduleIdentifier, SocialGamingManager.Quest quest)
    {
        Debug.Log("SocialGaming: OnQuestCompleted");
    }

    public void OnQuestClaimed(string moduleIdentifier, SocialGamingManager.Quest quest)
    {
        Debug.Log("SocialGaming: OnQuestClaimed");
    }

    public void OnFailedToClaimQuest(string moduleIdentifier, string questIdentifier)
    {
        Debug.Log("SocialGaming: OnFailedToClaimQuest");
    }

    public void OnSocialGamingUIClosed(string moduleIdentifier)
    {
        Debug.Log("SocialGaming: OnSocialGamingUIClosed");
    }
    #endregion


    #region SocialGamingManager.Delegate implementation

    /// <summary>
    /// The request callbacks below are part of the delegate interface, and their bodies are empty,
    /// so request events have no effect.
    /// </summary>
    public void OnRequestSent(string moduleIdentifier)
    {
    }

    public void OnFailedToSendRequest(string moduleIdentifier, bool userCancelled)
    {
    }

    public void OnRequestAccepted(string moduleIdentifier, global::galrerel.SocialGamingManager.Request request)
    {
    }

    public void OnFailedToAcceptRequest(string moduleIdentifier, global::galrerel.SocialGamingManager.Request request)
    {
    }

    public void OnRequestDismissed(string moduleIdentifier, global::galrerel.SocialGamingManager.Request request)
    {
    }

    public void OnFailedToDismissRequest(string moduleIdentifier, global::galrerel.SocialGamingManager.Request request)
    {
    }

    public void OnReceivedRequests(string moduleIdentifier, List<global::galrerel.SocialGamingManager.Request> requestList)
    {
    }

    public void OnFailedToReceiveRequests(string moduleIdentifier)
    {
    }

    public void OnRequestReceived(string moduleIdentifier, global::galrerel.SocialGamingManager.Request request)
    {
    }

    public void OnRequestRemoved(string moduleIdentifier, global::galrerel.SocialGamingManager.Request request)
    {
    }

    public void OnRequestsSelected(string moduleIdentifier, List<global::galrerel.SocialGamingManager.Request> requestList)
    {
    }

	#endregion

}
