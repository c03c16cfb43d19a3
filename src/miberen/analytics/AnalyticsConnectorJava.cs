/*
 * Forwards each analytics call to static methods of one Java class through Unity's
 * AndroidJavaClass, passing the module identifier first so the Java side can tell modules apart.
 * The Java class handle and a connector count are static and shared by all instances. The
 * constructor configures the Java side with a proxy to AnalyticsManager when the count is zero,
 * and Dispose lowers the count. Create sends the module identifier, the module class and the
 * backend data converted by convertDictionary.
 */
using UnityEngine;
using galrerel;

namespace miberen
{
    class AnalyticsConnectorJava : AnalyticsConnector
    {
        /// <summary>
        /// Created on the first construction and not reset in this class, even when the count drops
        /// back to zero.
        /// </summary>
        static private AndroidJavaClass sManagerClass = null;

        /// <summary>
        /// Number of live Java analytics connectors. For example, if two are constructed and one is
        /// disposed, the count is 1 and a new connector does not configure again; once all are
        /// disposed, the next one does.
        /// </summary>
        static int sConnectorCount = 0;

		public AnalyticsConnectorJava(string moduleIdentifier, string moduleType, string moduleClass) : base(moduleIdentifier, moduleType, moduleClass) 
        {
            ConfigureStaticData();
        }

		public static void ConfigureStaticData()
        {
            if (sManagerClass == null)
            {
                sManagerClass = new AndroidJavaClass("com.hg.framework.AnalyticsManager");
            }

            if (0 == sConnectorCount)
            {
				sManagerClass.CallStatic("configure", NativeProxy.Create(AnalyticsManager.Instance));
            }
            sConnectorCount ++;
        }

        public static void DisposeStaticData()
        {
            sConnectorCount --;
        }

        override public bool Create()
        {
			return sManagerClass.CallStatic<bool>("create", ModuleIdentifier, ModuleClass, convertDictionary(AnalyticsManager.Instance.GetBackendData(ModuleIdentifier)));
        }

        override public void Init()
        {
            sManagerClass.CallStatic("init", ModuleIdentifier);
        }

        override public void Dispose()
        {
            sManagerClass.CallStatic("dispose", ModuleIdentifier);
            // Dispose must run once for each constructed connector for the count to return to
            // zero.
            DisposeStaticData();
        }

        override public void LogEvent(string eventName)
        {
            sManagerClass.CallStatic("logEvent", ModuleIdentifier, eventName);
        }

        override public void LogEvent(string eventName, int eventValue)
        {
            sManagerClass.CallStatic("logEventWithValue", ModuleIdentifier, eventName, eventValue);
        }

        override public void LogEventWithParameters(string eventCategory, string eventAction, string eventLabel)
        {
            sManagerClass.CallStatic("logEventWithParameters", ModuleIdentifier, eventCategory, eventAction, eventLabel);
        }

        override public void LogEventWithParameters(string eventCategory, string eventAction, string eventLabel, int eventValue)
        {
            sManagerClass.CallStatic("logEventWithParametersAndValue", ModuleIdentifier, eventCategory, eventAction, eventLabel, eventValue);
        }

        override public void LogTimedEvent(string eventName)
        {
            sManagerClass.CallStatic("logTimedEvent", ModuleIdentifier, eventName);
        }

        override public void LogTimedEventWithParameters(string eventCategory, string eventAction, string eventLabel)
        {
            sManagerClass.CallStatic("logTimedEventWithParameters", ModuleIdentifier, eventCategory, eventAction, eventLabel);
        }

        override public void EndTimedEvent(string eventName)
        {
            sManagerClass.CallStatic("endTimedEvent", ModuleIdentifier, eventName);
        }

        override public void EnterView(string viewName)
        {
            sManagerClass.CallStatic("enterView", ModuleIdentifier, viewName);
        }
    }
}
