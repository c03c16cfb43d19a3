/*
 * Registers a billing module type with BillingManager, whose factory builds a BillingConnectorJava
 * bound to one Java backend class, and records this plugin's name and version.
 */
using UnityEngine;
using miberen;
using galrerel;

namespace miberen
{
	[Plugin]
	public class BillingBackendAmazon
	{
		public static void RegisterPlugin()
		{
			PluginRegistry.RegisterModuleType(new ModuleDescriptor("amazon", CreateBackend), typeof(BillingManager));
			PluginRegistry.RegisterPlugin(new PluginDescriptor("BillingBackend-Amazon", "1.0.0", string.Empty));
		}

		static public BillingConnector CreateBackend(string moduleType, string moduleIdentifier)
		{
			return new BillingConnectorJava(moduleIdentifier, moduleType, "com.hg.android.cocos2dx.galrerel.BillingBackendAmazon");
		}
	}
}
