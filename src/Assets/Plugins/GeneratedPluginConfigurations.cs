/*
 * Registers the app's plugin backends with each manager singleton. Every read method creates one
 * or more named modules for all platforms through CreateModule, then attaches string key/value
 * settings to them through SetBackendData. The module name passed as the first argument is the
 * only link between those calls. Some values name other modules: the billing module points at the
 * analytics module, and the virtual-currency meta module lists two sibling modules. All values are
 * passed as text, including flags and numbers, and the two empty read methods register nothing.
 */
using UnityEngine;
using galrerel;

namespace miberen
{
    /// <summary>
    /// Static holder for the registration calls. Nothing here decides when or in what order they
    /// run, so callers choose which read methods to invoke.
    /// </summary>
    public class GeneratedPluginConfigurations
    {
        /// <summary>
        /// Sets up nothing because the class has no fields, so an instance is never needed to reach
        /// the static read methods.
        /// </summary>
        public GeneratedPluginConfigurations()
        {

        }

        /// <summary>
        /// Reads the ad manager configuration.
        /// </summary>
        public static void readAdManagerConfiguration()
        {
        }

        /// <summary>
        /// Reads the analytics manager configuration.
        /// </summary>
        public static void readAnalyticsManagerConfiguration()
        {
            // Creates the module named MyAnalytics with backend type google. The billing module
            // uses this name to find its analytics module, so renaming it here means changing that
            // billing setting too.
            AnalyticsManager.Instance.CreateModule("MyAnalytics", "google", Platform.ALL);
            // Setting keys are prefixed with the backend type given to CreateModule, google here.
            // Every other module in this class follows the same pattern with its own prefix.
            AnalyticsManager.Instance.SetBackendData("MyAnalytics", "google.application.identifier", "YOUR_ANALYTICS_TRACKING_ID");
            // Flags are written as the text false or true rather than as bool values.
            AnalyticsManager.Instance.SetBackendData("MyAnalytics", "google.debug.logs", "false");
        }

        /// <summary>
        /// Reads the billing manager configuration.
        /// </summary>
        public static void readBillingManagerConfiguration()
        {
            // Everything below is attached to MyBillingModule through the first argument, so a
            // typo in that name would send the settings to a different module name.
            BillingManager.Instance.CreateModule("MyBillingModule", "googleplay", Platform.ALL);
            BillingManager.Instance.SetBackendData("MyBillingModule", "googleplay.developer.key", "YOUR_GOOGLE_PLAY_LICENSE_KEY");
            // Consumable product identifiers are indexed from 0 with no gaps in this list. Adding
            // another package means taking the next free index, 4.
            BillingManager.Instance.SetBackendData("MyBillingModule", "billingmanager.consumable.item.0", "com.hg.spsfootball.coinpackage01");
            BillingManager.Instance.SetBackendData("MyBillingModule", "billingmanager.consumable.item.1", "com.hg.spsfootball.coinpackage02");
            BillingManager.Instance.SetBackendData("MyBillingModule", "billingmanager.consumable.item.2", "com.hg.spsfootball.coinpackage03");
            BillingManager.Instance.SetBackendData("MyBillingModule", "billingmanager.consumable.item.3", "com.hg.spsfootball.coinpackage04");
            // Managed items keep their own index sequence, so this entry starts again at 0 rather
            // than continuing after the consumables.
            BillingManager.Instance.SetBackendData("MyBillingModule", "billingmanager.managed.item.0", "com.hg.spsfootball.removeads");
            // The value is a module name, not an identifier for a service. It must match the name
            // given to CreateModule in readAnalyticsManagerConfiguration.
            BillingManager.Instance.SetBackendData("MyBillingModule", "googleplay.analytics.module", "MyAnalytics");
            BillingManager.Instance.SetBackendData("MyBillingModule", "googleplay.debug.logs", "false");
        }

        /// <summary>
        /// Reads the core framework configuration.
        /// </summary>
        public static void readCoreFrameworkConfiguration()
        {
        }

        /// <summary>
        /// Reads the dialog manager configuration.
        /// </summary>
        public static void readDialogManagerConfiguration()
        {
            // Two dialog modules are registered on the same manager. Each SetBackendData call is
            // tied to its module only by the first argument, so MyRateMe settings stay separate
            // from MyInfoDialog settings.
            DialogManager.Instance.CreateModule("MyInfoDialog", "info", Platform.ALL);
            DialogManager.Instance.SetBackendData("MyInfoDialog", "info.debug.logs", "false");
            DialogManager.Instance.CreateModule("MyRateMe", "rateme", Platform.ALL);
            DialogManager.Instance.SetBackendData("MyRateMe", "rateme.debug.logs", "false");
        }

        /// <summary>
        /// Reads the expansion file manager configuration.
        /// </summary>
        public static void readExpansionFileManagerConfiguration()
        {
			// Registers a module and attaches no backend data to it.
			ExpansionFileManager.Instance.CreateModule("ExpansionLoader", "googleplay", Platform.ALL);        }

        /// <summary>
        /// Reads the interstitial manager configuration.
        /// </summary>
        public static void readInterstitialManagerConfiguration()
        {
            // This is the only module on this manager, and its name is referenced nowhere else in
            // this class.
            InterstitialManager.Instance.CreateModule("AdColonyRewardedModule", "adcolony", Platform.ALL);
            InterstitialManager.Instance.SetBackendData("AdColonyRewardedModule", "adcolony.application.identifier", "YOUR_ADCOLONY_APP_ID");
            InterstitialManager.Instance.SetBackendData("AdColonyRewardedModule", "adcolony.zone.identifier", "YOUR_ADCOLONY_ZONE_ID");
            InterstitialManager.Instance.SetBackendData("AdColonyRewardedModule", "adcolony.debug.logs", "false");
            // Turns on the rewarded variant for this module; the next line turns the reward
            // confirmation dialog off.
            InterstitialManager.Instance.SetBackendData("AdColonyRewardedModule", "adcolony.use.rewarded.interstitial", "true");
            InterstitialManager.Instance.SetBackendData("AdColonyRewardedModule", "adcolony.reward.show.confirm.dialog", "false");
        }

        /// <summary>
        /// Reads the more games manager configuration.
        /// </summary>
        public static void readMoreGamesManagerConfiguration()
        {
            MoreGamesManager.Instance.CreateModule("MyMoreGames", "moregames", Platform.ALL);
            // Debug logging is on for this module, unlike the analytics, billing, dialog and
            // social gaming modules.
            MoreGamesManager.Instance.SetBackendData("MyMoreGames", "moregames.debug.logs", "true");
        }

        /// <summary>
        /// Reads the social gaming manager configuration.
        /// </summary>
        public static void readSocialGamingManagerConfiguration()
        {
            // Maps in-game names to service identifiers. The part of each key after
            // googleplay.map.achievement. or googleplay.map.leaderboard. is the name used in the
            // game, and the value is the identifier string it maps to, kept exactly as given.
            SocialGamingManager.Instance.CreateModule("GooglePlay", "googleplay", Platform.ALL);
            // The only non-mapping setting besides the debug flag at the end of this method.
            SocialGamingManager.Instance.SetBackendData("GooglePlay", "googleplay.popup.gravity.vertical", "bottom");
            // Achievement keys use descriptive names rather than indices, so adding one means
            // choosing a new unique name after the prefix.
            SocialGamingManager.Instance.SetBackendData("GooglePlay", "googleplay.map.achievement.ownrules", "CgkI6-bHmpMBEAIQCw");
            SocialGamingManager.Instance.SetBackendData("GooglePlay", "googleplay.map.achievement.fightbullies", "CgkI6-bHmpMBEAIQDA");
            SocialGamingManager.Instance.SetBackendData("GooglePlay", "googleplay.map.achievement.mindthegap", "CgkI6-bHmpMBEAIQDQ");
            SocialGamingManager.Instance.SetBackendData("GooglePlay", "googleplay.map.achievement.newcomer", "CgkI6-bHmpMBEAIQEQ");
            SocialGamingManager.Instance.SetBackendData("GooglePlay", "googleplay.map.achievement.hobbykicker", "CgkI6-bHmpMBEAIQEg");
            SocialGamingManager.Instance.SetBackendData("GooglePlay", "googleplay.map.achievement.amateurfootballer", "CgkI6-bHmpMBEAIQEw");
            SocialGamingManager.Instance.SetBackendData("GooglePlay", "googleplay.map.achievement.prosoccerplayer", "CgkI6-bHmpMBEAIQFA");
            SocialGamingManager.Instance.SetBackendData("GooglePlay", "googleplay.map.achievement.soccermaster", "CgkI6-bHmpMBEAIQFQ");
            SocialGamingManager.Instance.SetBackendData("GooglePlay", "googleplay.map.achievement.soccerchampion", "CgkI6-bHmpMBEAIQFg");
            SocialGamingManager.Instance.SetBackendData("GooglePlay", "googleplay.map.achievement.soccercelebrity", "CgkI6-bHmpMBEAIQFw");
            SocialGamingManager.Instance.SetBackendData("GooglePlay", "googleplay.map.achievement.socceridol", "CgkI6-bHmpMBEAIQGA");
            SocialGamingManager.Instance.SetBackendData("GooglePlay", "googleplay.map.achievement.soccerking", "CgkI6-bHmpMBEAIQGQ");
            SocialGamingManager.Instance.SetBackendData("GooglePlay", "googleplay.map.achievement.soccergod", "CgkI6-bHmpMBEAIQGg");
            SocialGamingManager.Instance.SetBackendData("GooglePlay", "googleplay.map.achievement.luckystrike", "CgkI6-bHmpMBEAIQDg");
            SocialGamingManager.Instance.SetBackendData("GooglePlay", "googleplay.map.achievement.99problems", "CgkI6-bHmpMBEAIQDw");
            SocialGamingManager.Instance.SetBackendData("GooglePlay", "googleplay.map.achievement.topscorer", "CgkI6-bHmpMBEAIQEA");
            SocialGamingManager.Instance.SetBackendData("GooglePlay", "googleplay.map.achievement.neat", "CgkI6-bHmpMBEAIQGw");
            SocialGamingManager.Instance.SetBackendData("GooglePlay", "googleplay.map.achievement.nice", "CgkI6-bHmpMBEAIQHA");
            SocialGamingManager.Instance.SetBackendData("GooglePlay", "googleplay.map.achievement.great", "CgkI6-bHmpMBEAIQHQ");
            SocialGamingManager.Instance.SetBackendData("GooglePlay", "googleplay.map.achievement.awesome", "CgkI6-bHmpMBEAIQHg");
            SocialGamingManager.Instance.SetBackendData("GooglePlay", "googleplay.map.achievement.super", "CgkI6-bHmpMBEAIQHw");
            SocialGamingManager.Instance.SetBackendData("GooglePlay", "googleplay.map.achievement.wow", "CgkI6-bHmpMBEAIQIA");
            SocialGamingManager.Instance.SetBackendData("GooglePlay", "googleplay.map.achievement.impressive", "CgkI6-bHmpMBEAIQIQ");
            SocialGamingManager.Instance.SetBackendData("GooglePlay", "googleplay.map.achievement.sensational", "CgkI6-bHmpMBEAIQIg");
            SocialGamingManager.Instance.SetBackendData("GooglePlay", "googleplay.map.achievement.heroic", "CgkI6-bHmpMBEAIQIw");
            SocialGamingManager.Instance.SetBackendData("GooglePlay", "googleplay.map.achievement.epic", "CgkI6-bHmpMBEAIQJA");
            SocialGamingManager.Instance.SetBackendData("GooglePlay", "googleplay.map.achievement.worldchampion", "CgkI6-bHmpMBEAIQJQ");
            SocialGamingManager.Instance.SetBackendData("GooglePlay", "googleplay.map.achievement.universechampion", "CgkI6-bHmpMBEAIQJg");
            // Leaderboards are keyed by number and counted from 1 to 10, unlike the billing item
            // lists, which count from 0.
            SocialGamingManager.Instance.SetBackendData("GooglePlay", "googleplay.map.leaderboard.1", "CgkI6-bHmpMBEAIQAQ");
            SocialGamingManager.Instance.SetBackendData("GooglePlay", "googleplay.map.leaderboard.2", "CgkI6-bHmpMBEAIQAg");
            SocialGamingManager.Instance.SetBackendData("GooglePlay", "googleplay.map.leaderboard.3", "CgkI6-bHmpMBEAIQAw");
            SocialGamingManager.Instance.SetBackendData("GooglePlay", "googleplay.map.leaderboard.4", "CgkI6-bHmpMBEAIQBA");
            SocialGamingManager.Instance.SetBackendData("GooglePlay", "googleplay.map.leaderboard.5", "CgkI6-bHmpMBEAIQBQ");
            SocialGamingManager.Instance.SetBackendData("GooglePlay", "googleplay.map.leaderboard.6", "CgkI6-bHmpMBEAIQBg");
            SocialGamingManager.Instance.SetBackendData("GooglePlay", "googleplay.map.leaderboard.7", "CgkI6-bHmpMBEAIQBw");
            SocialGamingManager.Instance.SetBackendData("GooglePlay", "googleplay.map.leaderboard.8", "CgkI6-bHmpMBEAIQCA");
            SocialGamingManager.Instance.SetBackendData("GooglePlay", "googleplay.map.leaderboard.9", "CgkI6-bHmpMBEAIQCQ");
            SocialGamingManager.Instance.SetBackendData("GooglePlay", "googleplay.map.leaderboard.10", "CgkI6-bHmpMBEAIQCg");
            // Written after all mappings; like the other settings, it is keyed by the module name
            // GooglePlay.
            SocialGamingManager.Instance.SetBackendData("GooglePlay", "googleplay.debug.logs", "false");
        }

        /// <summary>
        /// Reads the virtual currency manager configuration.
        /// </summary>
        public static void readVirtualCurrencyManagerConfiguration()
        {
            // Three modules are registered on this manager: two concrete backends, then a
            // metaconfig module that refers to both by their module names.
            VirtualCurrencyManager.Instance.CreateModule("Sponsorpay", "sponsorpay", Platform.ALL);
            VirtualCurrencyManager.Instance.SetBackendData("Sponsorpay", "sponsorpay.application.identifier", "YOUR_SPONSORPAY_APP_ID");
            VirtualCurrencyManager.Instance.SetBackendData("Sponsorpay", "sponsorpay.security.token", "YOUR_SPONSORPAY_SECURITY_TOKEN");
            // Debug logging is enabled for both concrete backends in this method.
            VirtualCurrencyManager.Instance.SetBackendData("Sponsorpay", "sponsorpay.debug.logs", "true");
            VirtualCurrencyManager.Instance.CreateModule("SuperSonic", "supersonic", Platform.ALL);
            VirtualCurrencyManager.Instance.SetBackendData("SuperSonic", "supersonic.application.identifier", "YOUR_SUPERSONIC_APP_KEY");
            VirtualCurrencyManager.Instance.SetBackendData("SuperSonic", "supersonic.debug.logs", "true");
            // Sets an application name for the second backend, which the first backend does not
            // get.
            VirtualCurrencyManager.Instance.SetBackendData("SuperSonic", "supersonic.application.name", "spsfootball");
            // The metaconfig module lists its backends in backend.N values and gives each a weight
            // under the module name plus .weight. Both weights here are 1, so renaming Sponsorpay
            // or SuperSonic above means updating both the backend.N value and the weight key.
            VirtualCurrencyManager.Instance.CreateModule("DefaultVirtualCurrency", "metaconfig", Platform.ALL);
            VirtualCurrencyManager.Instance.SetBackendData("DefaultVirtualCurrency", "backend.0", "Sponsorpay");
            VirtualCurrencyManager.Instance.SetBackendData("DefaultVirtualCurrency", "Sponsorpay.weight", "1");
            VirtualCurrencyManager.Instance.SetBackendData("DefaultVirtualCurrency", "backend.1", "SuperSonic");
            VirtualCurrencyManager.Instance.SetBackendData("DefaultVirtualCurrency", "SuperSonic.weight", "1");
            VirtualCurrencyManager.Instance.SetBackendData("DefaultVirtualCurrency", "<multiple values>.weight", "0");
        }
    }
}
