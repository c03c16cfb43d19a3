/*
 * Registers this plugin's module type with the social gaming manager. Its factory builds a
 * SocialGamingConnectorJava with a fixed Java backend class name as ModuleClass, so the backend's
 * work happens on the Android side.
 */
using miberen;
using galrerel;
using UnityEngine;

namespace miberen
{
	[Plugin]
	public class SocialGamingBackendGooglePlay
	{
		public SocialGamingBackendGooglePlay()
		{
			
		}
		
		public static void RegisterPlugin()
		{
			PluginRegistry.RegisterModuleType( new ModuleDescriptor("googleplay", CreateBackend), typeof(SocialGamingManager) );
			PluginRegistry.RegisterPlugin( new PluginDescriptor("SocialGamingBackend-GooglePlay", "2.0.0", string.Empty) );
		}
		
		public static SocialGamingConnector CreateBackend(string moduleIdentifier, string moduleType)
		{
			return new SocialGamingConnectorJava(moduleIdentifier, moduleType, "com.hg.framework.SocialGamingBackendGooglePlay");
		}
	}
}
