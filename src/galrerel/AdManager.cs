/*
 * Routes ad requests and queries from game code to the AdConnector for a module, and passes native
 * ad callbacks on to that module's Delegate objects. Each public call does nothing, or returns
 * false or Vector2.zero, until the manager is initialized or when no connector matches the
 * identifier. Native events arrive in OnNativeMessageReceived as integer codes cast to
 * AdConnector.CallbackMethods. A network failure on a visible ad that has never loaded starts a
 * coroutine that requests the ad again after 40 seconds. mScheduledAdFix holds at most one such
 * coroutine per module, and a new request, a received ad or hiding the ad cancels it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using miberen;

namespace galrerel
{
    [PluginAttribute]
    public class AdManager
        : AbstractManager<AdManager, AdConnector, AdManager.Delegate>,
          INativeMessageReceiver
    {
        public interface Delegate
        {
            void OnAdReceived(string moduleIdentifier);
            void OnAdFailed(string moduleIdentifier, Error errorCode);
            void OnPresentAd(string moduleIdentifier);
            void OnAdDismissed(string moduleIdentifier);
            void OnLeaveApplication(string moduleIdentifier);
            void OnRemoveAdButtonPressed(string moduleIdentifier);
        }
        
        /// <summary>
        /// Failure messages carry the member's position as decimal text, so the order matters:
        /// ERROR_NO_IDENTIFIER is 0, ERROR_NETWORK 1 and ERROR_NO_FILL 2.
        /// </summary>
        public enum Error
        {
            ERROR_NO_IDENTIFIER,
            ERROR_NETWORK,
            ERROR_NO_FILL,
            ERROR_INVALID_REQUEST,
            ERROR_UNKNOWN
        }
        
        /// <summary>
        /// Pending retry coroutines keyed by module identifier. A null identifier is stored as the
        /// empty string because Dictionary keys cannot be null. An entry exists only while a retry
        /// is waiting.
        /// </summary>
        private Dictionary<string, Coroutine> mScheduledAdFix = new Dictionary<string, Coroutine>();
        
        public void RequestAd(string moduleIdentifier = null)
        {
            // A pending retry is cancelled first so a manual request and the 40-second retry do
            // not both fire. This also clears the map entry, which lets a later network failure
            // schedule again.
            UnscheduleAdFix(moduleIdentifier);
            if (IsInitialized)
            {
                AdConnector ads = GetModule(moduleIdentifier);
                if (ads != null)
                {
                    ads.RequestAd();
                }
            }
        }
        
        public void SetAdVisibility(bool visible, string moduleIdentifier = null)
        {
            if (IsInitialized)
            {
                AdConnector ads = GetModule(moduleIdentifier);
                if (ads != null)
                {
                    // Only hiding cancels the retry, because the failure handler retries only ads
                    // that are marked visible.
                    if (!visible)
                        UnscheduleAdFix(moduleIdentifier);

                    ads.SetAdVisibility(visible);
                }
            }
        }
        
        public bool GetAdVisibility(string moduleIdentifier = null)
        {
            if (IsInitialized)
            {
                AdConnector adConnector = GetModule(moduleIdentifier);
                if (adConnector != null)
                {
                    return adConnector.GetAdVisibility();
                }
            }
            
            return false;
        }
        
        public Vector2 GetAdDimension(string moduleIdentifier = null)
        {
            if (IsInitialized)
            {
                AdConnector adConnector = GetModule(moduleIdentifier);
                if (adConnector != null)
                {
                    return adConnector.GetAdDimension();
                }
            }
            
            return Vector2.zero;
        }
        
        public void StartRemoveAdButtonAnimation(string moduleIdentifier = null)
        {
            if (IsInitialized)
            {
                AdConnector adConnector = GetModule(moduleIdentifier);
                if (adConnector != null)
                {
                    adConnector.StartRemoveAdButtonAnimation();
                }
            }
        }
        
        public void StopRemoveAdButtonAnimation(bool reenableButton, string moduleIdentifier = null)
        {
            if (IsInitialized)
            {
                AdConnector adConnector = GetModule(moduleIdentifier);
                if (adConnector != null)
                {
                    adConnector.StopRemoveAdButtonAnimation(reenableButton);
                }
            }
        }
        
        public static void RegisterPlugin()
        {
            PluginRegistry.RegisterPlugin(new PluginDescriptor("AdManager", "2.0.0", string.Empty));
        }
        
        protected override AdConnector CreateDummyConnector(string moduleIdentifier)
        {
            return new AdBackendDummy(moduleIdentifier);
        }
        
        public void OnNativeMessageReceived(int messageIdentifier, string moduleIdentifier, string[] messageArguments, byte[] binaryData)
        {
            // The integer is the CallbackMethods ordinal, so 1 means CALLBACK_FIRE_ON_AD_FAILED.
            // Values outside the enum fall to the default case and are ignored.
            AdConnector.CallbackMethods callback = (AdConnector.CallbackMethods)messageIdentifier;
            switch (callback)
            {
                case AdConnector.CallbackMethods.CALLBACK_FIRE_ON_AD_RECEIVED:
                    UnscheduleAdFix(moduleIdentifier);
                    if (IsInitialized)
                    {
                        AdConnector adConnector = GetModule(moduleIdentifier);
                        if (adConnector != null)
                        {
                            // Marks the connector as having loaded at least once, so later network
                            // failures for it never schedule a retry.
                            adConnector.HasReceivedAd = true;
                        }
                    }
                
                    // Delegates are notified even when the manager is not initialized or no
                    // connector is found.
                    List<Delegate> listReceived = GetDelegates(moduleIdentifier);
                    for (int i = 0, e = listReceived.Count; i < e; i++)
                    {
                        listReceived[i].OnAdReceived(moduleIdentifier);
                    }
                    break;
                case AdConnector.CallbackMethods.CALLBACK_FIRE_ON_AD_FAILED:
                    // The first argument is the Error ordinal as text. The dummy backend sends
                    // "2", which maps to ERROR_NO_FILL and never causes a retry.
                    Error error = (Error)(int.Parse(messageArguments[0]));
                    
                    if (error == Error.ERROR_NETWORK && IsInitialized)
                    {
                        AdConnector adConnector;
                        // Retries only a network failure on an ad that is marked visible and has
                        // never loaded. For example, a shown banner whose first request fails with
                        // code 1 is requested again 40 seconds later.
                        if ((adConnector = GetModule(moduleIdentifier))   != null && 
                             adConnector.GetAdVisibility()               &&
                            !adConnector.HasReceivedAd)
                        {
                            ScheduleAdFix(moduleIdentifier);
                        }
                    }
                    
                    List<Delegate> listFailed = GetDelegates(moduleIdentifier);
                    for (int i = 0, e = listFailed.Count; i < e; i++)
                    {
                        listFailed[i].OnAdFailed(moduleIdentifier, error);
                    }
                    break;
                case AdConnector.CallbackMethods.CALLBACK_FIRE_ON_PRESENT_AD:
                    List<Delegate> listPresent = GetDelegates(moduleIdentifier);
                    for (int i = 0, e = listPresent.Count; i < e; i++)
                    {
                        listPresent[i].OnPresentAd(moduleIdentifier);
                    }
                    break;
                case AdConnector.CallbackMethods.CALLBACK_FIRE_ON_AD_DISMISSED:
                    List<Delegate> listDismissed = GetDelegates(moduleIdentifier);
                    for (int i = 0, e = listDismissed.Count; i < e; i++)
                    {
                        listDismissed[i].OnAdDismissed(moduleIdentifier);
                    }
                    break;
                case AdConnector.CallbackMethods.CALLBACK_FIRE_ON_LEAVE_APPLICATION:
                    List<Delegate> listLeaveApp = GetDelegates(moduleIdentifier);
                    for (int i = 0, e = listLeaveApp.Count; i < e; i++)
                    {
                        listLeaveApp[i].OnLeaveApplication(moduleIdentifier);
                    }
                    break;
                case AdConnector.CallbackMethods.CALLBACK_FIRE_ON_REMOVE_ADBUTTON_PRESSED:
                    List<Delegate> listRemoveButton = GetDelegates(moduleIdentifier);
                    for (int i = 0, e = listRemoveButton.Count; i < e; i++)
                    {
                        listRemoveButton[i].OnRemoveAdButtonPressed(moduleIdentifier);
                    }
                    break;
                default:
                    break;
            }
        }
        
        private void ScheduleAdFix(string moduleIdentifier)
        {
            if (moduleIdentifier == null)
                moduleIdentifier = string.Empty;
            Coroutine coroutine = null;
            mScheduledAdFix.TryGetValue(moduleIdentifier, out coroutine);
            // Scheduling is skipped while a retry is pending, so repeated network failures keep
            // one coroutine per module.
            if (coroutine == null)
                mScheduledAdFix.Add(moduleIdentifier, StartCoroutine("RequestAdFix", moduleIdentifier));
        }
        
        private void UnscheduleAdFix(string moduleIdentifier)
        {
            if (moduleIdentifier == null)
                moduleIdentifier = string.Empty;
            Coroutine coroutine = null;
            mScheduledAdFix.TryGetValue(moduleIdentifier, out coroutine);
            if (coroutine != null)
            {
                StopCoroutine(coroutine);
                mScheduledAdFix.Remove(moduleIdentifier);
            }
        }
        
        /// <summary>
        /// Waits 40 seconds, then requests again only if its map entry still exists, since a
        /// cancellation in between removes the entry. RequestAd removes the entry itself, so each
        /// scheduling leads to at most one request.
        /// </summary>
        IEnumerator RequestAdFix(string moduleIdentifier)
        {
            yield return new WaitForSeconds(40.0f);
            
            Coroutine adFix = null;
            mScheduledAdFix.TryGetValue(moduleIdentifier, out adFix);
            if (adFix != null)
            {
                RequestAd(moduleIdentifier);
            }
        }
    }
}
