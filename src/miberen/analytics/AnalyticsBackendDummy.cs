/*
 * Fulfils the analytics connector contract without doing anything: Create reports success, and
 * every lifecycle and logging call returns at once, so analytics calls are accepted and discarded.
 */
using UnityEngine;
using galrerel;

namespace miberen
{
	public class AnalyticsBackendDummy : AnalyticsConnector
	{
		/// <summary>
		/// Declares module type "dummy" with an empty module class.
		/// </summary>
		public AnalyticsBackendDummy (string moduleIdentifier) : base(moduleIdentifier, "dummy", string.Empty)
		{
		}

		override public bool Create()
		{
			return  true;
		}

		override public void Init()
		{
		}

		override public void Dispose()
		{
		}

		override public void LogEvent(string eventName)
		{
		}

		override public void LogEvent (string eventName, int eventValue)
		{
		}

		override public void LogEventWithParameters (string eventCategory, string eventAction, string eventLabel)
		{
		}

		override public void LogEventWithParameters (string eventCategory, string eventAction, string eventLabel, int eventValue)
		{
		}

		override public void LogTimedEvent (string eventName)
		{
		}

		override public void LogTimedEventWithParameters (string eventCategory, string eventAction, string eventLabel)
		{
		}

		override public void EndTimedEvent (string eventName)
		{
		}

		override public void EnterView (string viewName)
		{
		}
	}
}
