/*
 * A backend that contacts no service. Creation always succeeds, and each request is answered at
 * once by posting a message to VirtualCurrencyManager under this module's identifier.
 */
using galrerel;
using UnityEngine;

namespace miberen
{
	public class VirtualCurrencyBackendDummy : VirtualCurrencyConnector
	{
		public VirtualCurrencyBackendDummy(string moduleIdentifier)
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
		
		public override void RequestCurrencyUpdate()
		{
			// Always reports zero coins, so callers get an update message but no balance change.
			int deltaCoins = 0;
			NativeMessageHandler.CreateMessage(VirtualCurrencyManager.Instance, (int)CallbackMethods.CALLBACK_ON_CURRENCY_UPDATE, ModuleIdentifier, deltaCoins.ToString() );
		}
		
		public override void RequestOffers()
		{
			NativeMessageHandler.CreateMessage(VirtualCurrencyManager.Instance, (int)CallbackMethods.CALLBACK_ON_OFFERWALL_CLOSED, ModuleIdentifier );
		}
	}
}
