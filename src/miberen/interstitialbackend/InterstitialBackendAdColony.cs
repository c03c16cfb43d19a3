using galrerel;

namespace miberen
{
    // PluginAttribute is critical for the HGPluginInjector. Do not remove it or the component won't be injected.
	[Plugin]
	public class InterstitialBackendAdColony
	{
		public static void RegisterPlugin()
		{
			// Registers "adcolony" as a module type of InterstitialManager, then adds the
			// descriptor for this plugin.
			PluginRegistry.RegisterModuleType(new ModuleDescriptor("adcolony", CreateBackend), typeof(InterstitialManager));
            PluginRegistry.RegisterPlugin(new PluginDescriptor("InterstitialdBackend-AdColony", "2.0.0"));
		}
		
		public static InterstitialConnector CreateBackend(string moduleIdentifier, string moduleType)
		{
			// Each module of this type gets its own Java connector, bound to this Java class name.
			return new InterstitialConnectorJava(moduleIdentifier, moduleType, "com.hg.framework.InterstitialBackendAdColony");
		}
	}
}
