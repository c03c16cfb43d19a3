/*
 * Wraps a Java-backed dialog connector for an info dialog. Every lifecycle and request call is
 * forwarded to the wrapped connector. Create first fills in any missing backend settings (title,
 * message, buttons, policy link and webview flag) with defaults. The text defaults come from
 * Language and are cached in static fields on first use, so the language should be loaded before
 * the first Create. DialogBackendInfo registers the info module type for DialogManager and
 * supplies the factory that builds this wrapper around a DialogConnectorJava.
 */
using System.Collections.Generic;
using UnityEngine;
using galrerel;

namespace miberen
{
	public class InfoDialog : DialogConnector
	{
		private const string BACKEND_KEY_TITLE 			= "info.title";
		private const string BACKEND_KEY_MESSAGE 		= "info.message";
		private const string BACKEND_KEY_BACK_BUTTON 	= "info.back.button";						
		private const string BACKEND_KEY_POLICY_BUTTON 	= "info.policy.button";		
		private const string BACKEND_KEY_POLICY_URL		= "info.policy.url";
		private const string BACKEND_KEY_CUSOM_TEXT 	= "info.custom.text";	
		
		private string currentMessage;
		private DialogConnector connector;
		
		private static string defaultTitle  	= null;
		private static string defaultBackButton = null;
		private static string defaultPolicyButton = null;
		private static string defaultPolicyUrl = null;

		const string BACKEND_KEY_USE_WEBVIEW = "info.use.webview";
		const string BACKEND_KEY_USE_PAGE = "info.use.page";
		
		/// <summary>
		/// Passes an empty class name to the base; the Java class name belongs to the wrapped
		/// connector instead.
		/// </summary>
		public InfoDialog(string moduleIdentifier, string moduleType, DialogConnector connector) : base(moduleIdentifier, moduleType, string.Empty)
		{
			this.connector = connector;
		}

		public override bool Create()
		{
			// Backend data is completed before delegating, so the wrapped connector's Create
			// already sees every default.
			updateBackendData();	
			return connector.Create();
		}
		
		public override void Init()
		{
			connector.Init();
		}
		
		public override void Dispose()
		{
			connector.Dispose();
		}
		
		public override bool RequestDialog(DialogManager.RequestType requestType)
		{
			return connector.RequestDialog(requestType);
		}
		
		public override bool CheckShowDialog (DialogManager.RequestType requestType)
		{
			return connector.CheckShowDialog( requestType );
		}
		
		public override void SendDialogButtonPressed(int buttonNumber)
		{
			connector.SendDialogButtonPressed( buttonNumber );
		}
		
		private void generateDefaultValues()
		{
			// Only the title is checked. If it is still empty, all four defaults are regenerated
			// on the next call. Language.Get returns the key itself when an entry is missing, so
			// after one call the title is non-empty and the cache persists.
			if(string.IsNullOrEmpty(defaultTitle)) 
			{
				defaultTitle = Language.Get("T_INFO_HEADER");
				defaultPolicyButton = Language.Get("T_INFO_PRIVACY_POLICY");
				defaultBackButton = Language.Get("T_INFO_OK");
				defaultPolicyUrl = "http://policy.example/privacy";
			}
		}
		
		private void updateBackendData()
		{
			generateDefaultValues();
			
			// When no data has been set for this module, every ContainsKey check below fails and
			// all defaults are written.
			Dictionary<string, string> backendData = DialogManager.Instance.GetBackendData(ModuleIdentifier);
			
			if(!backendData.ContainsKey(BACKEND_KEY_TITLE))
				DialogManager.Instance.SetBackendData(ModuleIdentifier, BACKEND_KEY_TITLE, defaultTitle);

			if(!backendData.ContainsKey(BACKEND_KEY_POLICY_BUTTON))
				DialogManager.Instance.SetBackendData(ModuleIdentifier, BACKEND_KEY_POLICY_BUTTON, defaultPolicyButton);
				
			if(!backendData.ContainsKey(BACKEND_KEY_POLICY_URL))
				DialogManager.Instance.SetBackendData(ModuleIdentifier, BACKEND_KEY_POLICY_URL, defaultPolicyUrl);
			
			// The default message is built from the optional custom text; TryGetValue leaves
			// customText null when that key is absent.
			if(!backendData.ContainsKey(BACKEND_KEY_MESSAGE))
			{
				string customText = null;
				backendData.TryGetValue(BACKEND_KEY_CUSOM_TEXT, out customText);
				string defaultMessage = Framework.GetDefaultInfoText(customText);
			
				DialogManager.Instance.SetBackendData(ModuleIdentifier, BACKEND_KEY_MESSAGE, defaultMessage);
			}
			
			if(!backendData.ContainsKey(BACKEND_KEY_BACK_BUTTON))
				DialogManager.Instance.SetBackendData(ModuleIdentifier, BACKEND_KEY_BACK_BUTTON, defaultBackButton);
	
			// The webview flag defaults to the text false; no default is written for the page key.
			if(!backendData.ContainsKey(BACKEND_KEY_USE_WEBVIEW))
				DialogManager.Instance.SetBackendData(ModuleIdentifier, BACKEND_KEY_USE_WEBVIEW, "false");
		}
	}
	
	
	/// <summary>
	/// PluginRegistry.Startup passes this attribute type and the method name RegisterPlugin to
	/// RegisterPluginTypes.
	/// </summary>
	[global::PluginAttribute]
	public class DialogBackendInfo
	{
		public DialogBackendInfo()
		{
		}
		
		// register this module
		public static void RegisterPlugin()
		{
			// Registering the info type a second time for DialogManager makes RegisterModuleType
			// throw ArgumentException.
			PluginRegistry.RegisterModuleType(new ModuleDescriptor("info", new ModuleDescriptor.factoryFunc(CreateBackend)), typeof(DialogManager));
			PluginRegistry.RegisterPlugin(new PluginDescriptor("DialogBackend-Info", "2.0.0", string.Empty));
		}
		
		public static DialogConnector CreateBackend(string moduleIdentifier, string moduleType)
		{
			// Each call builds a new wrapper around a new Java connector for the given identifier
			// and type.
			return new InfoDialog(moduleIdentifier, moduleType, new DialogConnectorJava( moduleIdentifier, moduleType, "com.hg.framework.DialogBackendInfo" ));
		}
	}
}
