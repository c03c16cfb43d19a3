/*
 * Interstitial backend with no ads: Create always succeeds, the lifecycle calls do nothing,
 * readiness is always false and showing does nothing.
 */
using galrerel;
using UnityEngine;

namespace miberen
{
	public class InterstitialBackendDummy : InterstitialConnector
    {
		public InterstitialBackendDummy(string moduleIdentifier)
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

	    public override void RequestInterstitial()
	    {
			// Every request is answered at once with a no-fill failure posted to the manager, so a
			// caller waiting on a request still gets a callback.
			int errorCode = (int)InterstitialManager.Error.ERROR_NO_FILL;
			NativeMessageHandler.CreateMessage(InterstitialManager.Instance, (int)CallbackMethods.CALLBACK_FAILED_INTERSTITIAL, ModuleIdentifier, new string[] { errorCode.ToString() } );
	    }

	    public override bool IsInterstitialReady()
	    {
			return false;
	    }

	    public override void ShowInterstitial()
	    {
	    }
	}
}
