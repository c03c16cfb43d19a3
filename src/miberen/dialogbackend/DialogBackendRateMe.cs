/*
 * Registers the "rateme" dialog module type and builds it as a RateMeDialog wrapping a
 * DialogConnectorJava bound to a native class. RateMeDialog passes every dialog operation straight
 * to that wrapped connector. Its own work happens in Create, which first fills the module's
 * backend data with localized default texts for any missing keys and moves older per-module
 * PlayerPrefs values into backend data. Only then does it let the wrapped connector create itself.
 * Because the Java connector's Create reads the backend data, this order is what makes the
 * defaults and migrated values reach native code.
 */
using UnityEngine;

using System.Collections.Generic;

using galrerel;

namespace miberen
{
    // PluginAttribute is critical for the HGPluginInjector. Do not remove it or the component won't be injected.
    [Plugin]
    public class DialogBackendRateMe
    {
        public static void RegisterPlugin()
        {
            PluginRegistry.RegisterModuleType(new ModuleDescriptor("rateme", CreateBackend), typeof(DialogManager));
            PluginRegistry.RegisterPlugin(new PluginDescriptor("DialogBackend-RateMe", "2.0.0"));
        }
        
        public static DialogConnector CreateBackend(string moduleIdentifier, string moduleType)
        {
            return new RateMeDialog(moduleIdentifier, moduleType, new DialogConnectorJava(moduleIdentifier, moduleType, "com.hg.framework.DialogBackendRateMe"));
        }
    }

    public class RateMeDialog : DialogConnector
    {
        private const string BACKEND_KEY_TITLE = "rateme.title";
        private const string BACKEND_KEY_MESSAGE = "rateme.message";
        private const string BACKEND_KEY_RATE_NOW_BUTTON = "rateme.rate.button";
        private const string BACKEND_KEY_RATE_LATER_BUTTON = "rateme.later.button";

        private const string BACKEND_KEY_APPLICATION_ID = "rateme.application.identifier";
        private const string BACKEND_KEY_RATE_URL = "rateme.url";
        private const string BACKEND_KEY_RATE_TIMEOUT = "rateme.timeout.";

        private const string BACKEND_KEY_PROPERTY_HAS_RATED = "rateme.has.rated";
        private const string BACKEND_KEY_PROPERTY_TIMEOUT_INDEX = "rateme.timeout.index";
        private const string BACKEND_KEY_PROPERTY_NEXT_NOTIFICATION_TIME = "rateme.next.notification.time";

        /// <summary>
        /// Appended to ModuleIdentifier to form the PlayerPrefs keys that are read and then deleted
        /// during migration.
        /// </summary>
        private const string LEGACY_PROPERTY_HAS_RATED = ".miberen.ratemedialog.hasRated";
        private const string LEGACY_PROPERTY_NEXT_NOTIFICATION_TIME = ".miberen.ratemedialog.nextNotificationTime";
        private const string LEGACY_PROPERTY_TIMEOUT_INDEX = ".miberen.ratemedialog.timeoutIndex";

        private List<int> timeouts;
        
        /// <summary>
        /// Receives every call; this class adds no behaviour to the dialog operations themselves.
        /// </summary>
        private DialogConnector connector;
        
        public RateMeDialog(string moduleIdentifier, string moduleType, DialogConnector connector) : base(moduleIdentifier, moduleType, string.Empty)
        {
            this.connector = connector;
        }
        
        /// <summary>
        /// Static, so the localized defaults are looked up once and shared by every instance;
        /// defaultTitle doubles as the flag that they are loaded.
        /// </summary>
        private static string defaultTitle = null;
        private static string defaultMessage;
        private static string defaultRateNowButton;
        private static string defaultRateLaterButton;
        
        public override bool Create() 
        {
            // Must run first, because the wrapped Java connector sends the backend data to native
            // code during its Create.
            updateBackendData();
            return connector.Create();
        }
        
        public override void Init() 
        {
            connector.Init();
        }
        
        public override void Dispose()
        {
            connector.Dispose();
        }
        
        public override bool RequestDialog(DialogManager.RequestType requestType)
        {
           return connector.RequestDialog(requestType);
        }

        public override bool CheckShowDialog(DialogManager.RequestType requestType)
        {
            return connector.CheckShowDialog(requestType);
        }

        public override void SendDialogButtonPressed(int buttonNumber)
        {
            connector.SendDialogButtonPressed(buttonNumber);
        }

        private void generateDefaultValues()
        {
            // If the lookup yields an empty title, all four texts are fetched again on the next
            // call.
            if (string.IsNullOrEmpty(defaultTitle))
            {
                defaultTitle = galrerel.Language.Get("T_RATING_HEADER");
                defaultMessage = galrerel.Language.Get("T_RATING_TEXT");
                defaultRateNowButton = galrerel.Language.Get("T_RATING_YES");
                defaultRateLaterButton = galrerel.Language.Get("T_RATING_LATER");
            }
        }

        private void updateBackendData()
        {
            generateDefaultValues();

            Dictionary<string, string> dialogData = DialogManager.Instance.GetBackendData(ModuleIdentifier);

            // Only absent keys are filled, so values configured in backend data win over the
            // localized defaults.
            if (!dialogData.ContainsKey(BACKEND_KEY_TITLE)) {
                DialogManager.Instance.SetBackendData(ModuleIdentifier, BACKEND_KEY_TITLE, defaultTitle);
            }

            if (!dialogData.ContainsKey(BACKEND_KEY_MESSAGE))
            {
                DialogManager.Instance.SetBackendData(ModuleIdentifier, BACKEND_KEY_MESSAGE, defaultMessage);
            }
            
            if (!dialogData.ContainsKey(BACKEND_KEY_RATE_NOW_BUTTON))
            {
                DialogManager.Instance.SetBackendData(ModuleIdentifier, BACKEND_KEY_RATE_NOW_BUTTON, defaultRateNowButton);
            }
            
            if (!dialogData.ContainsKey(BACKEND_KEY_RATE_LATER_BUTTON))
            {
                DialogManager.Instance.SetBackendData(ModuleIdentifier, BACKEND_KEY_RATE_LATER_BUTTON, defaultRateLaterButton);
            }

            // Migration runs only while the new has-rated key is absent and the old has-rated key
            // exists. Deleting the old keys afterwards keeps it from running again.
            if (!dialogData.ContainsKey(BACKEND_KEY_PROPERTY_HAS_RATED)) {
                // transfer the legacy data if present
                if (PlayerPrefs.HasKey(ModuleIdentifier + LEGACY_PROPERTY_HAS_RATED)) {
                    // bool.Parse and double.Parse throw on text they cannot read, which would stop
                    // Create before the wrapped connector is created.
                    bool legacyHasRated = bool.Parse(PlayerPrefs.GetString(ModuleIdentifier + LEGACY_PROPERTY_HAS_RATED, "False"));
                    // Stored as text and truncated to whole units; for example, "1234.9" becomes
                    // 1234.
                    long legacyNextNotificationTime = (long)(double.Parse(PlayerPrefs.GetString(ModuleIdentifier + LEGACY_PROPERTY_NEXT_NOTIFICATION_TIME, "0")));
                    int legacyTimeoutIndex = PlayerPrefs.GetInt(ModuleIdentifier + LEGACY_PROPERTY_TIMEOUT_INDEX, -1);

                    // Values are written only if one of them differs from its default. A false
                    // flag, a time of 0 and an index of -1 mean there is nothing to carry over.
                    if (legacyHasRated || legacyNextNotificationTime != 0 || legacyTimeoutIndex >= 0)
                    {
                        // Written as lowercase "true" or "false" text.
                        DialogManager.Instance.SetBackendData(ModuleIdentifier, BACKEND_KEY_PROPERTY_HAS_RATED, (legacyHasRated ? "true" : "false"));
                        DialogManager.Instance.SetBackendData(ModuleIdentifier, BACKEND_KEY_PROPERTY_NEXT_NOTIFICATION_TIME, legacyNextNotificationTime + "");
                        DialogManager.Instance.SetBackendData(ModuleIdentifier, BACKEND_KEY_PROPERTY_TIMEOUT_INDEX, legacyTimeoutIndex + "");
                    }

                    // delete the legacy data
                    PlayerPrefs.DeleteKey(ModuleIdentifier + LEGACY_PROPERTY_HAS_RATED);
                    PlayerPrefs.DeleteKey(ModuleIdentifier + LEGACY_PROPERTY_NEXT_NOTIFICATION_TIME);
                    PlayerPrefs.DeleteKey(ModuleIdentifier + LEGACY_PROPERTY_TIMEOUT_INDEX);
                }
            }
        }
    }
}
