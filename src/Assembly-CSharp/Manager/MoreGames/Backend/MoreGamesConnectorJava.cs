/*
 * Forwards each more-games call for one module to a static Android Java class through the JNI
 * bridge, keyed by the module identifier. The class handle and the count of live connectors are
 * shared by all instances. The Java side is configured with a proxy to the more-games manager when
 * the first live connector is built.
 */
using galrerel;
using UnityEngine;

using Debug = UnityEngine.Debug;

namespace miberen
{
	internal class MoreGamesConnectorJava : MoreGamesConnector
	{
		private static AndroidJavaClass sManagerClass = null;
		private static int sConnectorCount = 0;
		
		public MoreGamesConnectorJava(string moduleIdentifier, string moduleType, string moduleClass)
			: base(moduleIdentifier, moduleType, moduleClass)
		{
			ConfigureStaticData();
		}
		
		public static void ConfigureStaticData()
		{
			if (sManagerClass == null)
			{
				sManagerClass = new AndroidJavaClass("com.hg.framework.MoreGamesManager");
			}
			
			if (sConnectorCount == 0)
			{
		        object[] parameters = { NativeProxy.Create(MoreGamesManager.Instance) };
		        sManagerClass.CallStatic("configure",  parameters);
			}
			sConnectorCount++;
		}
		
		public static void DisposeStaticData()
		{
			sConnectorCount--;
		}
		
		public override bool Create()
		{
			// Hands the Java side the module identifier, the Java backend class name and this
			// module's config data; the Java result becomes Create's result.
			object[] parameters = { ModuleIdentifier, ModuleClass, convertDictionary(MoreGamesManager.Instance.GetBackendData(ModuleIdentifier)) };
	    	return sManagerClass.CallStatic<bool>("create",  parameters);
		}
		
		public override void Init()
		{
			object[] parameters = { ModuleIdentifier };
	        sManagerClass.CallStatic("init",  parameters);
		}
		
		public override void Dispose()
		{
			object[] parameters = { ModuleIdentifier };
	        sManagerClass.CallStatic("dispose",  parameters);
			DisposeStaticData();
		}
		
	    public override void DisplayMoreGames()
	    {
			object[] parameters = { ModuleIdentifier };
			sManagerClass.CallStatic("displayMoreGames",  parameters);
	    }
	}
}
