/*
 * Forwards analytics calls from game code to the AnalyticsConnector that GetModule returns for the
 * given module identifier. Each forwarding method does nothing until the manager is initialized or
 * when no connector is found, so calls made too early are dropped without notice. The dictionary
 * overloads turn each entry into its own category/action/label event. The manager takes no
 * delegates and ignores every native message.
 */
using System;
using System.Collections.Generic;
using miberen;

namespace galrerel
{
    [PluginAttribute]
    public class AnalyticsManager
        : AbstractManager<AnalyticsManager, AnalyticsConnector, System.Object>,
          INativeMessageReceiver
    {
        public void LogEvent(string eventName, string moduleIdentifier = null)
        {
            if (IsInitialized)
            {
                AnalyticsConnector analytics = GetModule(moduleIdentifier);
                if (analytics != null)
                {
                    analytics.LogEvent(eventName);
                }
            }
        }

        /// <summary>
        /// Takes the same path as the name-only overload and hands eventValue to the connector's
        /// two-argument LogEvent.
        /// </summary>
        public void LogEvent(string eventName, int eventValue, string moduleIdentifier = null)
        {
            if (IsInitialized)
            {
                AnalyticsConnector analytics = GetModule(moduleIdentifier);
                if (analytics != null)
                {
                    analytics.LogEvent(eventName, eventValue);
                }
            }
        }

        /// <summary>
        /// Category, action and label are passed by position, so swapping arguments here swaps them
        /// in the recorded event.
        /// </summary>
        public void LogEventWithParameters(string eventCategory, string eventAction, string eventLabel, string moduleIdentifier = null)
        {
            if (IsInitialized)
            {
                AnalyticsConnector analytics = GetModule(moduleIdentifier);
                if (analytics != null)
                {
                    analytics.LogEventWithParameters(eventCategory, eventAction, eventLabel);
                }
            }
        }

        public void LogEventWithParameters(string eventCategory, string eventAction, string eventLabel, int eventValue, string moduleIdentifier = null)
        {
            if (IsInitialized)
            {
                AnalyticsConnector analytics = GetModule(moduleIdentifier);
                if (analytics != null)
                {
                    analytics.LogEventWithParameters(eventCategory, eventAction, eventLabel, eventValue);
                }
            }
        }
        
        [Obsolete("LogEventWithParameters(string, Dictionary, string) is deprecated, please use LogEventWithParameters(string, string, string, string) instead.")]
        public void LogEventWithParameters(string eventName, Dictionary<string, string> parameters, string moduleIdentifier = null)
        {
            // Each entry becomes a separate event, with eventName as the category, the key as the
            // action and the value as the label. For example, {"level":"3","mode":"hard"} logs two
            // events. An empty dictionary logs nothing, and a null one throws when it is
            // enumerated.
            foreach (var dictItem in parameters) 
            {
                LogEventWithParameters(eventName, dictItem.Key, dictItem.Value, moduleIdentifier);
            }
        }

        [Obsolete("LogEventWithParameters(string, Dictionary, int, string) is deprecated, please use LogEventWithParameters(string, string, string, int string) instead.")]
        public void LogEventWithParameters(string eventName, Dictionary<string, string> parameters, int eventValue, string moduleIdentifier = null)
        {
            // Splits the dictionary the same way as above and attaches the same eventValue to
            // every entry's event.
            foreach (var dictItem in parameters) 
            {
                LogEventWithParameters(eventName, dictItem.Key, dictItem.Value, eventValue, moduleIdentifier);
            }
        }

        /// <summary>
        /// Pair this with EndTimedEvent using the same name and module identifier, because each
        /// call looks up its connector separately.
        /// </summary>
        public void LogTimedEvent(string eventName, string moduleIdentifier = null)
        {
            if (IsInitialized)
            {
                AnalyticsConnector analytics = GetModule(moduleIdentifier);
                if (analytics != null)
                {
                    analytics.LogTimedEvent(eventName);
                }
            }
        }
        
        public void LogTimedEventWithParameters(string eventCategory, string eventAction, string eventLabel, string moduleIdentifier = null)
        {
            if (IsInitialized)
            {
                AnalyticsConnector analytics = GetModule(moduleIdentifier);
                if (analytics != null)
                {
                    analytics.LogTimedEventWithParameters(eventCategory, eventAction, eventLabel);
                }
            }
        }
        
        [Obsolete("LogTimedEventWithParameters(string, Dictionary, string) is deprecated, please use LogTimedEventWithParameters(string, string, string, string) instead.")]
        public void LogTimedEventWithParameters(string eventName, Dictionary<string, string> parameters, string moduleIdentifier = null)
        {
            // Each entry starts its own timed event with eventName as the category.
            foreach (var dictItem in parameters) 
            {
                LogTimedEventWithParameters(eventName, dictItem.Key, dictItem.Value, moduleIdentifier);
            }
        }
        
        public void EndTimedEvent(string eventName, string moduleIdentifier = null)
        {
            if (IsInitialized)
            {
                AnalyticsConnector analytics = GetModule(moduleIdentifier);
                if (analytics != null)
                {
                    analytics.EndTimedEvent(eventName);
                }
            }
        }
        
        public void EnterView(string viewName, string moduleIdentifier = null)
        {
            if (IsInitialized)
            {
                AnalyticsConnector analytics = GetModule(moduleIdentifier);
                if (analytics != null)
                {
                    analytics.EnterView(viewName);
                }
            }
        }
        
        public static void RegisterPlugin()
        {
            PluginRegistry.RegisterPlugin(new PluginDescriptor("AnalyticsManager", "2.0.0", string.Empty));
        }
        
        /// <summary>
        /// Factory hook for the base class; it returns an AnalyticsBackendDummy for the given
        /// identifier.
        /// </summary>
        protected override AnalyticsConnector CreateDummyConnector(string moduleIdentifier)
        {
            return new AnalyticsBackendDummy(moduleIdentifier);
        }

        /// <summary>
        /// No analytics callbacks are handled: every message id, argument list and binary payload
        /// is dropped.
        /// </summary>
        public void OnNativeMessageReceived(int messageIdentifider, string moduleIdentifier, string[] messageArguments, byte[] binaryData)
        {
        }
    }
}
