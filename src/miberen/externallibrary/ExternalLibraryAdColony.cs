using galrerel;

namespace miberen
{
    // PluginAttribute is critical for the HGPluginInjector. Do not remove it or the component won't be injected.
    [Plugin]
    public class ExternalLibraryAdColony
    {
        public static void RegisterPlugin()
        {
            // Only a descriptor is registered. No module type is added, so this library cannot be
            // selected as a backend.
            PluginRegistry.RegisterPlugin(new PluginDescriptor("ExternalLibrary-AdColony", "2.2.1"));
        }
    }
}
