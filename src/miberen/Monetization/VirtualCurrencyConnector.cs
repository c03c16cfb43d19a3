/*
 * Base for virtual-currency backends. The manager decodes message ids by casting them to
 * CallbackMethods, so reordering this enum changes which handler an id reaches.
 */
using galrerel;

namespace miberen
{
	public abstract class VirtualCurrencyConnector : AbstractBackendConnector
	{
		public enum CallbackMethods
		{
			CALLBACK_ON_CURRENCY_UPDATE,
			CALLBACK_ON_OFFERWALL_CLOSED,
		};
		
		public VirtualCurrencyConnector(string moduleIdentifier, string moduleType, string moduleClass)
			: base(moduleIdentifier, moduleType, moduleClass)
		{
		}
		
		public abstract void RequestCurrencyUpdate();
		
		public abstract void RequestOffers();
	}
}
