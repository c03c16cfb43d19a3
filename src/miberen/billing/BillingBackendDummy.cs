/*
 * Stands in for a real billing backend by answering requests at once with native messages to
 * BillingManager. Billing is reported unavailable, item information finishes without any item
 * entries, and every purchase fails with ERROR_DEVELOPER_ERROR. Restore requests produce no
 * message.
 */
using UnityEngine;
using miberen;
using galrerel;

namespace miberen
{
    public class BillingBackendDummy : BillingConnector
    {
		public BillingBackendDummy (string moduleIdentifier) : base(moduleIdentifier, "dummy", string.Empty)
		{
		}

        override public bool Create()
        {
			return true;
        }

        override public void Init()
        {
        }
        
        override public void Dispose()
        {
        }

        override public void RequestInAppPurchaseAvailable()
        {
			// The manager parses "0" with int.Parse and compares it against zero, so delegates
			// receive false.
			NativeMessageHandler.CreateMessage(BillingManager.Instance, (int)BillingConnector.CallbackMethods.CALLBACK_FIRE_ON_INAPP_PURCHASE_SUPPORTED, this.ModuleIdentifier, "0"); // NO
        }

        override public void RequestItemInformation()
        {
			NativeMessageHandler.CreateMessage(BillingManager.Instance, (int)BillingConnector.CallbackMethods.CALLBACK_FIRE_ON_RECEIVED_ITEM_INFORMATION_FINISHED, this.ModuleIdentifier);
        }

        override public void RequestRestoreTransactions()
        {
        }

        override public void RequestPurchase(string itemIdentifier)
        {
			// The error code travels as its decimal text, "4", and the manager casts it back to
			// the enum.
			NativeMessageHandler.CreateMessage(BillingManager.Instance, (int)BillingConnector.CallbackMethods.CALLBACK_FIRE_ON_FAILED_TRANSACTION, this.ModuleIdentifier, itemIdentifier, ((int)BillingManager.Error.ERROR_DEVELOPER_ERROR).ToString() );
        }
    }
}
