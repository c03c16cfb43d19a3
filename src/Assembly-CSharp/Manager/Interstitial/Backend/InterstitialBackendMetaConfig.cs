/*
 * Spreads interstitial requests over other configured backends by weight. Create reads numbered
 * backend keys and their weights from this module's config, registers this object as delegate of
 * each listed backend, and builds a shuffled list with one entry per weight unit. A request goes
 * to the next entry that has not failed. Callbacks from the chosen backend either retry another
 * backend, up to the attempt limit, or are posted again under this module's own identifier.
 */
using System;
using System.Collections.Generic;
using miberen;
using galrerel;
using UnityEngine;

namespace miberen
{
	[Plugin]
	public class InterstitialBackendMetaConfig : InterstitialConnector, InterstitialManager.Delegate
	{
		/// <summary>
		/// Backend identifiers repeated by weight and then shuffled; a weight of 3 gives three
		/// entries, which raises that backend's chance of being picked next.
		/// </summary>
		private List<string> mBackendList;
		/// <summary>
		/// Backends that failed during the current request; each new request clears it.
		/// </summary>
		private List<string> mFailedItems;
		private string mCurrentBackend;
		private int mBackendIndex;
		/// <summary>
		/// Most backends tried for one request: two, or fewer when fewer non-dummy backends are
		/// listed.
		/// </summary>
		private int mMaxAttempts;
		private int mCurrentAttempts;
		private bool mIsRequestPending;

		public InterstitialBackendMetaConfig(string moduleIdentifier, string moduleType, string moduleClass)
			: base(moduleIdentifier, moduleType, moduleClass)
		{
			mBackendList = new List<string>();
			mFailedItems = new List<string>();
			mBackendIndex = 0;
			mMaxAttempts = 0;
			mCurrentAttempts = 0;
			mIsRequestPending = false;
		}

		public static void RegisterPlugin()
		{
			PluginRegistry.RegisterModuleType( new ModuleDescriptor("metaconfig", CreateBackend), typeof(InterstitialManager) );
			PluginRegistry.RegisterPlugin( new PluginDescriptor("InterstitialdBackend-MetaConfig", "2.0.0", string.Empty) );
		}

		public static InterstitialConnector CreateBackend(string moduleIdentifier, string moduleType)
		{
			return new InterstitialBackendMetaConfig(moduleIdentifier, moduleType, string.Empty);
		}

	    public override bool Create()
	    {
	    	Dictionary<string, string> configTable = InterstitialManager.Instance.GetBackendData(ModuleIdentifier);
			List<string> backendIdentifiers = new List<string>();
			List<int> backendWeights = new List<int>();
            int index = 0;
            string defaultValue = null;
            string key = "backend." + index;
            string ident = Utility.GetStringProperty(key, configTable, defaultValue);
            // The scan stops at the first missing or empty backend.N key, so the numbering must
            // have no gaps.
            while (!string.IsNullOrEmpty(ident))
            {
				string type = InterstitialManager.Instance.GetModuleType(ident);

				// Dummy backends get no weight, but this object still becomes their delegate
				// below.
				if( !"dummy".Equals(type) ) {
					backendIdentifiers.Add(ident );
					
					key = ident + ".weight";
		            int weight = Utility.GetIntegerProperty(key, configTable, 0);
					backendWeights.Add(weight);
				}
				InterstitialManager.Instance.AddDelegate(this, ident);

				index++;
				key = "backend." + index;
				ident = Utility.GetStringProperty(key, configTable, defaultValue);
            }
            
			// Example: a with weight 2 and b with weight 1 give [a, a, b]. A weight of 0 adds no
			// entries but still counts in countWeighted.
			int countWeighted = backendIdentifiers.Count;
			for( int i=0, imax=countWeighted; i<imax; i++ )
			{
				int weight = backendWeights[i];
				for(int j=0; j<weight; j++)
				{
					mBackendList.Add(backendIdentifiers[i]);
				}
			}
			
			mBackendIndex = 0;

			int count = mBackendList.Count;
			if( count > 0 ) {
				// Fisher–Yates shuffle, so the weighted order differs on each Create call.
				System.Random rng = new System.Random();
				int n = mBackendList.Count;  
				while (n > 1) {
					n--;  
					int k = rng.Next(n + 1); 
					string value = mBackendList[k];  
					mBackendList[k] = mBackendList[n];
					mBackendList[n] = value;
				}

				mCurrentBackend = mBackendList[0];
				mIsRequestPending = false;
				
				mCurrentAttempts = 0;
				mMaxAttempts = 2;
				// With a single weighted backend the limit drops to one, since a retry could only
				// pick that backend again.
				if( mMaxAttempts > countWeighted ) {
					mMaxAttempts = countWeighted;
				}
				return true;
			}
			return false;
	    }

	    public override void Init()
	    {

	    }

	    public override void Dispose()
	    {

	    }

	    public override void RequestInterstitial()
	    {
			if( mIsRequestPending ) {	// this happens if two adapters are constructed for this placement!
				return;
			}
			
			mFailedItems.Clear();
			mCurrentAttempts = 0;
			mIsRequestPending = false;

			// selectNextPlatform advances before it chooses, so with two or more entries the first
			// request goes to mBackendList[1], not to the entry Create set.
			if( selectNextPlatform() ) {

				mIsRequestPending = true;
				InterstitialManager.Instance.RequestInterstitial(mCurrentBackend);

			} else {
				// Because failures were just cleared, this is reached only when the list is empty.
				int errorCode = (int)InterstitialManager.Error.ERROR_NO_FILL;
				NativeMessageHandler.CreateMessage(InterstitialManager.Instance, (int)CallbackMethods.CALLBACK_FAILED_INTERSTITIAL, ModuleIdentifier, new string[] { errorCode.ToString() } );
			}
	    }

	    public override bool IsInterstitialReady()
	    {
			if( !string.IsNullOrEmpty(mCurrentBackend) ) {
				return InterstitialManager.Instance.IsInterstitialReady(mCurrentBackend);
			}
			return false;
	    }

	    public override void ShowInterstitial()
	    {
			if( !string.IsNullOrEmpty(mCurrentBackend) ) {
				InterstitialManager.Instance.ShowInterstitial(mCurrentBackend);
			} else {
				// No backend is chosen, so a dismiss is posted at once and the caller does not
				// wait for an ad that will not show.
				NativeMessageHandler.CreateMessage(InterstitialManager.Instance, (int)CallbackMethods.CALLBACK_DISMISS_INTERSTITIAL, ModuleIdentifier);
			}
	    }

		/// <summary>
		/// Delegate callbacks ignore which backend sent them and are posted again under this
		/// module's ModuleIdentifier, so listeners only see the meta module.
		/// </summary>
		public void OnInterstitialReceived(string moduleIdentifier)
		{
			mIsRequestPending = false;
			NativeMessageHandler.CreateMessage(InterstitialManager.Instance, (int)CallbackMethods.CALLBACK_DEFAULT_INTERSTITIAL_RECEIVED, ModuleIdentifier);
		}
		
		public void OnRewardedInterstitialReceived(string moduleIdentifier, int reward)
		{
			mIsRequestPending = false;
			NativeMessageHandler.CreateMessage(InterstitialManager.Instance, (int)CallbackMethods.CALLBACK_REWARDED_INTERSTITIAL_RECEIVED, ModuleIdentifier, new string[] { reward.ToString() } );
		}
		
		public void OnRewardedInterstitialFinished(string moduleIdentifier, int reward)
		{
			NativeMessageHandler.CreateMessage(InterstitialManager.Instance, (int)CallbackMethods.CALLBACK_REWARDED_INTERSTITIAL_FINISHED, ModuleIdentifier, new string[] { reward.ToString() } );
		}
		
		public void OnFailedToReceiveInterstitial(string moduleIdentifier, InterstitialManager.Error errorCode)
		{
			// Example with limit 2 and backends a and b: a fails, so attempts becomes 1, a is
			// marked failed and all its copies are skipped, and b is requested. If b also fails,
			// attempts reaches 2 and b's error code is reported.
			mCurrentAttempts++;
			if( mCurrentAttempts < mMaxAttempts ) {
				mFailedItems.Add(mCurrentBackend);
				
				if( selectNextPlatform() ) {
					InterstitialManager.Instance.RequestInterstitial(mCurrentBackend);
					return;
				}
			}
			
			// Reached when the attempt limit is hit or no unfailed backend is left;
			// mCurrentBackend is null only in the second case.
			mIsRequestPending = false;
			NativeMessageHandler.CreateMessage(InterstitialManager.Instance, (int)CallbackMethods.CALLBACK_FAILED_INTERSTITIAL, ModuleIdentifier, new string[] { ((int)errorCode).ToString() } );
		}
		
		public void OnPresentInterstitial(string moduleIdentifier)
		{
			NativeMessageHandler.CreateMessage(InterstitialManager.Instance, (int)CallbackMethods.CALLBACK_PRESENT_INTERSTITIAL, ModuleIdentifier );
		}
		
		public void OnInterstitialDismissed(string moduleIdentifier)
		{
			NativeMessageHandler.CreateMessage(InterstitialManager.Instance, (int)CallbackMethods.CALLBACK_DISMISS_INTERSTITIAL, ModuleIdentifier );
		}
		
		public void OnLeaveApplication(string moduleIdentifier)
		{
			NativeMessageHandler.CreateMessage(InterstitialManager.Instance, (int)CallbackMethods.CALLBACK_LEAVE_APPLICATION, ModuleIdentifier );
		}
            	
		/// <summary>
		/// Steps one past mBackendIndex, wrapping to 0, then scans the whole list once for the
		/// first entry not in mFailedItems. Example: with count 3 and index 2, it wraps to 0 and
		/// checks 0, 1, 2.
		/// </summary>
		private bool selectNextPlatform()
		{
			mBackendIndex++;
			int count = mBackendList.Count;
			if(mBackendIndex >= count) {
				mBackendIndex = 0;
			}

			for( int n = 0; n < count; n++ )
			{
				int i = (mBackendIndex + n) % count;
				mCurrentBackend = mBackendList[i];
				
				if( mFailedItems.Contains(mCurrentBackend) ) {
					continue;
				}
				
				mBackendIndex = i;
				return true;
			}
			
			mCurrentBackend = null;
			return false;
		}
	}
}
