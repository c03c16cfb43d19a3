/*
 * Defines the operations every analytics backend must provide on top of the shared backend
 * connector: plain and valued events, category/action/label events, timed events with an end call
 * keyed by event name, and view changes. Concrete connectors either forward these calls to native
 * code or ignore them.
 */
using UnityEngine;
using miberen;

namespace miberen
{
    public abstract class AnalyticsConnector : AbstractBackendConnector
    {
		public AnalyticsConnector (string moduleIdentifier, string moduleType, string moduleClass) : base (moduleIdentifier, moduleType, moduleClass)
		{
		}

        public abstract void LogEvent(string eventName);
        public abstract void LogEvent(string eventName, int eventValue);
        public abstract void LogEventWithParameters(string eventCategory, string eventAction, string eventLabel);
        public abstract void LogEventWithParameters(string eventCategory, string eventAction, string eventLabel, int eventValue);
        public abstract void LogTimedEvent(string eventName);
        public abstract void LogTimedEventWithParameters(string eventCategory, string eventAction, string eventLabel);
        public abstract void EndTimedEvent(string eventName);
        public abstract void EnterView(string viewName);
    }
}
