/*
 * Routes dialog requests from game code to the backend connector registered under a module
 * identifier, and fans native button-press callbacks back out to the delegates registered for that
 * module. Each public call first checks IsInitialized and then asks GetModule for the connector.
 * If either check fails, the call does nothing or returns false. Incoming messages arrive through
 * OnNativeMessageReceived as an integer identifier plus string arguments. They are decoded and
 * handed to every delegate of the sending module.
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
    public class DialogManager : miberen.AbstractManager<DialogManager, miberen.DialogConnector, DialogManager.Delegate>, miberen.INativeMessageReceiver
    {
        /// <summary>
        /// The numeric values 0, 1 and 2 matter, because connectors such as DialogConnectorJava
        /// pass the request type across to native code as an int.
        /// </summary>
        public enum RequestType
        {
            DIALOG_REQUEST_TYPE_DEFAULT = 0,
            DIALOG_REQUEST_TYPE_CUSTOM,
            DIALOG_REQUEST_TYPE_FORCED
        }

        public interface Delegate
        {
            void OnDialogButtonPressed(string moduleId, int buttonNumber);
        }

        /// <summary>
        /// A false result covers three cases the caller cannot tell apart: the manager is not
        /// initialized, there is no connector for the identifier, or the connector declined.
        /// </summary>
        public bool RequestDialog(RequestType requestType, string moduleIdentifier = null)
        {
            if (IsInitialized)
            {
                miberen.DialogConnector connector = GetModule(moduleIdentifier);
                
                if(null != connector)
                {
                    return connector.RequestDialog(requestType);
                }
            }
            
            return false;
        }

        public bool CheckShowDialog(RequestType requestType, string moduleIdentifier = null)
        {
            if (IsInitialized)
            {
                miberen.DialogConnector connector = GetModule(moduleIdentifier);

                if (null != connector)
                {
                    return connector.CheckShowDialog(requestType);
                }
            }

            return false;
        }

        public void SendDialogButtonPressed(int buttonNumber, string moduleIdentifier = null)
        {
            if (IsInitialized)
            {
                miberen.DialogConnector connector = GetModule(moduleIdentifier);
                
                if(null != connector)
                {
                    connector.SendDialogButtonPressed(buttonNumber);
                }
            }
        }

        public static void RegisterPlugin()
        {
            PluginRegistry.RegisterPlugin(new PluginDescriptor("DialogManager", "2.0.0"));
        }

        public void OnNativeMessageReceived(int messageIdentifier, string moduleIdentifier, string[] messageArguments, byte[] binaryData)
        {
            miberen.DialogConnector.CallbackMethods method = (miberen.DialogConnector.CallbackMethods) messageIdentifier;
            
            // Message identifiers that match no case are ignored.
            switch (method)
            {
                case miberen.DialogConnector.CallbackMethods.CALLBACK_FIRE_ON_DIALOG_BUTTON_PRESSED:
                {
                    // The button number travels as a decimal string in the first argument.
                    // int.Parse throws on non-numeric text, and an empty argument array throws on
                    // the index, before any delegate is called.
                    int buttonNumber = int.Parse(messageArguments[0]);
                    
                    List<Delegate> delegateList = GetDelegates(moduleIdentifier);

                    for (int i = 0, e = delegateList.Count; i < e; ++i)
                    {
                        delegateList[i].OnDialogButtonPressed(moduleIdentifier, buttonNumber);
                    }
                    
                    break;
                }
            }
        }

        protected override miberen.DialogConnector CreateDummyConnector(string moduleIdentifier)
        {
            return new miberen.DialogBackendDummy(moduleIdentifier);
        }
    }
}
