/*
 * A meta backend that spreads virtual-currency work over other modules named in its configuration.
 * Create reads the keys backend.0, backend.1 and so on until one is missing or empty. It
 * subscribes itself as a delegate of each listed module and keeps the non-dummy ones. A currency
 * update goes to every kept backend, while an offers request goes to one backend picked at random
 * by weight. When a sub-backend reports back, its callback is re-posted as a message under this
 * module's own identifier.
 */
using System;
using System.Collections.Generic;
using miberen;
using galrerel;
using UnityEngine;

namespace miberen
{
	[Plugin]
	public class VirtualCurrencyBackendMetaConfig : VirtualCurrencyConnector, VirtualCurrencyManager.Delegate
	{
		/// <summary>
		/// Each non-dummy backend appears once, in configuration order.
		/// </summary>
		private List<string> mBackendIdentifiers;
		/// <summary>
		/// Each backend is repeated weight times, so a uniform pick is a weighted one. For example,
		/// a with weight 3 and b with weight 1 give [a,a,a,b], so a is chosen 3 times in 4.
		/// </summary>
		private List<string> mBackendList;
		private System.Random mRandom;

		public VirtualCurrencyBackendMetaConfig(string moduleIdentifier, string moduleType, string moduleClass)
			: base(moduleIdentifier, moduleType, moduleClass)
		{
			mBackendIdentifiers = new List<string>();
			mBackendList = new List<string>();
			mRandom = new System.Random();
		}

		public static void RegisterPlugin()
		{
			PluginRegistry.RegisterModuleType( new ModuleDescriptor("metaconfig", CreateBackend), typeof(VirtualCurrencyManager) );
			PluginRegistry.RegisterPlugin( new PluginDescriptor("VirtualCurrencyBackend-MetaConfig", "2.0.0", string.Empty) );
		}

		public static VirtualCurrencyConnector CreateBackend(string moduleIdentifier, string moduleType)
		{
			return new VirtualCurrencyBackendMetaConfig(moduleIdentifier, moduleType, string.Empty);
		}

	    public override bool Create()
	    {
	    	Dictionary<string, string> configTable = VirtualCurrencyManager.Instance.GetBackendData(ModuleIdentifier);
            int index = 0;
            string key = "backend." + index;
            string ident = Utility.GetStringProperty(key, configTable);
            while (!string.IsNullOrEmpty(ident))
            {
				string type = VirtualCurrencyManager.Instance.GetModuleType(ident);

				if( !"dummy".Equals(type) ) {
					mBackendIdentifiers.Add(ident);

					int weight = Utility.GetIntegerProperty(ident + ".weight", configTable, 0);
					for(int j=0; j<weight; j++)
					{
						mBackendList.Add(ident);
					}
				}
				// A dummy module is subscribed to as well, even though it is never asked for
				// anything.
				VirtualCurrencyManager.Instance.AddDelegate(this, ident);

				index++;
				key = "backend." + index;
				ident = Utility.GetStringProperty(key, configTable);
            }

			// Returns false when every listed backend is a dummy or has a weight of 0 or less.
			// RequestOffers indexes this list, so it needs at least one entry.
			return mBackendList.Count > 0;
	    }

	    public override void Init()
	    {

	    }

	    public override void Dispose()
	    {

	    }

		// the coins can be waiting on every backend
	    public override void RequestCurrencyUpdate()
	    {
			for( int i=0, imax=mBackendIdentifiers.Count; i<imax; i++ )
			{
				VirtualCurrencyManager.Instance.RequestCurrencyUpdate(mBackendIdentifiers[i]);
			}
	    }

		// the offerwall of one backend, picked by weight
	    public override void RequestOffers()
	    {
			string backend = mBackendList[mRandom.Next(mBackendList.Count)];
			VirtualCurrencyManager.Instance.RequestOffers(backend);
	    }

		public void OnCurrencyUpdate(string moduleIdentifier, int deltaCoins)
		{
			NativeMessageHandler.CreateMessage(VirtualCurrencyManager.Instance, (int)CallbackMethods.CALLBACK_ON_CURRENCY_UPDATE, ModuleIdentifier, new string[] { deltaCoins.ToString() } );
		}

		public void OnOfferwallClosed(string moduleIdentifier)
		{
			NativeMessageHandler.CreateMessage(VirtualCurrencyManager.Instance, (int)CallbackMethods.CALLBACK_ON_OFFERWALL_CLOSED, ModuleIdentifier );
		}
	}
}
