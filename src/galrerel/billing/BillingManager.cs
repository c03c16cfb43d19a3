/*
 * Routes billing requests from game code to a per-module billing connector and turns native
 * callback messages back into delegate notifications. Each public Request method forwards to the
 * connector chosen by module identifier. The connector answers later through
 * OnNativeMessageReceived, where the integer message identifier picks the callback and positional
 * string arguments carry item identifiers, error codes and flags. Item names and prices arrive one
 * item per message and are written into the connector's AvailableItems dictionary. Only the
 * separate finished message tells delegates that product information is ready. The nested
 * PurchaseItem is one entry of that dictionary.
 */
using System;
using System.Collections.Generic;
using miberen;

namespace galrerel
{
	[Plugin]
    public class BillingManager : AbstractManager<BillingManager, BillingConnector, BillingManager.Delegate>, INativeMessageReceiver
    {
        /// <summary>
        /// Key prefixes for backend data: BillingConnector.Create appends ".0", ".1" and so on to
        /// read the consumable and managed item identifiers.
        /// </summary>
        public const string BACKEND_KEY_CONSUMABLE_ITEM = "billingmanager.consumable.item";
        public const string BACKEND_KEY_MANAGED_ITEM = "billingmanager.managed.item";

        /// <summary>
        /// The numeric values matter because a failed-transaction message carries the code as text,
        /// which is parsed and cast to this enum, so "3" becomes ERROR_ITEM_UNAVAILABLE. A number
        /// outside 0..7 yields an unnamed enum value.
        /// </summary>
        public enum Error
        {
            ERROR_USER_CANCELED             = 0,
            ERROR_NETWORK_ERROR             = 1,
            ERROR_BILLING_NOT_SUPPORTED     = 2,
            ERROR_ITEM_UNAVAILABLE          = 3,
            ERROR_DEVELOPER_ERROR           = 4,
            ERROR_ITEM_ALREADY_OWNED        = 5,
            ERROR_ITEM_NOT_OWNED            = 6,
            ERROR_UNKNOWN                   = 7
        }

        /// <summary>
        /// One purchasable item. Its identifier and consumable flag are fixed at construction,
        /// while name and price start empty and are filled in by item-information messages.
        /// </summary>
        public class PurchaseItem
        {
            public PurchaseItem(string itemIdentifier, bool isConsumeable)
            {
                itemIdentifier_ = itemIdentifier;
                isConsumeable_ = isConsumeable;
                itemName_ = string.Empty;
                itemPrice_ = string.Empty;
            }

            public string getItemIdentifier()
            {
                return itemIdentifier_;
            }

            public bool getIsConsumeable()
            {
                return isConsumeable_;
            }

            public string getItemName()
            {
                return itemName_;
            }

            public void setItemName(string itemName)
            {
                itemName_ = itemName;
            }

            public string getItemPrice()
            {
                return itemPrice_;
            }

            /// <summary>
            /// The price is kept as the text the backend delivers, not as a number.
            /// </summary>
            public void setItemPrice(string itemPrice)
            {
                itemPrice_ = itemPrice;
            }

            private string itemIdentifier_;
            private bool isConsumeable_;
            private string itemName_;
            private string itemPrice_;
        }
                                
        /// <summary>
        /// Every callback carries the module identifier, so one listener can tell apart answers
        /// from several billing modules.
        /// </summary>
        public interface Delegate
        {
            void OnInAppPurchaseAvailable(string moduleIdentifier, bool inAppPurchaseAvailable);
            void OnPurchaseSuccess(string moduleIdentifier, string itemIdentifier);
			void OnPurchaseRestored(string moduleIdentifier, string itemIdentifier);
			void OnPurchaseFailure(string moduleIdentifier, string itemIdentifier, Error errorCode);
			void OnReceivedProductInformation(string moduleIdentifier);
        }

        /// <summary>
        /// Each Request method does nothing unless the manager is initialized and GetModule returns
        /// a connector. Answers arrive later as native messages, not as return values.
        /// </summary>
        public void RequestInAppPurchaseAvailable(string moduleIdentifier = null)
        {
            if (IsInitialized) 
            {
                BillingConnector connector;
                if ((connector = GetModule(moduleIdentifier)) != null)
                {
					connector.RequestInAppPurchaseAvailable();
                }
            }
        }

		public void RequestRestoreTransactions(string moduleIdentifier = null)
        {
            if (IsInitialized)
            {
                BillingConnector connector;
                if ((connector = GetModule(moduleIdentifier)) != null)
                {
					connector.RequestRestoreTransactions();
                }
            }
        }                    

        /// <summary>
        /// itemId is passed on unchanged, and success or failure comes back through
        /// OnNativeMessageReceived with the same identifier as argument 0.
        /// </summary>
        public void RequestPurchase(string itemId, string moduleIdentifier = null)
        {
            if (IsInitialized)
            {
				BillingConnector connector;
                if ((connector = GetModule(moduleIdentifier)) != null)
                {						
					connector.RequestPurchase(itemId);
                }
            }
        }

		public void RequestItemInformation(string moduleIdentifier = null)
		{
			if (IsInitialized)
			{
				BillingConnector connector;
				if ((connector = GetModule(moduleIdentifier)) != null)
				{
					connector.RequestItemInformation();
				}
			}
		}
        
        /// <summary>
        /// Returns the connector's own dictionary, so entries filled in later by item-information
        /// messages show up in it. When the manager is not initialized or no connector is found,
        /// each call returns a new empty dictionary.
        /// </summary>
        public Dictionary<string, PurchaseItem> GetAvailableItems(string moduleIdentifier = null)
        {
            if (IsInitialized) 
            {
                BillingConnector connector;
                if ((connector = GetModule(moduleIdentifier)) != null)
                {
                    return connector.AvailableItems;
                }
            }

            return new Dictionary<string, PurchaseItem>();
        }

		public static void RegisterPlugin()
        {
			PluginRegistry.RegisterPlugin(new PluginDescriptor("BillingManager", "2.0.0", string.Empty));
        }

        
        #region INativeMessageReceiver
        /// <summary>
        /// The message identifier is cast to CallbackMethods, so its number must match that enum's
        /// order, and a number that matches no case falls through with no effect. int.Parse throws
        /// on non-numeric argument text.
        /// </summary>
        public void OnNativeMessageReceived(int messageIdentifier, string moduleIdentifier, string[] messageArguments, byte[] binaryData)
        {
            BillingConnector.CallbackMethods callback = (BillingConnector.CallbackMethods)messageIdentifier;
            switch (callback)
            {
            case BillingConnector.CallbackMethods.CALLBACK_FIRE_ON_COMPLETE_TRANSACTION:
                    // Argument 0 is the identifier of the purchased item.
                    string completedTransactionItemIdentifier = messageArguments[0];

                    List<BillingManager.Delegate> delegatesForCompletedTransaction = this.GetDelegates(moduleIdentifier);
                    for (int i = 0, len = delegatesForCompletedTransaction.Count; i < len; i++)
                    {
                        delegatesForCompletedTransaction [i].OnPurchaseSuccess(moduleIdentifier, completedTransactionItemIdentifier);
                    }
                break;
            case BillingConnector.CallbackMethods.CALLBACK_FIRE_ON_FAILED_TRANSACTION:
                    string failedTransactionItemIdentifier = messageArguments[0];
                // Argument 1 is the error code as decimal text; for example, "4" becomes
                // ERROR_DEVELOPER_ERROR.
                BillingManager.Error errorCode = (BillingManager.Error) int.Parse (messageArguments [1]);

                    List<BillingManager.Delegate> delegatesForFailedTransaction = this.GetDelegates(moduleIdentifier);
                    for (int i = 0, len = delegatesForFailedTransaction.Count; i < len; i++)
                    {
                        delegatesForFailedTransaction [i].OnPurchaseFailure(moduleIdentifier, failedTransactionItemIdentifier, errorCode);
                    }
                break;
            case BillingConnector.CallbackMethods.CALLBACK_FIRE_ON_RESTORE_TRANSACTION:
                    string restoreTransactionItemIdentifier = messageArguments[0];

                    List<BillingManager.Delegate> delegatesForRestoreTransactions = this.GetDelegates(moduleIdentifier);
                    for (int i = 0, len = delegatesForRestoreTransactions.Count; i < len; i++)
                    {
                        delegatesForRestoreTransactions [i].OnPurchaseRestored(moduleIdentifier, restoreTransactionItemIdentifier);
                    }
                break;
            case BillingConnector.CallbackMethods.CALLBACK_FIRE_ON_INAPP_PURCHASE_SUPPORTED:
                // Any nonzero number means purchases are available; "0" gives false.
                bool inAppPurchaseAvailable = (int.Parse (messageArguments[0]) != 0);

                    List<BillingManager.Delegate> delegatesForBillingStateChange = this.GetDelegates(moduleIdentifier);
                    for (int i = 0, len = delegatesForBillingStateChange.Count; i < len; i++)
                    {
                        delegatesForBillingStateChange [i].OnInAppPurchaseAvailable(moduleIdentifier, inAppPurchaseAvailable);
                    }
                break;
            case BillingConnector.CallbackMethods.CALLBACK_FIRE_ON_RECEIVED_ITEM_INFORMATION:
                    string itemIdentifier = messageArguments[0];
                    string itemName = messageArguments[1];
                    string itemPrice = messageArguments[2];

                    // Item information only updates the connector's stored item and calls no
                    // delegate. An identifier that is not in AvailableItems is dropped by
                    // fireOnAddItemInformation.
                    BillingConnector connector = GetModule(moduleIdentifier);
                    
                    if (connector != null)
                    {
                        connector.fireOnAddItemInformation(itemIdentifier, itemName, itemPrice);
                    }
                break;
            case BillingConnector.CallbackMethods.CALLBACK_FIRE_ON_RECEIVED_ITEM_INFORMATION_FINISHED:
					// Delegates that read GetAvailableItems here see whatever item messages have
					// already been applied.
					List<BillingManager.Delegate> delegatesForReceivedProductInformation = this.GetDelegates(moduleIdentifier);
                    for (int i = 0, len = delegatesForReceivedProductInformation.Count; i < len; i++)
                    {
                        delegatesForReceivedProductInformation [i].OnReceivedProductInformation(moduleIdentifier);
                    }
                break;
            }
        }
        #endregion
        
        /// <summary>
        /// Supplies a BillingBackendDummy, whose requests answer with fixed native messages instead
        /// of reaching a store.
        /// </summary>
        protected override BillingConnector CreateDummyConnector(string moduleIdentifier)
        {
            return new BillingBackendDummy(moduleIdentifier);
        }
    }
}
