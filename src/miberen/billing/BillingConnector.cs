/*
 * Base class for billing connectors: it loads the configured item list from backend data and
 * stores the item names and prices that are reported later. Create reads numbered keys under the
 * consumable and managed prefixes into AvailableItems. fireOnAddItemInformation, called from
 * BillingManager's message handler, fills in an existing entry. Subclasses supply the four request
 * operations.
 */
using UnityEngine;
using System.Collections.Generic;
using galrerel;

namespace miberen
{
    public abstract class BillingConnector : AbstractBackendConnector
    {
        /// <summary>
        /// The values are the integer message identifiers that native code sends, and the
        /// declaration order fixes them: ITEM_INFORMATION_FINISHED is 4 and ITEM_INFORMATION is 5.
        /// </summary>
        public enum CallbackMethods
        {
            CALLBACK_FIRE_ON_COMPLETE_TRANSACTION = 0,
            CALLBACK_FIRE_ON_FAILED_TRANSACTION,
            CALLBACK_FIRE_ON_RESTORE_TRANSACTION,
            CALLBACK_FIRE_ON_INAPP_PURCHASE_SUPPORTED,
            CALLBACK_FIRE_ON_RECEIVED_ITEM_INFORMATION_FINISHED,
            CALLBACK_FIRE_ON_RECEIVED_ITEM_INFORMATION
        }

        public BillingConnector(string moduleIdentifier, string moduleType, string moduleClass) : base(moduleIdentifier, moduleType, moduleClass)
        {
            AvailableItems = new Dictionary<string, BillingManager.PurchaseItem>();
        }

        override public bool Create()
        {
            // Keys are read as prefix + "." + counter, starting at 0, and reading stops at the
            // first missing or empty value, so with entries .0, .1 and .3 only two items load. An
            // identifier repeated within or across the two lists makes Dictionary.Add throw.
            int itemCounter = 0;
            while (true)
            {
				string itemIdentifier = Utility.GetStringProperty(BillingManager.BACKEND_KEY_CONSUMABLE_ITEM + "." + itemCounter, BillingManager.Instance.GetBackendData(ModuleIdentifier));
                if (string.IsNullOrEmpty(itemIdentifier))
                {
                    break;
                }

                BillingManager.PurchaseItem item = new BillingManager.PurchaseItem(itemIdentifier, true);
                AvailableItems.Add(itemIdentifier, item);
                itemCounter++;
            }

            itemCounter = 0;
            while (true)
            {
                string itemIdentifier = Utility.GetStringProperty(BillingManager.BACKEND_KEY_MANAGED_ITEM + "." + itemCounter, BillingManager.Instance.GetBackendData(ModuleIdentifier));
                if (string.IsNullOrEmpty(itemIdentifier))
                {
                    break;
                }

                BillingManager.PurchaseItem item = new BillingManager.PurchaseItem(itemIdentifier, false);
                AvailableItems.Add(itemIdentifier, item);
                itemCounter++;
            }

            return true;
        }

        public void fireOnAddItemInformation(string itemIdentifier, string itemName, string itemPrice)
        {
            // Identifiers that Create did not load are ignored.
            BillingManager.PurchaseItem itemObj = null;
            if (AvailableItems.TryGetValue(itemIdentifier, out itemObj))
            {
                itemObj.setItemName(itemName);
                itemObj.setItemPrice(itemPrice);
            }
        }

        public Dictionary<string, BillingManager.PurchaseItem> AvailableItems { get; private set; }

        public abstract void RequestInAppPurchaseAvailable();
        public abstract void RequestItemInformation();
        public abstract void RequestRestoreTransactions();
        public abstract void RequestPurchase(string itemIdentifier);
    }
}
