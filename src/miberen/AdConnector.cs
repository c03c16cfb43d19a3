/*
 * Defines the per-module ad backend used by AdManager, along with an Android connector that
 * forwards each call to static methods of a Java class and a dummy connector. Visibility is cached
 * in the base class, so AdManager reads it without a native call. The Android connectors share one
 * AndroidJavaClass and a static count. The first connector configures the Java side with a proxy
 * to AdManager.Instance, and each Dispose lowers the count. The dummy reports failure through the
 * native message path, so AdManager handles it like a real backend.
 */
using UnityEngine;
using galrerel;

namespace miberen
{
    public abstract class AdConnector
        : AbstractBackendConnector
    {
        /// <summary>
        /// The ordinals are the message identifiers that AdManager casts back, so the members must
        /// keep their order.
        /// </summary>
        public enum CallbackMethods
        {
            CALLBACK_FIRE_ON_AD_RECEIVED,
            CALLBACK_FIRE_ON_AD_FAILED,
            CALLBACK_FIRE_ON_PRESENT_AD,
            CALLBACK_FIRE_ON_AD_DISMISSED,
            CALLBACK_FIRE_ON_LEAVE_APPLICATION,
            CALLBACK_FIRE_ON_REMOVE_ADBUTTON_PRESSED
        }
    
        public AdConnector(string moduleIdentifier, string moduleType, string moduleClass)
        :   base(moduleIdentifier, moduleType, moduleClass)
        {
        }
        public abstract void RequestAd();
        
        public abstract Vector2 GetAdDimension();
        
        public abstract void StartRemoveAdButtonAnimation();
        
        public abstract void StopRemoveAdButtonAnimation(bool reenableButton);
        
        /// <summary>
        /// AdManager sets this when an ad arrives and reads it to decide whether to retry after a
        /// network failure. Nothing here resets it.
        /// </summary>
        public bool HasReceivedAd { get; set; }
        
        private bool mAdVisible = false;
        
        public virtual void SetAdVisibility(bool visible)
        {
            mAdVisible = visible;
        }
        
        public virtual bool GetAdVisibility()
        {
            return mAdVisible;
        }
    }
    
    class AdConnectorJava
        : AdConnector
    {
        static int sConnectorCount = 0;
        
        public AdConnectorJava(string moduleIdentifier, string moduleType, string moduleClass)
        :   base(moduleIdentifier, moduleType, moduleClass)
        {
            ConfigureStaticData();
        }
    
        static AndroidJavaClass sManagerClass = null;
        
        public static void ConfigureStaticData()
        {
            if (sManagerClass == null) {
                sManagerClass = new AndroidJavaClass("com.hg.framework.AdManager");
            }
            // Configuration runs while no connector is live: for the first connector, and again
            // after all have been disposed.
            if (sConnectorCount == 0) {
                sManagerClass.CallStatic("configure", NativeProxy.Create(AdManager.Instance));
            }
            sConnectorCount++;
        }
        
        public static void DisposeStaticData()
        {
            sConnectorCount--;
        }

        public override bool Create ()
        {
            // Passes the module's backend data from AdManager, converted for the Java call. The
            // Java result tells whether creation succeeded.
            return sManagerClass.CallStatic<bool> ("create", ModuleIdentifier, ModuleClass, convertDictionary(AdManager.Instance.GetBackendData(ModuleIdentifier)));
        }

        public override void Init()
        {
            sManagerClass.CallStatic ("init", ModuleIdentifier);
        }

        public override void Dispose ()
        {
            sManagerClass.CallStatic ("dispose", ModuleIdentifier);
            DisposeStaticData();
        }
        
        public override void RequestAd ()
        {
            sManagerClass.CallStatic ("requestAd", ModuleIdentifier);
            // Updates only the cached flag and not the native side, so AdManager treats a
            // requested ad as visible when deciding on retries.
            base.SetAdVisibility(true);
        }

        public override void SetAdVisibility(bool visible)
        {
            base.SetAdVisibility(visible);
            sManagerClass.CallStatic ("setAdVisibility", ModuleIdentifier, visible);
        }
        
        public override Vector2 GetAdDimension()
        {
            int width = sManagerClass.CallStatic<int>("getAdWidth", ModuleIdentifier);
            int height = sManagerClass.CallStatic<int>("getAdHeight", ModuleIdentifier);
            return new Vector2(width, height);
        }
        
        public override void StartRemoveAdButtonAnimation()
        {
            sManagerClass.CallStatic("startRemoveAdButtonAnimation", ModuleIdentifier);
        }
        
        public override void StopRemoveAdButtonAnimation(bool reenableButton)
        {
            sManagerClass.CallStatic("stopRemoveAdButtonAnimation", ModuleIdentifier, reenableButton);
        }
    }
    
    public class AdBackendDummy
        : AdConnector
    {
        public AdBackendDummy(string moduleIdentifier)
        :   base(moduleIdentifier, "dummy", string.Empty)
        {
        }

        public override bool Create ()
        {
            return true;
        }

        public override void Init()
        {
        }

        public override void Dispose ()
        {
        }
        
        public override void RequestAd ()
        {
            // Reports ERROR_NO_FILL (ordinal 2) instead of loading, so delegates get OnAdFailed
            // and no retry is scheduled.
            int errorCode = (int)AdManager.Error.ERROR_NO_FILL;
            NativeMessageHandler.CreateMessage(
                AdManager.Instance,
                (int)CallbackMethods.CALLBACK_FIRE_ON_AD_FAILED,
                ModuleIdentifier,
                new string[] { errorCode.ToString() });
        }

        public override void SetAdVisibility(bool visible)
        {
        }
        
        /// <summary>
        /// Always false, which also keeps AdManager's network-retry condition from matching.
        /// </summary>
        public override bool GetAdVisibility()
        {
            return false;
        }

        public override Vector2 GetAdDimension()
        {
            return new Vector2(0.0f, 0.0f);
        }
        
        public override void StartRemoveAdButtonAnimation()
        {
        }
        
        public override void StopRemoveAdButtonAnimation(bool reenableButton)
        {
        }
    }
}
