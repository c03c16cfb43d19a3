/*
 * Registers the "sponsorpay" module type with VirtualCurrencyManager. Each module of that type is
 * a VirtualCurrencyConnectorJava bound to the named Java backend class, so the work runs on the
 * Android side.
 */
using miberen;
using galrerel;
using UnityEngine;

namespace miberen
{
	[Plugin]
	public class VirtualCurrencyBackendSponsorpay
	{
		public VirtualCurrencyBackendSponsorpay()
		{
			
		}
		
		public static void RegisterPlugin()
		{
			PluginRegistry.RegisterModuleType( new ModuleDescriptor("sponsorpay", CreateBackend), typeof(VirtualCurrencyManager) );
			PluginRegistry.RegisterPlugin( new PluginDescriptor("VirtualCurrencyBackend-Sponsorpay", "2.0.0", string.Empty) );
		}
		
		public static VirtualCurrencyConnector CreateBackend(string moduleIdentifier, string moduleType)
		{
			return new VirtualCurrencyConnectorJava(moduleIdentifier, moduleType, "com.hg.framework.VirtualCurrencyBackendSponsorpay");
		}
	}
}
