/*
 * Defines the abstract expansion-file connector with a single check operation, plus an Android
 * implementation that forwards create, init, dispose and checks to a static Java manager class
 * keyed by module identifier. Java-backed instances share one AndroidJavaClass and a live-instance
 * count. When that count is zero, the Java class is configured with a proxy of
 * ExpansionFileManager so its callbacks arrive there as native messages.
 */
using UnityEngine;
using galrerel;

namespace miberen
{
    public abstract class ExpansionFileConnector : AbstractBackendConnector
    {
        public enum CallbackMethods
        {
            /// <summary>
            /// The value is the message identifier that ExpansionFileManager casts back in
            /// OnNativeMessageReceived.
            /// </summary>
            CALLBACK_ON_EXPANSIONFILE_AVAILABLE = 0
        }

        public abstract void CheckForExpansionFiles();

        public ExpansionFileConnector(string moduleIdentifier, string moduleType, string moduleClass) : base(moduleIdentifier, moduleType, moduleClass)
        {}
    }

    class ExpansionFileConnectorJava : ExpansionFileConnector
    {
        private static AndroidJavaClass sManagerClass = null;
        private static int sConnectorCount = 0;
   
        public static void ConfigureStaticData()
        {
            if (null == sManagerClass)
            {
                sManagerClass = new AndroidJavaClass("com.hg.framework.ExpansionFileManager");
            }

            // Runs whenever no instance is live, including again after all instances have been
            // disposed.
            if (0 == sConnectorCount)
            {
                // static configure
                sManagerClass.CallStatic("configure", NativeProxy.Create(ExpansionFileManager.Instance));
            }

            sConnectorCount++;
        }

        public static void DisposeStaticData()
        {
            --sConnectorCount;
            
            // none. No actual connector object is hold at the moment
        }

        public ExpansionFileConnectorJava(string moduleIdentifier, string moduleType, string moduleClass) : base(moduleIdentifier, moduleType, moduleClass)
        {
            ConfigureStaticData();
        }

        public override bool Create()
        {
            // Passes the module's backend data to native code at creation.
            return sManagerClass.CallStatic<bool>("create", ModuleIdentifier, ModuleClass, convertDictionary(ExpansionFileManager.Instance.GetBackendData(ModuleIdentifier)));
        }

        public override void Init()
        {
            sManagerClass.CallStatic("init", ModuleIdentifier);
        }

        public override void Dispose()
        {
            // execute platform specific destruction of an expansion file backend
            sManagerClass.CallStatic("dispose", ModuleIdentifier);
            
            DisposeStaticData();
        }

        public override void CheckForExpansionFiles()
        {
            sManagerClass.CallStatic("checkForExpansionFiles", ModuleIdentifier);
        }
    }
}
