/*
 * Defines the abstract connector every dialog backend implements, plus an Android implementation
 * that forwards each call to a static Java manager class and identifies the module by its
 * ModuleIdentifier. All Java-backed instances share one AndroidJavaClass and a live-instance
 * count. The Java side is configured with a proxy of DialogManager whenever that count is zero, so
 * native callbacks come back through DialogManager's message receiver.
 */
using UnityEngine;
using galrerel;

namespace miberen
{
    public abstract class DialogConnector : AbstractBackendConnector
    {
        public enum CallbackMethods
        {
            /// <summary>
            /// The value is the message identifier that DialogManager.OnNativeMessageReceived casts
            /// back to this enum.
            /// </summary>
            CALLBACK_FIRE_ON_DIALOG_BUTTON_PRESSED = 0
        }

        public abstract bool RequestDialog(DialogManager.RequestType requestType);
        public abstract bool CheckShowDialog(DialogManager.RequestType requestType);
        public abstract void SendDialogButtonPressed(int buttonNumber);

        public DialogConnector(string moduleIdentifier, string moduleType, string moduleClass) : base(moduleIdentifier, moduleType, moduleClass)
        {}
    }

    class DialogConnectorJava : DialogConnector
    {
        private static AndroidJavaClass sManagerClass = null;
        private static int sConnectorCount = 0;
   
        public static void ConfigureStaticData()
        {
            if (null == sManagerClass)
            {
                sManagerClass = new AndroidJavaClass("com.hg.framework.DialogManager");
            }

            // Configured whenever no instance is live, so construction after every instance is
            // disposed configures again.
            if (0 == sConnectorCount)
            {
                // static configure
                sManagerClass.CallStatic("configure", NativeProxy.Create(DialogManager.Instance));
            }

            sConnectorCount++;
        }

        public static void DisposeStaticData()
        {
            // Dispose must be called once per constructed instance for the count to stay balanced.
            --sConnectorCount;
            
            // none. No actual connector object is hold at the moment
        }

        public DialogConnectorJava(string moduleIdentifier, string moduleType, string moduleClass) : base(moduleIdentifier, moduleType, moduleClass)
        {
            ConfigureStaticData();
        }

        public override bool Create()
        {
			// Sends the module's current backend data, so any defaults a wrapper adds must be set
			// before this runs.
			return sManagerClass.CallStatic<bool>("create", ModuleIdentifier, ModuleClass, convertDictionary(DialogManager.Instance.GetBackendData(ModuleIdentifier)));
        }

        public override void Init()
        {
            sManagerClass.CallStatic("init", ModuleIdentifier);
        }

        public override void Dispose()
        {
            // execute platform specific destruction of a dialog
            sManagerClass.CallStatic("dispose", ModuleIdentifier);
            
            DisposeStaticData();
        }

        public override bool RequestDialog(DialogManager.RequestType requestType)
        {
            // The enum goes across as its integer value: 0, 1 or 2.
            return sManagerClass.CallStatic<bool>("requestDialog", ModuleIdentifier, (int) requestType);
        }

        public override bool CheckShowDialog(DialogManager.RequestType requestType)
        {
			return sManagerClass.CallStatic<bool>("checkShowDialog", ModuleIdentifier, (int) requestType);
        }

        public override void SendDialogButtonPressed(int buttonNumber)
        {
            sManagerClass.CallStatic("sendDialogButtonPressed", ModuleIdentifier, buttonNumber);
        }
    }
}
