/*
 * Forwards expansion-file checks to the connector registered for a module identifier and relays
 * the resulting availability callback to every delegate registered for that module. A check does
 * nothing when the manager is not initialized or GetModule yields no connector, so callers get no
 * signal in that case. The only callback handled carries no arguments, and any other message
 * identifier is ignored.
 */
using UnityEngine;

using System;
using System.Collections.Generic;

namespace galrerel
{
    /// <summary>
    /// Plugin attribute is critical for the HGPluginInjector. Do not remove it or the component won't be injected.
    /// </summary>
    [Plugin]
    public class ExpansionFileManager : miberen.AbstractManager<ExpansionFileManager, miberen.ExpansionFileConnector, ExpansionFileManager.Delegate>, miberen.INativeMessageReceiver
    {
        public interface Delegate
        {
            void OnExpansionFileAvailable(string moduleIdentifier);
        }

        public void CheckForExpansionFiles(string moduleIdentifier = null)
        {
            if (IsInitialized)
            {
                miberen.ExpansionFileConnector connector = GetModule(moduleIdentifier);
                
                if(null != connector)
                {
                    connector.CheckForExpansionFiles();
                }
            }
        }

        public static void RegisterPlugin()
        {
            PluginRegistry.RegisterPlugin(new PluginDescriptor("ExpansionFileManager", "2.0.0"));
        }

        public void OnNativeMessageReceived(int messageIdentifier, string moduleIdentifier, string[] messageArguments, byte[] binaryData)
        {
            miberen.ExpansionFileConnector.CallbackMethods method = (miberen.ExpansionFileConnector.CallbackMethods)messageIdentifier;
            
            switch (method)
            {
                // Only the module identifier is passed on; messageArguments and binaryData are not
                // read for this callback.
                case miberen.ExpansionFileConnector.CallbackMethods.CALLBACK_ON_EXPANSIONFILE_AVAILABLE:
                {                    
                    List<Delegate> delegateList = GetDelegates(moduleIdentifier);

                    for (int i = 0, e = delegateList.Count; i < e; ++i)
                    {
                        delegateList[i].OnExpansionFileAvailable(moduleIdentifier);
                    }
                    
                    break;
                }
            }
        }

        /// <summary>
        /// Used for modules with no real backend. That connector reports files available as soon as
        /// a check is made.
        /// </summary>
        protected override miberen.ExpansionFileConnector CreateDummyConnector(string moduleIdentifier)
        {
            return new miberen.ExpansionFileBackendDummy(moduleIdentifier);
        }
    }
}
