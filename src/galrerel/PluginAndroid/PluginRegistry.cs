using UnityEngine;
using System.Text;

using System.Collections.Generic;
using System;

using miberen;

namespace galrerel
{
	/// <summary>
	/// Update drains queued native messages on Unity's main thread each frame and forwards Escape
	/// key releases to the Java application.
	/// </summary>
	public class CoreFrameworkObject : MonoBehaviour
	{		
		public CoreFrameworkObject ()
		{
			mApplicationClass = new AndroidJavaClass("com.hg.android.cocos2dx.Application");
		}
		
		public void Update() 
		{
			NativeMessageHandler.ProcessMessages();
			
			if(Input.GetKeyUp(KeyCode.Escape))
			{
				mApplicationClass.CallStatic("onForwardKeyEvent", (int) KeyCode.Escape);
			}
		}
		
		private AndroidJavaClass mApplicationClass;
	}
	
	public class PluginRegistry
	{
		private PluginRegistry()
		{
		}
		
		private static bool isInitialized = false;
		
		private static List<PluginDescriptor> registeredPlugins = new List<PluginDescriptor>();

		private static Dictionary<System.Type, Dictionary<string, ModuleDescriptor>> sModuleTemplates = new Dictionary<System.Type, Dictionary<string, ModuleDescriptor>>();

		/// <summary>
		/// Later calls do nothing. The flag is set only at the end, so if a step throws, the next
		/// call repeats every step.
		/// </summary>
		public static void Startup()
		{
			if(!isInitialized)
			{
				Framework.Startup();
				Log.startup();

				GameObject coreFrameworkObject = new GameObject("galrerel::CoreFramework");
				coreFrameworkObject.AddComponent<CoreFrameworkObject>();
				
				// Keeps the message pump alive across scene loads.
				GameObject.DontDestroyOnLoad(coreFrameworkObject);
				
				// Plugins register their module types here, after the message pump exists.
				miberen.PluginRegistrySupport.RegisterPluginTypes(typeof(PluginAttribute), "RegisterPlugin");
				
				isInitialized = true;
			}
		}

		public static void RegisterPlugin(PluginDescriptor pluginDescriptor)
		{
			registeredPlugins.Add(pluginDescriptor);
		}
		
		/// <summary>
		/// Registers the module type to make internal module template information available.
		/// </summary>
		/// <param name='moduleDescriptor'>
		/// Descriptor for the module.
		/// </param>
		/// <param name='managerType'>
		/// Class name of manager which is going to use factory method of <param name='moduleDescriptor'/> to create {@link AbstractBackendConnector} 
		/// instances (e.g. <see cref="galrerel.ADManager"/>, <see cref="galrerel.IAPManager"/> )
		/// </param>
		public static void RegisterModuleType(ModuleDescriptor moduleDescriptor, System.Type managerType)
		{
			string newModuleName = moduleDescriptor.ModuleName;
			Dictionary<string, ModuleDescriptor> registeredModules;
			
			if(!sModuleTemplates.TryGetValue(managerType, out registeredModules))
			{
				registeredModules = new Dictionary<string, ModuleDescriptor>();
				sModuleTemplates[managerType] = registeredModules;
			}
			
			// Module names must be unique per manager type and a repeat throws ArgumentException;
			// different managers may reuse a name.
			ModuleDescriptor alreadyRegistered;
			if(registeredModules.TryGetValue(newModuleName, out alreadyRegistered))
				throw new System.ArgumentException("The module type " + newModuleName + " has already been registered for this manager class");
				
			registeredModules.Add(newModuleName, moduleDescriptor);
		}
		
		/// <summary>
		/// Gets the module template descriptors for a manager class.
		/// </summary>
		/// <returns>
		/// The module templates.
		/// </returns>
		/// <param name='managerType'>
		/// Manager type <see cref="RegisterModuleType(ModuleDescriptor, Type)"/>
		/// </param>
		public static Dictionary<string, ModuleDescriptor> GetModuleTemplates(System.Type managerType)
		{
			Dictionary<string, ModuleDescriptor> registeredModules;
			// Returns null when nothing has been registered for the manager.
			sModuleTemplates.TryGetValue(managerType, out registeredModules);
			return registeredModules;
		}

		public static List<PluginDescriptor> GetRegisteredPlugins()
		{
			// Returns the live list, not a copy.
			return registeredPlugins;
		}
		
		public static void DumpRegistry()
		{
			StringBuilder sb = new StringBuilder();
			
			foreach(PluginDescriptor descriptor in registeredPlugins)
			{
				sb.Append(descriptor.Name + " Version: " + descriptor.Version + "\n");
			}
			
			Debug.Log(sb);
		}
	}
}
