using galrerel;

namespace miberen
{
    // PluginAttribute is critical for the HGPluginInjector. Do not remove it or the component won't be injected.
    [Plugin]
    public class ExternalLibrarySponsorpay
    {
        public static void RegisterPlugin()
        {
            // Registers only a descriptor. No module type is added, so this library cannot be
            // selected as a backend.
            PluginRegistry.RegisterPlugin(new PluginDescriptor("ExternalLibrary-Sponsorpay", "7.2.0"));
        }
    }
}
