/*
 * Abstract base for interstitial backends: on top of the base lifecycle, each backend must request
 * an interstitial, report whether one is ready, and show it.
 */
using galrerel;

namespace miberen
{
	public abstract class InterstitialConnector : AbstractBackendConnector
	{
		/// <summary>
		/// Managers cast the int message identifier back to this enum, so the order of its members
		/// fixes the codes.
		/// </summary>
		public enum CallbackMethods
		{
			CALLBACK_DEFAULT_INTERSTITIAL_RECEIVED,
			CALLBACK_REWARDED_INTERSTITIAL_RECEIVED,
			CALLBACK_REWARDED_INTERSTITIAL_FINISHED,
			CALLBACK_FAILED_INTERSTITIAL,
			CALLBACK_PRESENT_INTERSTITIAL,
			CALLBACK_DISMISS_INTERSTITIAL,
			CALLBACK_LEAVE_APPLICATION
		};

		public InterstitialConnector(string moduleIdentifier, string moduleType, string moduleClass)
			: base(moduleIdentifier, moduleType, moduleClass)
		{

		}

		public abstract void RequestInterstitial();

		public abstract bool IsInterstitialReady();

		public abstract void ShowInterstitial();
	}
}
