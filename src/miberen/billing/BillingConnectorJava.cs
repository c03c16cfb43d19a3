/*
 * Drives billing through static methods of one Java billing manager class, passing the module
 * identifier so the Java side can serve several modules. Results come back as native messages to
 * BillingManager, not as return values. The static class handle and connector count are shared by
 * all instances, and the constructor configures the Java side with a proxy to BillingManager only
 * while the count is zero.
 */
using UnityEngine;
using miberen;
using galrerel;


namespace miberen
{
    class BillingConnectorJava : BillingConnector
    {
        static private AndroidJavaClass sManagerClass = null;

        static int sConnectorCount = 0;

		public BillingConnectorJava(string moduleIdentifier, string moduleType, string moduleClass) : base(moduleIdentifier, moduleType, moduleClass) 
        {
			ConfigureStaticData();
        }
        
        public static void ConfigureStaticData()
        {
            if (sManagerClass == null)
            {
				sManagerClass = new AndroidJavaClass("com.hg.framework.BillingManager");
            }

			if (0 == sConnectorCount)
            {
	            sManagerClass.CallStatic("configure", NativeProxy.Create(BillingManager.Instance));
            }
            
            sConnectorCount ++;
        }

        public static void DisposeStaticData()
        {
            sConnectorCount --;
        }

        override public bool Create()
        {
            // Loads AvailableItems from backend data before the Java create call. base.Create
            // always returns true, so the result comes from the Java side alone.
            base.Create();
			return sManagerClass.CallStatic<bool>("create",  ModuleIdentifier, ModuleClass, convertDictionary(BillingManager.Instance.GetBackendData(ModuleIdentifier)));
        }

        override public void Init()
        {
            sManagerClass.CallStatic("init", ModuleIdentifier);
        }

        override public void Dispose()
        {
            sManagerClass.CallStatic("dispose", ModuleIdentifier);
            // Lowers the shared count after the Java dispose, so once every connector has been
            // disposed, the next construction configures again.
            DisposeStaticData();
        }

        override public void RequestInAppPurchaseAvailable()
        {
            sManagerClass.CallStatic("requestInAppPurchaseSupported", ModuleIdentifier);
        }

        override public void RequestItemInformation()
        {
            sManagerClass.CallStatic("requestItemInformation", ModuleIdentifier);
        }

        override public void RequestRestoreTransactions()
        {
            sManagerClass.CallStatic("requestRestorePurchases", ModuleIdentifier);
        }

        override public void RequestPurchase(string itemIdentifier)
        {
            sManagerClass.CallStatic("requestPurchase", ModuleIdentifier, itemIdentifier);
        }
    }
}
