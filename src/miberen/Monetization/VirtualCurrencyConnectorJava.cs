/*
 * A virtual-currency connector that forwards every call to static methods of the Java class
 * com.hg.framework.VirtualCurrencyManager. Each call passes this connector's module identifier so
 * the Java side can tell backends apart. The Java class handle is looked up once and shared by all
 * instances. A static counter tracks live connectors: the constructor raises it and Dispose lowers
 * it.
 */
using galrerel;
using UnityEngine;

using Debug = UnityEngine.Debug;

namespace miberen
{
	internal class VirtualCurrencyConnectorJava : VirtualCurrencyConnector
	{
		private static AndroidJavaClass sManagerClass = null;
		private static int sConnectorCount = 0;
		
		public VirtualCurrencyConnectorJava(string moduleIdentifier, string moduleType, string moduleClass)
			: base(moduleIdentifier, moduleType, moduleClass)
		{
			ConfigureStaticData();
		}
		
		public static void ConfigureStaticData()
		{
			if (sManagerClass == null)
			{
				sManagerClass = new AndroidJavaClass("com.hg.framework.VirtualCurrencyManager");
			}
			
			// The Java side is configured with a native proxy of VirtualCurrencyManager when the
			// count is zero. That happens for the first connector, and again if every connector
			// has been disposed and a new one is built.
			if (sConnectorCount == 0)
			{
		        sManagerClass.CallStatic("configure", NativeProxy.Create(VirtualCurrencyManager.Instance));
			}
			sConnectorCount++;
		}
		
		public static void DisposeStaticData()
		{
			sConnectorCount--;
		}
		
		public override bool Create()
		{
	    	return sManagerClass.CallStatic<bool>("create", ModuleIdentifier, ModuleClass, convertDictionary(VirtualCurrencyManager.Instance.GetBackendData(ModuleIdentifier)));
		}
		
		public override void Init()
		{
			sManagerClass.CallStatic("init", ModuleIdentifier);
		}
		
		public override void Dispose()
		{
			sManagerClass.CallStatic("dispose", ModuleIdentifier);
			DisposeStaticData();
		}
		
	    public override void RequestCurrencyUpdate()
	    {
			sManagerClass.CallStatic("requestCurrencyUpdate", ModuleIdentifier);
	    }
		
	    public override void RequestOffers()
	    {
			sManagerClass.CallStatic("requestOffers", ModuleIdentifier);
	    }
	}
}
