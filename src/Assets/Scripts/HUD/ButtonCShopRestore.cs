/*
 * Button that, on release, asks the billing manager singleton for item information of the named
 * billing module.
 */
using UnityEngine;

public class ButtonCShopRestore : ButtonBase {

    private NormalCamera cameraScript;

    protected override void OnButtonUp() 
	{
        miberen.AbstractManager<galrerel.BillingManager, miberen.BillingConnector, galrerel.BillingManager.Delegate>.Instance.RequestItemInformation("MyBillingModule");
    }
}
