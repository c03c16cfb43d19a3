/*
 * Registers the "google" analytics module type with AnalyticsManager, using a factory that builds
 * a Java-backed connector for a fixed Java class name, and registers a descriptor for this plugin.
 */
using galrerel;

namespace miberen
{
    [PluginAttribute]
    public class AnalyticsBackendGoogle
    {
        public static void RegisterPlugin()
        {
            PluginRegistry.RegisterModuleType(
                new ModuleDescriptor("google", CreateBackend),
                typeof(AnalyticsManager));
            PluginRegistry.RegisterPlugin(new PluginDescriptor("AnalyticsBackend-Google", "2.0.0", "T_INFO_DISCLAIMER_GOOGLE"));
        }
        
        public static AnalyticsConnector CreateBackend(string moduleIdentifier, string moduleType)
        {
            return new AnalyticsConnectorJava(moduleIdentifier, moduleType, "com.hg.framework.AnalyticsBackendGoogle");
        }
    }
}
