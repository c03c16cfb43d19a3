/*
 * Wraps interstitial ad backends behind one per-module interface. Requests, readiness checks and
 * show calls go to the connector GetModule returns for an identifier, and native callbacks come
 * back through OnNativeMessageReceived to the delegates registered for that module. Calls are
 * dropped, and IsInterstitialReady returns false, whenever the manager is not initialized or no
 * connector exists. Each callback type maps to one Delegate method, and three of them parse a
 * number from the first message argument before notifying anyone.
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
	public class InterstitialManager : miberen.AbstractManager<InterstitialManager, miberen.InterstitialConnector, InterstitialManager.Delegate>, miberen.INativeMessageReceiver
	{
		public const string BACKEND_KEY_ENABLE_DEBUG_LOGS = "interstitialmanager.debug.logs";

		/// <summary>
		/// Every method receives the identifier of the module that raised the event, so a listener
		/// can tell which module it came from.
		/// </summary>
		public interface Delegate
		{
			void OnInterstitialReceived(string moduleIdentifier);
			void OnRewardedInterstitialReceived(string moduleIdentifier, int reward);
			void OnRewardedInterstitialFinished(string moduleIdentifier, int reward);
			void OnFailedToReceiveInterstitial(string moduleIdentifier, Error errorCode);
			void OnPresentInterstitial(string moduleIdentifier);
			void OnInterstitialDismissed(string moduleIdentifier);
			void OnLeaveApplication(string moduleIdentifier);
		}

		/// <summary>
		/// Received as an integer in the failure callback's first argument and cast directly. The
		/// cast does not check range, so an integer outside 0 to 3 arrives as an unnamed Error
		/// value.
		/// </summary>
		public enum Error
		{
			ERROR_NETWORK = 0,
			ERROR_NO_FILL,
			ERROR_INVALID_REQUEST,
			ERROR_UNKNOWN
		}

		public void RequestInterstitial(string moduleIdentifier = null)
		{
			if (IsInitialized)
			{
				miberen.InterstitialConnector connector = GetModule(moduleIdentifier);
				
				if(null != connector)
				{
					connector.RequestInterstitial();
				}
			}
		}

		/// <summary>
		/// Returns false both when the connector reports no ad and when there is no connector to
		/// ask.
		/// </summary>
		public bool IsInterstitialReady(string moduleIdentifier = null)
		{
			if (IsInitialized)
			{
				miberen.InterstitialConnector connector = GetModule(moduleIdentifier);
				
				if(null != connector)
				{
					return connector.IsInterstitialReady();
				}
			}
			
			return false;
		}

		public void ShowInterstitial(string moduleIdentifier = null)
		{
			if (IsInitialized)
			{
				miberen.InterstitialConnector connector = GetModule(moduleIdentifier);
				
				if(null != connector)
				{
					connector.ShowInterstitial();
				}
			}
		}

		public static void RegisterPlugin()
		{
			PluginRegistry.RegisterPlugin(new PluginDescriptor("InterstitialManager", "2.0.0"));
		}

		public void OnNativeMessageReceived(int messageIdentifier, string moduleIdentifier, string[] messageArguments, byte[] binaryData)
		{
			miberen.InterstitialConnector.CallbackMethods method = (miberen.InterstitialConnector.CallbackMethods) messageIdentifier;
			
			switch (method)
			{
				case miberen.InterstitialConnector.CallbackMethods.CALLBACK_DEFAULT_INTERSTITIAL_RECEIVED:
				{
					List<Delegate> delegateList = GetDelegates(moduleIdentifier);
					
					for (int i = 0, e = delegateList.Count; i < e; ++i)
					{
						delegateList[i].OnInterstitialReceived(moduleIdentifier);
					}
					
					break;
				}
				case miberen.InterstitialConnector.CallbackMethods.CALLBACK_REWARDED_INTERSTITIAL_RECEIVED:
				{
					// The reward amount is the first argument as a decimal string. int.Parse
					// throws on anything non-numeric, before any delegate is called.
					int reward = int.Parse(messageArguments[0]);
				
					List<Delegate> delegateList = GetDelegates(moduleIdentifier);
					
					for (int i = 0, e = delegateList.Count; i < e; ++i)
					{
						delegateList[i].OnRewardedInterstitialReceived(moduleIdentifier, reward);
					}
					
					break;
				}
				case miberen.InterstitialConnector.CallbackMethods.CALLBACK_REWARDED_INTERSTITIAL_FINISHED:
				{
					// Same parsing as the received case: for example, an argument of "50" gives
					// each delegate a reward of 50.
					int reward = int.Parse(messageArguments[0]);
					
					List<Delegate> delegateList = GetDelegates(moduleIdentifier);
					
					for (int i = 0, e = delegateList.Count; i < e; ++i)
					{
						delegateList[i].OnRewardedInterstitialFinished(moduleIdentifier, reward);
					}
					
					break;
				}
				case miberen.InterstitialConnector.CallbackMethods.CALLBACK_FAILED_INTERSTITIAL:
				{
					// For example, an argument of "1" becomes ERROR_NO_FILL.
					Error errorCode = (Error)(int.Parse(messageArguments[0]));
					
					List<Delegate> delegateList = GetDelegates(moduleIdentifier);
					
					for (int i = 0, e = delegateList.Count; i < e; ++i)
					{
						delegateList[i].OnFailedToReceiveInterstitial(moduleIdentifier, errorCode);
					}
					
					break;
				}
				case miberen.InterstitialConnector.CallbackMethods.CALLBACK_PRESENT_INTERSTITIAL:
				{
					List<Delegate> delegateList = GetDelegates(moduleIdentifier);
					
					for (int i = 0, e = delegateList.Count; i < e; ++i)
					{
						delegateList[i].OnPresentInterstitial(moduleIdentifier);
					}
					
					break;
				}
				case miberen.InterstitialConnector.CallbackMethods.CALLBACK_DISMISS_INTERSTITIAL: 
				{
					List<Delegate> delegateList = GetDelegates(moduleIdentifier);
					
					for (int i = 0, e = delegateList.Count; i < e; ++i)
					{
						delegateList[i].OnInterstitialDismissed(moduleIdentifier);
					}
					
					break;
				}
				case miberen.InterstitialConnector.CallbackMethods.CALLBACK_LEAVE_APPLICATION:
				{
					List<Delegate> delegateList = GetDelegates(moduleIdentifier);
					
					for (int i = 0, e = delegateList.Count; i < e; ++i)
					{
						delegateList[i].OnLeaveApplication(moduleIdentifier);
					}
					
					break;
				}
			}
		}

		/// <summary>
		/// Stands in for modules that have no real backend.
		/// </summary>
		protected override miberen.InterstitialConnector CreateDummyConnector(string moduleIdentifier)
		{
			return new miberen.InterstitialBackendDummy(moduleIdentifier);
		}
	}
}
