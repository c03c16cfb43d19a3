/*
 * Implements a dialog module that picks among other dialog modules listed in its own backend data
 * as backend.0, backend.1 and so on, each with a weight. Create expands the weights into a
 * shuffled list. CheckShowDialog walks that list round-robin from where the last call stopped and
 * stores the chosen module in mCurrentBackend, which RequestDialog and SendDialogButtonPressed
 * then target through DialogManager. Button presses from any listed module are re-sent as coming
 * from this module.
 */
using System;
using System.Collections.Generic;

using galrerel;

namespace miberen
{
	[Plugin]
	public class DialogBackendMetaconfig : DialogConnector, DialogManager.Delegate
	{
		/// <summary>
		/// Each identifier is repeated once per weight unit and then shuffled, so more copies means
		/// the module is chosen more often.
		/// </summary>
		List<string> mBackendList;
		List<string> mFailedItems;
		string mCurrentBackend;
		int mBackendIndex;
		/// <summary>
		/// Capped at 2 and at the number of backends with a positive weight. It stays 0 when Create
		/// fails, which makes CheckShowDialog return false without indexing the empty list.
		/// </summary>
		int mMaxAttempts;

		public DialogBackendMetaconfig(string moduleIdentifier, string moduleType) : base(moduleIdentifier, moduleType, string.Empty)
		{
			mBackendList = new List<string>();
			mFailedItems = new List<string>();
			mBackendIndex = 0;
			mMaxAttempts = 0;
		}

		public static void RegisterPlugin()
		{
			PluginRegistry.RegisterModuleType (new ModuleDescriptor ("metaconfig", CreateBackend), typeof(DialogManager));
			PluginRegistry.RegisterPlugin (new PluginDescriptor ("DialogBackend-MetaConfig", "2.0.0"));
		}

		public static DialogConnector CreateBackend (string moduleIdentifier, string moduleType
		                                             )
		{
			return new DialogBackendMetaconfig(moduleIdentifier, moduleType);
		}

		#region implemented abstract members of DialogConnector

		public override bool Create()
		{
			Dictionary<string, string> backendData = DialogManager.Instance.GetBackendData (ModuleIdentifier);

			List<string> backendIdentifiers = new List<string>();
			List<int> weights = new List<int> ();

			int dataIndex = 0;
			string defaultValue = null;
			string key = "backend." + dataIndex;

			string fallbackBackendIdentifier = galrerel.Utility.GetStringProperty(key, backendData, defaultValue);

			// Keys are read in order until the first missing or empty one, so with backend.0 and
			// backend.2 but no backend.1, reading stops after backend.0.
			while(!String.IsNullOrEmpty(fallbackBackendIdentifier)) {
				string fallbackBackendType = DialogManager.Instance.GetModuleType(fallbackBackendIdentifier);

				if(!"dummy".Equals(fallbackBackendType)) {
					backendIdentifiers.Add(fallbackBackendIdentifier);
					weights.Add(galrerel.Utility.GetIntegerProperty(fallbackBackendIdentifier + ".weight", backendData, 0));
				}

				// Registered as a delegate even for dummy modules, which get no weight and so are
				// never chosen.
				DialogManager.Instance.AddDelegate(this, fallbackBackendIdentifier);

				dataIndex++;
				key = "backend." + dataIndex;
				fallbackBackendIdentifier = galrerel.Utility.GetStringProperty(key, backendData, defaultValue);
			}

			int weightedBackendCount = 0;

			for(int i = 0, e = backendIdentifiers.Count; i < e; ++i) {
				if (weights[i] > 0) {
					weightedBackendCount++;
				}

				// Example: weights a=2, b=0, c=1 give [a, a, c] and weightedBackendCount 2. b is
				// listed but never added.
				for(int j = weights[i]; j > 0; --j) {
					mBackendList.Add(backendIdentifiers[i]);
				}
			}

			mBackendIndex = 0;

			if (mBackendList.Count > 0) {
				var rng = new System.Random();

				int n = mBackendList.Count;
				// Fisher–Yates shuffle: each step swaps position n with a random index from 0 to n
				// inclusive.
				while (n > 1) {
					n--;
					int k = rng.Next(n + 1);
					string value = mBackendList[k];
					mBackendList[k] = mBackendList[n];
					mBackendList[n] = value;
				}

				mCurrentBackend = mBackendList [0];

				const int maxRandomAttempts = 2;

				mMaxAttempts = maxRandomAttempts;

				if (mMaxAttempts > weightedBackendCount) {
					mMaxAttempts = weightedBackendCount;
				}

				return true;
			}

			return false;
		}

		public override void Init()
		{
			// nothing to do
		}

		public override void Dispose()
		{
			// nothing to do
		}

		public override bool RequestDialog(DialogManager.RequestType requestType)
		{
			if (CheckShowDialog (requestType)) {
				return DialogManager.Instance.RequestDialog (DialogManager.RequestType.DIALOG_REQUEST_TYPE_FORCED, mCurrentBackend);
			}

			return false;
		}

		public override bool CheckShowDialog(DialogManager.RequestType requestType)
		{
			int attempts = mMaxAttempts;
			mFailedItems.Clear ();

			while(attempts > 0) {
				mCurrentBackend = mBackendList [mBackendIndex];
				mBackendIndex++;

				if(mBackendIndex >= mBackendList.Count) {
					mBackendIndex = 0;
				}

				// Copies of an already failed module are skipped without using an attempt, so each
				// attempt checks a different module.
				if(mFailedItems.Contains(mCurrentBackend)) {
					continue;
				}

				attempts--;

				if(DialogManager.Instance.CheckShowDialog(requestType, mCurrentBackend)) {
					return true;
				} else {
					mFailedItems.Add(mCurrentBackend);
				}
			}

			return false;
		}

		public override void SendDialogButtonPressed(int buttonNumber)
		{
			DialogManager.Instance.SendDialogButtonPressed(buttonNumber, mCurrentBackend);
		}

		#endregion

		#region galrerel.DialogManager.Delegate implementation

		public void OnDialogButtonPressed(string moduleIdentifier, int buttonNumber)
		{
			// The identifier sent is this module's own rather than the sub-module's, and the
			// number is turned back into the string that DialogManager parses.
			NativeMessageHandler.CreateMessage (DialogManager.Instance, (int)CallbackMethods.CALLBACK_FIRE_ON_DIALOG_BUTTON_PRESSED, ModuleIdentifier, buttonNumber + "");
		}

		#endregion
	}
}
