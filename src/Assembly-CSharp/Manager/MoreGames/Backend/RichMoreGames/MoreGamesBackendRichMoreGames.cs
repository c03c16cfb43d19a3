/*
 * Registers the module type "moregames" with the more-games manager. Its factory builds a Java
 * connector with a fixed Java backend class name as ModuleClass, so the backend's work happens on
 * the Android side.
 */
using miberen;
using galrerel;
using UnityEngine;

namespace miberen
{
	[Plugin]
	public class MoreGamesBackendRichMoreGames
	{
		public MoreGamesBackendRichMoreGames()
		{
			
		}
		
		public static void RegisterPlugin()
		{
			PluginRegistry.RegisterModuleType( new ModuleDescriptor("moregames", CreateBackend), typeof(MoreGamesManager) );
			PluginRegistry.RegisterPlugin( new PluginDescriptor("MoreGamesBackend-RichMoreGames", "2.0.0", string.Empty) );
		}
		
		public static MoreGamesConnector CreateBackend(string moduleIdentifier, string moduleType)
		{
			return new MoreGamesConnectorJava(moduleIdentifier, moduleType, "com.hg.framework.MoreGamesBackendRichMoreGames");
		}
	}
}
