using galrerel;

namespace miberen
{
    // PluginAttribute is critical for the HGPluginInjector. Do not remove it or the component won't be injected.
    [Plugin]
    public class ExpansionFileBackendGooglePlay
    {
        public static void RegisterPlugin()
        {
            // Registers "googleplay" as a module type of ExpansionFileManager. CreateBackend
            // builds the connector for each module of that type.
            PluginRegistry.RegisterModuleType(new ModuleDescriptor("googleplay", CreateBackend), typeof(ExpansionFileManager));
            PluginRegistry.RegisterPlugin(new PluginDescriptor("ExpansionFileBackend-GooglePlay", "2.0.0"));
        }
        
        public static ExpansionFileConnector CreateBackend(string moduleIdentifier, string moduleType)
        {
        	// This Java class name is passed to the Java manager's create call as ModuleClass.
        	return new ExpansionFileConnectorJava(moduleIdentifier, moduleType, "com.hg.framework.ExpansionFileBackendGooglePlay");
        }
    }
}
