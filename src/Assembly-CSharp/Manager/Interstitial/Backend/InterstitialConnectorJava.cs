/*
 * Forwards every interstitial call for one module to a static Android Java class through the JNI
 * bridge, passing the module identifier so the Java side can tell modules apart. The Java class
 * handle and a count of live connectors are shared by all instances. When that count is zero,
 * construction configures the Java side with a proxy to the interstitial manager.
 */
using galrerel;
using UnityEngine;

using Debug = UnityEngine.Debug;

namespace miberen
{
	internal class InterstitialConnectorJava : InterstitialConnector
	{
		/// <summary>
		/// Created once and kept even after every connector is disposed.
		/// </summary>
		private static AndroidJavaClass sManagerClass = null;
		private static int sConnectorCount = 0;

		public InterstitialConnectorJava(string moduleIdentifier, string moduleType, string moduleClass)
			: base(moduleIdentifier, moduleType, moduleClass)
		{
			ConfigureStaticData();
		}

		public static void ConfigureStaticData()
		{
			if (sManagerClass == null)
			{
				sManagerClass = new AndroidJavaClass("com.hg.framework.InterstitialManager");
			}

			if (sConnectorCount == 0)
			{
		        // Only the first live connector configures the Java side, and later ones reuse
		        // that setup. Once every connector is disposed the count is back to zero, so the
		        // next construction configures again.
		        object[] parameters = { NativeProxy.Create(InterstitialManager.Instance) };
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
			object[] parameters = { ModuleIdentifier, ModuleClass, convertDictionary(InterstitialManager.Instance.GetBackendData(ModuleIdentifier)) };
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

	    public override void RequestInterstitial()
	    {
			object[] parameters = { ModuleIdentifier };
			sManagerClass.CallStatic("requestInterstitial",  parameters);
	    }

	    public override bool IsInterstitialReady()
	    {
			object[] parameters = { ModuleIdentifier };
			return sManagerClass.CallStatic<bool>("isInterstitialReady",  parameters);
	    }

	    public override void ShowInterstitial()
	    {
			object[] parameters = { ModuleIdentifier };
			sManagerClass.CallStatic("showInterstitial",  parameters);
	    }
	}
}
