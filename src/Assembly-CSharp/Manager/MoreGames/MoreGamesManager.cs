/*
 * Sends more-games display requests to the connector of a module and passes native callbacks on to
 * the delegates registered for that module. When the base class asks for a dummy connector, it
 * supplies MoreGamesBackendDummy.
 */
using System.Collections.Generic;
using miberen;
using UnityEngine;

namespace galrerel
{
	[Plugin]
	public class MoreGamesManager : AbstractManager<MoreGamesManager, MoreGamesConnector, MoreGamesManager.Delegate>, INativeMessageReceiver
	{
		public interface Delegate
		{
			void OnPlayButtonClicked(string moduleIdentifier);
		};

		public MoreGamesManager()
		{
			
		}
		
		public void DisplayMoreGames(string moduleIdentifier = null)
		{
			// Does nothing before initialization or when no module is found for the identifier.
			if( IsInitialized ) {
				MoreGamesConnector adapter = GetModule(moduleIdentifier);
				if( adapter != null ) {
					adapter.DisplayMoreGames();
				}
			}
		}
		
		public static void RegisterPlugin()
		{
			PluginRegistry.RegisterPlugin( new PluginDescriptor("MoreGamesManager", "2.0.0", string.Empty) );
		}

	    public void OnNativeMessageReceived(int messageIdentifier, string moduleIdentifier, string[] messageArguments, byte[] binaryData)
	    {
			// Codes that match no case are ignored.
			MoreGamesConnector.CallbackMethods messageCode = (MoreGamesConnector.CallbackMethods)messageIdentifier;
	    	switch( messageCode ) {
	    		case MoreGamesConnector.CallbackMethods.CALLBACK_ON_PLAY_BUTTON_CLICKED: {
	    			// Only delegates registered for this module identifier are told. The count is
	    			// read once, before the loop starts.
	    			List<MoreGamesManager.Delegate> delegates = GetDelegates(moduleIdentifier);
	    			for( int i=0, imax=delegates.Count; i<imax; i++ ) {
	    				delegates[i].OnPlayButtonClicked(moduleIdentifier);
	    			}
	    			break;
	    		}
	    	}
	    }

		protected override MoreGamesConnector CreateDummyConnector(string moduleIdentifier)
		{
			return new MoreGamesBackendDummy(moduleIdentifier);
		}

	};
}
