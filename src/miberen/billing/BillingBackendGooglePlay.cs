/*
 * Adds another billing module type to BillingManager through the plugin registry. Its
 * CreateBackend factory returns a BillingConnectorJava that carries its own Java backend class
 * name.
 */
using UnityEngine;
using miberen;
using galrerel;

namespace miberen
{
	[Plugin]
	public class BillingBackendGooglePlay
	{
		public static void RegisterPlugin()
		{
			PluginRegistry.RegisterModuleType(new ModuleDescriptor("googleplay", CreateBackend), typeof(BillingManager));
			PluginRegistry.RegisterPlugin(new PluginDescriptor("BillingBackend-GooglePlay", "2.0.0", string.Empty));
		}

		static public BillingConnector CreateBackend(string moduleIdentifier, string moduleType)
		{
			return new BillingConnectorJava(moduleIdentifier, moduleType, "com.hg.framework.BillingBackendGooglePlay");
		}
	}
}
