/*
 * Routes virtual-currency requests from game code to a backend connector chosen by module
 * identifier, and passes native callback messages back out to the registered delegates. Each
 * request method does nothing until the manager is initialized, or when GetModule returns no
 * connector for the identifier. A null identifier is handed to GetModule unchanged.
 * OnNativeMessageReceived casts the integer message id to
 * VirtualCurrencyConnector.CallbackMethods, so the ids a sender uses must follow that enum's
 * order. An id with no matching case is ignored.
 */
using System.Collections.Generic;
using miberen;
using UnityEngine;

namespace galrerel
{
	[Plugin]
	public class VirtualCurrencyManager : AbstractManager<VirtualCurrencyManager, VirtualCurrencyConnector, VirtualCurrencyManager.Delegate>, INativeMessageReceiver
	{
		public interface Delegate
		{
			void OnCurrencyUpdate(string moduleIdentifier, int deltaCoins);
			void OnOfferwallClosed(string moduleIdentifier);
		};
		
		public VirtualCurrencyManager()
		{
			
		}
		
		public void RequestCurrencyUpdate(string moduleIdentifier = null)
		{
			if( IsInitialized ) {
				VirtualCurrencyConnector adapter = GetModule(moduleIdentifier);
				if( adapter != null ) {
					adapter.RequestCurrencyUpdate();
				}
			}
		}
		
		public void RequestOffers(string moduleIdentifier = null)
		{
			if( IsInitialized ) {
				VirtualCurrencyConnector adapter = GetModule(moduleIdentifier);
				if( adapter != null ) {
					adapter.RequestOffers();
				}
			}
		}
		
		public static void RegisterPlugin()
		{
			PluginRegistry.RegisterPlugin( new PluginDescriptor("VirtualCurrencyManager", "2.0.0") );
		}
		
		public void OnNativeMessageReceived(int messageIdentifier, string moduleIdentifier, string[] messageArguments, byte[] binaryData)
		{
			VirtualCurrencyConnector.CallbackMethods messageCode = (VirtualCurrencyConnector.CallbackMethods)messageIdentifier;
			switch( messageCode ) {
				case VirtualCurrencyConnector.CallbackMethods.CALLBACK_ON_CURRENCY_UPDATE: {
					// The first argument must be a decimal integer. int.Parse throws on other
					// text, and an empty argument array throws before any delegate is called.
					int deltaCoins = int.Parse(messageArguments[0]);
					
					List<VirtualCurrencyManager.Delegate> delegates = GetDelegates(moduleIdentifier);
					for( int i=0, imax=delegates.Count; i<imax; i++ ) {
						delegates[i].OnCurrencyUpdate(moduleIdentifier, deltaCoins);
					}
					break;
				}
				case VirtualCurrencyConnector.CallbackMethods.CALLBACK_ON_OFFERWALL_CLOSED: {
					List<VirtualCurrencyManager.Delegate> delegates = GetDelegates(moduleIdentifier);
					for( int i=0, imax=delegates.Count; i<imax; i++ ) {
						delegates[i].OnOfferwallClosed(moduleIdentifier);
					}
					break;
				}
			}
		}
		
		/// <summary>
		/// Supplies the dummy backend, which answers a currency update with a zero-coin message and
		/// offers with an immediate offerwall-closed message.
		/// </summary>
		protected override VirtualCurrencyConnector CreateDummyConnector(string moduleIdentifier)
		{
			return new VirtualCurrencyBackendDummy(moduleIdentifier);
		}
		
	};
}
